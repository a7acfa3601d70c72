// Stand-in for the Unity engine (UnityEngine.dll): Component and Behaviour, forwarding to their GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject?.m_transform;

		/// <summary>
		/// A component with no GameObject falls back to its own name, a case Unity's components
		/// never have; tag, CompareTag and the forwarding methods below throw
		/// NullReferenceException then.
		/// </summary>
		public override string name
		{
			get { return m_gameObject != null ? m_gameObject.name : base.name; }
			set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; }
		}

		public string tag
		{
			get => m_gameObject.tag;
			set => m_gameObject.tag = value;
		}

		public bool CompareTag(string tag) => m_gameObject.CompareTag(tag);

		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
		public Component GetComponent(string type) => m_gameObject.GetComponent(type);
		public bool TryGetComponent<T>(out T component) => m_gameObject.TryGetComponent(out component);
		public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
		public void GetComponents<T>(List<T> results) => m_gameObject.GetComponents(results);
		public Component[] GetComponents(Type type) => m_gameObject.GetComponents(type);
		public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => m_gameObject.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type) => m_gameObject.GetComponentInChildren(type);
		public Component GetComponentInChildren(Type type, bool includeInactive) => m_gameObject.GetComponentInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
		public void GetComponentsInChildren<T>(List<T> results) => m_gameObject.GetComponentsInChildren(results);
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => m_gameObject.GetComponentsInChildren(includeInactive, results);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_gameObject.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
		public T GetComponentInParent<T>(bool includeInactive) => m_gameObject.GetComponentInParent<T>(includeInactive);
		public Component GetComponentInParent(Type type) => m_gameObject.GetComponentInParent(type);
		public T[] GetComponentsInParent<T>() => m_gameObject.GetComponentsInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive) => m_gameObject.GetComponentsInParent<T>(includeInactive);

		public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_gameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => m_gameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_gameObject.SendMessage(methodName, value, options);
		public void SendMessageUpwards(string methodName) => m_gameObject.SendMessageUpwards(methodName);
		public void SendMessageUpwards(string methodName, object value) => m_gameObject.SendMessageUpwards(methodName, value);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => m_gameObject.SendMessageUpwards(methodName, options);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => m_gameObject.SendMessageUpwards(methodName, value, options);
		public void BroadcastMessage(string methodName) => m_gameObject.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object parameter) => m_gameObject.BroadcastMessage(methodName, parameter);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => m_gameObject.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => m_gameObject.BroadcastMessage(methodName, parameter, options);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get => m_enabled;
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (this is MonoBehaviour mb && !mb.m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy)
				{
					if (value)
						mb.Activate();
					else if (mb.m_on)
					{
						mb.m_on = false;
						mb.CallIfPresent("OnDisable");
					}
				}
			}
		}

		public bool isActiveAndEnabled => m_enabled && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy;
	}
}

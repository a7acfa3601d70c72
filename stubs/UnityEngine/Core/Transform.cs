// Stand-in for the Unity engine (UnityEngine.dll): Transform (the object tree with real position/rotation/scale math) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition = Vector3.zero;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		protected internal Transform()
		{
		}

		public bool hasChanged { get; set; } = true;

		internal void CopyLocal(Transform src)
		{
			m_localPosition = src.m_localPosition;
			m_localRotation = src.m_localRotation;
			m_localScale = src.m_localScale;
		}

		// AddComponent<RectTransform>: the new transform takes this one's place in the tree.
		internal void ReplaceWith(Transform nt)
		{
			var go = m_gameObject;
			nt.m_gameObject = go;
			nt.CopyLocal(this);
			nt.m_parent = m_parent;
			if (m_parent != null)
				m_parent.m_children[m_parent.m_children.IndexOf(this)] = nt;
			foreach (var c in m_children)
			{
				c.m_parent = nt;
				nt.m_children.Add(c);
			}
			m_children.Clear();
			go.m_components[go.m_components.IndexOf(this)] = nt;
			go.m_transform = nt;
			m_destroyed = true;
		}

		// ---- tree ----

		public Transform parent
		{
			get => m_parent;
			set => SetParent(value, true);
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent)
				return;
			var go = m_gameObject;
			bool was = go.activeInHierarchy;
			SetParentRaw(p, worldPositionStays);
			bool now = go.activeInHierarchy;
			if (!was && now)
				GameObject.ActivateTree(go);
			else if (was && !now)
				GameObject.DeactivateTree(go);
		}

		internal void SetParentRaw(Transform p, bool worldPositionStays)
		{
			if (p != null && p.IsChildOf(this))
			{
				Debug.LogError("Cannot set the parent of '" + name + "' to one of its children.");
				return;
			}
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null)
				p.m_children.Add(this);
			if (worldPositionStays)
			{
				rotation = rot;
				position = pos;
				var ps = p != null ? p.lossyScale : Vector3.one;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			hasChanged = true;
		}

		static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public Transform root
		{
			get
			{
				var t = this;
				while (t.m_parent != null)
					t = t.m_parent;
				return t;
			}
		}

		public int childCount => m_children.Count;

		public int GetChildCount()
		{
			return m_children.Count;
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_children.Count)
				throw new UnityException("Transform child out of bounds");
			return m_children[index];
		}

		public Transform Find(string n)
		{
			if (n == null)
				return null;
			var t = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0)
					continue;
				if (part == "..")
				{
					t = t.m_parent;
				}
				else
				{
					Transform found = null;
					foreach (var c in t.m_children)
						if (c.name == part)
						{
							found = c;
							break;
						}
					t = found;
				}
				if (t == null)
					return null;
			}
			return t;
		}

		public bool IsChildOf(Transform p)
		{
			for (var t = this; t != null; t = t.m_parent)
				if (t == p)
					return true;
			return false;
		}

		public void DetachChildren()
		{
			foreach (var c in m_children.ToArray())
				c.SetParent(null, true);
		}

		List<Transform> Siblings()
		{
			var list = new List<Transform>();
			foreach (var go in EngineLoop.s_objects)
				if (go.m_transform.m_parent == null)
					list.Add(go.m_transform);
			return list;
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}

		// ---- local values ----

		public Vector3 localPosition
		{
			get => m_localPosition;
			set { m_localPosition = value; hasChanged = true; }
		}

		public Quaternion localRotation
		{
			get => m_localRotation;
			set { m_localRotation = value; hasChanged = true; }
		}

		public Vector3 localScale
		{
			get => m_localScale;
			set { m_localScale = value; hasChanged = true; }
		}

		public Vector3 localEulerAngles
		{
			get => m_localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}

		// ---- world values ----

		public Vector3 position
		{
			get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
			set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
			set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.LookRotation(value);
		}

		public Vector3 right
		{
			get => rotation * Vector3.right;
			set => rotation = Quaternion.FromToRotation(Vector3.right, value);
		}

		public Vector3 up
		{
			get => rotation * Vector3.up;
			set => rotation = Quaternion.FromToRotation(Vector3.up, value);
		}

		// ---- conversions ----

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent == null ? v : m_parent.TransformPoint(v);
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			return TransformPoint(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(m_localRotation) * (v - m_localPosition);
			return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
		}

		public Vector3 InverseTransformPoint(float x, float y, float z)
		{
			return InverseTransformPoint(new Vector3(x, y, z));
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			return rotation * d;
		}

		public Vector3 TransformDirection(float x, float y, float z)
		{
			return TransformDirection(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformDirection(Vector3 d)
		{
			return Quaternion.Inverse(rotation) * d;
		}

		public Vector3 InverseTransformDirection(float x, float y, float z)
		{
			return InverseTransformDirection(new Vector3(x, y, z));
		}

		// ---- moves ----

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Translate(new Vector3(x, y, z), relativeTo);
		}

		public void Translate(Vector3 translation, Transform relativeTo)
		{
			position += relativeTo != null ? relativeTo.TransformDirection(translation) : translation;
		}

		public void Translate(float x, float y, float z, Transform relativeTo)
		{
			Translate(new Vector3(x, y, z), relativeTo);
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
				localRotation = m_localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self)
				localRotation = m_localRotation * q;
			else
				rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			if (target != null)
				LookAt(target.position, Vector3.up);
		}

		public void LookAt(Transform target, Vector3 worldUp)
		{
			if (target != null)
				LookAt(target.position, worldUp);
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation(dir, worldUp);
		}
	}

	/// <summary>
	/// Adds nothing to Transform in this stub: no anchors, pivot or size, unlike Unity's
	/// RectTransform, which carries them for UI layout.
	/// </summary>
	public sealed class RectTransform : Transform
	{
	}
}

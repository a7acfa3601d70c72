// Stand-in for Code Stage's Advanced FPS Counter (LFCheatPanel's on-screen counter): holds its settings and draws nothing.
using CodeStage.AdvancedFPSCounter.Labels;
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
	public class AFPSCounter : MonoBehaviour
	{
		private static AFPSCounter s_instance;

		public int FontSize = 14;
		public readonly CounterData fpsCounter = new CounterData();
		public readonly MemoryCounterData memoryCounter = new MemoryCounterData();
		public readonly CounterData deviceInfoCounter = new CounterData();

		public static AFPSCounter AddToScene()
		{
			if (s_instance == null)
			{
				s_instance = new GameObject("Advanced FPS Counter").AddComponent<AFPSCounter>();
			}
			return s_instance;
		}

		public static void Dispose()
		{
			if (s_instance != null)
			{
				Destroy(s_instance.gameObject);
				s_instance = null;
			}
		}
	}

	public class CounterData
	{
		public bool Enabled;
		public LabelAnchor Anchor;
		public Color Color = Color.white;
	}

	public class MemoryCounterData : CounterData
	{
		public bool PreciseValues;
		public bool MonoUsage;
	}
}

// Stand-in for Unity's standard assets used by 004's Platformer2DUserControl: cross-platform input (axes from the
// engine's Input; no on-screen buttons, so none is ever pressed), and the 2D character it drives (holds its last move; no physics).
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static bool GetButtonDown(string name)
		{
			return false;
		}

		public static float GetAxis(string name)
		{
			return Input.GetAxis(name);
		}
	}
}

namespace UnityStandardAssets._2D
{
	public class PlatformerCharacter2D : MonoBehaviour
	{
		public float move;
		public bool crouch;
		public bool jump;

		public void Move(float move, bool crouch, bool jump)
		{
			this.move = move;
			this.crouch = crouch;
			this.jump = jump;
		}
	}
}

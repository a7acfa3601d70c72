using UnityEngine;

/// <summary>
/// Sits on a collider over the character view: dragging a finger sideways turns the model.
/// </summary>
public class CharacterUIDragChecker : MonoBehaviour
{
	/// <summary>
	/// Degrees the model turns per pixel dragged.
	/// </summary>
	const float ROTATE_SPEED = 0.5f;

	public LFPanelCharacter panelCharacter;
	public Transform targetTransform;

	void OnDrag(Vector2 delta)
	{
		if (targetTransform == null)
			return;

		targetTransform.Rotate(0f, -delta.x * ROTATE_SPEED, 0f);
	}
}

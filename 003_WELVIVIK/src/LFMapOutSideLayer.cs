/*
 * Passes each camera move on to every active LFMapOutSideBorder on this object or its children,
 * together with this layer's rectangle.
 */
using UnityEngine;

public class LFMapOutSideLayer : MonoBehaviour
{
	public Rect layerRect = new Rect();

	public void OnCameraMove(Vector3 camerapos, float screenwidth, float screenheight)
	{
		LFMapOutSideBorder[] borders = GetComponentsInChildren<LFMapOutSideBorder>();
		
		for( int i = 0; i < borders.Length; ++i)
		{
			borders[i].OnCameraMove( layerRect, camerapos, screenwidth, screenheight);
		}
	}
}

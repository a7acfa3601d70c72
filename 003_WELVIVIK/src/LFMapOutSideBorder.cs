/*
 * Moves one edge decoration of an outside layer as the camera moves, on a single axis. A
 * HORIZONTAL border slides along x and a VERTICAL one along z, while its other coordinates are
 * kept.
 */
using System;
using UnityEngine;

public class LFMapOutSideBorder : MonoBehaviour
{
	public enum PosType
	{
		LEFT = 1,
		TOP = 2,
		RIGHT = 3,
		BOTTOM = 4,
	};

	public enum Type
	{
		HORIZONTAL = 1,
		VERTICAL = 2,		
	};

    public Type borderType = Type.HORIZONTAL;

    public PosType posDir = PosType.TOP;

	public Color borderColor = Color.white;

	public Rect borderRect = new Rect();

    [HideInInspector]	
    [SerializeField] private UIAtlas borderAtlas;
    [HideInInspector]	
    [SerializeField] public string borderSpriteName;

    public MeshFilter borderMeshFilter;
    public Mesh borderMesh;

	public void OnCameraMove(Rect layerrc, Vector3 camerapos, float screenwidth, float screenheight)
	{
		Vector3 pos = transform.position;
		Vector3 newPos = Vector3.zero;
		
		newPos.y = pos.y;

		float worldW = LFMapComponent.instance.mapWidth;
		float worldH = LFMapComponent.instance.mapHeight;

		if(borderType == Type.HORIZONTAL)
		{
			newPos.z = pos.z;
			
			// Camera travel over 0..(world - screen) maps onto 0..(world - layer). With worldW 40,
			// a screen of 20, a layer of 30 and camera x 10, newPos.x is 10*10/20 = 5. When the
			// screen is as wide as the world, the ratio would divide by zero, so the position is
			// pinned to 0.
			if(worldW - screenwidth ==0)
                newPos.x = 0;
			else
				newPos.x = (worldW - layerrc.width) * camerapos.x /(worldW - screenwidth);
		}
		else if( borderType == Type.VERTICAL)
		{
			newPos.x = pos.x;
			
			if(worldH - screenheight == 0)
				newPos.z = 0;
			else
				newPos.z = (worldH - layerrc.height) * camerapos.z/(worldH - screenheight);
		}	
        
		transform.position = newPos;
	}
}

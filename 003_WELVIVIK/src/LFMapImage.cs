/*
 * Turns one sprite from an NGUI atlas into a flat quad mesh on the XZ plane. Awake calls Generate.
 * Generate looks up the sprite, gets or adds a renderer and filter, clears any old mesh, assigns
 * the atlas material and fills a new mesh through UpdateMesh. SetColor later rewrites the vertex
 * colors of that mesh, so the shared atlas material is left untouched.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFMapImage : MonoBehaviour
{
    [HideInInspector]	
    [SerializeField] private UIAtlas imageAtlas;
    [HideInInspector]	
    [SerializeField] public string imageSpriteName;

    public Color imageColor = Color.white;
    public Mesh imageMesh;

    //빌드 소요시간 동안 mesh renderes비활성 처리
    public bool rendererDisable;

    void Awake()
    {
        Generate();
    }

    public void Generate()
    {
        // A missing atlas, an unknown sprite name or a missing component makes Generate return
        // quietly, and the object keeps whatever mesh it already had up to the clearing step.
        if(imageAtlas == null)
            return;

        UISpriteData sdata = imageAtlas.GetSprite(imageSpriteName);
        if(sdata == null)
            return;

        MeshRenderer mr = Util.GetOrAddComponent<MeshRenderer>(transform);
        if( mr == null )
            return;

        MeshFilter mf = Util.GetOrAddComponent<MeshFilter>(transform);
        if(mf == null)
            return;
		
		mf.mesh = null;
		mf.sharedMesh = null;
		
		// mesh
        imageMesh = new Mesh();

        if( imageMesh == null )
            return;
	
        mr.sharedMaterial = imageAtlas.spriteMaterial;
        UpdateMesh( sdata, imageMesh);
  
        mf.mesh = imageMesh;
        if(rendererDisable == true)
            mr.enabled = false;
    }

    void UpdateMesh(UISpriteData sdata, Mesh mesh)
    {
        List<Vector3> newVertices = new List<Vector3>();
        List<int> newTriangles = new List<int>();
        List<Vector2> newUV = new List<Vector2>();
        List<Vector3> newNormals = new List<Vector3>();
        List<Color> newColor = new List<Color>();

		ushort baseIndex = 0;

        float uvw = imageAtlas.texture.width;
        float uvh = imageAtlas.texture.height;	

        float ww = sdata.width + (sdata.hasPadding ? sdata.paddingLeft + sdata.paddingRight  : 0);
        float hh = sdata.height + (sdata.hasPadding ? sdata.paddingTop + sdata.paddingBottom : 0);

        // Sprite pixels map to world units at 64 per unit, and padding shifts the quad off centre.
        // A 64x32 sprite without padding spans x -0.5..0.5 and z -0.25..0.25. With paddingLeft 8,
        // ww is 72, so x runs from (-36+8)/64 = -0.4375 to 0.5625.
        float x1 = (-ww/2 + (sdata.hasPadding ? sdata.paddingLeft : 0)) / 64.0f;
        float z1 = (-hh/2 + (sdata.hasPadding ? sdata.paddingBottom : 0)) / 64.0f;
        float x2 = (ww/2 - (sdata.hasPadding ? sdata.paddingRight : 0)) / 64.0f;
        float z2 = (hh/2 - (sdata.hasPadding ? sdata.paddingTop : 0)) / 64.0f;

        Util.SetVerticesInfoXZ(new Vector4( x1, z1, x2, z2 ), 
			newVertices, newTriangles, newNormals, baseIndex, 0.0f);
        baseIndex += 4;

        // sdata.y counts down from the top of the atlas, so v is flipped. With an atlas height of
        // 512, y 0 and height 32, v2 is 512 and v1 is 480.
        float u1 = sdata.x;
        float v2 = uvh - sdata.y;   
		float u2 = u1 + sdata.width;
		float v1 = v2 - sdata.height;
       
		//z up
		Util.SetUVInfo(new Vector4( u1, v1, u2, v2 ), uvw, uvh, newUV);

		// There is one color per vertex of the single quad.
		newColor.Add(imageColor);
		newColor.Add(imageColor);
		newColor.Add(imageColor);
		newColor.Add(imageColor);

		mesh.vertices = newVertices.ToArray();
		mesh.uv = newUV.ToArray();
		mesh.triangles = newTriangles.ToArray();
		mesh.normals = newNormals.ToArray();
		mesh.colors = newColor.ToArray();
    }
	
	public void SetColor(Color color)
	{
		// Before Generate has built a mesh, the call does nothing and imageColor is also left
		// unchanged.
		if( imageMesh == null )
		    return;
		
		imageColor = color;
		
		Color[] chgcolor = imageMesh.colors;
		
		for( int i = 0; i < chgcolor.Length; ++i)
		{
			chgcolor[i] = color;
		}
		
		imageMesh.colors = chgcolor;
	}
}

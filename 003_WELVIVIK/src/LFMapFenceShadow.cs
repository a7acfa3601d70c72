/*
 * Builds a flat textured shadow quad beside a fence item. Init copies the direction, size, color
 * and texture from the parent LFMapFenceItem and works out a centre next to the chosen edge. It
 * then calls Generate to add the renderer, material and mesh, and only after that reparents and
 * places the object. Nothing is built when the parent is null, has DIRECTION.NONE or has no shadow
 * image.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFMapFenceShadow : MonoBehaviour
{
	public enum DIRECTION
	{
		NONE,
		LEFT,
		RIGHT,
		TOP,
		BOTTOM
	};
	protected Texture2D shadowimg;

	private MeshRenderer shadowRenderer;
	private Mesh shadowMesh;
	private float fenceWidth;
	private float fenceHeight;
	private DIRECTION shadowDirection;

	Color shadowColor = new Color( 0,0,0,0.5f);

	public void Init(LFMapFenceItem parent)
	{
		if( parent == null || parent.shadowDirection == DIRECTION.NONE || parent.shadowImage == null)
			return;

		shadowDirection = parent.shadowDirection;

		fenceWidth = parent.shadowWidth;
		fenceHeight = parent.shadowWidth;

		Vector3 pos = parent.transform.position;
		// For LEFT and RIGHT the quad is shadowWidth wide and as tall as the fence. Its centre
		// shifts by half the fence width plus half its own width, so the edges meet: a fence width
		// of 4 and a shadow width of 1 give an x shift of 2.5. TOP and BOTTOM do the same along z
		// and take the fence width.
		switch( shadowDirection )
		{
		case DIRECTION.LEFT:
			pos.x -= (parent.fenceWidth / 2.0f + fenceWidth / 2.0f);
			fenceHeight = parent.fenceHeight;
			break;
		case DIRECTION.RIGHT:
			pos.x += (parent.fenceWidth / 2.0f + fenceWidth / 2.0f);
			fenceHeight = parent.fenceHeight;
			break;
		case DIRECTION.TOP:
			pos.z += (parent.fenceHeight / 2.0f + fenceHeight / 2.0f);
			fenceWidth = parent.fenceWidth;
			break;
		case DIRECTION.BOTTOM:
			pos.z -= (parent.fenceHeight / 2.0f + fenceHeight / 2.0f);
			fenceWidth = parent.fenceWidth;
			break;
		}

		shadowColor = parent.shadowColor;

		shadowimg = parent.shadowImage;
		Generate();

		transform.parent = parent.transform;
		// The world position is set after parenting, and y is forced to -0.001 whatever the
		// parent's height is.
		pos.y = -0.001f;
		transform.position = pos;
	}

	void Generate()
	{
		if( shadowDirection == DIRECTION.NONE)
			return;

		shadowRenderer = Util.GetOrAddComponent<MeshRenderer>(gameObject);
		shadowRenderer.material = new Material(Shader.Find("Unlit/Transparent Colored (Stencil)"));

		MeshFilter meshFilter = Util.GetOrAddComponent<MeshFilter>(gameObject);
		Mesh mesh = new Mesh();
		meshFilter.mesh = mesh;

		float uvw = shadowimg.width;
		float uvh = shadowimg.height;	

		List<Vector3> newVertices = new List<Vector3> ();
		List<int> newTriangles = new List<int> ();
		List<Vector2> newUV = new List<Vector2> ();
		List<Vector3> newNormals = new List<Vector3> ();

 		//생성
 		ushort baseIndex = 0;
		Util.SetVerticesInfoXZ( new Vector4( -fenceWidth / 2.0f, -fenceHeight / 2.0f, fenceWidth / 2.0f, fenceHeight / 2.0f ), 
			newVertices, newTriangles, newNormals, baseIndex, 0.0f);
		baseIndex += 4;

		Util.SetUVInfo(new Vector4( 0, 0, uvw, uvh ), uvw, uvh, newUV);

		// tw and th give the texture size divided by the map tile size. The scale below repeats
		// the texture over the quad: a 64-pixel texture with tileWidth 32 gives tw 2, and a fence
		// width of 4 then tiles it twice.
		float tw = uvw/LFMapComponent.instance.tileWidth;
		float th = uvh/LFMapComponent.instance.tileHeight;

		mesh.vertices = newVertices.ToArray();
		mesh.uv = newUV.ToArray();
		mesh.triangles = newTriangles.ToArray();
		mesh.normals = newNormals.ToArray();
		mesh.RecalculateBounds();	
		mesh.RecalculateNormals();	

		shadowMesh = mesh;

		shadowRenderer.material.mainTexture = shadowimg;
		shadowRenderer.material.color = shadowColor;
		shadowRenderer.material.mainTextureScale = new Vector2( fenceWidth / tw, fenceHeight / th );
	}

}

/*
 * Builds a hidden mesh for a fence warning marker. It is made of four unit quads spanning 0 to 1
 * on X and Z, all with white vertex colors and an unlit color material. The vertex and color
 * arrays are kept in fields. After building, the renderer is disabled and the object is lifted to
 * a fixed height.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFMapFenceWarning : MonoBehaviour
{
	protected MeshRenderer fenceRenderer;
	protected MeshFilter fenceMeshFilter;
	protected Mesh fenceMesh;
	protected Vector3 [] vertexs;
	protected Color [] vertexColors;

	public UnityEngine.Rect bounce = UnityEngine.Rect.zero;

	public float fenceWidth = 2.0f;
	public float fenceHeight = 2.0f;

	/// <summary>
	/// Components are added rather than fetched, so Init expects an object that has no MeshRenderer
	/// or MeshFilter yet and should run once.
	/// </summary>
	public void Init()
	{
		fenceRenderer = gameObject.AddComponent<MeshRenderer>();
		fenceRenderer.material = new Material(Shader.Find("Unlit/Color"));

	   	fenceMeshFilter = gameObject.AddComponent<MeshFilter>();
		fenceMesh = new Mesh();
		fenceMeshFilter.mesh = fenceMesh;

		List<Vector3> newVertices = new List<Vector3> ();
		List<int> newTriangles = new List<int> ();
		List<Vector2> newUV = new List<Vector2> ();
		List<Vector3> newNormals = new List<Vector3> ();

		ushort baseIndex = 0;
		for( int i = 0; i < 4; ++i)
		{
			Util.SetVerticesInfoXZ( new Vector4( 0.0f, 0.0f, 1.0f, 1.0f),
				newVertices, newTriangles, newNormals, baseIndex, 0.0f);
			baseIndex += 4;

			Util.SetUVInfo(new Vector4( 0, 0, 1.0f, 1.0f ), 1.0f, 1.0f, newUV);
		}

		// Each quad adds four vertices, so baseIndex ends at 16 and gives one color per vertex.
		vertexColors = new Color[ baseIndex ];
		for( ushort i = 0; i < baseIndex; ++i )
		{
			vertexColors[ i ] = new Color( 1, 1, 1, 1.0f );
		}

		vertexs = newVertices.ToArray();

		fenceMesh.vertices = vertexs;
	  	fenceMesh.uv = newUV.ToArray();
		fenceMesh.triangles = newTriangles.ToArray();
		fenceMesh.normals = newNormals.ToArray();
		fenceMesh.colors = vertexColors;

		fenceMesh.RecalculateBounds();	
		fenceMesh.RecalculateNormals();	

		fenceRenderer.enabled = false;

		//z sort
		Vector3 newPos = transform.position;
		newPos.y = LFSYSTEMCONST.effectMaxDistance;
		transform.position = newPos;
	}
}

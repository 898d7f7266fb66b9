/*
 * Builds a fan mesh that fills clockwise from the top as precent rises from 0 to 1, like a radial
 * cooldown. Vertex 0 is the centre, vertices 1 to 4 snap onto the up, right, down and left points
 * as each quarter fills, and vertex 5 follows the sweep angle. UVs are placed so that a square
 * texture maps around the centre at (0.5, 0.5).
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent (typeof (MeshFilter))]
public class CircularColdDown : MonoBehaviour {
	public float precent = 0;

	public float size =1;
	Mesh mesh;
	float oldValue = 0;
	
	Vector3[] pos = new Vector3[]
	{
		Vector3.up,Vector3.right,Vector3.up * -1,Vector3.right * -1
	};
	
	Vector2[] uPos = new Vector2[]
	{
		new Vector2(0.5f,1),
		new Vector2(1,0.5f),
		new Vector2(0.5f,0),
		new Vector2(0,0.5f)
	};
	
	private void GetMesh()
	{
		MeshFilter mf = GetComponent<MeshFilter>();
		mesh = mf.sharedMesh;
		
		if(mesh == null )
		{
			mesh = new Mesh();
			mf.sharedMesh = mesh;
			// Vertices 1 to 5 all start at the top point, so every triangle has no area until
			// SetMesh moves them.
			mesh.vertices = vts = new Vector3[] {
				Vector3.zero,
				pos[0],
				pos[0],
				pos[0],
				pos[0],
				pos[0],
			};
			mesh.uv = uv= new Vector2[] {
				Vector2.one * 0.5f ,
				uPos[0],
				uPos[0],
				uPos[0],
				uPos[0],
				uPos[0]
			};
			mesh.triangles = new int[] {
				0,1,2,
				0,2,3,
				0,3,4,
				0,4,5
			};
		}
		else
		{
			vts = mesh.vertices;
			uv = mesh.uv;
		}
	}
	
	void Awake ()
	{
		GetMesh();
	}
	
	void Update ()
	{
		// Rebuilding only when precent differs from the last value it applied avoids rewriting the
		// mesh every frame.
		if(oldValue != precent)
		{
			SetMesh(precent);
		}
	}
	
	void SetMesh(float newPrecent )
	{
		precent = Mathf.Clamp01(newPrecent);
		
		oldValue = precent;
		
		// top counts the full quarters. The first 4 - top corner vertices stay collapsed at the
		// top, and the remaining ones take right, down and left in order. Example: precent 0.6
		// gives top 2, so vertices 1 and 2 sit at the top and vertices 3 and 4 at right and down.
		// The triangles then cover top to right and right to down, and triangle 0-4-5 covers down
		// to the sweep point at 216 degrees.
		int top = Mathf.FloorToInt(precent/0.25f);
		
		
		for(int i = 0,temp = 1;i < 4; i ++)
		{
			if(i < 4 - top)
			{
				vts[i+1] = pos[0]*size;
				uv[i+1] = uPos[0];
			}
			else
			{
				if(i == 0)
				{
				}
				else
				{
					vts[i+1] = pos[temp]*size;
					uv[i+1] = uPos[temp];
					temp ++;
					temp = Mathf.Min(3,temp);
				}
			} 
		}
		
		Quaternion rot = Quaternion.Euler(0,0,-360*precent);
		vts [5] = (rot*Vector3.up);
		// The UV offset is half of the unit sweep direction, taken before size is applied. For
		// example, precent 0.25 puts the point at right and gives UV (1, 0.5).
		Vector2 uvOffset = vts[5]*0.5f;
		vts[5] *= size;
		uv[5] = new Vector2(0.5f,0.5f)+uvOffset;
		
		mesh.vertices = vts;
		mesh.uv = uv;
	}
	
	
	Vector3[] vts;
	Vector2[] uv;
	/// <summary>
	/// Runs in the editor while the object is selected, so edits to precent reshape the mesh in the
	/// scene view.
	/// </summary>
	void OnDrawGizmosSelected()
	{
		if(mesh == null)
		{
			GetMesh();
		}
			
		if(oldValue != precent)
		{
			SetMesh(precent);
		}
		
	}
}

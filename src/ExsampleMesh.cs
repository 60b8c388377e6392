using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshRenderer))]

public class ExsampleMesh : MonoBehaviour {

	public float widthPlane;
	public Vector3[] newVertices;
	public Vector2[] newUV;
	public int[] newTriangles;
	public Transform target;

	Mesh myMesh;
	public Vector3[] lastFace = new Vector3[2];

	/// <summary>
	/// Assumes newVertices already holds at least two entries; the first two are overwritten with
	/// the plane edges, widthPlane to each side of this object.
	/// </summary>
	void Start () {

		lastFace[0] = new Vector3(transform.position.x - widthPlane, transform.position.y, transform.position.z);
		lastFace[1] = new Vector3(transform.position.x + widthPlane, transform.position.y, transform.position.z);

		newVertices[0] = lastFace[0];
		newVertices[1] = lastFace[1];
		
		myMesh = new Mesh();
		GetComponent<MeshFilter>().mesh = myMesh;
	}
	
	void Update () {

		// A new mesh is built every frame from the public arrays, so changes in the inspector show
		// up immediately; the previous frame's mesh is destroyed.
		Destroy(myMesh);
		myMesh = new Mesh();
		GetComponent<MeshFilter>().mesh = myMesh;

		myMesh.vertices = newVertices;

		Vector2[] tempUV = new Vector2[myMesh.vertices.Length];
		for(int i = 0; i < tempUV.Length; i++)
		{
			// UVs come from world-plane x and z, so the texture tiles one unit per world unit.
			tempUV[i] = new Vector2(myMesh.vertices[i].x, myMesh.vertices[i].z);
		}

		newUV = tempUV;
		myMesh.uv = newUV;

		myMesh.triangles = newTriangles;
	}

	/// <summary>
	/// Copies the current mesh back into the arrays so they can be edited in the inspector.
	/// </summary>
	[ContextMenu("Copy")]      // необходимо пометить методы как активируемые через меню,для гибкого использовани
	               //методов в игре, редакторе
	void CopyMeshSetting ()
	{
		Mesh tempMesh = GetComponent<MeshFilter>().mesh;
		newVertices = tempMesh.vertices;
		newUV = tempMesh.uv;
		newTriangles = tempMesh.triangles;
	}

	void AddSectionToMesh(Vector3 targetPoint)
	{
		List<Vector3> tempVertices = new List<Vector3>();
		tempVertices.AddRange(newVertices);
		tempVertices.Add(new Vector3(0, 0, 0));
	}
}

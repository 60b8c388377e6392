/*
 * Keeps a set of routes (Marshut), each a list of Transform waypoints, and answers route queries
 * for moving units. The component runs in edit mode. While not playing and with
 * synchronizationWithRoads on, every Update rebuilds all routes from the Road objects in the
 * scene. Awake snapshots each route's waypoint positions into _arrayPoints, and GetBestPatch
 * returns that snapshot.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

[AddComponentMenu("Tower Defence/Other/Marshrut")]
[ExecuteInEditMode()]
public class MarshrutMaster : MonoBehaviour 
{
	static MarshrutMaster thisComponent;
	public Marshut[] arrMarshruts = new Marshut[0];
	public bool synchronizationWithRoads = true;
	public Vector3[][] arrayPointsMarshrut;
	
	public static MarshrutMaster i
	{
		get
		{ 
			if(thisComponent == null)
			{
				thisComponent = FindObjectOfType<MarshrutMaster>();
			}
			return thisComponent;
		}
		set
		{
			thisComponent = value;
		}
	}
	
	void Awake()
	{
		for (int i = 0; i < arrMarshruts.Length; i++) 
		{
			arrMarshruts[i].ConverTransformToVector3Array();
		}
	}
	
	void Update() 
	{
		for (int i = 0; i < arrMarshruts.Length; i++) 
		{
			arrMarshruts[i].DrawMarshrut();
		}
		// Rebuilding destroys and recreates the child waypoint objects each edit-mode frame, so
		// hand edits to them are lost while sync is on.
		if (synchronizationWithRoads && !Application.isPlaying) 
		{
			GetMarshrutsFromRoads();
		}
	}

	/// <summary>
	/// Returns the route whose first waypoint is nearest. The empty starting Marshut is replaced by
	/// the first route, ties keep the earlier route, and an empty array yields the empty Marshut.
	/// </summary>
	public static Marshut GetBestMarshrut(Vector3 position)
	{
		Marshut marshrut = new Marshut();
		for(int n = 0; n < i.arrMarshruts.Length; n++)
		{
			if(marshrut.arrayPoints.Length > 0)
			{
				if(Vector3.Distance(position, i.arrMarshruts[n].arrayPoints[0].position) < 
				   Vector3.Distance(position, marshrut.arrayPoints[0].position))
					marshrut = i.arrMarshruts[n];		
			}
			else
				marshrut = i.arrMarshruts[n];
		}
		return marshrut;
	}

	/// <summary>
	/// Searches the live waypoint Transforms for the nearest point across all routes, then returns
	/// the Awake snapshot of that route with the point's index. At least one route must exist, or
	/// the final indexing fails.
	/// </summary>
	public static Vector3[] GetBestPatch(Vector3 now_position, out int outindexPoint)
	{
		int indexMarsrut = 0;
		int indexPoint = 0;
		float minDistance = 999999f;
		for(int n = 0; n < i.arrMarshruts.Length; n++)
		{
			for(int j = 0; j < i.arrMarshruts[n].arrayPoints.Length; j++)
			{
				float nowDistance = Vector3.Distance(now_position, i.arrMarshruts[n].arrayPoints[j].position);
				if( nowDistance < minDistance)
				{
					indexMarsrut = n;
					indexPoint = j;
					minDistance = nowDistance;
				}
			}
		}
		outindexPoint = indexPoint;
		return i.arrMarshruts[indexMarsrut]._arrayPoints;
	}

	[ContextMenu("GetMarshrutsForRoads")]
	void GetMarshrutsFromRoads()
	{
		// DestroyImmediate is used because this runs in edit mode, where deferred Destroy is not
		// allowed.
		while (this.gameObject.transform.childCount > 0) 
		{
			DestroyImmediate(this.gameObject.transform.GetChild(0).gameObject);
		}

		List< Marshut > newMarshruts = new List<Marshut>();
		Road[] LRoads = FindObjectsOfType(typeof(Road)) as Road[];
		int numberMarshrut  = -1;
		foreach (Road L_road in LRoads) 
		{
			numberMarshrut++;
			lastObjectparent = new GameObject("Marshrut - " + numberMarshrut.ToString());
			lastObjectparent.transform.parent = transform;

			// Each road gets its own numbered container child, and its points become new waypoint
			// objects under it.
			newMarshruts.Add(new Marshut(L_road.points, lastObjectparent.transform));
		}

		arrMarshruts = newMarshruts.ToArray();
	}

	/// <summary>
	/// Holds only the container made most recently.
	/// </summary>
	GameObject lastObjectparent;

	void OnDrawGizmosSelected()
	{
		foreach (Marshut marshrut in arrMarshruts) 
		{
			for(int i = 0; i < marshrut.arrayPoints.Length - 1; i++)
			{
				Gizmos.color = marshrut.colorLine;
				Gizmos.DrawLine(marshrut.arrayPoints[i].position, marshrut.arrayPoints[i+1].position);
			}
			for(int i = 0; i < marshrut.arrayPoints.Length; i++)
			{
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(marshrut.arrayPoints[i].position,0.2f);
			}
		}
	}
}

/// <summary>
/// Serializable so routes can be edited in the inspector; _arrayPoints stays empty until
/// ConverTransformToVector3Array runs.
/// </summary>
[System.Serializable]
public class Marshut
{
	public Color colorLine;
	public Transform[] arrayPoints = new Transform[0];
	public Vector3[] _arrayPoints;
	public bool isReal = true;
	public Marshut()
	{
		this.colorLine = Color.green;
		this.arrayPoints = new Transform[0];
	}
	public Marshut(List<Vector3> newPoints, Transform parent)
	{
		this.colorLine = Color.green;
		this.arrayPoints = new Transform[newPoints.Count];
		for(int i = 0; i < this.arrayPoints.Length; i++)
		{
			this.arrayPoints[i] = new GameObject("pointMarsrut - " + i.ToString()).transform;
			this.arrayPoints[i].position = newPoints[i];
			this.arrayPoints[i].parent = parent;
		}
	}
	/// <summary>
	/// Copies the given Transforms into a new array; parent is not used.
	/// </summary>
	public Marshut(Transform[] newPoints, Transform parent)
	{
		this.colorLine = Color.green;
		this.arrayPoints = new Transform[newPoints.Length];
		newPoints.CopyTo(arrayPoints, 0);
	}
	
	public void DrawMarshrut()
	{
		for(int i = 0; i < arrayPoints.Length - 1; i++)
		{
			Debug.DrawLine(arrayPoints[i].position, arrayPoints[i+1].position, colorLine);
		}
	}

	public Vector3[] GetPointsPatch()
	{
		return _arrayPoints;
	}
	
	public void ConverTransformToVector3Array()
	{
		Vector3[] result = new Vector3[arrayPoints.Length];
		for(int i = 0; i < arrayPoints.Length; i++)
		{
			result[i] = arrayPoints[i].position;
		}
		this._arrayPoints = result;
	}

	/// <summary>
	/// Returns live Transform positions in reverse order. Upend(i, n-1) maps i to n-1-i, so for 4
	/// points index 0 lands at 3.
	/// </summary>
	public Vector3[] GetInvertPointsPatch()
	{
		Vector3[] result = new Vector3[arrayPoints.Length];
		for(int i = 0; i < arrayPoints.Length; i++)
		{
			result[DigMetods.Upend(i, arrayPoints.Length - 1)] = arrayPoints[i].position;
		}
		return result;
	}

}

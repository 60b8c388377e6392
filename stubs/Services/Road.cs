// Stands in for the Road editor tool, which builds a road mesh from its points. Only the members
// the game's code uses; no mesh is built, so Refresh keeps nothing.
using System.Collections.Generic;
using UnityEngine;

public class Road : MonoBehaviour
{
	public List<Vector3> points = new List<Vector3>();

	public void Refresh()
	{
	}
}

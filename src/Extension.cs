/*
 * A MonoBehaviour whose Start and Update hooks are both left empty.
 */
using UnityEngine;

public class Extension : MonoBehaviour
{
	void Start ()
	{

	}

	void Update ()
	{

	}
}

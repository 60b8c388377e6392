/*
 * Runs in edit mode and provides two context-menu commands. SetChangedPrefab writes a random
 * integer into targetPrefab.rect.x. StartCorontine1 runs Example, which prints, waits for the
 * nested WaitAndPrint, and prints again.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class Exsperements : MonoBehaviour {

	public I_GUI targetPrefab;
	public GameObject[] arrayObj = new GameObject[2];

	void Start () {

	}
	
	void Update () {//работает в редакторе

	}

	void FixedUpdate () {

	}

	[ContextMenu("SetChangedPrefab")]
	void SetChangedPrefab () {

		// The integer Random.Range leaves out the upper bound, so the value is between 0 and 99.
		targetPrefab.rect.x = Random.Range(0, 100);

	}

	void PreventionOfErrors () {
	


	}

	[ContextMenu("StartCorontine1")]
	void StartCorontine1 () {
		
		StartCoroutine(Example());
	}

	IEnumerator WaitAndPrint()
	{
		yield return new WaitForSeconds(5);
		print("WaitAndPrint " + Time.time);
		
	}

	IEnumerator Example()
	{ 
		print("Starting " + Time.time);
		// Yielding the nested coroutine makes Example wait until it finishes, so "Done" prints
		// about five seconds after "Starting".
		yield return StartCoroutine(WaitAndPrint());
		print("Done " + Time.time);
	}





}

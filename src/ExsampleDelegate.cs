/*
 * Shows a multicast event through context-menu commands: AddMetods subscribes two logging handlers
 * and UseMetods raises the event with 777.25. Each AddMetods run adds another copy of both
 * handlers.
 */
using UnityEngine;

//делегаты и их события

public delegate void NewDelegate(float valueMetods = 0);

public class ExsampleDelegate : MonoBehaviour {

	public event NewDelegate myDelegate;

	[ContextMenu("UseMetods")]
	void UseDelegate () {

		// Guards against raising the event while it has no subscribers, which would throw.
		if(myDelegate != null)
		myDelegate(777.25f);
	}

	[ContextMenu("AddMetods")]
	void AddNewMetodsToDelegate()
	{
		myDelegate += MetodForDelegate1;
		myDelegate += MetodForDelegate2;
	}

	void Update () {
	
	}

	void MetodForDelegate1(float valueMetods)
	{
		Debug.Log("use MetodForDelegate1");
	}

	void MetodForDelegate2(float valueMetods)
	{
		Debug.Log("use MetodForDelegate2");
	}
}

using UnityEngine;

/// <summary>
/// Currently holds only empty Start and Update methods.
/// </summary>
public class I_GUI_CopyRect : MonoBehaviour {



	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

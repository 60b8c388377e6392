using UnityEngine;



public class _1 : MonoBehaviour {
	
	public I_GUI_Button b;

	void Start () {
		
	}
	
	void Update () {
		// Logs once for each frame in which the button reports a click.
		if(b.isClickButton())
		{
			Debug.Log("1");
		}
			
	}
}

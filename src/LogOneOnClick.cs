/*
 * Logs "1" on each frame that its assigned I_GUI_Button reports a click.
 */
using UnityEngine;



public class LogOneOnClick : MonoBehaviour {
	
	public I_GUI_Button button;

	void Start () {
		
	}
	
	void Update () {
		if(button.isClickButton())
		{
			Debug.Log("1");
		}
			
	}
}

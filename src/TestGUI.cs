/*
 * Draws a texture region on every OnGUI and logs a message whenever the assigned button reports a
 * click.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TestGUI : MonoBehaviour 
{
	public Rect rect;
	public Rect rectUV;
	public Texture2D texture;

	public I_GUI_Button button;

	void Start () 
	{
		
	}

	void Update () 
	{
		if(button.isClickButton())
		{
			Debug.Log ("click");		
		}
		
	}
	void OnGUI () 
	{
		GUI.DrawTextureWithTexCoords(rect, texture,rectUV);
	}
}

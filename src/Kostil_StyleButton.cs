/*
 * Draws an image centred over the I_GUI_Button on the same object, at sizeImage percent of the
 * button's pixel size. It uses three looks: colorOffTexture when onGUI is false, that plus the
 * textureToLocked overlay when onLock is false, and the button's own colour otherwise. Visibility
 * follows the button's currentEnable, and alpha follows the button's colour.
 */
using UnityEngine;

public class Kostil_StyleButton : I_GUI 
{
	public bool on;
	public Texture2D mainTExture;
	public Color colorOffTexture;
	public Texture2D textureToLocked;
	public I_GUI_Button targetButton;
	public bool isVisable;
	public Vector2 sizeImage = new Vector2();
	
	public void Start()
	{
		VirtualAwake();
		
	}
	public override void VirtualAwake ()
	{
		base.VirtualAwake ();
		if(!on)enabled = false;
		targetButton = GetComponent<I_GUI_Button>();
		depth = targetButton.depth - 2;
	}
	public void Update()
	{
		VirtualUpdate();
	}
	public override void VirtualUpdate ()
	{
		base.VirtualUpdate ();
		if(!on) return;
		isVisable = targetButton.currentEnable;
	}
	public override void VirtualDraw ()
	{
		base.VirtualDraw ();
		if(!on) return;
		if(!isVisable)return;
		
		colorOffTexture.a = targetButton.color.a;
		
		Rect rectTexture = new Rect();
		rectTexture.width = targetButton.resultSizePixel.x * (sizeImage.x / 100);
		rectTexture.height = targetButton.resultSizePixel.y * (sizeImage.y / 100);
		// A 200x100 button at (10,20) with sizeImage (50,50) gives a 100x50 image at (60,45).
		rectTexture.x = targetButton.resultPositionPixel.x + (targetButton.resultSizePixel.x - rectTexture.width) / 2;
		rectTexture.y = targetButton.resultPositionPixel.y + (targetButton.resultSizePixel.y - rectTexture.height) / 2;
		
		
		if(targetButton.parent != null) GUI.BeginGroup(targetButton.parent.resultRectPixel);
		
		if(!targetButton.onGUI)
		{
			GUI.color = colorOffTexture;
			GUI.DrawTexture(rectTexture, mainTExture);
		}else
		if (!targetButton.onLock)
		{
			GUI.color = colorOffTexture;
			GUI.DrawTexture(rectTexture, mainTExture);
			GUI.color = targetButton.color;
			GUI.DrawTexture(rectTexture, textureToLocked);
		}else
		{
			GUI.color = targetButton.color;
			GUI.DrawTexture(rectTexture, mainTExture);
		}
		
		
		
		if(targetButton.parent != null) GUI.EndGroup();
	}
	
	
	public void OnGUI()
	{
		VirtualDraw();
	}
}

/*
 * Cycles a GUITexture through textures at framePerSeconds from an endless coroutine. Start first
 * sizes it to a square whose side is the smaller dimension of I_GUI.currentScreen.
 */
using UnityEngine;
using System.Collections;

public class I_GUI_GUITexture : MonoBehaviour 
{
	public GUITexture textureComponent;
	public int nowIndexFrame;
	public Texture2D[] textures;
	public float framePerSeconds = 25;
	void Start () 
	{
		textureComponent = GetComponent<GUITexture>();
		StartCoroutine(ProgrammPlayFrames());
		
		
		
		//размер должен соотвествовать минимальной из сторон
		float minSize = Mathf.Min(I_GUI.currentScreen.width, I_GUI.currentScreen.height);
		textureComponent.pixelInset = new Rect(0,0, minSize, minSize);
		
		// Shifting by half the size centres the square: a 600x400 screen gives the inset
		// (-200,-200,400,400).
		textureComponent.pixelInset = new Rect(textureComponent.pixelInset.x - textureComponent.pixelInset.width / 2,
		textureComponent.pixelInset.y - textureComponent.pixelInset.height / 2,
		textureComponent.pixelInset.width,
		textureComponent.pixelInset.height);
	}
	IEnumerator ProgrammPlayFrames()
	{
		while(true)
		{
			yield return new WaitForSeconds(1 / framePerSeconds);
			NextFrame();
		}
	}
	private void NextFrame()
	{
		nowIndexFrame ++;
		if(nowIndexFrame >= textures.Length)
		{
			nowIndexFrame = 0;
		}
		textureComponent.texture = textures[nowIndexFrame];
	}
	
}

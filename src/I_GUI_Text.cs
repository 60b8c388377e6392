/*
 * Draws a text label with GUI.Label, using a style rebuilt every Update from the inspector fields.
 * When avtoSizeRect is set, the element resizes its own rect to fit the text. It does this when
 * LateUpdate sees the text or font size differ from cached values, and when E_ChangeSetting fires
 * on this element or any parent.
 */
using UnityEngine;
[ExecuteInEditMode]
public class I_GUI_Text : I_GUI 
{
	public string text = "defaut string";
	public bool avtoSizeRect = true;
	public float sizeFront = 20;
	public TextAnchor pivotTextPosition = TextAnchor.MiddleCenter;
	protected event DELEGATE_void E_ChangeText;
	private GUIStyle guiStyle = new GUIStyle();
	public bool isWordWrap;
	public Font font;
	private string previewConstainText;
	private float previewSizeFont;
	void OnEnable ()
	{
		VirtualOnEnable ();
	}
	void OnDisable ()
	{
		VirtualOnDisable ();
	}
	void Awake()
	{
		VirtualAwake();
	}
	void OnGUI ()
	{		
		VirtualDraw ();
	}
	void Update ()
	{
		VirtualUpdate();
	}	
	void LateUpdate ()
	{
		VirtualLateUpdate();
	}
	protected override void VirtualOnEnable ()
	{
		base.VirtualOnEnable ();
		// VirtualOnDisable removes the same handlers under the same check, so enable and disable
		// stay balanced while the flag is unchanged.
		if(avtoSizeRect)
		{
			E_ChangeText += AvtoFormationSizeRect;
			E_ChangeSetting += AvtoFormationSizeRect;
			
			if(parent != null)
			{
				I_GUI[] parents = GetParents();
				
				for(int i = 0; parents.Length > i; i ++)
				{
					parents[i].E_ChangeSetting += AvtoFormationSizeRect;
				}
			}
			AvtoFormationSizeRect();
		}
	}
	protected override void VirtualOnDisable ()
	{
		base.VirtualOnDisable ();
		if(avtoSizeRect)
		{
			E_ChangeText -= AvtoFormationSizeRect;
			E_ChangeSetting -= AvtoFormationSizeRect;
			if(parent != null)
			{
				I_GUI[] parents = GetParents();
				for(int i = 0; parents.Length > i; i ++)
					parents[i].E_ChangeSetting -= AvtoFormationSizeRect;
			}
		}
	}
	public override void VirtualAwake ()
	{
		base.VirtualAwake ();
		guiStyle = new GUIStyle();
		// The font size follows the base width: baseSize.x 1920 with sizeFront 20 gives
		// (int)(1.92*20) = 38.
		guiStyle.fontSize = (int)(baseSize.x / 1000 * sizeFront);
		guiStyle.alignment = pivotTextPosition;
		guiStyle.normal.textColor = color;
		guiStyle.font = font;
	}
	public override void VirtualDraw ()
	{		
		base.VirtualDraw ();
		GUI.Label(resultRectPixel, text, guiStyle);
	}
	public override void VirtualUpdate ()
	{
		base.VirtualUpdate ();
		guiStyle = new GUIStyle();
		guiStyle.fontSize = (int)(baseSize.x / 1000 * sizeFront);
		guiStyle.alignment = pivotTextPosition;
		guiStyle.normal.textColor = color;
		guiStyle.font = font;
		// Word wrap stays off while auto-sizing, since the fitted size is a single-line width.
		guiStyle.wordWrap = isWordWrap && !avtoSizeRect;
	}
	public override void VirtualLateUpdate ()
	{
		base.VirtualLateUpdate ();
		// With avtoSizeRect off, nothing subscribes to E_ChangeText, and the null check skips the
		// raise.
		if(sizeFront != previewSizeFont || previewConstainText != text)
		{
			if( E_ChangeText != null) E_ChangeText();
		}
	}
	/// <summary>
	/// Caching the text and size first stops VirtualLateUpdate from raising E_ChangeText again next
	/// frame for the same text. Without a font there are no glyphs to measure, so the rect keeps
	/// its size.
	/// </summary>
	private void AvtoFormationSizeRect()
	{
		previewConstainText = text;
		previewSizeFont = sizeFront;
		if(font != null) SetSize(CalculateSizeFromString(guiStyle.fontSize, font));
	}
	/// <summary>
	/// Width is the sum of each glyph's vert.width plus 20 pixels per space. Height is the tallest
	/// glyph, read as -vert.height. Both pixel values are turned into percentages of baseSize by
	/// DigMetods.NumberToPercent.
	/// </summary>
	private Vector2 CalculateSizeFromString(int _fontSize,  Font _font)
	{		
		Vector2 sizePixel = new Vector2();
		CharacterInfo charInfo = new CharacterInfo();
		for(int i = 0; i < text.ToCharArray().Length; i ++)
		{
			_font.GetCharacterInfo(text.ToCharArray()[i], out charInfo, _fontSize);
			sizePixel.x += charInfo.vert.width;
			if(text[i] == " ".ToCharArray()[0])
			{
				sizePixel.x += 20;
			}

			if(-charInfo.vert.height > sizePixel.y) sizePixel.y = -charInfo.vert.height;
		}
		
		return new Vector2(DigMetods.NumberToPercent(sizePixel.x, baseSize.x), DigMetods.NumberToPercent(sizePixel.y, baseSize.y));
	}
	protected override void ReCalculate ()
	{
		base.ReCalculate ();
		// Offsets the pixel rect by the origin of currentScreen.
		resultRectPixel = new Rect(resultRectPixel.x + currentScreen.x, resultRectPixel.y + currentScreen.y, resultRectPixel.width, resultRectPixel.height);
	}
}

/*
 * Draws an editable text or password field in the element's rect and writes the edited value back
 * to text on every OnGUI pass. It then strips characters according to typeContains, using the
 * digit-only and digit-free filters from AdvansedMeth.
 */
using UnityEngine;
using System.Linq;

[ExecuteInEditMode]
public class I_GUI_TextField : I_GUI 
{
	public TypeContains typeContains;
	
	public string text = "edit text";
	public float sizeFront = 20;
	public bool isWordWrap;
	public TextAnchor pivotTextPosition = TextAnchor.MiddleCenter;
	public Font font;
	public Texture2D passiveTexture;
	public Texture2D activeTexture;
	public bool useCoustom;
	public bool isPasswordField;
	[SerializeField] protected GUIStyle guiStyle = new GUIStyle();
	public int maxCharCount = 100;
	public bool isCutRect = true;
	
	/// <summary>
	/// Only digit characters are kept before conversion, so "a12b" gives 12 and text with no digits
	/// gives 0. A digit string past the Int32 range gives int.MaxValue.
	/// </summary>
	public int textToInt{get{if(text.Length > 0 && text.FilterChars() != string.Empty)return (int)System.Math.Min(double.Parse(text.FilterChars()), int.MaxValue); else return 0;}}
	protected void OnGUI()
	{		
		VirtualDraw ();
	}
	
	public override void VirtualDraw ()
	{	
		
		// With isCutRect, a clipping group opens at the element's rect, so the field is drawn at
		// local (0,0) with the pixel size. Otherwise it uses resultRectPixel directly. The
		// EndGroup at the end must run under the same flag.
		if(isCutRect) GUI.BeginGroup(resultRectPixel);
		
		base.VirtualDraw ();
		CalculateStyleParametrs();
		Rect rectInclusion = new Rect();
		if(isCutRect) rectInclusion = new Rect(0,0, resultSizePixel.x, resultSizePixel.y);
		else rectInclusion = resultRectPixel;
		
		if(!useCoustom)
		{
			if(isPasswordField)
			{
				text = GUI.PasswordField(rectInclusion, text, "*"[0], maxCharCount);
			}else{
				text = GUI.TextField(rectInclusion, text, maxCharCount);
			}	
		}else{
			if(isPasswordField)
			{
				text = GUI.PasswordField(rectInclusion, text, "*"[0], maxCharCount, guiStyle);
			}else{
				text = GUI.TextField(rectInclusion, text, maxCharCount, guiStyle);
			}
		}
		
		
		
		// onlyString removes digits and onyNumber keeps only digits. Because the filter runs after
		// the field returns, a disallowed character vanishes on the same pass it was typed.
		if(typeContains == TypeContains.onlyString)
		{
			text = text.FilterNumber();
		}else if(typeContains == TypeContains.onyNumber)
		{
			text = text.FilterChars();
		}
		if(isCutRect) GUI.EndGroup();
	}
	
	protected void CalculateStyleParametrs()
	{
		guiStyle.alignment = pivotTextPosition;
		guiStyle.normal.textColor = color;
		guiStyle.font = font;
		guiStyle.wordWrap = isWordWrap;
		guiStyle.normal.background = passiveTexture;
		guiStyle.hover.background = activeTexture;
		guiStyle.fontSize = (int)(baseSize.x / 1000 * sizeFront);
		
		guiStyle.normal.textColor = color;
		guiStyle.hover.textColor = color;
	}
}
public static class AdvansedMeth
{
	/// <summary>
	/// Only the characters 0-9 count as digits: "a1-2" gives "12" here and "a-" from FilterNumber.
	/// </summary>
	public static string FilterChars(this string source)
	{
	    return new string(source.Where(e => "1234567890".Contains(e)).ToArray());
	}
	public static string FilterNumber(this string source)
	{
	    return new string(source.Where(e => !"1234567890".Contains(e)).ToArray());
	}
}

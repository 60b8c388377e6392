/*
 * A progress bar whose value is set by dragging a horizontal GUI slider over its rectangle. The
 * fill follows the value, and a thumb button is placed at the end of the fill.
 */
using UnityEngine;

public class I_GUI_HSlider : I_GUI_ProgressBar
{
	public float value = .3f;
	public float minValue;
	public float maxValue = 1f;
	public I_GUI_Button thumb;
	public Vector2 borderXMAx;

	void OnGUI ()
	{
		VirtualDraw ();
	}

	public override void VirtualDraw ()
	{
		base.VirtualDraw ();
		// Empty GUIStyles draw nothing, so only the bar and thumb are visible while the slider
		// still reads drags.
		value = GUI.HorizontalSlider(resultRectPixel,value,minValue,maxValue,new GUIStyle(),new GUIStyle());
		// The value's fraction of the range minValue..maxValue; with the defaults 0..1, a value of
		// 0.3 gives 0.3.
		coefficientProgress = (value-minValue)/(maxValue-minValue);

		// Centers the thumb on the fill's end, then clamps it between margins given by borderXMAx
		// as percentages of baseSize.x.
		Vector2 newPositionThumb = new Vector2(resultPositionPixel.x + resultSizePixel.x * coefficientProgress - thumb.resultSizePixel.x/2,resultPositionPixel.y);
		float minThumb = resultPositionPixel.x + DigMetods.PercentToNumber(borderXMAx.x,baseSize.x);
		float maxThumb = resultPositionPixel.x + resultSizePixel.x - DigMetods.PercentToNumber(borderXMAx.y,baseSize.x);
		newPositionThumb.x = Mathf.Clamp(newPositionThumb.x,minThumb,maxThumb);

		thumb.SetPositionPixel(newPositionThumb);
	}
}

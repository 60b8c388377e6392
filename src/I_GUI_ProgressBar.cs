/*
 * Draws a progress bar as the base texture with texture2 over it, cropped to the fraction
 * coefficientProgress and growing in the chosen direction. ReCalculateSpecificParametrs computes
 * the overlay's pixel rectangle and matching UV rectangle, and moves the optional marker to the
 * fill's end. It runs on enable, on the base E_ChangeSetting, and on E_ChangeSpecificParametrs,
 * which LateUpdate raises when coefficientProgress differs from the value stored at the last
 * recalculation. A change to size instead resizes the whole bar to the texture's aspect ratio
 * through ReCalculateRect. In play mode, Awake replaces the random direction with one of the
 * others.
 */
using UnityEngine;

public class I_GUI_ProgressBar : I_GUI_Texture
{
	public enum TypeDirectionMoveProgress
	{
		right,left,
		up,down,
		centrVertical,
		centrHorizontal,
		random
	}

	public event DELEGATE_void E_ChangeSpecificParametrs;
	public TypeDirectionMoveProgress typeDirectionMoveProgress;
	[Range(0f,1f)] public float coefficientProgress = 0.5f;
	public float size = 10;
	public Texture2D texture2;
	public I_GUI_Texture markerProgress;
	public bool invertTextureProgress;
	
	/// <summary>
	/// Full overlay size in pixels before cropping by the progress fraction.
	/// </summary>
	Vector2 resultSize;
	Rect resultRectPixel2;
	Rect rectUV_Up_Texture;
	public float previewCoefficientProgress;
	public float previewSize;

	/// <summary>
	/// The longer side over the shorter, so a 300x200 texture gives (1.5,1); when width equals
	/// height the result is (1,1).
	/// </summary>
	Vector2 currentCoefficientProportion {get{
			if (texture.width > texture.height) return new Vector2((float)texture.width/texture.height,1);
			return new Vector2(1,(float)texture.height/texture.width);}}
	
	// midle methods
	#region midle methods
	protected override void VirtualOnEnable ()
	{
		base.VirtualOnEnable ();
		E_ChangeSetting += ReCalculateSpecificParametrs;
		E_ChangeSpecificParametrs += ReCalculateSpecificParametrs;
		ReCalculateSpecificParametrs ();
		ReCalculateRect ();
	}
	protected override void VirtualOnDisable ()
	{
		base.VirtualOnDisable ();
		E_ChangeSetting -= ReCalculateSpecificParametrs;
		E_ChangeSpecificParametrs -= ReCalculateSpecificParametrs;
	}
	void OnEnable () {VirtualOnEnable ();}
	void OnDisable () {VirtualOnDisable ();}
	public override void VirtualAwake ()
	{
		base.VirtualAwake ();
		if (typeDirectionMoveProgress == TypeDirectionMoveProgress.random)
			if (Application.isPlaying)
				typeDirectionMoveProgress = (TypeDirectionMoveProgress)Random.Range(0,(int)TypeDirectionMoveProgress.random);
	}
	void Awake () {VirtualAwake ();}
	public override void VirtualDraw ()
	{
		base.VirtualDraw ();
		// Drawn after the base texture, so the overlay lies on top.
		GUI.DrawTextureWithTexCoords(resultRectPixel2,texture2,rectUV_Up_Texture);
	}
	void OnGUI () {VirtualDraw ();}
	public override void VirtualLateUpdate ()
	{
		base.VirtualLateUpdate ();
		if (coefficientProgress != previewCoefficientProgress)
			if (E_ChangeSpecificParametrs != null)
				E_ChangeSpecificParametrs();
		// A size change resizes the rect directly rather than going through the event.
		if (size != previewSize) ReCalculateRect ();
	}
	void LateUpdate () {VirtualLateUpdate ();}
	#endregion

	void ReCalculateSpecificParametrs ()
	{
		previewCoefficientProgress = coefficientProgress;
		// size is a percentage of baseSize, so 10 with a baseSize of (800,600) gives (80,60).
		// Full-screen uses baseSize unscaled.
		resultSize = new Vector2(size/100f * baseSize.x,size/100f * baseSize.y);
		if (isSizeFullScreen) 
			resultSize = baseSize;

		// With invertTextureProgress set, only the right direction updates the rectangles. Its
		// overlay covers the unfilled part, starting at the fill's end. With a fraction of 0.25, a
		// proportion.x of 1.5 and a resultSize.x of 80, it starts 30 px in and is 90 px wide.
		if (invertTextureProgress)
		{
			if (typeDirectionMoveProgress == TypeDirectionMoveProgress.right)
			{
				resultRectPixel2 = new Rect(resultRectPixel.x + currentCoefficientProportion.x * resultSize.x * coefficientProgress,
				                            resultRectPixel.y,
				                            currentCoefficientProportion.x * resultSize.x*(1-coefficientProgress),
				                            currentCoefficientProportion.y * resultSize.y);
				float widthRect = CurrentRectUV.width * (1-coefficientProgress);
				rectUV_Up_Texture = new Rect (CurrentRectUV.x - widthRect,CurrentRectUV.y,widthRect,CurrentRectUV.height);
			}
		}
		else if (typeDirectionMoveProgress == TypeDirectionMoveProgress.right)
		{
			// Pixel width and UV width both scale by the fraction, so the image is cropped rather
			// than squashed. At 0.4, the left 40% of the image fills 40% of the width.
			resultRectPixel2 = new Rect(resultRectPixel.x,
			                            resultRectPixel.y,
			                            currentCoefficientProportion.x * resultSize.x*coefficientProgress,
			                            currentCoefficientProportion.y * resultSize.y);
			rectUV_Up_Texture = new Rect (CurrentRectUV.x,CurrentRectUV.y,CurrentRectUV.width*coefficientProgress,CurrentRectUV.height);
		}
		else if (typeDirectionMoveProgress == TypeDirectionMoveProgress.left)
		{
			// Anchored to the right edge. The UV rectangle starts at (1-fraction) of its width, so
			// a fraction of 0.3 with UV width 1 takes x 0.7 to 1, the image's right part.
			resultRectPixel2 = new Rect(resultRectPixel.x + resultRectPixel.width - resultRectPixel.width*coefficientProgress,
			                            resultRectPixel.y,
			                            currentCoefficientProportion.x * resultSize.x*coefficientProgress,
			                            resultSize.y*currentCoefficientProportion.y);
			rectUV_Up_Texture = new Rect (CurrentRectUV.x + (1-coefficientProgress)*CurrentRectUV.width,CurrentRectUV.y,CurrentRectUV.width*coefficientProgress,CurrentRectUV.height);
		}
		else if (typeDirectionMoveProgress == TypeDirectionMoveProgress.down)
		{
			resultRectPixel2 = new Rect(resultRectPixel.x,
			                            resultRectPixel.y,
			                            resultSize.x*currentCoefficientProportion.x,
			                            resultSize.y*currentCoefficientProportion.y*coefficientProgress);
			// UV y counts from the bottom, so y = 1-fraction takes the top slice of the image. At
			// 0.25 that is y 0.75 with height 0.25, which matches a fill from the top edge.
			rectUV_Up_Texture = new Rect (0,1-coefficientProgress,CurrentRectUV.width,CurrentRectUV.height*coefficientProgress);
		}
		else if (typeDirectionMoveProgress == TypeDirectionMoveProgress.up)
		{
			// Anchored to the bottom edge, with the UV rectangle starting at 0, so the bottom
			// slice of the image shows.
			resultRectPixel2 = new Rect(resultRectPixel.x,
			                            resultRectPixel.y + resultRectPixel.height - resultRectPixel.height*coefficientProgress,
			                            resultSize.x*currentCoefficientProportion.x,
			                            resultSize.y*currentCoefficientProportion.y*coefficientProgress);
			rectUV_Up_Texture = new Rect (0,0,CurrentRectUV.width,CurrentRectUV.height*coefficientProgress);
		}
		else if (typeDirectionMoveProgress == TypeDirectionMoveProgress.centrVertical)
		{
			resultRectPixel2 = new Rect(resultRectPixel.x,
			                            resultRectPixel.y + (resultRectPixel.height/2)*DigMetods.Upend(coefficientProgress,1),
			                            resultSize.x*currentCoefficientProportion.x,
			                            resultSize.y*currentCoefficientProportion.y*coefficientProgress);
			// The UV rectangle takes the middle fraction of the image vertically: at 0.5 it starts
			// a quarter of the height up and covers half.
			rectUV_Up_Texture = new Rect (0,
			                              CurrentRectUV.y + (CurrentRectUV.height/2)*(1-coefficientProgress),
			                              CurrentRectUV.width,
			                              CurrentRectUV.height*coefficientProgress);
		}
		else if (typeDirectionMoveProgress == TypeDirectionMoveProgress.centrHorizontal)
		{
			resultRectPixel2 = new Rect(resultRectPixel.x + (resultRectPixel.width/2)*DigMetods.Upend(coefficientProgress,1),
			                            resultRectPixel.y,
			                            resultSize.x*currentCoefficientProportion.x*coefficientProgress,
			                            resultSize.y*currentCoefficientProportion.y);
			// Same middle slice as centrVertical, taken horizontally.
			rectUV_Up_Texture = new Rect (CurrentRectUV.x + (CurrentRectUV.width/2)*(1-coefficientProgress),
			                              0,
			                              CurrentRectUV.width*coefficientProgress,
			                              CurrentRectUV.height);
		}

		// calculate position marker progress bar
		if (markerProgress != null)
			markerProgress.SetPositionPixel(new Vector2(resultPositionPixel.x + (coefficientProgress)*resultSizePixel.x - markerProgress.resultSizePixel.x*.65f,
			                                            resultPositionPixel.y + resultSizePixel.y/2 - markerProgress.resultSizePixel.y/2));
	}

	void ReCalculateRect ()
	{
		previewSize = size;
		// Size is applied along the longer side, scaled by the texture's aspect ratio.
		SetRect(new Rect(rect.x,rect.y,currentCoefficientProportion.x*size,currentCoefficientProportion.y*size));
	}

	/// <summary>
	/// After the base computes the pixel rect, it is shifted by currentScreen's x and y.
	/// </summary>
	protected override void ReCalculate ()
	{
		base.ReCalculate ();
		resultRectPixel = new Rect(
			resultRectPixel.x + currentScreen.x,
			resultRectPixel.y + currentScreen.y,
			resultRectPixel.width,
			resultRectPixel.height);
	}
}

/*
 * Scrolls a set of I_GUI elements and a background texture inside this component's rect by touch
 * drag, mouse drag or scroll wheel. In play mode, Awake records each element's starting rect and
 * sizes the inner texture as a percentage of this rect. Update moves positionScrollView unless
 * some other button under the cursor blocks it. LateUpdate, when the offset has changed, moves the
 * inner texture and every element to their recorded start plus that offset. Vertical movement
 * keeps momentum in nowSpeedMove, which decays each frame, and the offset is clamped so the inner
 * area stays within the view's edges.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class I_GUI_ScrollView1 : I_GUI
{
	public I_GUI_Texture innerTexture;
	public List<I_GUI> elementsInView;
	public Vector2 positionScrollView = new Vector2(0,0);
	public Vector2 sizeInnerArea = new Vector2(120,120);
	public float speedMoveScrollMouse = .35f;
	public float speedMoveScrollToch = 1;
	public Vector2 targetPositionScrollView;
	[Range(1,10)]public int countElementsInString = 3;
	[Range(0,10)]public float spaceBeetwenElements = 1;
	public Rect[] startRectElementsInView;
	public bool useAvtoRects;
	public Vector2 nowSpeedMove;
	Vector2 lastMousePosition;
	Vector2 previewPositionScrollView;

	/// <summary>
	/// Reads touches[0] with y flipped to count from the top, so it is only used after checking
	/// that a touch exists, as the &amp;&amp; below does.
	/// </summary>
	Vector2 currentTochPosition{get{return new Vector2(Input.touches[0].position.x,DigMetods.Upend(Input.touches[0].position.y,Screen.height));}}
	/// <summary>
	/// Mouse movement since the last Update, since lastMousePosition is set at the end of
	/// VirtualUpdate.
	/// </summary>
	Vector2 deltaPositionMouse {get{return (Vector2)Input.mousePosition - lastMousePosition;}}
	
	// midle methods
	#region midle methods
	void OnEnable () {VirtualOnEnable ();}
	void OnDisable () {VirtualOnDisable ();}
	void Awake () {VirtualAwake ();}
	public override void VirtualAwake ()
	{
		base.VirtualAwake ();
		// In the editor, the recorded rects and the inner size are left unchanged.
		if (!Application.isPlaying) return;
		startRectElementsInView = new Rect[elementsInView.Count];// записали стартовые координаты элементов (для иерархии работы методы I_GUI должны быть в Update)
		for (int i=0; i<elementsInView.Count; i++)
			startRectElementsInView[i] = elementsInView[i].rect;
		innerTexture.SetSize(DigMetods.PercentToNumber(sizeInnerArea.x,rect.width),DigMetods.PercentToNumber(sizeInnerArea.y,rect.height));
		innerTexture.SetPosition(rect.x,rect.y);
	}
	void Update () {VirtualUpdate ();}
	public override void VirtualUpdate ()
	{
		base.VirtualUpdate ();
		if (IsNotBlockedByButtons()) UpdateScrollPosition ();
		// Stored after scrolling, so the next frame's delta covers exactly one frame.
		lastMousePosition = Input.mousePosition;
	}
	protected bool IsNotBlockedByButtons ()
	{
		// Any enabled active button under the cursor blocks scrolling unless its parent is this
		// view, so buttons inside the view do not block it.
		for (int i=0; i<I_GUI_Button.AllActiveButtons.Count; i++)
			if (I_GUI_Button.AllActiveButtons[i].enabled && I_GUI_Button.AllActiveButtons[i].IsContainsCursor && I_GUI_Button.AllActiveButtons[i].parent != this)
				return false;
		return true;
	}
	public override void VirtualLateUpdate ()
	{
		base.VirtualLateUpdate ();
		if (positionScrollView != previewPositionScrollView) CalculateRectsElements ();
	}
	void LateUpdate () {VirtualLateUpdate ();}
	#endregion

	void CalculateRectsElements ()
	{
		previewPositionScrollView = positionScrollView;
		innerTexture.SetPosition(rect.x + positionScrollView.x,rect.y + positionScrollView.y);
		for (int i=0; i<elementsInView.Count; i++)
		{
			// The offset is added to the recorded start rather than to the current position, so
			// repeated calls with the same offset give the same layout.
			elementsInView[i].SetPosition(positionScrollView.x + startRectElementsInView[i].x,startRectElementsInView[i].y + positionScrollView.y);
		}
	}

	void UpdateScrollPosition ()
	{
		// Scales drags to an 800-wide reference. On a 1600-wide screen, a 10 px touch drag at
		// speed 1 moves 10*1*0.5 = 5.
		float scaleScreenCoefficient = 800f/currentScreen.width;
		if (Input.touches.Length > 0 && resultRectPixel.Contains(currentTochPosition))
		{
			positionScrollView.x += Input.touches[0].deltaPosition.x * speedMoveScrollToch*scaleScreenCoefficient;
			// y is subtracted because input y grows upward while the view's y grows downward.
			positionScrollView.y -= Input.touches[0].deltaPosition.y * speedMoveScrollToch*scaleScreenCoefficient;

			// A new touch stops any momentum; lifting the finger adds the last delta as a fling,
			// without the screen scaling.
			if (Input.touches[0].phase == TouchPhase.Began) nowSpeedMove = Vector2.zero;
			else if (Input.touches[0].phase == TouchPhase.Ended) nowSpeedMove.y -= Input.touches[0].deltaPosition.y * speedMoveScrollToch;
		}
		else if((Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) && resultRectPixel.Contains(new Vector2(Input.mousePosition.x,DigMetods.Upend(Input.mousePosition.y,Screen.height))))
		{
			positionScrollView.x += deltaPositionMouse.x * speedMoveScrollMouse*scaleScreenCoefficient;
			positionScrollView.y -= deltaPositionMouse.y * speedMoveScrollMouse*scaleScreenCoefficient;

			if (Input.GetMouseButtonDown(0)) nowSpeedMove = Vector2.zero;
			else if (Input.GetMouseButtonUp(0)) nowSpeedMove.y -= deltaPositionMouse.y * speedMoveScrollMouse;
		}
		// +- инерция
		nowSpeedMove.y +=  Input.GetAxis("Mouse ScrollWheel") * 18000;
		if (nowSpeedMove.y > .1f) 
			nowSpeedMove.y -= nowSpeedMove.y/5;
		else if (nowSpeedMove.y < -.1f) 
			nowSpeedMove.y += nowSpeedMove.y*-1/5;
		else 
			nowSpeedMove.y = 0;
		// Moves at most 100*unscaledDeltaTime per frame toward the momentum target, which is about
		// 1.67 per frame at 60 fps, regardless of Time.timeScale.
		positionScrollView = Vector2.MoveTowards(positionScrollView,positionScrollView + nowSpeedMove,100f * Time.unscaledDeltaTime);

		// Limits the offset to between the view size minus the inner size and 0. With an inner
		// width of 300 and a view width of 100, x stays within [-200, 0].
		positionScrollView.x = Mathf.Clamp(positionScrollView.x,rect.width - innerTexture.rect.width,0);
		positionScrollView.y = Mathf.Clamp(positionScrollView.y,rect.height - innerTexture.rect.height,0);
	}

	void RecalculateRectElements ()
	{
		for (int i=0; i<elementsInView.Count; i++)
		{
			float coefficient  = baseSize.x/elementsInView[i].baseSize.x; // x % равен y % если size имеет однородную пропорцию
			float resultWidthInner = innerTexture.rect.width * coefficient;
			float resultSpaceBeetwen = spaceBeetwenElements * coefficient;
			// Grid layout with countElementsInString elements per row. With count 3, inner width
			// 120, coefficient 1 and space 1, the total space is 3*1+1 = 4, so each element is
			// (120-4)/3 ≈ 38.67 wide. Element 4 lands at column 1, row 1, with x = 38.67+1+0.5 ≈
			// 40.17.
			float resultTotalSpaceBeetwen = resultSpaceBeetwen * countElementsInString + 1;
			float resultWidthElements = (resultWidthInner-resultTotalSpaceBeetwen)/countElementsInString;
			elementsInView[i].rect.width = elementsInView[i].rect.height = resultWidthElements;
			int indexCurrentString_X = i%countElementsInString;
			elementsInView[i].rect.x = indexCurrentString_X*resultWidthElements + resultSpaceBeetwen*indexCurrentString_X + resultSpaceBeetwen/2;
			int indexCurrentString_Y = i/countElementsInString;
			elementsInView[i].rect.y = indexCurrentString_Y*resultWidthElements + resultSpaceBeetwen*indexCurrentString_Y + resultSpaceBeetwen/2;
		}
	}

	[ContextMenu("GetElementFromChildren")]
	void GetElementFromChildren ()
	{
		// The list is cleared first, so running it again does not add the same elements twice;
		// an object without I_GUI is skipped.
		elementsInView.Clear();
		GameObject[] objects = DigMetods.GetAllObjectInChildrens(gameObject);
		for (int i=0; i<objects.Length; i++)
		{
			if (objects[i].GetComponent<I_GUI>()) elementsInView.Add(objects[i].GetComponent<I_GUI>());
		}
	}
}

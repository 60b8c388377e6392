/*
 * A resolution-independent immediate-mode GUI layer over Unity's GUI and GUILayout calls, where
 * every element keeps its layout in `rect`, in percent of a shared base size, and draws from a
 * pixel `resultRect` derived from it. Each element's Draw first calls AvtoUpdateResultRect, which
 * reruns UpdateSize and then UpdatePosition only when rect, pivot, parent rect or screen size
 * changed. Next it calls AvtoDetectedEvent to turn a first-touch press and release inside
 * resultRect into a click with sound and event. Then it issues the matching GUI call. The nested
 * Size class supplies the base size (the smaller screen side) and pivot maths. The Animation
 * coroutines move or scale `rect` over real time, so a running animation only needs the element to
 * keep being drawn.
 */
using UnityEngine;
using System.Collections;
using System;


/// <summary>
/// Base element that holds layout, content, sounds and touch state. The nested element classes
/// inherit from it and each adds one Draw that wraps a single GUI control.
/// </summary>
[Serializable]
public class DigGUI
{
	/// <summary>
	/// Written to GUI.enabled by Button.Draw and Button.Show before drawing; false greys the button
	/// out and blocks its input.
	/// </summary>
	public bool		onGUI = true;
	public string	name = string.Empty;
	public Texture2D textureOffGUI;
	/// <summary>
	/// Anchor inside the layout area; UpdatePosition turns it into a pixel offset before rect.x and
	/// rect.y are added.
	/// </summary>
	public TypePivot standartPosition;
	/// <summary>
	/// Layout in percent of Size.baseSize: x and y are offsets from the pivot position, width and
	/// height are the size. With baseSize 600, a width of 20 gives 120 pixels.
	/// </summary>
	public Rect rect;
	/// <summary>
	/// Pixel rectangle that the GUI calls actually use; it is rebuilt from rect by
	/// AvtoUpdateResultRect and is not serialized.
	/// </summary>
	[NonSerialized]public Rect resultRect;
	/// <summary>
	/// Name of a GUIStyle in the current GUI.skin; while it is empty the controls are drawn with
	/// default styles.
	/// </summary>
	public string nameStyle = string.Empty;
	
	/// <summary>
	/// An all-zero rect means "no parent"; UpdatePosition then lays the element out against the
	/// whole screen.
	/// </summary>
	[NonSerialized]public Rect parentRect;

	public Texture2D	texture;
	public string text = "defaultname";
	
	[NonSerialized]
	public bool isHover;
	[NonSerialized]
	public bool isPressed;
	/// <summary>
	/// Set when the first touch begins inside resultRect; a release inside resultRect only counts
	/// as a click while this is set.
	/// </summary>
	[NonSerialized]
	public bool isFirstPressedOnThis;
	public AudioClip	soundHover;
	public AudioClip	soundClik;
	/// <summary>
	/// Passed by ref to AudioData.PlayAudio, so that call can assign the source it uses for this
	/// element.
	/// </summary>
	private AudioSource	audioSorce;

	public event DELEGATE_void onHoverDelegat;
	public event DELEGATE_void onClickDelegat;

	/// <summary>
	/// Snapshots of the inputs from the last layout pass; AvtoUpdateResultRect compares against
	/// them to skip recalculation on frames where nothing changed.
	/// </summary>
	private Vector2 lastScreenSize;
	private Rect lastRect;
	private TypePivot lastStandartPosition;
	private Rect lastParentRect;
	
	public DigGUI()
	{
		text = string.Empty;
	}
	
	/// <summary>
	/// Copies name, pivot, text, texture and both sounds. rect, nameStyle, parentRect and event
	/// subscribers are not copied and keep their defaults.
	/// </summary>
	public DigGUI(DigGUI element)
	{
		name 			= element.name;
		standartPosition= element.standartPosition;
		text			= element.text;
		texture			= element.texture;
		soundHover		= element.soundHover;
		soundClik		= element.soundClik;
	}
	
	/// <summary>
	/// Picks a GUIContent from what is set. Texture with or without text uses the text-plus-image
	/// constructor, so a texture-only element carries an empty string. Text alone gives a text-only
	/// content, and neither gives an empty one.
	/// </summary>
	protected GUIContent content
	{
		get
		{
			GUIContent cont;
			if(texture != null && text != string.Empty)cont = new GUIContent(text, texture);
			else if(texture != null)				cont = new GUIContent(text, texture);
			else if(text != string.Empty)			cont = new GUIContent(text);
			else cont = new GUIContent();
			return cont;
		}
		set{}
	}
	
	/// <summary>
	/// Converts each resultRect component back against Size.baseSize through
	/// DigMetods.NumberToPercent, giving resultRect in the same units as rect.
	/// </summary>
	public Rect percentResultRect
	{
		get
		{
			float posX = DigMetods.NumberToPercent(resultRect.x, Size.baseSize);
			float posY = DigMetods.NumberToPercent(resultRect.y, Size.baseSize);
			float width = DigMetods.NumberToPercent(resultRect.width, Size.baseSize);
			float height = DigMetods.NumberToPercent(resultRect.height, Size.baseSize);
			return new Rect(posX, posY, width, height);
		}
		set{}
	}
	
	/// <summary>
	/// Recalculates resultRect only when rect, pivot, parent rect or screen size differs from the
	/// stored snapshot. The snapshot is refreshed before recalculating, so the next call with the
	/// same inputs does nothing.
	/// </summary>
	public void AvtoUpdateResultRect()
	{
		if(lastRect != rect || lastStandartPosition != standartPosition || lastParentRect != parentRect || new Vector2(Screen.width, Screen.height) != lastScreenSize)
		{
			lastScreenSize = new Vector2(Screen.width, Screen.height);
			lastRect = rect;
			lastStandartPosition = standartPosition;
			lastParentRect = parentRect;
			
			// Size must come first because UpdatePosition centres and right-aligns using
			// resultRect.width and resultRect.height.
			UpdateSize();
			UpdatePosition();
		}
	}
	
	/// <summary>
	/// Reads only the first touch. Its y goes through DigMetods.Upend with Screen.height before the
	/// hit test against the GUI-space resultRect. A click needs both the Began and the Ended phase
	/// inside resultRect. A touch that ends outside leaves isFirstPressedOnThis set, and no click
	/// fires.
	/// </summary>
	public void AvtoDetectedEvent()
	{
		if(Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began)
		{
			if(resultRect.Contains(new Vector2(Input.touches[0].position.x, DigMetods.Upend(Input.touches[0].position.y, Screen.height))))
			{
				isFirstPressedOnThis = true;
			}
		}
		
		if(Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended)
		{
			if(resultRect.Contains(new Vector2(Input.touches[0].position.x, DigMetods.Upend(Input.touches[0].position.y, Screen.height))) && isFirstPressedOnThis)
			{
				isFirstPressedOnThis = false;
				OnClikElement();
			}
		}
	}
	
	/// <summary>
	/// Places resultRect inside the layout area, which is parentRect or the full screen. The pivot
	/// offset is computed from the area size and the already-updated resultRect size. Then rect.x
	/// and rect.y, scaled from percent of baseSize, and the area origin are added.
	/// </summary>
	private void UpdatePosition()
	{
		Rect layoutArea 		= new Rect(0,0,0,0);
		Vector2 targetPosition 	= new Vector2();
		
		// An all-zero parentRect is the sentinel for "no parent".
		if(parentRect != new Rect(0,0,0,0)) 
		{
			layoutArea = parentRect;
		} else layoutArea = new Rect(0 , 0, Screen.width, Screen.height);
 		// For none the pivot offset is zero. For free, or any value not listed, the current
 		// resultRect position is the base, so the rect offset is added on top of where the element
 		// already sits.
 		if(standartPosition == TypePivot.none)											targetPosition = Vector2.zero;
		else if(standartPosition == TypePivot.topCenter)								targetPosition = new Vector2(layoutArea.width/2 - resultRect.width/2, 0); 
		else if(standartPosition == TypePivot.topRight)									targetPosition = new Vector2(layoutArea.width - (resultRect.width), 0);
		else if(standartPosition == TypePivot.middleLeft)								targetPosition = new Vector2(0, layoutArea.height/2 - resultRect.height/2); 
		else if(standartPosition == TypePivot.middleCenter)								targetPosition = new Vector2(layoutArea.width/2 - resultRect.width/2, layoutArea.height/2 - resultRect.height/2);
		else if(standartPosition == TypePivot.middleRight)								targetPosition = new Vector2(layoutArea.width - (resultRect.width), layoutArea.height/2 - resultRect.height/2);
		else if(standartPosition == TypePivot.bottomLeft)								targetPosition = new Vector2(0, layoutArea.height - (resultRect.height)); 
		else if(standartPosition == TypePivot.bottomCenter)								targetPosition = new Vector2(layoutArea.width/2 - resultRect.width/2, layoutArea.height - (resultRect.height));
		else if(standartPosition == TypePivot.bottomRight)								targetPosition = new Vector2(layoutArea.width - (resultRect.width), layoutArea.height - (resultRect.height));
		else if(standartPosition == TypePivot.free)										targetPosition = new Vector2(resultRect.x, resultRect.y);
		else																			targetPosition = new Vector2(resultRect.x, resultRect.y);
		
		// Example: screen 800x600 (baseSize 600), rect (10,5,20,10), middleCenter. The size is
		// 120x60 and the pivot is (400-60, 300-30) = (340,270). Adding 60 and 30 gives a
		// resultRect at (400,300).
		resultRect = new Rect(targetPosition.x + (rect.x/100f)*Size.baseSize + layoutArea.x,
  							  targetPosition.y + (rect.y/100f)*Size.baseSize + layoutArea.y,
							  resultRect.width,
							  resultRect.height
							  );
	}
	
	/// <summary>
	/// Converts rect.width and rect.height from percent of baseSize to pixels and keeps the current
	/// position. Example: baseSize 600 and width 20 gives 120.
	/// </summary>
	public void UpdateSize()
	{
		resultRect = new Rect(resultRect.x, resultRect.y, 
							(rect.width/100f)*Size.baseSize,
							(rect.height/100f)*Size.baseSize);
	}
	
	/// <summary>
	/// Only changes rect; resultRect follows on the next AvtoUpdateResultRect.
	/// </summary>
	public void ChangeSizeRect(Vector2 sizeRect)
	{
		rect = new Rect(rect.x, rect.y, sizeRect.x, sizeRect.y);
	}
	
	/// <summary>
	/// Only stores the parent; the change is picked up by the next AvtoUpdateResultRect, which
	/// compares it with lastParentRect.
	/// </summary>
	public void ApplyParentRect(Rect newParentRect)
	{
		
		parentRect = newParentRect;
	}
	
	/// <summary>
	/// Sets the percent offset from the pivot, not pixels; the size is kept.
	/// </summary>
	public void SetPosition(Vector2 newPos)
	{
		rect = new Rect(newPos.x, newPos.y, rect.width, rect.height);
	}
	
	/// <summary>
	/// Plays the hover clip and then raises onHoverDelegat if anyone subscribed.
	/// </summary>
	public void OnHover()
	{
		PlaySound(soundHover);
		if(onHoverDelegat != null) onHoverDelegat();
	}

	/// <summary>
	/// Called by AvtoDetectedEvent on a completed touch click; plays the click clip and then raises
	/// onClickDelegat.
	/// </summary>
	public void OnClikElement()
	{
		PlaySound(soundClik);
		if(onClickDelegat != null) onClickDelegat();
	}
	
	private void PlaySound(AudioClip clip)
	{
		AudioData.PlayAudio(ref audioSorce, clip, false);
	}
	
	
	public static void LayoutHorizontalGroup(DigGUI area, float space, params DigGUI[] digGUIElements)
	{
		for (int i = 0; i < digGUIElements.Length; i++) 
		{
		}
	}
	
	//=============================================================================================================================
	//  SIZE.
	//=============================================================================================================================
	public static class Size
	{
		/// <summary>
		/// Pixel length that equals 100 percent for every rect in this GUI; reading it may refresh
		/// the cached screen base. The setter discards its value.
		/// </summary>
		public static float baseSize
		{
			get{ return CalculateBaseSize(); }
			set{}
		}
		//размер холста с которым рассчитываются все параметры
		
		public static float indent
		{
			get{ return 1; }
			set{}
		}
		//Размер отступа от DigGUIElement
		
		public static float smallSize
		{
			get{ return 5; }
			set{}
		}
		//DigGUIElement. Размер базовый
		
		public static float mediumSize
		{
			get{ return 15; }
			set{}
		}
		//DigGUIElement. Размер базовый
		
		public static float standartSize
		{
			get{ return 20; }
			set{}
		}
		//DigGUIElement. Размер базовый
		
		public static float bigSize
		{
			get{ return 25; }
			set{}
		}
		//DigGUIElement. Размер базовый
		
		private static float CalculateBaseSize()
		{
			// Caches Mathf.Min of the screen sides and recomputes it only when the screen size
			// changes. This lastScreenSize is separate from the per-element field of the same
			// name. Example: 1280x720 gives 720.
			if(new Vector2(Screen.width, Screen.height) != lastScreenSize)
			{
				screenBase = Mathf.Min(Screen.width,Screen.height);
				lastScreenSize = new Vector2(Screen.width, Screen.height);
				return screenBase;
			} else return screenBase;
		}
		//Вычисляет значение базового размера дяля растягивания интерфейса
		
		public static Rect CalculateRectPosition(TypePivot standartPosition, Rect layoutArea, 
																	 Rect targetRect)
		{
			// Works like the instance pivot logic, but on pixel values passed in. It does not
			// scale by baseSize, and it returns targetRect's size unchanged. An all-zero
			// layoutArea means the whole screen.
			if(layoutArea == new Rect(0,0,0,0)) 
			{
				layoutArea = new Rect(0 , 0, Screen.width, Screen.height);
			}
			
			Vector2 resultPosition = new Vector2();
			
			if(standartPosition == TypePivot.none)											resultPosition = Vector2.zero;
			else if(standartPosition == TypePivot.topCenter)								resultPosition = new Vector2(layoutArea.width/2 							- targetRect.width/2, 			0); 
			else if(standartPosition == TypePivot.topRight)									resultPosition = new Vector2(layoutArea.width 								- targetRect.width, 			0);
			else if(standartPosition == TypePivot.middleLeft)								resultPosition = new Vector2(0,																		layoutArea.height/2 - targetRect.height/2); 
			else if(standartPosition == TypePivot.middleCenter)								resultPosition = new Vector2(layoutArea.width/2 							- targetRect.width/2, 			layoutArea.height/2 - targetRect.height/2);
			else if(standartPosition == TypePivot.middleRight)								resultPosition = new Vector2(layoutArea.width 								- targetRect.width, 			layoutArea.height/2 - targetRect.height/2);
			else if(standartPosition == TypePivot.bottomLeft)								resultPosition = new Vector2(0, 												layoutArea.height 							- targetRect.height); 
			else if(standartPosition == TypePivot.bottomCenter)								resultPosition = new Vector2(layoutArea.width/2 							- targetRect.width/2, 			layoutArea.height 							- targetRect.height);
			else if(standartPosition == TypePivot.bottomRight)								resultPosition = new Vector2(layoutArea.width 								- targetRect.width, 			layoutArea.height 							- targetRect.height);
			else if(standartPosition == TypePivot.free)										resultPosition = new Vector2(targetRect.x, targetRect.y);
			else																			resultPosition = new Vector2(targetRect.x, targetRect.y);
			
			// The layout area origin is added last, so pivots are relative to the area and not to
			// the screen.
			resultPosition = new Vector2(resultPosition.x 	+ layoutArea.x,
  							  		resultPosition.y + layoutArea.y);
			
			return new Rect(resultPosition.x,resultPosition.y,targetRect.width,targetRect.height);
		}
		//обновляет позицию резултирующего ректа согласно установленым параметрам
		
		public static Rect CalculateGroupRect(Rect[] rects, bool isHorisontalGroup)
		{
			// Returns the bounding size of rects laid side by side, always at position (0,0).
			// Horizontal groups sum the widths and take the largest height; vertical groups do the
			// reverse. Example: horizontal widths 10 and 20, heights 5 and 8, give 30x8.
			Rect topLeftRect = new Rect(0,0,0,0);
			float[] crossSizes = new float[rects.Length];
			int index = -1;
			if(isHorisontalGroup)
			{
				foreach(var rect in rects)
				{
					++index;
					topLeftRect.width += rect.width;
					crossSizes[index] = rect.height;
				}
				topLeftRect.height = Mathf.Max(crossSizes);
			}
			else
			{
				foreach(var rect in rects)
				{
					++index;
					topLeftRect.height += rect.height;
					crossSizes[index] = rect.width;
				}
				topLeftRect.width = Mathf.Max(crossSizes);
			}
			return topLeftRect;
		}
		//подсчет ректа суммируемых рекртов
		
		private static float screenBase;
		/// <summary>
		/// Starts at (0,0), so the first baseSize read with any real screen size fills screenBase.
		/// </summary>
		private static Vector2 lastScreenSize = new Vector2(0,0);
	}
	
	//=============================================================================================================================
	//  ANIMATION.
	//=============================================================================================================================	
	[Serializable]public class Animation
	{
		public AudioClip sound;
		public DigGUI targetElement;
		
		
		/// <summary>
		/// Shared curve falling from 2 at time 0 to 1 at time 1.
		/// </summary>
		public static AnimationCurve curve = new AnimationCurve(new Keyframe(0, 2f), new Keyframe(1, 1f));
		
		/// <summary>
		/// Moves rect from startPosition to the position rect had on entry, which is captured first
		/// as the target. A coordinate equal to 999 keeps the element's current value on that axis.
		/// It uses Time.realtimeSinceStartup, so Time.timeScale does not affect it. The element
		/// must keep being drawn for the change to show.
		/// </summary>
		public static IEnumerator PlayTranslate(DigGUI element, float timeAnim, Vector2 startPosition, float timeDelay = 0)
		{
			if(startPosition.x == 999) startPosition.x = element.rect.x;
			if(startPosition.y == 999) startPosition.y = element.rect.y;
			Vector2 targetPosition = new Vector2(element.rect.x, element.rect.y);
			// The element jumps to the start point immediately, even while the delay runs.
			element.rect.x = startPosition.x;
			element.rect.y = startPosition.y;
			float startTime = Time.realtimeSinceStartup;

			// The wait yields before it checks, so even a zero delay costs one frame.
			while(true)
			{
				yield return new WaitForEndOfFrame();
				if(Time.realtimeSinceStartup >= startTime + timeDelay)break;
			}
			startTime = Time.realtimeSinceStartup;
			while(true)
			{
				// mix is taken before the yield and applied after it, so each frame shows the
				// value from the previous frame. Mathf.SmoothStep clamps mix to 0..1, so the frame
				// where mix passes 1 lands exactly on the target before the loop ends.
				float mix = (Time.realtimeSinceStartup - startTime) / timeAnim; 
				yield return new WaitForEndOfFrame();
				element.rect.x = Mathf.SmoothStep(startPosition.x, targetPosition.x, mix);
				element.rect.y = Mathf.SmoothStep(startPosition.y, targetPosition.y, mix);
				if(mix > 1)break;
			}
		}
		//проигрывает анимацию перемещения элемента, из точки старта в резулитирующую текущей позиции
		//используя Time.realtimeSinceStartup
		
		public static IEnumerator PlayTranslateBack(DigGUI element, float timeAnim, Vector2 endPosition, float timeDelay = 0)
		{
			// The reverse of PlayTranslate: it starts from rect's current position, eases to
			// endPosition and leaves the element there. The 999 rule and real-time timing match
			// the other translate coroutines.
			if(endPosition.x == 999) endPosition.x = element.rect.x;
			if(endPosition.y == 999) endPosition.y = element.rect.y;
			Vector2 startPosition;
			startPosition.x = element.rect.x;
			startPosition.y = element.rect.y;
			float startTime = Time.realtimeSinceStartup;
			
			while(true)
			{
				yield return new WaitForEndOfFrame();
				if(Time.realtimeSinceStartup >= startTime + timeDelay)break;
			}
			startTime = Time.realtimeSinceStartup;
			while(true)
			{
				float mix = (Time.realtimeSinceStartup - startTime) / timeAnim; 
				yield return new WaitForEndOfFrame();
				element.rect.x = Mathf.SmoothStep(startPosition.x, endPosition.x, mix);
				element.rect.y = Mathf.SmoothStep(startPosition.y, endPosition.y, mix);
				if(mix > 1)break;
			}
		}
		//проигрывает анимацию перемещения элемента, из текущей позиции в резулитирующую точку
		//используя Time.realtimeSinceStartup
		
		public static IEnumerator PlayTranslate(DigGUI element, float timeAnim, Vector2 startPosition, Vector2 endPosition, bool loop, float timeDelay = 0)
		{
			// With 999 on any axis, that axis of the start or end point takes the element's
			// current value. The element is placed at the start point before the delay.
			if(startPosition.x == 999) startPosition.x = element.rect.x;
			if(startPosition.y == 999) startPosition.y = element.rect.y;
			if(endPosition.x == 999) endPosition.x = element.rect.x;
			if(endPosition.y == 999) endPosition.y = element.rect.y;
			element.rect.x = startPosition.x;
			element.rect.y = startPosition.y;
			float startTime = Time.realtimeSinceStartup;
			while(true)
			{
				yield return new WaitForEndOfFrame();
				if(Time.realtimeSinceStartup >= startTime + timeDelay)break;
			}
			startTime = Time.realtimeSinceStartup;
			// True while moving from start to end; the loop check flips it.
			bool isUpDirection = true;
			while(true)
			{
				yield return new WaitForEndOfFrame();
				float mix = (Time.realtimeSinceStartup - startTime) / timeAnim; 
				// With loop, at each turn the direction flips and the timer restarts. Each leg
				// therefore lasts timeAnim, and the element rests on an endpoint for one frame.
				// Without loop the single leg lands on the end position and the coroutine ends.
				if(mix > 1 && loop) 
				{
					isUpDirection = !isUpDirection; 
					startTime = Time.realtimeSinceStartup; 
					mix = 0;
				}
				if(isUpDirection)
				{
					element.rect.x = Mathf.SmoothStep(startPosition.x, endPosition.x, mix);
					element.rect.y = Mathf.SmoothStep(startPosition.y, endPosition.y, mix);
				} else 
				{
					element.rect.x = Mathf.SmoothStep(endPosition.x, startPosition.x, mix);
					element.rect.y = Mathf.SmoothStep(endPosition.y, startPosition.y, mix);
				}
				if(mix > 1)break;
			}
		}
		//проигрывает анимацию перемещения элемента, в двух точках взад и вперед
		//используя Time.realtimeSinceStartup
		
		public static IEnumerator PlayTranslate(DigGUI element, float timeAnim, Vector2 startPosition, Vector2 endPosition, float timeDelay = 0)
		{
			// Same as the first PlayTranslate, but the end point is given explicitly instead of
			// being read from rect.
			if(startPosition.x == 999) startPosition.x = element.rect.x;
			if(startPosition.y == 999) startPosition.y = element.rect.y;
			if(endPosition.x == 999) endPosition.x = element.rect.x;
			if(endPosition.y == 999) endPosition.y = element.rect.y;
			element.rect.x = startPosition.x;
			element.rect.y = startPosition.y;
			float startTime = Time.realtimeSinceStartup;
			while(true)
			{
				yield return new WaitForEndOfFrame();
				if(Time.realtimeSinceStartup >= startTime + timeDelay)break;
			}
			startTime = Time.realtimeSinceStartup;
			while(true)
			{
				float mix = (Time.realtimeSinceStartup - startTime) / timeAnim; 
				yield return new WaitForEndOfFrame();
				element.rect.x = Mathf.SmoothStep(startPosition.x, endPosition.x, mix);
				element.rect.y = Mathf.SmoothStep(startPosition.y, endPosition.y, mix);
				if(mix > 1)break;
			}
		}
		//проигрывает анимацию перемещения элемента, из точки старта в резулитирующую
		//используя Time.realtimeSinceStartup
		
		public enum TypePlay
		{
			one,
			loop,
			pingPong,
		}
		
		/// <summary>
		/// Scales rect.width and rect.height as percentages of normalRect's size; position is
		/// untouched. Example: normalRect 20x10, startScale 50 and targetScale 100 give a start of
		/// 10x5 and a target of 20x10. The element is set to the start size before the delay.
		/// </summary>
		public static IEnumerator PlayScale(DigGUI element, float timeAnim,
		                                    Rect normalRect, float startScale, float targetScale, 
			                                TypePlay typePlayAnim,
		                                    float timeDelay = 0)
		{
			Vector2 normSize = new Vector2(normalRect.width, normalRect.height);
			Vector2 targetSize = new Vector2(normSize.x * (targetScale/100f), 
			                                 normSize.y * (targetScale/100f));
			Vector2 startSize = new Vector2(normSize.x * (startScale/100f), 
			                                normSize.y * (startScale/100f));

			
			element.rect.width = startSize.x;
			element.rect.height = startSize.y;
			float startTime = Time.realtimeSinceStartup;
			
			while(true)
			{
				yield return new WaitForEndOfFrame();
				if(Time.realtimeSinceStartup >= startTime + timeDelay)break;
			}
			startTime = Time.realtimeSinceStartup;
			switch(typePlayAnim)
			{
			// Single pass: ends on the frame after mix passes 1, already at the target size.
			case TypePlay.one:
				while(true)
				{
					float mix = (Time.realtimeSinceStartup - startTime) / timeAnim; 
					yield return new WaitForEndOfFrame();
					element.rect.width = Mathf.SmoothStep(startSize.x, targetSize.x, mix);
					element.rect.height = Mathf.SmoothStep(startSize.y, targetSize.y, mix);
					if(mix > 1)break;
				}
				break;
			// Restarts from the start size each time mix passes 1. With no break this case only
			// ends when the coroutine is stopped.
			case TypePlay.loop:
				while(true)
				{
					yield return new WaitForEndOfFrame();
					float mix = (Time.realtimeSinceStartup - startTime) / timeAnim; 
					if(mix > 1) 
					{
						startTime = Time.realtimeSinceStartup; 
						mix = 0;
					}
					element.rect.width = Mathf.SmoothStep(startSize.x, targetSize.x, mix);
					element.rect.height = Mathf.SmoothStep(startSize.y, targetSize.y, mix);
				}
			// Flips direction each time a leg of length timeAnim finishes. Like loop, it runs
			// until the coroutine is stopped.
			case TypePlay.pingPong:
				bool isUpDirection = true;
				while(true)
				{
					yield return new WaitForEndOfFrame();
					float mix = (Time.realtimeSinceStartup - startTime) / timeAnim; 
					if(mix > 1) 
					{
						isUpDirection = !isUpDirection; 
						startTime = Time.realtimeSinceStartup; 
						mix = 0;
					}
					if(isUpDirection)
					{
						element.rect.width = Mathf.SmoothStep(startSize.x, targetSize.x, mix);
						element.rect.height = Mathf.SmoothStep(startSize.y, targetSize.y, mix);
					} else 
					{
						element.rect.width = Mathf.SmoothStep(targetSize.x, startSize.x, mix);
						element.rect.height = Mathf.SmoothStep(targetSize.y, startSize.y, mix);
					}
				}
			}
		}
		//проигрывает анимацию плавного масштабирования элемента 
		
		private static IEnumerator MyWaintForSeconds(float time)
		{
			// A real-time wait that polls once per frame and yields at least once; Time.timeScale
			// has no effect on it.
			float startTime = Time.realtimeSinceStartup;
			while(true)
			{
				yield return new WaitForEndOfFrame();
				if(Time.realtimeSinceStartup >= startTime + time)break;
			}
		}
	}
	
	//=============================================================================================================================
	//  ELEMENTS DIG
	//=============================================================================================================================
	#region ELEMENTS DIG

	[Serializable]public class Group : DigGUI 
	{
		/// <summary>
		/// Rects held for the group's children; Draw itself does not read them.
		/// </summary>
		public Rect[] arrChildrenRects;
		/// <summary>
		/// Applies an optional parent and size, then updates its own resultRect; it draws nothing.
		/// Zero defaults mean "leave unchanged".
		/// </summary>
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			AvtoUpdateResultRect();
		}
	}
	//Класс групируюшие элементы

	[Serializable]public class Button : DigGUI 
	{
		/// <summary>
		/// Resets rect to all zeros, so a new button has no size until rect is set.
		/// </summary>
		public Button()
		{
			rect = new Rect();
		}
		

		/// <summary>
		/// Returns true on the frame the IMGUI button is clicked. The layout update runs before a
		/// new parent or size is applied, so those reach resultRect on the next call.
		/// </summary>
		public bool Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			// GUI.enabled is set back to true on every return path, so later controls are not left
			// disabled.
			GUI.enabled = onGUI;
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			
			if(nameStyle != string.Empty)
			{
				if(GUI.Button(resultRect, content, GUI.skin.GetStyle(nameStyle)))
				{
					GUI.enabled = true;
					return true;
				} else
				{
					GUI.enabled = true;
					return false;
				}
			} else
			{
				if(GUI.Button(resultRect, content))
				{
					GUI.enabled = true;
					return true;
				} else 
				{
					GUI.enabled = true;
					return false;
				}
			}
		}
		
		/// <summary>
		/// Draws at the current resultRect without a layout update. It still runs touch detection
		/// and restores GUI.enabled the same way Draw does.
		/// </summary>
		public bool Show()
		{
			GUI.enabled = onGUI;
			AvtoDetectedEvent();
			if(nameStyle != string.Empty)
			{
				if(GUI.Button(resultRect, content, GUI.skin.GetStyle(nameStyle)))
				{
					GUI.enabled = true;
					return true;
				} else
				{
					GUI.enabled = true;
					return false;
				}
			} else
			{
				if(GUI.Button(resultRect, content))
				{
					GUI.enabled = true;
					return true;
				} else 
				{
					GUI.enabled = true;
					return false;
				}
			}
		}
		//Show State
	}
	//Класс кнопки

	[Serializable]public class LayoutButton : DigGUI 
	{
		/// <summary>
		/// Draws with GUILayout at the current GUILayout position, fixing only its width and height
		/// from resultRect; resultRect's x and y are not used. It does not touch GUI.enabled.
		/// </summary>
		public bool Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			
			if(nameStyle != string.Empty)
			{
				if(GUILayout.Button(content, GUI.skin.GetStyle(nameStyle), GUILayout.Width(resultRect.width), GUILayout.Height(resultRect.height)))
				{
					return true;
				} else return false;
			} else
			{
				if(GUILayout.Button(content, GUILayout.Width(resultRect.width), GUILayout.Height(resultRect.height)))
				{
					return true;
				} else return false;
			}
		}
	}
	//Класс кнопки в лейаоут

	[Serializable]public class Label : DigGUI 
	{
		/// <summary>
		/// Draws a label at resultRect using content, so text and texture are shown together when
		/// both are set.
		/// </summary>
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			if(nameStyle != string.Empty)GUI.Label(resultRect, content, GUI.skin.GetStyle(nameStyle));
			else GUI.Label(resultRect, content);
		}
	}
	//Класс лейбла

	[Serializable]public class LayoutLabel : DigGUI 
	{
		/// <summary>
		/// Auto-layout label sized from resultRect. A texture takes priority over text, and the
		/// text is only drawn when no texture is set.
		/// </summary>
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			if(nameStyle != string.Empty && texture != null)
			{
				GUILayout.Label(texture, GUI.skin.GetStyle(nameStyle), GUILayout.Width(resultRect.width), GUILayout.Height(resultRect.height));
			} else if(texture != null)
			{
				GUILayout.Label(texture, GUILayout.Width(resultRect.width), GUILayout.Height(resultRect.height));
			} else if(nameStyle != string.Empty)
			{
				GUILayout.Label(text, GUI.skin.GetStyle(nameStyle), GUILayout.Width(resultRect.width), GUILayout.Height(resultRect.height));
			} else GUILayout.Label(text, GUILayout.Width(resultRect.width), GUILayout.Height(resultRect.height));
		}
	}
	//Класс лейбла в лейаоут

	[Serializable]public class Texture : DigGUI 
	{
		/// <summary>
		/// How GUI.DrawTexture fits the texture into resultRect.
		/// </summary>
		public ScaleMode	scaleMode;

		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			
			// An explicit texture wins; otherwise the normal background of the named skin style is
			// used. With neither one, the element only logs a message.
			Texture2D tex = null;
			if(texture != null) tex = texture;
			else
			{
				if(nameStyle != string.Empty)
				{
					tex = GUI.skin.GetStyle(nameStyle).normal.background;
				}
			}
			// Alpha blending is on, and 0 as the image aspect takes the texture's own.
			if(tex != null) GUI.DrawTexture(resultRect, tex, scaleMode, true, 0F);
			else Debug.Log("you must assign the texture in the inspector");
		}
	}
	//Класс текстуры

	[Serializable]public class TextureUV : DigGUI 
	{
		/// <summary>
		/// The x and y of rectUV are kept as the UV offset set by the caller. The width and height
		/// are overwritten on each Draw.
		/// </summary>
		public Rect rectUV;
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			
			Texture2D tex = null;
			if(texture != null) tex = texture;
			else
			{
				if(nameStyle != string.Empty)
				{
					tex = GUI.skin.GetStyle(nameStyle).normal.background;
				}
			}
			if(tex != null) 
			{
				// UV size equals the pixel size divided by the texture size, so the texture keeps
				// its native pixel scale and repeats under a repeating wrap mode. Example: a
				// 256-pixel-wide rect over a 128-pixel texture gives a UV width of 2.
				rectUV.width = resultRect.width / tex.width;
				rectUV.height = resultRect.height / tex.height;
				GUI.DrawTextureWithTexCoords(resultRect, tex, rectUV);
			}
			else Debug.Log("you must assign the texture in the inspector");
		}
	}
	//Класс текстуры

	[Serializable]public class ProgressBar : DigGUI 
	{
		/// <summary>
		/// Which way the fill grows as coefficientProgress rises from 0 to 1.
		/// </summary>
		public TypeDirectionMoveProgress typeDirectionMoveProgress;
		[Range(0, 1)]public float coefficientProgress = 0.5f;
		/// <summary>
		/// Bar height in percent of baseSize; the width follows from the texture's aspect ratio.
		/// </summary>
		public float size = 10;
		public Texture2D BackTexture;
		private float resultSize;
		
		/// <summary>
		/// Any argument other than -1 replaces coefficientProgress first; -1 keeps the stored
		/// value. Both textures are drawn from resultRect's corner at their own aspect ratio scaled
		/// to resultSize. resultRect's size is not used.
		/// </summary>
		public virtual void Draw(float newCoefficientProgress = -1f)
		{
			if(newCoefficientProgress != -1) coefficientProgress = newCoefficientProgress;
			
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			float coefficient = 0;
			Rect scaleRect = new Rect();
			
			// Example: baseSize 600 and size 10 give a bar 60 pixels high.
			resultSize = (size/100f)*Size.baseSize;
			if(BackTexture != null)
			{
				// Example: a 200x50 background gives a ratio of 4, a 240x60 target, and a UV width
				// of 240/60/4 = 1, so the whole texture is shown once.
				float koefficientSize = (float)BackTexture.width / BackTexture.height;
				Rect targetRect = new Rect(resultRect.x, resultRect.y,
				                           koefficientSize * resultSize, 
				                           resultSize);
				coefficient = targetRect.width/targetRect.height / koefficientSize;
				
				scaleRect = new Rect(0, 0, coefficient, 1);
				GUI.DrawTextureWithTexCoords(targetRect, BackTexture, scaleRect);
			}
			if(texture != null)
			{
				float koefficientSizeWidth = (float)texture.width / texture.height;
				float koefficientSizeHeight = (float)texture.height / texture.width;
				Rect targetRect = new Rect();
				// Only the fill length scales with progress. For left and up, the rect's start is
				// shifted by DigMetods.Upend(coefficientProgress, 1) times the full length, so the
				// fill stays anchored at the far edge.
				if(typeDirectionMoveProgress == TypeDirectionMoveProgress.right)
					targetRect = new Rect(resultRect.x, resultRect.y,
					                      koefficientSizeWidth * resultSize * coefficientProgress, 
				                          resultSize);
				else if(typeDirectionMoveProgress == TypeDirectionMoveProgress.left)
					targetRect = new Rect(resultRect.x + 
					                                koefficientSizeWidth * resultSize * DigMetods.Upend(coefficientProgress,1), resultRect.y,
					                      koefficientSizeWidth * resultSize * coefficientProgress, 
				                          resultSize);
				else if(typeDirectionMoveProgress == TypeDirectionMoveProgress.down)
					targetRect = new Rect(resultRect.x, resultRect.y,
					                      resultSize, 
				                          resultSize * koefficientSizeHeight * coefficientProgress);
				else if(typeDirectionMoveProgress == TypeDirectionMoveProgress.up)
					targetRect = new Rect(resultRect.x, resultRect.y + 
					                      resultSize * koefficientSizeHeight * DigMetods.Upend(coefficientProgress,1),
					                      resultSize, 
				                          resultSize * koefficientSizeHeight * coefficientProgress);
				
				// The UV span equals the visible fraction, so the texture is cropped and not
				// squeezed. Example: a right fill with ratio 4, size 60 and progress 0.5 gives
				// 120/60/4 = 0.5, the left half of the texture. Left and down also offset the UV
				// start by minus the progress.
				if(typeDirectionMoveProgress == TypeDirectionMoveProgress.left)
				{
					coefficient = targetRect.width / targetRect.height / koefficientSizeWidth;
					scaleRect = new Rect(-coefficientProgress, 0, coefficient, 1);
				} else if(typeDirectionMoveProgress == TypeDirectionMoveProgress.right)
				{
					coefficient = targetRect.width / targetRect.height / koefficientSizeWidth;
					scaleRect = new Rect(0, 0, coefficient, 1);
				} else if(typeDirectionMoveProgress == TypeDirectionMoveProgress.down)
				{
					coefficient = targetRect.height / targetRect.width / koefficientSizeHeight;
					scaleRect = new Rect(0, -coefficientProgress, 1, coefficient);
				} else if(typeDirectionMoveProgress == TypeDirectionMoveProgress.up)
				{
					coefficient = targetRect.height / targetRect.width / koefficientSizeHeight;
					scaleRect = new Rect(0, 0, 1, coefficient);
				}
				
				
				// Overwrites rect's size in percent units from the fill texture's ratio and size.
				// AvtoUpdateResultRect then sees the full bar size on the next Draw.
				rect = new Rect(rect.x, rect.y, 
				                koefficientSizeWidth * size, size);
				GUI.DrawTextureWithTexCoords(targetRect, texture, scaleRect);
			}
		}
		
		public enum TypeDirectionMoveProgress
		{
			right = 0,
			left = 1,
			up = 2,
			down = 3
		}
	}
	//Класс прогрессбара

	[Serializable]public class Text : DigGUI 
	{
		/// <summary>
		/// Must be assigned: Draw writes its fontSize without a null check.
		/// </summary>
		public GUIStyle styleText;
		public bool avtoSizeRect = true;
		public float sizeFront = 20;
		
		public void Draw()
		{
			// Font size scales with the screen. Example: baseSize 600 and sizeFront 20 give
			// (600/1000)*20 = 12.
			styleText.fontSize = (int)((Size.baseSize / 1000) * sizeFront);
			if(avtoSizeRect)
			{
				// Measures the string glyph by glyph with the style's font. When the font is null,
				// the previous CharacterInfo is reused for every character.
				rect.width = rect.height = 0;
				float maxHeight = 0;
				Rect sumQuad = new Rect();
				
				CharacterInfo quad = new CharacterInfo();
				for(int i = 0; i < text.Length; i++)
				{
					if(styleText.font != null) styleText.font.GetCharacterInfo(text[i], out quad, styleText.fontSize);
					sumQuad.width += quad.vert.width;
					// Each space adds 20 pixels on top of its glyph width.
					if(text[i] == " ".ToCharArray()[0])sumQuad.width += 20;
					// The glyph's vert height is negated before comparing, and the largest result
					// becomes the line height.
					if(-quad.vert.height > maxHeight) maxHeight = -quad.vert.height;
				}
				sumQuad.height = maxHeight;
				
				// The measured pixel size goes back into rect as percent of baseSize, so the
				// layout update below sizes resultRect to fit the text.
				rect.width = DigMetods.NumberToPercent(sumQuad.width, Size.baseSize);
				rect.height = DigMetods.NumberToPercent(sumQuad.height, Size.baseSize);
			}
			AvtoUpdateResultRect();
			GUI.Label(resultRect, text, styleText);
		}
	}
	//Класс текста
	
	[Serializable]public class Box : DigGUI 
	{		
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			// A texture takes priority over text; nameStyle only selects the style.
			if(nameStyle != string.Empty && texture != null)
			{
				GUI.Box(resultRect, texture, GUI.skin.GetStyle(nameStyle));
			} else if(texture != null)
			{
				GUI.Box(resultRect, texture);
			} else if(nameStyle != string.Empty)
			{
				GUI.Box(resultRect, text, GUI.skin.GetStyle(nameStyle));
			} else GUI.Box(resultRect, text);
		}
	}
	//Класс бокса

	[Serializable]public class TextField : DigGUI 
	{
		public string editText;
		/// <summary>
		/// editText is both input and output: the control returns the edited string, which is
		/// stored for the next frame.
		/// </summary>
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			if(nameStyle != string.Empty)
			{
				editText = GUI.TextField(resultRect, editText, GUI.skin.GetStyle(nameStyle));
			} else 
			{
				editText = GUI.TextField(resultRect, editText);
			}
		}
	}
	//Класс  редактируемого текста	

	[Serializable]public class PasswordField : DigGUI
	{
		public string editText;
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			if(nameStyle != string.Empty)
			{
				// Typed characters are shown as 'x', and at most 25 characters are accepted.
				editText = GUI.PasswordField(resultRect, editText, "x"[0], 25, GUI.skin.GetStyle(nameStyle));
			} else 
			{
				editText = GUI.PasswordField(resultRect, editText, "x"[0], 25);
			}
		}
	}
	//Класс редактируемого текста со скрытыми символами
	
	[Serializable]public class Toggle : DigGUI
	{
		public bool isToggleState;
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			// A texture takes priority over text. isToggleState holds the state between frames.
			if(nameStyle != string.Empty && texture != null)
			{
				isToggleState = GUI.Toggle(resultRect, isToggleState, texture, GUI.skin.GetStyle(nameStyle));
			} else if(texture != null)
			{
				isToggleState = GUI.Toggle(resultRect, isToggleState, texture);
			} else if(nameStyle != string.Empty)
			{
				isToggleState = GUI.Toggle(resultRect, isToggleState, text, GUI.skin.GetStyle(nameStyle));
			} else isToggleState = GUI.Toggle(resultRect, isToggleState, text);
		}
	}
	//Класс переключателя
	
	[Serializable]public class HorizontalScrollbar : DigGUI
	{
		public float Value;
		public float minValue = 0;
		public float maxValue = 1;
		
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			if(nameStyle != string.Empty)
			{
				// The thumb size is a third of maxValue, and the returned value is stored in
				// Value.
				Value = GUI.HorizontalScrollbar(resultRect, Value, maxValue/3,
				                                minValue, maxValue, GUI.skin.GetStyle(nameStyle));
			} else
			{
				Value = GUI.HorizontalScrollbar(resultRect, Value, maxValue/3,
				                                minValue, maxValue);
			}
		}
	}
	
	[Serializable]public class HorizontalSlider : DigGUI
	{
		public float Value;
		public float minValue = 0;
		public float maxValue = 1;
		public string nameCoustomStyleTrumb = string.Empty;
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			if(nameStyle != string.Empty)
			{
				// With a style name, the thumb uses the skin style named nameCoustomStyleTrumb.
				// Without one, both the track and the thumb use GUIStyle.none.
				Value = GUI.HorizontalSlider(resultRect, Value,
				                             minValue, maxValue, GUI.skin.GetStyle(nameStyle), 
				                             GUI.skin.GetStyle(nameCoustomStyleTrumb));
			} else
			{
				Value = GUI.HorizontalSlider(resultRect, Value,
				                             minValue, maxValue, GUIStyle.none, 
				                             GUIStyle.none);
			}
		}
	}
	//Класс слайдера горизонтального
	
	[Serializable]public class VerticalScrollbar : DigGUI
	{
		public float Value;
		public float minValue;
		public float maxValue;
		/// <summary>
		/// minValue and maxValue have no initialisers here, so both start at 0 unless set. The
		/// thumb size is maxValue/3.
		/// </summary>
		public void Draw(Vector2 localSizeRect = new Vector2(), Rect localParentRect = new Rect())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			if(nameStyle != string.Empty)
			{
				Value = GUI.VerticalScrollbar(resultRect, Value, maxValue/3,
				                              minValue, maxValue, GUI.skin.GetStyle(nameStyle));
			} else
			{
				Value = GUI.VerticalScrollbar(resultRect, Value, maxValue/3
				                              , minValue, maxValue);
			}
		}
	}
	
	[Serializable]public class VerticalSlider : DigGUI
	{
		public float Value;
		public float minValue = 0;
		public float maxValue = 1;
		public string nameCoustomStyleTrumb = string.Empty;
		/// <summary>
		/// Unlike the other elements, this Draw does no layout update or touch detection; it uses
		/// resultRect exactly as it is.
		/// </summary>
		public virtual void Draw()
		{
			if(nameStyle != string.Empty)
			{
				Value = GUI.VerticalSlider(resultRect, Value,
				                           minValue, maxValue, GUI.skin.GetStyle(nameStyle), 
				                           GUI.skin.GetStyle(nameCoustomStyleTrumb));
			} else
			{
				Value = GUI.VerticalSlider(resultRect, Value,
				                           minValue, maxValue);
			}
		}
	}
	//Класс слайдера вертикального
	
	[Serializable]public class Toolbar : DigGUI
	{
		public int toolbarInt;
		public string[] toolbarStrings = new string[0];
		public Texture2D[] toolbarTextures = new Texture2D[0];
		/// <summary>
		/// The parent rect comes first in this signature. String labels take priority over
		/// textures. With both arrays empty nothing is drawn and toolbarInt is left as it is.
		/// </summary>
		public void Draw(Rect localParentRect = new Rect(), Vector2 localSizeRect = new Vector2())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			if(nameStyle != string.Empty && toolbarStrings.Length > 0)
			{
				toolbarInt = GUI.Toolbar(resultRect, toolbarInt,
				                         toolbarStrings, GUI.skin.GetStyle(nameStyle));
			} else if(toolbarStrings.Length > 0)
			{
				toolbarInt = GUI.Toolbar(resultRect, toolbarInt,
				                         toolbarStrings);
			} else if(toolbarTextures.Length > 0 && nameStyle != string.Empty)
			{
				toolbarInt = GUI.Toolbar(resultRect, toolbarInt,
				                         toolbarTextures, GUI.skin.GetStyle(nameStyle));
			} else if(toolbarTextures.Length > 0)
			{
				toolbarInt = GUI.Toolbar(resultRect, toolbarInt,
				                         toolbarTextures);
			}
		}
	}
	//Класс тулбара
	
	[Serializable]public class Window : DigGUI
	{
		public int		id;
		public bool		isDrag;
		/// <summary>
		/// A real window is only drawn when a texture is set; otherwise a label is drawn in its
		/// place. The size is applied before the parent here.
		/// </summary>
		public void Draw(Rect localParentRect = new Rect(), Vector2 localSizeRect = new Vector2())
		{
			AvtoUpdateResultRect();
			AvtoDetectedEvent();
			if(localSizeRect != new Vector2(0,0)) ChangeSizeRect(localSizeRect);
			if(localParentRect != new Rect(0,0,0,0)) ApplyParentRect(localParentRect);
			
			if(nameStyle != string.Empty && texture != null)
			{
				// GUI.Window returns the possibly dragged rect, which goes into resultRect.
				// AvtoUpdateResultRect only overwrites it when rect, pivot, parent or screen size
				// changes.
				resultRect = GUI.Window(id, resultRect, DoMyWindow, texture, GUI.skin.GetStyle(nameStyle));
			} else if(texture != null)
			{
				resultRect = GUI.Window(id, resultRect, DoMyWindow, texture);
			} else if(nameStyle != string.Empty )
			{
				GUI.Label(resultRect, text, GUI.skin.GetStyle(nameStyle));
			} else GUI.Label(resultRect, text);
		}
		
		/// <summary>
		/// Window callback; when isDrag is set, the whole window area acts as the drag handle.
		/// </summary>
		void DoMyWindow(int windowID)
		{
			if(isDrag) GUI.DragWindow();
			Debug.LogWarning("sdsdsd");
		}
	}
	//Класс окна
	
	[Serializable]public class ScrollView : DigGUI
	{
		/// <summary>
		/// Eased scroll offset, moved each frame toward targetScrollPosition; both are in percent
		/// of the view.
		/// </summary>
		[NonSerialized]public Vector2 scrollPosition = Vector2.zero;
		public Rect viewRect = new Rect();
		public float speedScrolling = 1;
		[NonSerialized]public Rect resultViewRect;
		[NonSerialized]public Vector2 targetScrollPosition;
		
		private Vector2 resultScrollPosition;
		/// <summary>
		/// How far the view may scroll; Begin recalculates it from viewRect on every call.
		/// </summary>
		private Vector2 maxScrollPosition;
		public string nameStyleScrollView;
			
		/// <summary>
		/// Begin must be paired with End, because it opens a GUI group on resultRect. Children get
		/// pixel rects from their percent rect measured against this view's size. They are offset
		/// by resultViewRect from the previous call, which is updated further down.
		/// </summary>
		public void Begin(params DigGUI[] content)
		{
			// viewRect is kept at least 100 by 100 percent, so the maximum scroll is never
			// negative.
			if(viewRect.width < 100) viewRect.width = 100;
			if(viewRect.height < 100) viewRect.height = 100;
			
			// Example: a viewRect width of 250 allows scrolling 150 percent.
			maxScrollPosition.x = viewRect.width - 100;
			maxScrollPosition.y = viewRect.height - 100;

			AvtoUpdateResultRect();
			
			for(int i = 0; i < content.Length; i++)
			{
				content[i].resultRect.x = DigMetods.PercentToNumber(content[i].rect.x, resultRect.width) + resultViewRect.x;
				content[i].resultRect.y = DigMetods.PercentToNumber(content[i].rect.y, resultRect.height) + resultViewRect.y;
				content[i].resultRect.width = DigMetods.PercentToNumber(content[i].rect.width, resultRect.width);
				content[i].resultRect.height = DigMetods.PercentToNumber(content[i].rect.height, resultRect.height);
			}
			// Only the first touch, moving inside the view, scrolls it. Dragging against the
			// finger direction changes the target, which is clamped between minus the maximum and
			// 0.
			if(Input.touches.Length > 0 && resultRect.Contains(new Vector2(Input.touches[0].position.x, DigMetods.Upend(Input.touches[0].position.y, Screen.height))) && Input.touches[0].phase == TouchPhase.Moved)
			{
				targetScrollPosition.x -= (Input.touches[0].deltaPosition.x) * speedScrolling;
				targetScrollPosition.y -= (Input.touches[0].deltaPosition.y) * speedScrolling;
				targetScrollPosition.x = Mathf.Clamp(targetScrollPosition.x,-maxScrollPosition.x, 0);
				targetScrollPosition.y = Mathf.Clamp(targetScrollPosition.y,-maxScrollPosition.y, 0);
			}
			
			if(scrollPosition != targetScrollPosition)
			{
				// Each frame covers 1/30 of the remaining distance, which gives an ease-out that
				// approaches the target without overshooting.
				scrollPosition += (targetScrollPosition - scrollPosition) / 30f;
			}
			
			// The content rect is converted from percent of the view's own pixel size and shifted
			// by the current scroll offset.
			resultViewRect.width = DigMetods.PercentToNumber(viewRect.width, resultRect.width);
			resultViewRect.height = DigMetods.PercentToNumber(viewRect.height, resultRect.height);
			resultViewRect.x = DigMetods.PercentToNumber(viewRect.x + scrollPosition.x, resultRect.width);
			resultViewRect.y = DigMetods.PercentToNumber(viewRect.y + scrollPosition.y, resultRect.height);
			if(nameStyle != string.Empty)GUI.Box(resultRect, string.Empty, GUI.skin.GetStyle(nameStyle));
			// After this call GUI coordinates are relative to resultRect's corner, and drawing
			// outside it is clipped until End.
			GUI.BeginGroup(resultRect);
			if(nameStyleScrollView != string.Empty) GUI.Box(resultViewRect, string.Empty, GUI.skin.GetStyle(nameStyleScrollView));
		}
		
		/// <summary>
		/// Closes the group that Begin opened; each Begin needs exactly one End.
		/// </summary>
		public void End()
		{
			GUI.EndGroup();
		}
	}
	//Класс скролл
	#endregion
}

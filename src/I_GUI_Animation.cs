/*
 * Animates an I_GUI element's position, size, rotation and color between two states with
 * Mathf.SmoothStep, driven from Update while isPlaying is set. Awake records the element's normal
 * size and resolves the start and end positions from the chosen placement types. PlayAnimateShow
 * or PlayAnimateHide then loads the working Start/End values, with hide swapping them, and plays
 * an optional sound. Each frame CalculateAnimation advances mix from 0 toward 1 and applies each
 * enabled channel. Static helpers show, hide, stop and wait over every I_GUI_Animation under a
 * parent, and can enable or disable those children around the animation.
 */
using UnityEngine;
using System.Collections;

public class I_GUI_Animation : MonoBehaviour
{
	/// <summary>
	/// Values 1 to 8 are the edge and corner placements that random picks from; free has no branch
	/// in CalculateCurrentStart_EndParametrs, so the inspector's startPosition and endPosition stay
	/// as set.
	/// </summary>
	public enum TypePositionForAnimate { this_start, left, right, down, up, left_up, right_up, right_down, left_down, random, free };
	public I_GUI gui_element;
	public bool isUseConstructorInstruction = true;
	public bool useRealTime = true;
	public AudioClip soundShow;
	public AudioClip soundHide;
	public bool isGetTimeAnimationFromSound;
	/// <summary>
	/// Unscaled time is used when useRealTime is set, so animations still run while Time.timeScale
	/// is 0.
	/// </summary>
	private float currentTime { get { return useRealTime ? Time.unscaledTime : Time.time; } }
	private float currentDeltaTime { get { return useRealTime ? Time.unscaledDeltaTime : Time.deltaTime; } }
	public TypePlayGUIAnimation typePlay;
	public bool playOnStart;
	/// <summary>
	/// Length of one pass in seconds; ChangeTimeAnimation may overwrite it with a sound's length,
	/// and the wait helpers use it as the wait time.
	/// </summary>
	public float timeAnimation = 0.5f;
	//прошедшее время
	private float timePassed = 1f;
	/// <summary>
	/// Progress of the current pass, timePassed / timeAnimation; Mathf.SmoothStep clamps it to 0..1
	/// when it is applied.
	/// </summary>
	private float mix = 0;
	[HideInInspector]
	public bool isPlaying = false;
	/// <summary>
	/// Only pingPong flips this; while it is false each channel runs from its End value back to its
	/// Start value.
	/// </summary>
	private bool isUpDirection = true;


	private Vector2 StartPosition;
	private Vector2 EndPosition;


	/// <summary>
	/// Percentages of normalSize: 60 means 60% of the width and height recorded in Awake.
	/// </summary>
	public float startScale = 60f, endScale = 100f;
	private Vector2 normalSize;
	private Vector2 EndSize;
	private Vector2 StartSize;
	private float StartAngle;
	private float EndAngle;

	private Color StartColor;
	private Color EndColor;
	public Color startColor = new Color(1f, 1f, 1f, 0f);
	public Color endColor = new Color(1f, 1f, 1f, 1f);


	//---------
	public bool useAnimateMove = false;
	public TypePositionForAnimate typeStartPosition = TypePositionForAnimate.this_start;
	public TypePositionForAnimate typeEndPosition = TypePositionForAnimate.this_start;
	public Vector2 startPosition;
	public Vector2 endPosition;
	//---------
	public bool useAnimationScale = false;
	//---------
	public bool useAnimationRotate = false;
	public float startAngle;
	public float endAngle;
	//---------
	public bool useAnimationColor = false;
	
	// Use this for initialization
	void Awake ()
	{
		// Without an I_GUI element, Awake stops here, so normalSize and the computed positions keep
		// their defaults.
		if(gui_element == null) gui_element = GetComponent<I_GUI>();
		if(gui_element == null) return;
		//---------------------
		normalSize = new Vector2(gui_element.rect.width, gui_element.rect.height);		
		CalculateCurrentStart_EndParametrs();
	}

	// Use this for initialization
	void Start ()
	{
		if(playOnStart) PlayAnimateShow();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isPlaying) CalculateAnimation();		
	}

	private void CalculateCurrentStart_EndParametrs()
	{
		// The four edge coordinates come from the area rect less the pivot and rect offsets,
		// converted by DigMetods.NumberToPercent against baseSize; subtracting rect.width or
		// rect.height moves the left and up values back by the element's own size, while right and
		// down use the far edge as is.
		float left_xPos = DigMetods.NumberToPercent(gui_element.rectAreaPixel.x - gui_element.replaceForPivotPixel.x - gui_element.replaceForRectPixel.x, gui_element.baseSize.x) - gui_element.rect.width;
		float right_xPos = DigMetods.NumberToPercent(gui_element.rectAreaPixel.xMax - gui_element.replaceForPivotPixel.x - gui_element.replaceForRectPixel.x, gui_element.baseSize.x);
		float up_yPos = DigMetods.NumberToPercent(gui_element.rectAreaPixel.y - gui_element.replaceForPivotPixel.y - gui_element.replaceForRectPixel.y, gui_element.baseSize.y) - gui_element.rect.height;
		float down_yPos = DigMetods.NumberToPercent(gui_element.rectAreaPixel.yMax - gui_element.replaceForPivotPixel.y - gui_element.replaceForRectPixel.y, gui_element.baseSize.y);
		// The integer Random.Range excludes 9, so this picks one of 1..8 (left..left_down) and
		// writes it back into typeStartPosition; since this method runs only from Awake, the pick
		// holds for every later play.
		if(typeStartPosition == TypePositionForAnimate.random)
			typeStartPosition = (TypePositionForAnimate)Random.Range(1,9);
		// this_start takes the element's current rect position, so with this_start at both ends
		// the move channel leaves the element where it is.
		if(typeStartPosition == TypePositionForAnimate.this_start)
			startPosition = new Vector2(gui_element.rect.x, gui_element.rect.y);
		else if(typeStartPosition == TypePositionForAnimate.left)
		 	startPosition = new Vector2(left_xPos, gui_element.rect.y);
		else if(typeStartPosition == TypePositionForAnimate.right)
			startPosition = new Vector2(right_xPos, gui_element.rect.y);
		else if(typeStartPosition == TypePositionForAnimate.up)
			startPosition = new Vector2(gui_element.rect.x, up_yPos);
		else if(typeStartPosition == TypePositionForAnimate.down)
			startPosition = new Vector2(gui_element.rect.x, down_yPos);
		else if(typeStartPosition == TypePositionForAnimate.left_up)
			startPosition = new Vector2(left_xPos, up_yPos);
		else if(typeStartPosition == TypePositionForAnimate.right_up)
			startPosition = new Vector2(right_xPos, up_yPos);
		else if(typeStartPosition == TypePositionForAnimate.right_down)
			startPosition = new Vector2(right_xPos, down_yPos);
		else if(typeStartPosition == TypePositionForAnimate.left_down)
			startPosition = new Vector2(left_xPos, down_yPos);

		// Resolved the same way as the start, with its own random pick, so the start and end may
		// land on different sides.
		if(typeEndPosition == TypePositionForAnimate.random)
			typeEndPosition = (TypePositionForAnimate)Random.Range(1,9);
		if(typeEndPosition == TypePositionForAnimate.this_start)
			endPosition = new Vector2(gui_element.rect.x, gui_element.rect.y);
		else if(typeEndPosition == TypePositionForAnimate.left)
		 	endPosition = new Vector2(left_xPos, gui_element.rect.y);
		else if(typeEndPosition == TypePositionForAnimate.right)
			endPosition = new Vector2(right_xPos, gui_element.rect.y);
		else if(typeEndPosition == TypePositionForAnimate.up)
			endPosition = new Vector2(gui_element.rect.x, up_yPos);
		else if(typeEndPosition == TypePositionForAnimate.down)
			endPosition = new Vector2(gui_element.rect.x, down_yPos);
		else if(typeEndPosition == TypePositionForAnimate.left_up)
			endPosition = new Vector2(left_xPos, up_yPos);
		else if(typeEndPosition == TypePositionForAnimate.right_up)
			endPosition = new Vector2(right_xPos, up_yPos);
		else if(typeEndPosition == TypePositionForAnimate.right_down)
			endPosition = new Vector2(right_xPos, down_yPos);
		else if(typeEndPosition == TypePositionForAnimate.left_down)
			endPosition = new Vector2(left_xPos, down_yPos);
		//---------------------------------------
	}

	/// <summary>
	/// Snaps the element to the first point at once, so it does not show at its old place before
	/// Update first runs.
	/// </summary>
	private void SetStartValuesAnimationMove(Vector2 newStartPosition, Vector2 newEndPosition)
	{
		StartPosition = newStartPosition;
		EndPosition = newEndPosition;
		gui_element.SetPosition(StartPosition);
	}
	private void SetStartValuesAnimationScale(float newStartScale, float newEndScale)
	{
		// Sizes come from normalSize captured in Awake, not from the current rect, so repeated
		// plays do not compound the scaling.
		EndSize = new Vector2(normalSize.x * (newEndScale / 100f), normalSize.y * (newEndScale / 100f));
		StartSize = new Vector2(normalSize.x * (newStartScale / 100f), normalSize.y * (newStartScale / 100f));
		gui_element.SetSize(StartSize.x, StartSize.y);
	}
	/// <summary>
	/// Angle and color are applied to the element immediately, for the same reason as the move and
	/// scale setters.
	/// </summary>
	private void SetStartValuesAnimationRotate(float newStartAngle, float newEndAngle)
	{
		StartAngle = gui_element.rotateAngle = newStartAngle;
		EndAngle = newEndAngle;
	}
	private void SetStartValuesAnimationColor(Color newStartColor, Color newEndColor)
	{
		StartColor = gui_element.color = newStartColor;
		EndColor = newEndColor;
	}

	private void CalculateAnimation()
	{
		//http://docs.unity3d.com/ScriptReference/Mathf.SmoothStep.html
		timePassed += currentDeltaTime;
		mix = timePassed / timeAnimation;
		
		// Example: timeAnimation 0.5 with 0.6 s passed gives mix 1.2; one_Play sets mix to 1 and
		// stops, loop restarts at 0 so the element jumps back to the start, and pingPong restarts
		// at 0 and reverses direction. The channels are still applied on this frame, so one_Play
		// writes its final value.
		if(mix > 1)
		{
			if (typePlay == TypePlayGUIAnimation.pingPong) 
			{
				timePassed = mix = 0;
				isUpDirection = !isUpDirection;
			}
			else if(typePlay == TypePlayGUIAnimation.loop) 
				timePassed = mix = 0;
			else if(typePlay == TypePlayGUIAnimation.one_Play)
			{
				isPlaying = false;
				mix = 1;
			}				
		}
		
		if(useAnimateMove) CalculateMove();
		if(useAnimationScale) CalculateScale();
		if(useAnimationRotate) CalculateAngleRotate();
		if(useAnimationColor) CalculateColor();
	}
	
	/// <summary>
	/// The reverse branch serves pingPong's return leg; SmoothStep eases in and out, so motion is
	/// slowest near both ends.
	/// </summary>
	private void CalculateMove()
	{
		if(isUpDirection)
		{
			gui_element.rect.x = Mathf.SmoothStep(StartPosition.x, EndPosition.x, mix);
			gui_element.rect.y = Mathf.SmoothStep(StartPosition.y, EndPosition.y, mix);
		}
		else
		{
			gui_element.rect.x = Mathf.SmoothStep(EndPosition.x, StartPosition.x, mix);
			gui_element.rect.y = Mathf.SmoothStep(EndPosition.y, StartPosition.y, mix);
		}
	}

	private void CalculateScale()
	{
		if(isUpDirection)
		{
			gui_element.rect.width = Mathf.SmoothStep(StartSize.x, EndSize.x, mix);
			gui_element.rect.height = Mathf.SmoothStep(StartSize.y, EndSize.y, mix);
		}
		else
		{
			gui_element.rect.width = Mathf.SmoothStep(EndSize.x, StartSize.x, mix);
			gui_element.rect.height = Mathf.SmoothStep(EndSize.y, StartSize.y, mix);
		}
	}
	private void CalculateAngleRotate()
	{
		if(isUpDirection)
			gui_element.rotateAngle = Mathf.SmoothStep(StartAngle, EndAngle, mix);
		else
			gui_element.rotateAngle = Mathf.SmoothStep(EndAngle, StartAngle, mix);
	}

	private void CalculateColor()
	{
		if(isUpDirection)
		{
			gui_element.color = new Color(Mathf.SmoothStep(StartColor.r, EndColor.r, mix),
	                                     Mathf.SmoothStep(StartColor.g, EndColor.g, mix),
	                                     Mathf.SmoothStep(StartColor.b, EndColor.b, mix),
	                                     Mathf.SmoothStep(StartColor.a, EndColor.a, mix));
		}
		else
		{
			gui_element.color = new Color(Mathf.SmoothStep(EndColor.r, StartColor.r, mix),
			                              Mathf.SmoothStep(EndColor.g, StartColor.g, mix),
			                              Mathf.SmoothStep(EndColor.b, StartColor.b, mix),
			                              Mathf.SmoothStep(EndColor.a, StartColor.a, mix));
		}
	}

	/// <summary>
	/// A sound's length replaces timeAnimation and stays for later plays; when the matching clip is
	/// missing, the current value is kept.
	/// </summary>
	private void ChangeTimeAnimation(bool isShowAnimation)
	{
		if(isGetTimeAnimationFromSound && isShowAnimation && soundShow)
			timeAnimation = soundShow.length;
		else if(isGetTimeAnimationFromSound && !isShowAnimation && soundHide)
			timeAnimation = soundHide.length;
	}
	[ContextMenu ("PlayAnimateShow")]
	public void PlayAnimateShow()
	{
		// Without gui_element nothing plays, so Update never calls CalculateAnimation on a null
		// element. A replay starts forwards, whatever leg a pingPong was on.
		timePassed = mix = 0;
		isUpDirection = true;
		// Runs before the null check, so timeAnimation can change even when nothing plays.
		ChangeTimeAnimation(true);
		if(gui_element == null) return;
		// With no channel enabled isPlaying stays false and only the sound plays.
		isPlaying = useAnimateMove || useAnimationScale || useAnimationRotate || useAnimationColor;

		if(useAnimateMove)
		{
			SetStartValuesAnimationMove(startPosition, endPosition);
		}
		if(useAnimationScale)
		{
			SetStartValuesAnimationScale(startScale, endScale);
		}
		if(useAnimationRotate)
		{
			SetStartValuesAnimationRotate(startAngle, endAngle);
		}
		if(useAnimationColor)
		{
			SetStartValuesAnimationColor(startColor, endColor);
		}
		AudioData.PlayAudio(soundShow);
	}

	[ContextMenu ("PlayAnimateHide")]
	public void PlayAnimateHide()
	{
		// Hide feeds the show values in swapped order, so each channel runs from its end value
		// back to its start while isUpDirection stays true.
		timePassed = mix = 0;
		isUpDirection = true;
		ChangeTimeAnimation(false);
		if(gui_element == null) return;
		isPlaying = useAnimateMove || useAnimationScale || useAnimationRotate || useAnimationColor;
		
		if(useAnimateMove)
		{
			SetStartValuesAnimationMove(endPosition, startPosition);
		}
		if(useAnimationScale)
		{
			SetStartValuesAnimationScale(endScale, startScale);
		}
		if(useAnimationRotate)
		{
			SetStartValuesAnimationRotate(endAngle, startAngle);
		}
		if(useAnimationColor)
		{
			SetStartValuesAnimationColor(endColor, startColor);
		}		
		AudioData.PlayAudio(soundHide);
	}

	public void PlayAnimate(bool isShowAnim = true)
	{
		if(isShowAnim) PlayAnimateShow(); 
		else PlayAnimateHide(); 
	}

	[ContextMenu ("StopAnimate")]
	public void StopAnimate()
	{
		isPlaying = false;
	}

	/// <summary>
	/// Waits timeAnimation through RealTime.WaintRealTime regardless of useRealTime, and does not
	/// watch isPlaying, so a stopped or looping animation still ends the wait after one pass's
	/// length.
	/// </summary>
	public IEnumerator WaintEndAnimation()
	{
		yield return StartCoroutine(RealTime.WaintRealTime(timeAnimation));
	}
	
	/// <summary>
	/// Editor context-menu helper: copies the sibling I_GUI's current color into endColor, so show
	/// fades toward the color set in the editor.
	/// </summary>
	[ContextMenu ("GetBaseVarablesFromI_GUI")]
	private void GetBaseVarablesFromI_GUI()
	{
		if(GetComponent<I_GUI>()) endColor = GetComponent<I_GUI>().color;
	}

	/// <summary>
	/// GetComponentsInChildren includes the parent's own component; the wait lasts maxValue, the
	/// longest timeAnimation found, and runs as a coroutine on one of the found components.
	/// </summary>
	public static IEnumerator WaintEndGroupAnimation(GameObject parent)
	{
		I_GUI_Animation[] guiElements = parent.GetComponentsInChildren<I_GUI_Animation>();
		float[] arrTimeAnimation = new float[guiElements.Length];
		float maxValue = 0f;
		int idMaxTime = 0;
		for(int i = 0; i < arrTimeAnimation.Length; i++)
		{
			if(guiElements[i].timeAnimation > maxValue) maxValue = guiElements[i].timeAnimation;
			idMaxTime = i;
		}
		yield return guiElements[idMaxTime].StartCoroutine(RealTime.WaintRealTime(maxValue));
	}

	/// <summary>
	/// Example: components with 0.5, 1.2 and 0.8 give 1.2; with no components found it returns 0.
	/// </summary>
	public static float TimeGroupAnimation(GameObject parent)
	{
		I_GUI_Animation[] guiElements = parent.GetComponentsInChildren<I_GUI_Animation>();
		float[] arrTimeAnimation = new float[guiElements.Length];
		float maxValue = 0f;
		for(int i = 0; i < arrTimeAnimation.Length; i++)
		{
			if(guiElements[i].timeAnimation > maxValue) maxValue = guiElements[i].timeAnimation;
		}
		return maxValue;
	}

	public static void PlayAnimateInChildren(GameObject parent,bool isShowAnimation = true)
	{
		I_GUI_Animation[] guiElements = parent.GetComponentsInChildren<I_GUI_Animation>();
		for(int i = 0; i < guiElements.Length; i++)
		{
			if(isShowAnimation) guiElements[i].PlayAnimateShow();
			else guiElements[i].PlayAnimateHide();
		}
	}

	/// <summary>
	/// Starts every child's show or hide, then yields until the longest timeAnimation has passed,
	/// with the coroutine hosted on the first component found.
	/// </summary>
	public static IEnumerator ProgrammPlayAnimateInChildren(GameObject parent, bool isShowAnimation = true)
	{
		I_GUI_Animation[] guiElements = parent.GetComponentsInChildren<I_GUI_Animation>();
		PlayAnimateInChildren(parent, isShowAnimation);
		yield return guiElements[0].StartCoroutine(RealTime.WaintRealTime(TimeGroupAnimation(parent)));
	}

	public static void StopAnimationInChildren(GameObject parent)
	{
		I_GUI_Animation[] guiElements = parent.GetComponentsInChildren<I_GUI_Animation>();
		for(int i = 0; i < guiElements.Length; i++)
			guiElements[i].StopAnimate();
	}

	/// <summary>
	/// Runs the groups one after another: a showing group is enabled before it animates, a hiding
	/// group is disabled only after its wait, so it stays visible for the whole hide. Every wait is
	/// hosted on the first group's component, and Unity stops coroutines on an inactive object, so
	/// that object must stay active throughout.
	/// </summary>
	public static IEnumerator PlayAnimateInChildrenSerial(GameObject[] parents, bool[] isShowAnimation)
	{
		if(parents.Length != isShowAnimation.Length) print("Неправильно переданы операнды - необходимо что бы длина массивов была равна");
		I_GUI_Animation controlComponent = parents[0].GetComponentInChildren<I_GUI_Animation>();
		for(int i = 0; i < parents.Length; i++)
		{
			if(isShowAnimation[i]) I_GUI.SetEnableInChildren(parents[i], isShowAnimation[i]);
			PlayAnimateInChildren(parents[i], isShowAnimation[i]);
			yield return controlComponent.StartCoroutine(WaintEndGroupAnimation(parents[i]));
			if (!isShowAnimation[i]) I_GUI.SetEnableInChildren(parents[i], isShowAnimation[i]);
		}
	}

	/// <summary>
	/// With no animations it yields one frame and leaves the children enabled; otherwise children
	/// are disabled only after the longest hide time has passed.
	/// </summary>
	public static IEnumerator HideWithChangeEnable(GameObject parent)
	{
		I_GUI_Animation[] guiElements = parent.GetComponentsInChildren<I_GUI_Animation>();
		if(guiElements.Length == 0) yield return null;
		else
		{
			foreach (I_GUI_Animation element in guiElements)
				element.PlayAnimateHide();
			if(guiElements.Length > 0)
				yield return guiElements[0].StartCoroutine(WaintEndGroupAnimation(parent));
			else yield return null;
			I_GUI.SetEnableInChildren(parent, false);
		}
	}

	/// <summary>
	/// Children are enabled first, so the show start values land on elements whose Update can then
	/// run the animation.
	/// </summary>
	public static void ShowWithChangeEnable(GameObject parent)
	{
		I_GUI.SetEnableInChildren(parent, true);
		PlayAnimateInChildren(parent, true);
	}
}

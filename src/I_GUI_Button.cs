/*
 * Turns mouse and touch input into clicks for an I_GUI element. A click needs a press that began
 * over the button (DetectClickDown) and a release while still over it (DetectClickAsButton), with
 * the button enabled, not being animated and in front of all other registered buttons under the
 * pointer. VirtualUpdate runs this each update, plays the click sound and raises E_Click. The
 * static AllActiveButtons list, kept by the enable, disable and destroy handlers, decides which of
 * overlapping buttons is in front.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode] //исполняем скрипт и в редакторе в том числе 
public class I_GUI_Button : I_GUI
{
	//переменные для определения события Нажатия / Отжимания
	protected bool _resultClick = false;
	//Как только мы нажали на экран - сохраняем область касания, в текущий фрейм, для того что бы учесть "скольжения пальца" по экрану.
	//без этого может возникать недоклик
	private Vector2 currentTouchPosition;
	public bool useSmoothingChangeState = false;
	/// <summary>
	/// When set, only currentEnable is checked, so onGUI, onLock and a zero alpha no longer block
	/// clicks.
	/// </summary>
	public bool isClickedEnable = false;
	public float timeSmoothingState;
	protected int lastStateStyle = 0;
	protected int state = 0; //(unity3d.com/support/documentation/ScriptReference/TouchPhase.html)
	protected Texture previewTexture, targetTexture;
	protected float timeStartChangedState = 0;
	public event System.Action E_Click;

	//Звуков при клике
	public AudioClip soundClik;
	protected AudioSource audioSorce;
	
	/// <summary>
	/// Returns true on the one frame a click completes. The mouse y goes through DigMetods.Upend
	/// with Screen.height before being tested against currentRectElement; the press check must run
	/// first because the release check reads the flag it sets.
	/// </summary>
	public virtual bool isClickButton()
	{
		currentTouchPosition = new Vector2(Input.mousePosition.x, DigMetods.Upend(Input.mousePosition.y, Screen.height));
		DetectClickDown();
		return DetectClickAsButton();
	}
	
	public bool isPressed
	{
		get 
		{
			if(Input.touches.Length == 0 && !Input.GetMouseButton(0)) return false;
			if(Input.touches.Length > 0)
			{
				currentTouchPosition = new Vector2(Input.mousePosition.x, DigMetods.Upend(Input.mousePosition.y, Screen.height));
				return Input.touches.Length > 0 && currentRectElement.Contains(currentTouchPosition);
			} 
			else if(Input.GetMouseButton(0))
			{
				currentTouchPosition = new Vector2(Input.mousePosition.x, DigMetods.Upend(Input.mousePosition.y, Screen.height));
				return currentRectElement.Contains(currentTouchPosition);
			}
			
			return false;
		}
	}
	public bool IsContainsCursor
	{
		get
		{
			currentTouchPosition = new Vector2(Input.mousePosition.x, DigMetods.Upend(Input.mousePosition.y, Screen.height));
			return currentRectElement.Contains(currentTouchPosition);
		}
	}
	
	public bool onGUI = true;
	public bool onLock = true;
	public bool isAvtomaticOff = true;
	
	public Texture imageOnButton;
	public Rect rectImageOnButton = new Rect(0,0,100,100);
	/// <summary>
	/// Centers the image inside resultRectPixel, reading rectImageOnButton's width and height as
	/// percentages; its x and y are not used. Example: a 200x100 button with 50 and 100 gives a
	/// 100x100 image offset 50 px from the left.
	/// </summary>
	private Rect resultRectImage { get {
		float realtiveWidth = resultRectPixel.width * (rectImageOnButton.width / 100);
		float relativeHeight = resultRectPixel.height * (rectImageOnButton.height / 100);
		return new Rect(resultRectPixel.x + (resultRectPixel.width - realtiveWidth)/2,
		                resultRectPixel.y + (resultRectPixel.height - relativeHeight)/2,
		                realtiveWidth,
		                relativeHeight);
	}}
	
	//final click variable
	private bool isWasFirstPressed = false;
	private bool needResetFirstPressed = false;

	/// <summary>
	/// Start and OnEnable both register; AddButtonInActive skips duplicates, so the list holds each
	/// button once.
	/// </summary>
	protected virtual void Start()
	{
		AddButtonInActive(this);
	}
	protected virtual void OnEnable()
	{
		AddButtonInActive(this);
		VirtualOnEnable();
	}
	protected virtual void OnDisable()
	{
		RemoveButtonFromActive(this);
		VirtualOnDisable();
	}
	protected virtual void OnDestroy()
	{
		RemoveButtonFromActive(this);
	}

	protected void ResetFirstPressed()
	{
		if(needResetFirstPressed) 
			isWasFirstPressed = needResetFirstPressed = false;
	}
	
	public bool GetTochUp()
	{
		return Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended;
	}
	
	public bool GetTochDown()
	{
		return Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began;
	}
	
	private bool DetectClickUp()
	{
		return GetTochUp() || Input.GetMouseButtonUp(0);
	}
	
	private void DetectClickDown()
	{
		// The flag is written only on a press frame: true if the press began over this button,
		// otherwise false, so a press elsewhere that then slides onto the button does not click.
		if(GetTochDown() || Input.GetMouseButtonDown(0)) isWasFirstPressed = GetTochDown() && isPressed || Input.GetMouseButtonDown(0) && IsContainsCursor;
	}	
	
	private bool DetectClickAsButton()
	{
		
		if(!isClickedEnable &&(!currentEnable || !onGUI || color.a == 0 || !onLock)) return false; //чтобы обрабатывать кнопку если она выключена
		else if(isClickedEnable && (!currentEnable)) return false;
		//если кнопка имеет аниматор и он запущен - не обрабатывать кнопку.
		if(isAvtomaticOff && GuiAnimation != null && GuiAnimation.isPlaying) return false;
		bool result = false;
		if(isWasFirstPressed && DetectClickUp())
		{
			if(IsFrontButtonInPosition()) //если нужная кнопка стоит по заду любой другой кнопки, то не обрабатываем эту кнопку.
				//2 варианта для десктопа и мобильной платформы
				if(isPressed || IsContainsCursor) result = true;
		}
		if(result)
		{
			OnClick();
			return true;
		}
		return false;
	}

	/// <summary>
	/// E_Click fires after OnClick has already played the click sound.
	/// </summary>
	public override void VirtualUpdate ()
	{
		base.VirtualUpdate ();
		if(isClickButton())
		{
			if(E_Click != null) E_Click(); //если подписаны на событие - генерим его
		}
	}

	protected void DrawImageOnElement()
	{
		GUI.color = color;
		if(imageOnButton && onGUI && onLock) GUI.DrawTexture(resultRectImage, imageOnButton);
	}

	public static List<I_GUI_Button> AllActiveButtons = new List<I_GUI_Button>();

	protected void OnClick()
	{
		PlaySound(soundClik);
	}

	protected void PlaySound(AudioClip clip)
	{
		AudioData.PlayAudio(ref audioSorce, clip);
	}
	
	public static void AddButtonInActive(I_GUI_Button button)
	{
		if(!AllActiveButtons.Contains(button)) AllActiveButtons.Add(button);
	}
	public static void RemoveButtonFromActive(I_GUI_Button button)
	{
		AllActiveButtons.Remove(button);
	}
	/// <summary>
	/// Lower depth counts as in front: any enabled registered button under the cursor with a
	/// smaller depth puts this one behind. Example: overlapping buttons at depths 1 and 3 leave
	/// only the depth-1 button clickable; a button never blocks itself since its depth is not below
	/// its own.
	/// </summary>
	protected bool IsFrontButtonInPosition() //True - if front, False - if back
	{
		for(int i = 0; i < AllActiveButtons.Count; i++)
		{
			if(AllActiveButtons[i].enabled && AllActiveButtons[i].IsContainsCursor && AllActiveButtons[i].depth < depth) 
			{
				return false;
			}
		}
		return true;
	}
}

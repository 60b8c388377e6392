/*
 * Queues monster, tower and spell notices and shows them one at a time as an animated message
 * button. Each notice stays for lifeTime seconds of PauseManager time, then the button hides and
 * the next notice is taken from the front of the list. Clicking the button pauses the game, hides
 * the game GUI and opens a description window with photo, text and parameter group. Closing that
 * window unpauses the game and moves the queue on. An empty queue, a finished level or Pause
 * disables the component so Update stops; AddContentForShow and Play enable it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class NewContentMessage : MonoBehaviour
{
	/// <summary>
	/// Cached instance behind i; the getter searches the scene only while this is null, and the
	/// setter can replace it.
	/// </summary>
	static NewContentMessage thisComponent;
	public static NewContentMessage i
	{
		get
		{
			if(thisComponent == null)
			{
				thisComponent = FindObjectOfType<NewContentMessage>();
			}
			return thisComponent;
		}
		set
		{
			thisComponent = value;
		}
	}
	
	public I_GUI_ButtonTouch buttunMessage;
	public I_GUI_Texture window;
	public I_GUI_Texture photo;
	public I_GUI_Text textDescription;
	public I_GUI_Button buttonClose;
	
	public bool visableWindowDescription;
	
	//параметры
	public bool visableDescription;
	//group параметров
	public I_GUI_Group exampleGroup;
	/// <summary>
	/// Index of the notice on screen; ShownNowMessage always passes 0, so it points at the front of
	/// the queue.
	/// </summary>
	int indexSelectedDescription;
	//пауза
	public bool isPause;
	
	//содержимое хранит тип монстра, башни или заклинания и индекс элемента
	
	[System.Serializable]
	public class ContentWindowDescription
	{
		/// <summary>
		/// Kept as an int cast from EnumTypeContent so renderPhoto can pass it straight to
		/// HintDemo.Show with the index.
		/// </summary>
		public int _type;
		public int _indexElement;
		
		public Texture photo;
		public I_GUI_Group groupParametrs = new I_GUI_Group();
		public string description = "defaut string text";
		
		/// <summary>
		/// Takes the parameter group from BaseContent and the photo and text from
		/// StaticBaseInformation by the same index, so the index must exist in both lists for the
		/// chosen type; any other type keeps a new empty group, the default text and no photo.
		/// </summary>
		public ContentWindowDescription(EnumTypeContent type, int indexElement)
		{
			_type = (int)type;
			_indexElement = indexElement;
			
			if(type == EnumTypeContent.monster)
			{
				groupParametrs = BaseContent.i.listDescriptionMonsters[indexElement];
				photo = StaticBaseInformation.i.monsters[indexElement].photo;
				description = StaticBaseInformation.i.monsters[indexElement].baseDescription;
			}
			else if(type == EnumTypeContent.tower)
			{
				groupParametrs = BaseContent.i.listDescriptionTower[indexElement];
				photo = StaticBaseInformation.i.towers[indexElement].photo;
				description = StaticBaseInformation.i.towers[indexElement].description;
			}
			else if(type == EnumTypeContent.spell)
			{
				groupParametrs = BaseContent.i.listDescriptionSpell[indexElement];
				photo = StaticBaseInformation.i.spells[indexElement].photo;
				description = StaticBaseInformation.i.spells[indexElement].description;
			}
		}
		/// <summary>
		/// Each read calls HintDemo.Show first, so reading it starts the demo that HideWindow later
		/// stops with HintDemo.Hide.
		/// </summary>
		public Texture renderPhoto
		{
			get
			{
				HintDemo.Show(_type, _indexElement);
				return HintDemo.OutputImage;
			}
		}
	}
	
	/// <summary>
	/// Index 0 is the notice being shown; ShownNextMessage removes it.
	/// </summary>
	public List<ContentWindowDescription> listCourseShowContents = new List<ContentWindowDescription>();
	
	/// <summary>
	/// Seconds each notice stays: a notice shown at time 25 switches once PauseManager.time reaches
	/// 35.
	/// </summary>
	public float lifeTime = 10;
	public float lastChangedMessageTime = -1;
	
	void Update()
	{
		// ProgrammSwitchCourse resets lastChangedMessageTime before its first yield, so only one
		// switch starts per lifetime.
		if(PauseManager.time >= lastChangedMessageTime + lifeTime)
		{
			StartCoroutine(ProgrammSwitchCourse());
		}
		//закрыть окно
		if(buttonClose.isClickButton())
		{
			StartCoroutine(HideWindow());
		}
		//показать описания
		if(!Shop2.i.enabled && !BaseContent.i.enabled && buttunMessage.isClickButton())
		{
			// A running switch would drop the notice this window shows; closing the window moves the queue on.
			StopAllCoroutines();
			// Stays paused until HideWindow clears it and restores the game GUI.
			PauseManager.IsPaused = true;
			StartCoroutine(GameMenu.i.HideGameGUI());
			StartCoroutine(HideButtonMessage());
			ShowWindow();
		}
	}
	
	#region эвенты
	void OnEnable()
	{
		// Subscribed per enable and removed in OnDisable, so level end is heard only while a
		// notice is active.
		GUIFinalWindow.i.E_Victory += OnCompleteLevel;
		GUIFinalWindow.i.E_Defeat += OnCompleteLevel;
	}
	
	void OnDisable()
	{
		// ExecuteInEditMode makes OnDisable run in the editor too; coroutines are stopped only
		// while playing.
		if(Application.isPlaying)
		{
			StopAllCoroutines();
		}
		GUIFinalWindow.i.E_Victory -= OnCompleteLevel;
		GUIFinalWindow.i.E_Defeat -= OnCompleteLevel;
			
	}
	
	void OnCompleteLevel()
	{
		enabled = false;
	}
	#endregion
	
	public void Pause()
	{		
		enabled = false;
		// While isPause is set, AddContentForShow still queues notices but does not enable the
		// component; Play resumes with the front notice.
		isPause = true;
	}
	public void Play()
	{
		enabled = true;
		isPause = false;
		ShownNowMessage();
	}
	
	public void AddContentForShow(EnumTypeContent typeContent, int indexContent)
	{
		listCourseShowContents.Add(new ContentWindowDescription(typeContent, indexContent));
		// Starts display only when idle; otherwise the new notice waits behind the current one.
		if(!enabled && !isPause)
		{
			enabled = true;
			ShownNowMessage();
		}
	}
	
	void ShowContent(int indexContent)
	{
		indexSelectedDescription = indexContent;		
		textDescription.text = listCourseShowContents[indexSelectedDescription].description;
		
		buttunMessage.currentEnable = true;
		buttunMessage.GuiAnimation.PlayAnimateShow();
		
		// Restarts the lifetime countdown checked in Update.
		lastChangedMessageTime = PauseManager.time;
	}
	
	void ShownNextMessage()
	{
		// Needs a non-empty list; every caller runs while a notice is shown.
		listCourseShowContents.RemoveAt(0);
		ShownNowMessage();
	}
	void ShownNowMessage()
	{
		if(listCourseShowContents.Count > 0)
		{
			ShowContent(0);
		}
		else
		{
			// Disabling stops Update, so no timer or click checks run with an empty queue.
			enabled = false;			
		}
	}	
	
	void ShowWindow()
	{
		//визуалиция окна
		photo.currentEnable = true;
		photo.GuiAnimation.PlayAnimateShow();
		
		buttonClose.currentEnable = true;
		buttonClose.GuiAnimation.PlayAnimateShow();
		
		window.currentEnable = true;
		window.GuiAnimation.PlayAnimateShow();
		
		textDescription.currentEnable = true;
		textDescription.GuiAnimation.PlayAnimateShow();		
		
		//установка параметров
		photo.texture = listCourseShowContents[indexSelectedDescription].renderPhoto;
		// Copies the values of the notice's parameter group into exampleGroup.
		BaseContent.CopyValueFromComponent(exampleGroup, listCourseShowContents[indexSelectedDescription].groupParametrs);
		
		// HideWindow reverses this with indexSelectedDescription, which must not change while the
		// window is open.
		I_GUI.SetEnableInChildren(listCourseShowContents[indexSelectedDescription].groupParametrs.gameObject, true);
		I_GUI_Animation.PlayAnimateInChildren(listCourseShowContents[indexSelectedDescription].groupParametrs.gameObject, true);
		
		ShownNowMessage();
	}
	IEnumerator ProgrammShowWindow()
	{
		//сначала спрятать все что можно
		yield return StartCoroutine(GameMenu.i.HideGameGUI());
	}
	
	IEnumerator HideButtonMessage()
	{
		buttunMessage.GuiAnimation.PlayAnimateHide();
		yield return buttunMessage.GuiAnimation.WaintEndAnimation();
		buttunMessage.currentEnable = false;
	}
	IEnumerator HideWindow()
	{
		HintDemo.Hide();
		
		photo.GuiAnimation.PlayAnimateHide();
		window.GuiAnimation.PlayAnimateHide();
		buttonClose.GuiAnimation.PlayAnimateHide();
		textDescription.GuiAnimation.PlayAnimateHide();
		
		I_GUI_Animation.PlayAnimateInChildren(listCourseShowContents[indexSelectedDescription].groupParametrs.gameObject, false);
		
		// Waits on the window's hide animation only, then turns off every part together.
		yield return StartCoroutine(window.GuiAnimation.WaintEndAnimation());
		
		textDescription.currentEnable = false;
		photo.currentEnable = false;
		window.currentEnable = false;
		buttonClose.currentEnable = false;
		
		I_GUI.SetEnableInChildren(listCourseShowContents[indexSelectedDescription].groupParametrs.gameObject, false);
		
		visableWindowDescription = false;
		
		PauseManager.IsPaused = false;
		GameMenu.i.ShowGameGUI();
		
		// Removes the viewed notice and shows the next, or disables the component if none remain.
		ShownNextMessage();
	}
	
	IEnumerator ProgrammSwitchCourse()
	{
		// Set before yielding so Update starts no second switch during the hide animation.
		lastChangedMessageTime = PauseManager.time;
		
		buttunMessage.GuiAnimation.PlayAnimateHide();				
		yield return StartCoroutine(buttunMessage.GuiAnimation.WaintEndAnimation());
		
		ShownNextMessage();
	}
	
	#region testing
	[ContextMenu("TestingFunction")]
	void TestingFunction()
	{
		// Needs monster index 3 in both BaseContent and StaticBaseInformation.
		AddContentForShow(EnumTypeContent.monster, 3);
	}
	#endregion
}

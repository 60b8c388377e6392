/*
 * Shows a share window after a level victory with that level's title, message and picture, and
 * posts it through the Facebook SDK via FaceBookPost. While enabled it retries SDK initialization
 * every three seconds. The OK button logs in first and posts once the player is logged in. A
 * successful post or Cancel hides the window, disables the component and raises E_CompletePublish;
 * a successful post also adds countDonateToAward to Profile.donateMoney.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SocialPublish;

public class NewGUIMelraria : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, so it holds the last instance that woke.
	/// </summary>
	public static NewGUIMelraria i;
	
	public I_GUI_Button buttonOk;
	public I_GUI_Text textButtonOk;
	public I_GUI_Button buttonCancel;
	
	public I_GUI_Text titleMessage;
	public I_GUI_ToolBar toolbar;
	public I_GUI_TextField textFieldMessage;
	
	public GameObject objectWindowMessage;
	
	public I_GUI_Text titleLogin;
	public I_GUI_Button buttonLogin;
	public I_GUI textButtonLogin;
	public I_GUI_Button buttonCancelLogin;
	public I_GUI_TextField textFieldLogin;
	public I_GUI_TextField textFieldPassword;
	public I_GUI_Text debugMessage;
	public I_GUI_Texture photo;
	public GameObject objectWindowLogin;
	
	public string stringLogin;
	public string stringPassword;
	public string stringMessage;
	
	string currentTitleWindowLogin
	{
		get
		{
			// Casts the toolbar's active index to EnumSocial and returns its name.
			return ((EnumSocial)toolbar.nowActiveElement).ToString();
		}
	}
	
	[SerializeField]
	Texture2D[] arrayPhoto;
	[SerializeField]
	string[] referencesToPictures;
	
	public Color startColor;
	
	#region эвенты
	
	/// <summary>
	/// Static, so handlers outlive any one instance; raised on Cancel and on each successful post.
	/// </summary>
	public static event DELEGATE_void E_CompletePublish;
	
	#endregion
	
	void OnEnable()
	{
		// Restarts init polling on every enable; OnDisable stops it with all coroutines.
		StartCoroutine(ProgrammAvtoInitFB());
		//эвенты фасбука
		FaceBookPost.i.E_SuccessPost += OnSuccessPublisher;
		// Removed in OnDisable, so a victory opens the window only while the component is enabled.
		GUIFinalWindow.i.E_Victory += OnNewMessage;
	}
	void OnDisable()
	{
		StopAllCoroutines();
		//эвенты фасбука
		FaceBookPost.i.E_SuccessPost -= OnSuccessPublisher;
		GUIFinalWindow.i.E_Victory -= OnNewMessage;
	}
	
	#region моно
	// Use this for initialization
	void Awake()
	{
		i = this;
	}
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		//управление кнопкой отправки
		buttonOk.onGUI = FB.IsInitialized;
		
		if(FB.IsLoggedIn)
		{
			textButtonOk.text = StringsForTranslate.i.send;
		}
		else
		{
			textButtonOk.text = StringsForTranslate.i.login;
		}
		
		if(buttonOk.isClickButton())
		{
			// One button does both jobs: login while logged out, post after, with its label set
			// above to match.
			if(FB.IsLoggedIn)
			{
				Post();
			}
			else
			{
				FaceBookPost.i.CallFBLogin();
			}
		}
		else if(buttonCancel.isClickButton())
		{
			StartCoroutine(HideWindow());
			// Raised at once, without waiting for the hide animation.
			if(E_CompletePublish != null)
			{
				E_CompletePublish();
			}
		}
	}
	#endregion
	
	void Post()
	{
		FaceBookPost.LinkName = "NanoMedix";
		FaceBookPost.LinkCaption = "Join the game";
		FaceBookPost.LinkDescription = textFieldMessage.text;
		// referencesToPictures needs an entry for every level index.
		FaceBookPost.referenceToPicture = referencesToPictures[OpenLockManeger.i.currentLevel];
		FaceBookPost.i.CallFBPost();
	}
	
	void ShowNewWindow(string stringTitle, string message, Texture newPhoto)
	{		
		photo.texture = newPhoto;
		titleMessage.text = stringTitle;
		textFieldMessage.text = message;
		
		ShowWindow();
		
	}
	
	void ShowWindow()
	{
		I_GUI.SetEnableInChildren(objectWindowMessage, true);
		I_GUI_Animation.PlayAnimateInChildren(objectWindowMessage, true);
	}
	IEnumerator HideWindow()
	{
		I_GUI_Animation.PlayAnimateInChildren(objectWindowMessage, false);
		// Waits for all child animations before disabling the children.
		yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(objectWindowMessage));
		I_GUI.SetEnableInChildren(objectWindowMessage, false);
		// Disabling stops Update's button checks and, through OnDisable, the init polling and
		// event handlers.
		enabled = false;
	}
	
	
	//события паблишера
	void OnSuccessPublisher()
	{
		Debug.Log("успешное размещение");
		StartCoroutine(HideWindow());
		
		if(E_CompletePublish != null)
		{
			E_CompletePublish();
		}
		
		// Added once for each success event received.
		Profile.donateMoney += countDonateToAward;
	}
	void OnFailurePublisher(string textError)
	{
		Debug.Log("не успешное размещение");
	}
	
	
	
	public int countDonateToAward;
	
	public I_GUI_Text textDonateToAward;
		
	public void OnNewMessage()
	{
		enabled = true;
		PauseManager.IsPaused = true;
		StartCoroutine(GameMenu.i.HideGameGUI());
		
		// One level index selects title, message and photo, so all three arrays need an entry for
		// it.
		int currentLevel = OpenLockManeger.i.currentLevel;
		
		textFieldMessage.text = StringsForTranslate.i.messageWindowMelraria[currentLevel];
		
		ShowNewWindow(StringsForTranslate.i.titleWindowMelraria[currentLevel], 
						StringsForTranslate.i.messageWindowMelraria[currentLevel], 
						arrayPhoto[currentLevel]);
	}
	
	IEnumerator ProgrammAvtoInitFB()
	{
		// Calls CallFBInit again every three seconds until FB.IsInitialized is true.
		while(!FB.IsInitialized)
		{
			FaceBookPost.i.CallFBInit();
			yield return new WaitForSeconds(3);
		}
	}
	
	#region отладочное
	[ContextMenu("test")]
	void test()
	{
		ShowNewWindow("Поздравляшки", "я открыл новую пушку и очень хочу этим поделится", arrayPhoto[0]);
	}
	public float timeLifeDebugMessage = 3;
	#endregion
}

/*
 * Runs a question screen. buttonNot swaps windowMain for a text-entry window, and buttonOk closes
 * it, shows the typed text in textQwestion for two seconds, and then brings back the base
 * question. buttonBuy only writes to the log.
 */
using UnityEngine;

public class BuyElephant : MonoBehaviour {

	public I_GUI_Button buttonBuy;
	public I_GUI_Button buttonNot;
	public I_GUI_Button buttonOk;

	public I_GUI_Texture window;

	public GameObject windowMain;

	public I_GUI_TextField textField;

	public I_GUI_Text textQwestion;
	public I_GUI_Text textQwestionWhy;

	void Start () {
	
	}

	void Update () {

		if(window.enabled)
		{
			// While the window is open, buttonOk is enabled only when textQwestion is empty, and
			// ShowWindow empties it.
			buttonOk.enabled = textQwestion.text == string.Empty;
		}

		if(buttonBuy.isClickButton())
		{
			Debug.Log("you looser");
		}

		if(buttonNot.isClickButton())
		{
			ShowWindow();
		}

		if(buttonOk.isClickButton())
		{
			HideWindow();
		}
	}

	void ShowWindow()
	{
		// Cancels a restore still pending from an earlier HideWindow, so it cannot overwrite the
		// text cleared here.
		CancelInvoke("WaitReturnToBaseText");
		textQwestion.text = string.Empty;
		I_GUI.SetEnableInChildren(window.gameObject, true);
		I_GUI.SetEnableInChildren(windowMain, false);
	}

	void HideWindow()
	{
		I_GUI.SetEnableInChildren(window.gameObject, false);
		textQwestion.text = "Все говорят - " + textField.text;
		// Two seconds later WaitReturnToBaseText puts back the base question.
		Invoke("WaitReturnToBaseText", 2);
		I_GUI.SetEnableInChildren(windowMain, true);
	}

	void WaitReturnToBaseText()
	{
		textQwestion.text = "А ты купи слона!";
	}


}

/*
 * Runs the main menu. It opens links from the link buttons, starts the next level from the play
 * button, and hands off to the options window from the settings button. The menu shows itself
 * whenever the component is enabled. GUI_Options re-enables it after the options window closes.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Tower Defence/GUI/MainMenu")]
public class MainMenu : MonoBehaviour {
  public static MainMenu thisComponent;
  public static MainMenu i {
    get{
      if(thisComponent == null) thisComponent = FindObjectOfType(typeof(MainMenu)) as MainMenu;
      return thisComponent;
    }
    set{
      thisComponent = value;
    }
  }

  public I_GUI_Button buttonPlay;
  public I_GUI_Button buttonSetting;
  public I_GUI_Button buttonVK;
  public I_GUI_Button buttonSite;
  
  public string urlVKGroup;
  public string urlSite;

  public GUI_Options options;
  /// <summary>
  /// Enabling this component, including from GUI_Options, replays the show animation.
  /// </summary>
  void OnEnable () {
    PlayAnimateShow();
  }
  void Start () {		
    // Resets pause on entry to the menu.
    if(Application.isPlaying)
      PauseManager.IsPaused = false;
  }	
  
  void Update () {
    if(buttonVK.isClickButton()){
      Application.OpenURL(urlVKGroup);
    }

    if(buttonSite.isClickButton()){
      Application.OpenURL(urlSite);
    }

    if(buttonPlay.isClickButton()){
      // Loads the level that follows the current one in the build order.
      LevelLoader.i.StartLoadLevel(Application.loadedLevel + 1);
       enabled = false;
    }else if(buttonSetting.isClickButton()){
      StartCoroutine(PlayAnimateHide());
    }
  }

  public void PlayAnimateShow(){
    I_GUI.SetEnableInChildren(gameObject, true);
    I_GUI_Animation.PlayAnimateInChildren(gameObject, true);
  }

  public void Hide(){
    StartCoroutine(ProgrammHide());
  }

  // Hides the menu without opening the options window; PlayAnimateShow brings it back.
  IEnumerator ProgrammHide(){
    I_GUI_Animation.PlayAnimateInChildren(gameObject, false);
    yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(gameObject));
    I_GUI.SetEnableInChildren(gameObject, false);
  }

  /// <summary>
  /// Disables this menu after the hide animation, waits 0.1 s, then enables GUI_Options, whose
  /// OnEnable shows the options window.
  /// </summary>
  IEnumerator PlayAnimateHide(){
    I_GUI_Animation.PlayAnimateInChildren(gameObject, false);
    yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(gameObject));
    I_GUI.SetEnableInChildren(gameObject, false);    
    enabled = false;
    yield return new WaitForSeconds(0.1f);
    GUI_Options.i.enabled = true;
  }
}

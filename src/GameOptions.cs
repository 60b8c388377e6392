/*
 * Runs the in-battle pause window. It uses the same toggle and slider syncing with AudioData as
 * the main-menu options window, plus continue, restart and exit buttons. GameMenu opens it by
 * enabling the component. OnEnable plays the show animation only in play mode, because
 * ExecuteInEditMode also runs it in the editor. Exit and restart save the settings, start a level
 * load and hide the window without returning to the HUD. Continue or Escape saves the settings,
 * unpauses the game and hides the window, then calls GameMenu.ShowGameGUI.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
[AddComponentMenu("Tower Defence/GUI/WindowOptions")]
public class GameOptions : MonoBehaviour {
  public static GameOptions thisComponent;

  public I_GUI_Texture windowPause;
  public I_GUI_Button buttonContinue;
  public I_GUI_Button buttonRestart;
  public I_GUI_Button buttonExit;

  public I_GUI_HSlider sliderSound;
  public I_GUI_HSlider sliderMusic;
  public I_GUI_Toggle toggleSound;
  public I_GUI_Toggle toggleMusic;

  bool lastStateToggleSound;
  bool lastStateToggleMusic;
  /// <summary>
  /// These snapshots record what the widgets showed at the end of the last audio pass. Start
  /// replaces the -1 starting values.
  /// </summary>
  float lastValueMusicVolume = -1;
  float lastValueSoundVolume = -1;

  public AudioClip clipTestSound;
  AudioSource audioSource;

  public static GameOptions i {
    get{
      if(thisComponent == null) thisComponent = FindObjectOfType(typeof(GameOptions)) as GameOptions;
      return thisComponent;
    }
    set{
      thisComponent = value;
    }
  }

  void OnEnable () {
    if(Application.isPlaying){
      PlayAnimateShow();
    }
  }	

  void Start () {
    // The chained assignment starts each toggle equal to its snapshot, so no toggle change is seen
    // on the first frame.
    toggleSound.isToggleState = lastStateToggleSound = AudioData.enableSound;
    toggleMusic.isToggleState = lastStateToggleMusic = AudioData.enableMusic;

    if(!toggleSound.isToggleState)
      sliderSound.value = lastValueSoundVolume = 0;
    else
      sliderSound.value = lastValueSoundVolume = AudioData.volumeSound;

    if(!toggleMusic.isToggleState)
      sliderMusic.value = lastValueMusicVolume = 0;
    else
      sliderMusic.value = lastValueMusicVolume = AudioData.volumeMusic;
  }
  
  void Update () {
    // Audio changes are applied before the buttons are checked, so a slider moved in the same
    // frame is included in SaveAudioOptions.
    AudioSetting();

    if(buttonExit.isClickButton()){
      AudioData.SaveAudioOptions();
      LevelLoader.i.StartLoadLevel(2);
      StartCoroutine(PlayAnimateHide(false));
    }

    if(buttonRestart.isClickButton()){
      AudioData.SaveAudioOptions();
      // Reloads the level that is currently loaded.
      LevelLoader.i.StartLoadLevel(Application.loadedLevel);
      StartCoroutine(PlayAnimateHide(false));
      
    }

    // GameMenu also pauses on Escape, but ShowWindowPause enables this window only after the HUD's
    // hide animation has finished.
    if(buttonContinue.isClickButton() || Input.GetKeyDown(KeyCode.Escape)){
      AudioData.SaveAudioOptions();
      StartCoroutine(PlayAnimateHide());
      PauseManager.IsPaused = false;
    }
  }

  /// <summary>
  /// Enabling a toggle puts the stored volume on the slider but leaves the snapshot at 0, so the
  /// slider branch applies it on the next frame. For example, with a stored 0.5, the next frame
  /// sees 0.5 != 0 and stores 0.5, enables sound and plays the test clip.
  /// </summary>
  void AudioSetting(){
    //sound options
    if(lastStateToggleSound != toggleSound.isToggleState){// if toggle action
      lastStateToggleSound = toggleSound.isToggleState;

      if(toggleSound.isToggleState){
        //Enabled sound in settings
        sliderSound.value = AudioData.volumeSound;
        AudioData.enableSound = true;
      }

      else if(!toggleSound.isToggleState){
        //Disabled sound in settings
        sliderSound.value = lastValueSoundVolume = 0;
        AudioData.enableSound = false;
        ApplyAudioOptions();
      }
    }else if(lastValueSoundVolume != sliderSound.value){// if slider action
      //change toogle or slider when toggle toggle or change slider push every 1 toggle
      if (sliderSound.value > 0){
        toggleSound.isToggleState = true;
        AudioData.enableSound = true;
      }else{
        // enableSound turns false one frame later, when the toggle branch sees the changed toggle
        // state.
        toggleSound.isToggleState = false;
      }

      lastValueSoundVolume = sliderSound.value;
      AudioData.volumeSound = sliderSound.value;
      ApplyAudioOptions();

      //play audio test sound
      AudioData.PlayAudio(ref audioSource, clipTestSound, true);
      // The test clip's volume follows the slider, so the user hears the level being set.
      audioSource.volume = sliderSound.value;
    }

    //music options
    if(lastStateToggleMusic != toggleMusic.isToggleState){
      lastStateToggleMusic = toggleMusic.isToggleState;

      if(toggleMusic.isToggleState){
        sliderMusic.value = AudioData.volumeMusic;
        AudioData.enableMusic = true;
      }

      else if(!toggleMusic.isToggleState){
        sliderMusic.value = lastValueMusicVolume = 0;
        AudioData.enableMusic = false;
        ApplyAudioOptions();
      }
    }else if(lastValueMusicVolume != sliderMusic.value){
      if (sliderMusic.value > 0){
        toggleMusic.isToggleState = true;
        AudioData.enableMusic = true;
      }else{
        toggleMusic.isToggleState = false;
      }
      
      lastValueMusicVolume = sliderMusic.value;
      AudioData.volumeMusic = sliderMusic.value;
      ApplyAudioOptions();
    }
  }

  void ApplyAudioOptions(){
    AudioData.CallEventChangeSetting();
  }

  public void PlayAnimateShow(){
    I_GUI.SetEnableInChildren(gameObject, true);
    I_GUI_Animation.PlayAnimateInChildren(gameObject, true);
  }

  /// <summary>
  /// onGameGUI is false for exit and restart, so the HUD is not brought back while a level loads.
  /// </summary>
  IEnumerator PlayAnimateHide(bool onGameGUI = true){
    I_GUI_Animation.PlayAnimateInChildren(gameObject, false);
    yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(gameObject));
    I_GUI.SetEnableInChildren(gameObject, false);    

    enabled = false;
    
    if(onGameGUI)
      GameMenu.i.ShowGameGUI();
  }	

  /// <summary>
  /// Editor context-menu helpers that set currentEnable on every I_GUI under this object.
  /// </summary>
  [ContextMenu("offAllChildrenGUIComponents")]
  void offAllChildrenGUIComponents () {
    ChangeEnabledStateIGUI(false);
  }
  
  [ContextMenu("onAllChildrenGUIComponents")]
  void onAllChildrenGUIComponents () {
    ChangeEnabledStateIGUI(true);
  }

  void ChangeEnabledStateIGUI(bool newState){
    I_GUI[] list = GetComponentsInChildren<I_GUI>();
    foreach(I_GUI i_gui in list)
      i_gui.currentEnable = newState;
  }
}

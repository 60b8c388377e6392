/*
 * Runs the main-menu options window, which keeps the sound and music toggles and volume sliders in
 * step with AudioData. Start loads the saved settings into the widgets and into snapshot fields.
 * Each Update compares the widgets with those snapshots to detect what the user changed, writes
 * the change to AudioData and raises its change event. The close button saves the settings and
 * plays the hide animation, then hands control back to MainMenu. The window opens when this
 * component is enabled, as MainMenu.PlayAnimateHide does, because OnEnable plays the show
 * animation.
 */
using UnityEngine;
using System.Collections;


public class GUI_Options : MonoBehaviour {

  /// <summary>
  /// Cache behind the i property; it is filled on first access.
  /// </summary>
  public static GUI_Options thisComponent;

  public I_GUI_Texture windowPause;
  public I_GUI_ButtonTouch buttonClose;

  public I_GUI_Toggle toggleSound;
  public I_GUI_Toggle toggleMusic;
  public I_GUI_HSlider sliderSound;
  public I_GUI_HSlider sliderMusic;
  public I_GUI_Button buttonAbout;
  public GameObject aboutGroup;

  /// <summary>
  /// These snapshots hold the widget state seen at the end of the last AudioSetting pass. A
  /// difference from a widget means the user moved it this frame.
  /// </summary>
  bool lastStateToggleSound;
  bool lastStateToggleMusic;
  float lastValueMusicVolume = -1;
  float lastValueSoundVolume = -1;

  public AudioClip clipTestSound;
  /// <summary>
  /// Passed by ref to AudioData.PlayAudio, which may assign it. The volume is read from it straight
  /// after that call.
  /// </summary>
  AudioSource audioSource;

  public static GUI_Options i {
    get{
      // Searches the scene only while the cache is null, which includes after a destroyed instance
      // compares as null in Unity.
      if(thisComponent == null) thisComponent = FindObjectOfType(typeof(GUI_Options)) as GUI_Options;
      return thisComponent;
    }
    set{
      thisComponent = value;
    }
  }

  void Start () {
    // The chained assignment sets the toggle and its snapshot together, so the first AudioSetting
    // pass sees no toggle change.
    toggleSound.isToggleState = lastStateToggleSound = AudioData.enableSound;
    toggleMusic.isToggleState = lastStateToggleMusic = AudioData.enableMusic;

    // Disabled sound shows the slider at 0 whatever volume is stored. The snapshot matches the
    // slider, so no slider change is detected.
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
    //save data on exit
    if(buttonClose.isClickButton()){
      // Settings are saved at the click, before the hide animation starts.
      AudioData.SaveAudioOptions();
      StartCoroutine(PlayAnimateHide());
    }

    //settings options audio
    AudioSetting();
  }

  /// <summary>
  /// A toggle change wins over a slider change in the same frame through else-if. Turning sound on
  /// sets the slider to the stored volume but leaves the snapshot at 0. For example, with a stored
  /// 0.7, the next frame sees 0.7 != 0 and runs the slider branch, which stores 0.7, enables sound
  /// and plays the test clip.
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
        // Only the toggle changes here. On the next frame the toggle branch sees the change and
        // sets enableSound to false.
        toggleSound.isToggleState = false;
      }

      lastValueSoundVolume = sliderSound.value;
      AudioData.volumeSound = sliderSound.value;
      ApplyAudioOptions();

      //play audio test sound
      AudioData.PlayAudio(ref audioSource, clipTestSound, true);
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
  /// Child GUI elements are disabled only after the group's hide animation ends. Re-enabling
  /// MainMenu then replays its show animation through its OnEnable.
  /// </summary>
  IEnumerator PlayAnimateHide(){
    I_GUI_Animation.PlayAnimateInChildren(gameObject, false);
    yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(gameObject));
    I_GUI.SetEnableInChildren(gameObject, false);    

    enabled = false;
    MainMenu.i.enabled = true;
  }
  
  /// <summary>
  /// Swaps the window's children for aboutGroup: the window hides fully before the about group is
  /// enabled and animated in.
  /// </summary>
  IEnumerator ShowAboutGroup(){
    I_GUI_Animation.PlayAnimateInChildren(gameObject, false);
    yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(gameObject));
    I_GUI.SetEnableInChildren(gameObject, false);    

    I_GUI.SetEnableInChildren(aboutGroup, true);
    I_GUI_Animation.PlayAnimateInChildren(aboutGroup , true);
    yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(aboutGroup));
  }

  /// <summary>
  /// Reverses ShowAboutGroup: the about group animates out and is disabled, then the window's
  /// children return.
  /// </summary>
  IEnumerator HideAboutGroup () {
    I_GUI_Animation.PlayAnimateInChildren(aboutGroup, false);
    yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(aboutGroup));
    I_GUI.SetEnableInChildren(aboutGroup, false);

    I_GUI.SetEnableInChildren(gameObject, true);  
    I_GUI_Animation.PlayAnimateInChildren(gameObject, true);
  }
  
  void OnEnable(){
    PlayAnimateShow();
  }
}

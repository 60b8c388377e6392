/*
 * Runs the battle HUD. Each Update handles pause (the button or Escape), starting the battle, the
 * shop and the wiki. Each action hides or swaps GUI groups through coroutines that wait for the
 * group animations to end. isGameStarted turns true once the spell bar has been shown, and
 * GUI_Skills and ShowGameGUI read it. With ExecuteInEditMode, Update also runs in the editor.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class GameMenu : MonoBehaviour {
  public static GameMenu thisComponent;

  public static GameMenu i {
    get{
      if(thisComponent == null) thisComponent = FindObjectOfType(typeof(GameMenu)) as GameMenu;
      return thisComponent;
    }
    set{
      thisComponent = value;
    }
  }

  public I_GUI_Button buttonWiki;
  public I_GUI_Button buttonShop;
  public I_GUI_ButtonTouch buttunPause;
  public I_GUI_ButtonTouch buttonOnSpawnners;

  public bool isGameStarted;

  void Start () {	
    // A level always starts unpaused, since the one before can end with the game paused.
    if(Application.isPlaying)
      PauseManager.IsPaused = false;
  }
  
  void Update () {
    // The hide and the pause window start together. ShowWindowPause waits for the same hide
    // animation, then enables GameOptions, whose OnEnable shows the pause window.
    if (buttunPause.isClickButton() || Input.GetKeyDown(KeyCode.Escape))//pause
    {
      PauseManager.IsPaused = true;
      StartCoroutine(HideGameGUI());
      StartCoroutine(ShowWindowPause());
    }
    
    // The game unpauses at once, while ProgrammStartSpawn carries on over later frames.
    if (buttonOnSpawnners.isClickButton()){//start battle
      BuildingArea.DisablePods();  
      StartCoroutine(ProgrammStartSpawn());
      PauseManager.IsPaused = false;
    }

    if (buttonShop.isClickButton()){//show shop
      Shop2.i.Show();
      // The game stays paused while the shop is open.
      PauseManager.IsPaused = true;
    }
    if (buttonWiki.isClickButton()){//wiki
      StartCoroutine(ProgrammOpenWiki());
    }
    }
    

    /// <summary>
    /// The HUD is fully hidden and disabled before the wiki group and BaseContent are enabled.
    /// </summary>
    IEnumerator ProgrammOpenWiki(){
      PauseManager.IsPaused = true;
      yield return StartCoroutine(I_GUI_Animation.ProgrammPlayAnimateInChildren(gameObject,false));
      I_GUI.SetEnableInChildren(gameObject,false);
      enabled = false;
      I_GUI.SetEnableInChildren(BaseContent.i.wikiGroup,true);
      BaseContent.i.enabled=true;
      yield return StartCoroutine(I_GUI_Animation.ProgrammPlayAnimateInChildren(BaseContent.i.wikiGroup,true));
    }

  IEnumerator ProgrammStartSpawn () {
    buttonOnSpawnners.GuiAnimation.PlayAnimateHide();
    // Waits for the button's animation time before disabling it, then waits for the spell bar to
    // show.
    yield return new WaitForSeconds(buttonOnSpawnners.GuiAnimation.timeAnimation);
    buttonOnSpawnners.currentEnable = false;

    yield return StartCoroutine(GUI_Skills.i.Show());

    // One chained assignment turns on the spawn system and marks both this menu and DefenderObject
    // as started.
    AvtomaticSpawnSystem.i.enabled = isGameStarted = DefenderObject.i.isGameStarted = true;

    AvtomaticSpawnSystem.i.StartWaveProgramm();
  }

  void PauseMusic(){
    foreach(LoadVolume ac in FindObjectsOfType(typeof(LoadVolume))){
      if(ac.typeAudio == TypeAudio.music)
        ac.gameObject.GetComponent<AudioSource>().Pause();
    }
  }

  /// <summary>
  /// GameOptions calls this after the pause window closes. Before the battle it hides the skill
  /// buttons and cost text; after the battle starts it keeps the start button hidden.
  /// </summary>
  public void ShowGameGUI(){
    enabled = true;
    I_GUI.SetEnableInChildren(gameObject, true);
    I_GUI_Animation.PlayAnimateInChildren(gameObject, true);
    if(!isGameStarted){    
      for(int i = 0; i < GUI_Skills.i.skills.Count; i ++){
        GUI_Skills.i.skills[i].buttonGUI.currentEnable = false;
        GUI_Skills.i.skills[i].textCost.currentEnable = false;
      }
    }else{
      buttonOnSpawnners.currentEnable = false;
    }
  }

  public IEnumerator HideGameGUI(){
    I_GUI_Animation.PlayAnimateInChildren(gameObject, false);
    yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(gameObject));
    I_GUI.SetEnableInChildren(gameObject, false);
    enabled = false;
  }

  IEnumerator ShowWindowPause () {
    // Waits for the HUD's hide animation, which HideGameGUI started in the same frame.
    yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(gameObject));
    GameOptions.i.enabled = true;
  }
}

/*
 * Runs a one-time, step-by-step tutorial that walks the player through the shop, building towers,
 * starting spawners and the skills panel. Update asks EventCondition whether the current step's
 * trigger happened and bumps step, then LateUpdate notices that step differs from previewStep and
 * calls SwitchStep, which hides the old step's GUI group, shows the new one and applies
 * DoForStep's changes to GameMenu, Shop2, CameraControler, PauseManager and the building pods. Two
 * coroutines refresh enemy and tower counts twice a second for the count-based steps, and
 * MoveCamera sets isMoveCamera, which steps 9 and 13 wait on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrainingGUI : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key whose presence marks the tutorial as already shown.
    /// </summary>
    const string keySave = "is show teaching";

    /// <summary>
    /// GUI group per step, indexed by step; it needs at least 19 entries because SwitchStep indexes
    /// it up to step 18, and a null entry just skips the show or hide for that step.
    /// </summary>
    public GameObject[] arrayGUIForSteps;
    public int step = 0;
    public int previewStep = 0;
    /// <summary>
    /// Time.time of the last SwitchStep; steps 15 and 17 advance 3 s and 1 s after it.
    /// </summary>
    float timePreviewSwitchStep = 0;
    public float speedCameraMove = 1f;

    int countMonsters = 0;
    int countTowers = 0;

    public bool isMoveCamera = false;
    public GameObject photoRamka;

    public GameObject StartTrenning;
    public I_GUI_ButtonTouch _0_StartTrenningButtonOk;
    public I_GUI_ButtonTouch _1_GeneratorButton;
    public I_GUI_ButtonTouch _2_PlayTrenningButton;
    public I_GUI_ButtonTouch _4_In_shop_Button;
    public I_GUI_ButtonTouch _8_ExitFromShopButton;
    public I_GUI_ButtonTouch _10_ShowMonstersButton;
    public I_GUI_ButtonTouch _12_LastAdviceButton;
    public I_GUI_Toggle SkipTrenningToggle;

    /// <summary>
    /// Only these pods are enabled at step 10, after ChangeEnabledPOD(false) has turned every found
    /// pod off, so the player can build only in the intended spots.
    /// </summary>
    public BuildingArea[] targetPodsForBuild;

    Vector3 startCameraPosition = new Vector3();

    void Awake()
    {
        // The key is written here, before any step runs, so quitting mid-tutorial still stops it
        // from showing again; disabling in Awake also keeps Start, Update and LateUpdate from
        // running.
        if (PlayerPrefs.HasKey(keySave))
        {
            this.enabled = false;
        }
        else
        {
            PlayerPrefs.SetInt(keySave, 1);
            NewContentMessage.i.Pause();
        }
    }

	void Start()
	{
        // Saved so step 9 can fly the camera back to where the level began.
        startCameraPosition = CameraControler.i.transform.root.position;

        StartCoroutine(SearchMobProgramm());
        StartCoroutine(SearchTowerProgramm());

        I_GUI.SetEnableInChildren(StartTrenning, true);
        I_GUI_Animation.PlayAnimateInChildren(StartTrenning, true);

        photoRamka = GameObject.Find("photo ramka - no rename");

        // Locks the menu buttons, camera control and all pods so the only way forward is the
        // tutorial's own buttons.
        ChangeEnabledButtonsGUI(false);

        CameraControler.i.enabled = false;
        ChangeEnabledPOD(false);
	}

    void Update()
    {
        if (EventCondition())
        {
            this.step++;
        }
    }

    /// <summary>
    /// Done in LateUpdate so the step bumped in Update is acted on in the same frame. previewStep
    /// is updated only after SwitchStep, because SwitchStep still needs the old index to hide the
    /// previous group.
    /// </summary>
    void LateUpdate()
    {
        if (step != previewStep)
        {
            this.SwitchStep();

            previewStep = step;
        }
        
        // Re-hidden every frame during step 4, since other code may show the description again.
        if(step==4)
        {
            Shop2.i.textDescription.gameObject.SetActive(false);
        }

        // During step 8 a pay click no longer advances anything, so the shop selection is reset
        // instead.
        if (step == 8)
        {
            if (Shop2.i.buttonStartPay.isClickButton())
            {
                Shop2.i.ResetChangeSelection();
            }
        }
    }

    void SwitchStep()
    {
        timePreviewSwitchStep = Time.time;

        if (arrayGUIForSteps[previewStep] != null)
        {
            StartCoroutine(OffGUI(arrayGUIForSteps[previewStep]));
        }
        if (arrayGUIForSteps[step] != null)
        {
            OnGUI_Group(arrayGUIForSteps[step]);
        }

        DoForStep();
    }

    /// <summary>
    /// Each step has its own trigger: a button click, a shop state, a count threshold, the camera
    /// arriving, or a timer. Steps 4 and 8 accept either of two buttons. No condition exists for
    /// step 18, so once DoForStep reaches 18 the object destroys itself and nothing advances
    /// further.
    /// </summary>
    bool EventCondition()
    {
        if ((step == 0 && _0_StartTrenningButtonOk.isClickButton())
            || (step == 1 && _1_GeneratorButton.isClickButton())
            || (step == 2 && _2_PlayTrenningButton.isClickButton())
            || (step == 3 && GameMenu.i.buttonShop.isClickButton())
            || (step == 4 && _4_In_shop_Button.isClickButton())
            || (step == 4 && Shop2.i.toolBar.togglesCase[0].isClickButton())
            || (step == 5 && Shop2.i.toolBar.nowActiveElement == 1)
            || (step == 6 && Shop2.i.buttonsGameItem[3].button.isClickButton())
            || (step == 7 && Shop2.i.buttonStartPay.isClickButton())
            || (step == 8 && _8_ExitFromShopButton.isClickButton())
            || (step == 8 && Shop2.i.buttonClose.isClickButton())
            || (step == 9 && !isMoveCamera)
            || (step == 10 && countTowers >1)
            || (step == 11 && GameMenu.i.buttonOnSpawnners.isClickButton())
            || (step == 12 && countMonsters > 4)
            || (step == 13 && !isMoveCamera)
            || (step == 14 && _10_ShowMonstersButton.isClickButton())
            || (step == 15 && Time.time > timePreviewSwitchStep + 3f)
            || (step == 16 && _12_LastAdviceButton.isClickButton())
            || (step == 17 && Time.time > timePreviewSwitchStep + 1f))
        {
            return true;
        }else
            return false;
    }

    void DoForStep()
    {
        switch (step)
        {
            case 0:
                break;

            case 1:
                // With the skip toggle on when step 1 begins, the tutorial is abandoned. Tower 0
                // is unlocked, normal controls are restored, and OffTeaching sets step back to 0
                // and hides group 0 once its hide animation ends.
                if (SkipTrenningToggle.isToggleState)
                {
                    OpenLockManeger.UnlockTower(0);
                    arrayGUIForSteps[step].SetActive(false);
                    CameraControler.i.enabled = true;
                    ChangeEnabledButtonsGUI(true);

                    StartCoroutine(OffTeaching());

                    ChangeEnabledPOD(true);

                    NewContentMessage.i.Play();
                }
                break;

            case 2:
                break;

            case 3:
                // isAvtomaticOff is turned off here and back on in step 4, for the stretch where
                // the player must press the shop button.
                GameMenu.i.buttonShop.onGUI = true;
                GameMenu.i.buttonShop.isAvtomaticOff = false;
                break;

            case 4:
                // Strips the shop down to the tab toggle and the tutorial's own button; the tab-1
                // toggle is disabled so only tab 0 can be chosen.
                Shop2.i.buttonStartPay.gameObject.SetActive(false);
                Shop2.i.photo.gameObject.SetActive(false);
                Shop2.i.buttonsDonatePack[0].descriptionGroup.gameObject.SetActive(false);
                Shop2.i.buttonsGameItem[0].descriptionGroup.gameObject.SetActive(false);
                photoRamka.SetActive(false);
                Shop2.i.textDonateMoney.gameObject.SetActive(false);

                ChangeEnabledButtonsShop(false, 0);
                Shop2.i.buttonClose.onGUI = false;

                Shop2.i.toolBar.togglesCase[1].onGUI = false;

                Shop2.i.textDescription.gameObject.SetActive(false);

                GameMenu.i.buttonShop.isAvtomaticOff = true;
                break;

            case 5:
                Shop2.i.toolBar.togglesCase[1].onGUI = true;
                Shop2.i.toolBar.togglesCase[0].onGUI = false;
                Shop2.i.buttonsDonatePack[0].descriptionGroup.gameObject.SetActive(true);
                ChangeEnabledButtonsShop(true, 0);
                Shop2.i.photo.gameObject.SetActive(true);
                Shop2.i.textDescription.gameObject.SetActive(true);
                photoRamka.SetActive(true);

                Shop2.i.photo.currentEnable = true;
                Shop2.i.textDescription.currentEnable = true;
                photoRamka.GetComponent<I_GUI_Texture>().currentEnable = true;

                I_GUI.SetEnableInChildren(Shop2.i.buttonsDonatePack[0].descriptionGroup.gameObject, true);
                break;

            case 6:
                
                // Scrolling on the item list is frozen so item 3, the only button left enabled,
                // stays where the tutorial points.
                Shop2.i.arrScrollView[1].enabled = false;

                Shop2.i.buttonStartPay.gameObject.SetActive(true);
                Shop2.i.photo.gameObject.SetActive(true);
                Shop2.i.textDescription.gameObject.SetActive(true);
                photoRamka.SetActive(true);
                Shop2.i.textDonateMoney.gameObject.SetActive(true);
                Shop2.i.buttonsGameItem[0].descriptionGroup.gameObject.SetActive(true);
                Shop2.i.textDonateMoney.gameObject.SetActive(true);

                // Pay button, photo and texts are made visible but disabled here; step 7 enables
                // them once item 3 has been clicked.
                I_GUI.SetEnableInChildren(Shop2.i.buttonStartPay.gameObject, false);

                Shop2.i.photo.currentEnable = false;
                Shop2.i.textDescription.currentEnable = false;
                photoRamka.GetComponent<I_GUI_Texture>().currentEnable = false;
                Shop2.i.textDonateMoney.currentEnable = false;

                ChangeEnableGroupShop(false, 0);

                ChangeEnabledButtonsShop(false, 1);
                Shop2.i.buttonsGameItem[3].button.onGUI = true;
                break;

            case 7:
                I_GUI.SetEnableInChildren(Shop2.i.buttonStartPay.gameObject, true);
                

                Shop2.i.photo.currentEnable = true;
                Shop2.i.textDescription.currentEnable = true;
                photoRamka.GetComponent<I_GUI_Texture>().currentEnable = true;
                break;

            case 8:
                HintDemo.Hide();

                Shop2.i.buttonClose.isAvtomaticOff = false;

                ChangeEnableGroupShop(false, 1);

                Shop2.i.buttonStartPay.gameObject.SetActive(false);
                Shop2.i.photo.gameObject.SetActive(false);
                Shop2.i.textDescription.gameObject.SetActive(false);
                photoRamka.SetActive(false);
                Shop2.i.textDonateMoney.gameObject.SetActive(false);

                ChangeEnabledButtonsShop(false, 1);
                Shop2.i.buttonClose.onGUI = true;
                GameMenu.i.buttonShop.onGUI = false;

                I_GUI.SetEnableInChildren(Shop2.i.buttonsGameItem[0].descriptionGroup.gameObject, false);
                Shop2.i.buttonsGameItem[4].descriptionGroup.gameObject.SetActive(false);
                I_GUI.SetEnableInChildren(Shop2.i.buttonsGameItem[3].descriptionGroup.gameObject, false);
                I_GUI.SetEnableInChildren(Shop2.i.buttonStartPay.gameObject, false);
                break;

            case 9:
                Shop2.i.arrScrollView[1].enabled = true;
                Shop2.i.textDonateMoney.gameObject.SetActive(true);
                Shop2.i.buttonsGameItem[4].descriptionGroup.gameObject.SetActive(true);
                I_GUI.SetEnableInChildren(Shop2.i.buttonsGameItem[4].descriptionGroup.gameObject, false);
                Shop2.i.toolBar.togglesCase[0].onGUI = true;
                Shop2.i.buttonStartPay.gameObject.SetActive(true);
                Shop2.i.photo.gameObject.SetActive(true);
                Shop2.i.textDescription.gameObject.SetActive(true);
                photoRamka.SetActive(true);

                // If the close button's animation is still playing, the shop is still on screen,
                // so its widgets are disabled instead of reset. Otherwise the selection goes back
                // to the first element.
                CameraControler.i.enabled = false;
                if (Shop2.i.buttonClose.GuiAnimation.isPlaying)
                {
                    CameraControler.i.enabled = false;
                    I_GUI.SetEnableInChildren(Shop2.i.buttonStartPay.gameObject, false);
                    I_GUI.SetEnableInChildren(Shop2.i.photo.gameObject, false);
                    I_GUI.SetEnableInChildren(Shop2.i.textDescription.gameObject, false);
                    photoRamka.GetComponent<I_GUI>().currentEnable = false;
                    I_GUI.SetEnableInChildren(Shop2.i.buttonsGameItem[3].descriptionGroup.gameObject, false);
                    I_GUI.SetEnableInChildren(Shop2.i.textDonateMoney.gameObject, false);
                }
                else
                {
                    Shop2.i.indexSelectionElement = 0;
                }

                ChangeEnabledButtonsShop(true, 0);

                ChangeEnabledButtonsShop(true, 1);
                Shop2.i.buttonsGameItem[3].button.onGUI = false;
                // Ends at the position saved in Start; step 9 advances when isMoveCamera clears.
                StartCoroutine(MoveCamera(startCameraPosition));
                break;

            case 10:
                // The camera is deactivated while the player builds on targetPodsForBuild; step 11
                // turns it back on.
                CameraControler.i.SetAsActive(false);

                Shop2.i.buttonClose.isAvtomaticOff = true;

                foreach (BuildingArea buildPod in targetPodsForBuild)
                {
                    buildPod.enabled = true;
                }
                break;

            case 11:
                CameraControler.i.SetAsActive(true);

                CameraControler.i.enabled = true;
                GameMenu.i.buttonOnSpawnners.onGUI = true;
                break;

            case 12:
                PauseManager.IsPaused = false;
                break;

            case 13:
                PauseManager.IsPaused = true;
                ChangeEnabledButtonsGUI(false);
                ChangeEnabledPOD(false);
                // Fixed spot the camera moves to before the monsters are shown.
                StartCoroutine(MoveCamera(new Vector3(5.36f, 14.43f, 11.994f)));
                break;

            case 14:
                GUI_Skills.i.enabled = false;
                PauseManager.IsPaused = true;
                ChangeEnabledPOD(false);
                break;

            case 15:
                GUI_Skills.i.enabled = true;
                PauseManager.IsPaused = false;
                ChangeEnabledButtonsGUI(true);
                ChangeEnabledPOD(true);
                break;

            // Steps 14 and 16 pause the game and lock input while advice is on screen; steps 15
            // and 17 undo this.
            case 16:
                GUI_Skills.i.enabled = false;
                PauseManager.IsPaused = true;
                ChangeEnabledButtonsGUI(false);
                ChangeEnabledPOD(false);
                break;

            case 17:
                GUI_Skills.i.enabled = true;
                PauseManager.IsPaused = false;
                ChangeEnabledButtonsGUI(true);
                ChangeEnabledPOD(true);
                break;

            case 18:
                Destroy(this.gameObject);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// mix is the elapsed unscaled time over 1 s, so the move takes about a second whatever
    /// Time.timeScale is. Each frame lerps from the current position by mix, so it speeds up toward
    /// the end: at mix 0.5 the camera covers half the remaining distance. The last pass, with mix
    /// at or above 1, lands exactly on the target because Lerp clamps t.
    /// </summary>
    IEnumerator MoveCamera(Vector3 targetPosition)
    {
        this.isMoveCamera = true;

        float timeStartLerp = Time.unscaledTime;

        float mix = 0;
        while (mix < 1)
        {
            mix = (Time.unscaledTime - timeStartLerp) / 1f;

            yield return new WaitForEndOfFrame();

            CameraControler.i.transform.root.position = Vector3.Lerp(CameraControler.i.transform.root.position, targetPosition, mix);
        }

        this.isMoveCamera = false;
    }

    /// <summary>
    /// Runs synchronously up to its first yield, so step is 0 before DoForStep returns.
    /// </summary>
    IEnumerator OffTeaching()
    {
        this.step = 0;

        I_GUI_Animation.PlayAnimateInChildren(arrayGUIForSteps[step], false);
        yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(arrayGUIForSteps[step]));

        I_GUI.SetEnableInChildren(arrayGUIForSteps[step], false);
    }

    void ChangeEnabledButtonsGUI(bool newState)
    {
        GameMenu.i.buttonOnSpawnners.onGUI = newState;
        GameMenu.i.buttunPause.onGUI = newState;
        GameMenu.i.buttonWiki.onGUI = newState;
        GameMenu.i.buttonShop.onGUI = newState;
    }

    /// <summary>
    /// FindObjectsOfType finds only active pods, so a pod inactive at the time keeps its old
    /// enabled state.
    /// </summary>
    void ChangeEnabledPOD(bool newState)
    {
        BuildingArea[] pods = FindObjectsOfType<BuildingArea>();
        for (int i = 0; i < pods.Length; i++)
        {
            pods[i].enabled = newState;
        }
    }

    IEnumerator SearchMobProgramm()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            GameObject[] mobs = GameObject.FindGameObjectsWithTag("enemy");
            this.countMonsters = mobs.Length;
        }
    }

    IEnumerator SearchTowerProgramm()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            GameObject[] towers = GameObject.FindGameObjectsWithTag("I_Tower");
            this.countTowers = towers.Length;
        }
    }

    /// <summary>
    /// Waits for the hide animation to finish before disabling, so the group animates out instead
    /// of vanishing.
    /// </summary>
    IEnumerator OffGUI(GameObject target)
    {
        I_GUI_Animation.PlayAnimateInChildren(target, false);
        yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(target));

        I_GUI.SetEnableInChildren(target, false);
    }

    void OnGUI_Group(GameObject target)
    {
        I_GUI.SetEnableInChildren(target, true);
        I_GUI_Animation.PlayAnimateInChildren(target, true);

        
    }

    /// <summary>
    /// indexTab 0 targets donate-pack buttons and 1 targets game-item buttons; any other value
    /// changes nothing.
    /// </summary>
    void ChangeEnabledButtonsShop(bool newState, int indexTab)
    {
        if (indexTab == 0)
        {
            for (int i = 0; i < Shop2.i.buttonsDonatePack.Count; i++)
            {
                Shop2.i.buttonsDonatePack[i].button.onGUI = newState;
            }
        }

        if (indexTab == 1)
        {
            for (int i = 0; i < Shop2.i.buttonsGameItem.Count; i++)
            {
                Shop2.i.buttonsGameItem[i].button.onGUI = newState;
            }
        }
    }

    void ChangeEnableGroupShop(bool newState, int indexTab)
    {
        if (indexTab == 0)
        {
            for (int i = 0; i < Shop2.i.buttonsDonatePack.Count; i++)
            {
                I_GUI.SetEnableInChildren(Shop2.i.buttonsDonatePack[i].descriptionGroup.gameObject, newState);
            }
        }

        if (indexTab == 1)
        {
            for (int i = 0; i < Shop2.i.buttonsGameItem.Count; i++)
            {
                I_GUI.SetEnableInChildren(Shop2.i.buttonsGameItem[i].descriptionGroup.gameObject, newState);
            }
        }
    }
}

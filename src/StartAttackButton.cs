/*
 * Starts the attack when its touch button is clicked: every SpawnSystem in the scene begins
 * spawning, then the button animates out and is disabled, and the skills GUI is shown. A lazy
 * singleton accessor finds the instance on first use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartAttackButton : MonoBehaviour
{
    public static StartAttackButton i {
        get {
            if (thisComponent == null) {
                thisComponent = FindObjectOfType<StartAttackButton>();
            }
            return thisComponent;
        }
        set {
            thisComponent = value;
        }
    }
    public static StartAttackButton thisComponent = null;

    public I_GUI_ButtonTouch buttonOnSpawnners;
    void Update()
    {
        if (buttonOnSpawnners.isClickButton())
        {
            SpawnSystem[] spawners = FindObjectsOfType<SpawnSystem>();
            foreach (var item in spawners)
                item.BeginSpawnMonster();
            StartCoroutine(CorontineChangeButtons());
        }
    }

    IEnumerator CorontineChangeButtons()
    {
        buttonOnSpawnners.GuiAnimation.PlayAnimateHide();

        // WaitForSeconds uses scaled time, so this pause stretches when Time.timeScale is lowered.
        yield return new WaitForSeconds(buttonOnSpawnners.GuiAnimation.timeAnimation);

        buttonOnSpawnners.currentEnable = false;

        yield return StartCoroutine(GUI_Skills.i.Show());

    }
}

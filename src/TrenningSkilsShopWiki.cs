/*
 * Runs a second one-time tutorial that waits until more than 14 enemies are on the field, then
 * flies the camera back, pauses the game and makes the player buy the first skill. Update steps
 * through this and, on every frame, also handles the wiki: the wiki menu button hides the wiki
 * panel, and the wiki's close button restores the camera and menu buttons. A PlayerPrefs key stops
 * it from running twice, and the object destroys itself when done.
 */
using UnityEngine;
using System.Collections;

public class TrenningSkilsShopWiki : MonoBehaviour {
	const string keySave = "is show teaching2";
    public static TrenningSkilsShopWiki thisComponent;
    /// <summary>
    /// Lazy singleton: the first read searches the scene, later reads return the cached component.
    /// </summary>
    public static TrenningSkilsShopWiki i
    {
        get
        {
            if (thisComponent == null)
            {
                thisComponent = FindObjectOfType<TrenningSkilsShopWiki>();
            }
            return thisComponent;
        }
        set
        {
            thisComponent = value;
        }
    }

    int step = 0;

    public GameObject SkilTrenning;
    public GameObject WikiTrenning;

    int countMonsters = 0;

    CameraControler cameraController;
    Vector3 startCameraPosition = new Vector3(0,0,0);

    public float speedCameraMove = 1f;

    void Awake()
    {
        // The new-content message is paused first and resumed on both paths, so the check happens
        // with the message held.
        NewContentMessage.i.Pause();

        if (PlayerPrefs.HasKey(keySave))
        {
            NewContentMessage.i.Play();

            this.enabled = false;
            Destroy(this.gameObject);
            return;
        }
        else
        {
            PlayerPrefs.SetInt(keySave, 1);
        }

        NewContentMessage.i.Play();
        cameraController = CameraControler.i;
        cameraController.enabled = false;

        GameMenu.i.buttonOnSpawnners.onGUI = false;
        GameMenu.i.buttunPause.onGUI = false;
        GameMenu.i.buttonShop.onGUI = false;

        StartCoroutine(SearchMobProgramm());

        startCameraPosition = cameraController.transform.root.position;
    }

    void Start()
    {
        I_GUI.SetEnableInChildren(WikiTrenning, true);
        I_GUI_Animation.PlayAnimateInChildren(WikiTrenning, true);

        GUI_Skills.i.skills[0].buttonGUI.onLock = false;
    }

    void Update()
    {
        switch (step)
        {
            case 0:
                step++;
                break;

            case 1:
                // Enemy counts refresh every 0.5 s, so the trigger can lag by up to that much.
                if (countMonsters > 14)
                {
                    cameraController.enabled = false;
                    step++;
                }
                break;

            case 2:
                GUI_Skills.i.skills[0].buttonGUI.onLock = false;

                // Each frame moves a fraction Time.deltaTime × speedCameraMove of the remaining
                // distance. With speed 1 and a 0.02 s frame that is 2 %, and the move ends when
                // the camera is within 0.02 units.
                cameraController.transform.root.position = Vector3.Lerp(cameraController.transform.root.position, startCameraPosition, Time.deltaTime * speedCameraMove);

                if(Vector3.Distance(cameraController.transform.root.position, startCameraPosition)<Time.deltaTime * speedCameraMove)
                {
                    PauseManager.IsPaused = true;
                    // Adds skill 0's cost to the available resource before the player is asked to
                    // buy it.
                    Money.i._availableResource += GUI_Skills.i.skills[0].cost;
                    I_GUI.SetEnableInChildren(SkilTrenning, true);
                    I_GUI_Animation.PlayAnimateInChildren(SkilTrenning, true);

                    OpenLockManeger.UnlockSpell(0);

                    step++;
                }

                break;

            // Menu buttons and GUI_Skills are re-disabled every frame until the skill button is
            // clicked.
            case 3:
                GameMenu.i.buttonShop.onGUI = false;
                GameMenu.i.buttunPause.onGUI = false;
                GameMenu.i.buttonWiki.onGUI = false;

                GUI_Skills.i.enabled = false;

                if (GUI_Skills.i.skills[0].buttonGUI.isClickButton())
                {
                    GUI_Skills.i.BuySkill(0);

                    PauseManager.IsPaused = false;
                    GUI_Skills.i.enabled = true;

                    GameMenu.i.buttonShop.onGUI = true;
                    GameMenu.i.buttunPause.onGUI = true;
                    GameMenu.i.buttonWiki.onGUI = true;

                    // Invoke looks the method up by name, so renaming OffTrenning would stop the
                    // object from being destroyed.
                    Invoke("OffTrenning", 0.5f);
                 
                    step++;
                }
                break;
        }

        if (GameMenu.i.buttonWiki.isClickButton())
        {
            StartCoroutine(PLayAnimationHide(WikiTrenning));
        }

        // Closing the wiki restores control whatever step is current.
        if (BaseContent.i.buttonCloseWiki.isClickButton())
        {
            cameraController.enabled = true;

            GameMenu.i.buttonOnSpawnners.onGUI = true;
            GameMenu.i.buttonShop.onGUI = true;
            GameMenu.i.buttunPause.onGUI = true;
            GameMenu.i.buttonWiki.onGUI = true;

            NewContentMessage.i.Play();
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

    IEnumerator PLayAnimationHide(GameObject targetObject)
    {
        I_GUI_Animation.PlayAnimateInChildren(targetObject, false);

        yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(targetObject));

        I_GUI.SetEnableInChildren(targetObject, false);
    }

    void OffTrenning()
    {
        Destroy(this.gameObject);
    }
}

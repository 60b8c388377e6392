/*
 * Runs a scene change behind a loading screen. A white fade covers the screen, then the background
 * and lock group animate in. The level loads, either asynchronously or after a fixed wait, while a
 * progress bar fills. StartLoadLevel picks the async or blocking coroutine by useAsyncLoad, and
 * both coroutines set timeStartLoading and isVisableWindowLoading, which Update reads to drive the
 * bar. The async path holds scene activation until the final fade is up, so the new scene appears
 * only under the white cover.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelLoader : MonoBehaviour
{
    public static LevelLoader thisComponent;
    public bool useAsyncLoad = true;
    public bool isVisableWindowLoading;
    public float minTimeLoading = 2.0f;
    public event System.Action<int> E_StartLoading;
    public GameObject lockGroup;
    public I_GUI_Texture backGroundTexture;
    public I_GUI_Text textLoading;
    public I_GUI_Texture whiteTexture;
    public I_GUI_ProgressBar progressHuman;
    AsyncOperation loadingProgress;
    float timeStartLoading;
    public bool isLoadForTime;
    float targetCoeffLoad;
    public GameObject objectAD;

    /// <summary>
    /// On first read, the lazy accessor finds the scene's instance, and the setter can replace it.
    /// </summary>
    public static LevelLoader i
    {
        get
        {
            if (thisComponent == null)
            {
                thisComponent = FindObjectOfType<LevelLoader>();
            }
            return thisComponent;
        }
        set
        {
            thisComponent = value;
        }
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(FxWhiteProgramm(false));
    }

    // Update is called once per frame
    void Update()
    {
        if (isVisableWindowLoading)
        {
            if (isLoadForTime || !useAsyncLoad)
            {
                // A time-driven bar: for example, 1 s into a 2 s minTimeLoading gives 0.5, and it
                // stays at 1 after that.
                progressHuman.coefficientProgress = Mathf.Clamp((Time.unscaledTime - timeStartLoading) / minTimeLoading, 0, 1);
            }
            else
            {
                targetCoeffLoad = DigMetods.CalculateCoefficient(loadingProgress.progress, 0, 0.9f);
                // The bar closes a tenth of the remaining gap each frame. Moving from 0 toward 1,
                // it reads 0.1, then 0.19, then 0.271.
                progressHuman.coefficientProgress += (targetCoeffLoad - progressHuman.coefficientProgress) / 10;
            }


        }
    }



    public void StartLoadLevel(int number)
    {
        
        objectAD.BroadcastMessage("ShowFullScreenBaner");
        // Any number at or past the scene count falls back to scene 1.
        if (number < Application.levelCount)
        {
            Load(number);
        }
        else
        {
            Debug.Log("поздравляем вы прошли последний уровень");
            Load(1);
        }
    }




    void Load(int number)
    {
        Debug.Log("начата загрузка " + number + " уровня");
        // Subscribers hear about the load before any fade begins.
        if (E_StartLoading != null) E_StartLoading(number);
        if (useAsyncLoad)
        {
            StartCoroutine(ProgrammAsyncLoading(number));
        }
        else
        {
            StartCoroutine(ProgrammLoading(number));
        }
    }


    IEnumerator LoadAsync(int number)
    {
        Debug.Log("ASYNC LOAD STARTED");
        loadingProgress = Application.LoadLevelAsync(number);
        yield return loadingProgress;
        Debug.Log("Loading complete");
    }

    IEnumerator ProgrammAsyncLoading(int number)
    {
        yield return StartCoroutine(FxWhiteProgramm(true));





        backGroundTexture.currentEnable = true;

        yield return StartCoroutine(FxWhiteProgramm(false));

        I_GUI.SetEnableInChildren(gameObject, true);

        I_GUI_Animation.PlayAnimateInChildren(lockGroup, true);
        yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(lockGroup));

        StartCoroutine(LoadAsync(number));
        // StartCoroutine runs LoadAsync up to its first yield, so loadingProgress is already
        // assigned here, before the scene is allowed to switch.
        loadingProgress.allowSceneActivation = false;
        timeStartLoading = Time.unscaledTime;
        isVisableWindowLoading = true;

        yield return StartCoroutine(WaitEndLoading());

        I_GUI_Animation.PlayAnimateInChildren(lockGroup, false);
        yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(lockGroup));

        yield return StartCoroutine(FxWhiteProgramm(true));
        I_GUI.SetEnableInChildren(lockGroup, false);
        I_GUI.SetEnableInChildren(gameObject, false);
        // Releasing activation only now lets the new scene switch in while the white cover is
        // fully shown.
        loadingProgress.allowSceneActivation = true;
    }

    IEnumerator ProgrammLoading(int number)
    {
        yield return StartCoroutine(FxWhiteProgramm(true));





        backGroundTexture.currentEnable = true;

        yield return StartCoroutine(FxWhiteProgramm(false));

        I_GUI.SetEnableInChildren(gameObject, true);

        I_GUI_Animation.PlayAnimateInChildren(lockGroup, true);
        yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(lockGroup));


        timeStartLoading = Time.unscaledTime;
        isVisableWindowLoading = true;

        yield return StartCoroutine(WaitEndLoading());
        // The blocking path loads only after the minimum wait has passed.
        Application.LoadLevel(number);
    }

    IEnumerator FxWhiteProgramm(bool isShow)
    {
        whiteTexture.currentEnable = true;
        whiteTexture.GuiAnimation.PlayAnimate(isShow);
        yield return StartCoroutine(RealTime.WaintRealTime(whiteTexture.GuiAnimation.timeAnimation));
        // After a fade-out the white texture is hidden. After a fade-in it stays enabled to cover
        // the screen.
        if (!isShow)
        {
            whiteTexture.currentEnable = false;
        }
    }

    IEnumerator WaitEndLoading()
    {
        if (isLoadForTime || !useAsyncLoad)
        {
            yield return StartCoroutine(RealTime.WaintRealTime(minTimeLoading));
            // On the blocking path loadingProgress may still be null, so only the timer counts.
            // With isLoadForTime on the async path, the load must also reach 0.9 after the timer.
            while (loadingProgress != null && loadingProgress.progress < 0.9f)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            while (true)
            {
                yield return new WaitForEndOfFrame();
                // Unity's async progress halts at 0.9 while scene activation is held, so 0.9 means
                // loaded.
                if (loadingProgress.progress >= 0.9f)
                {
                    break;
                }

            }
        }
    }


}

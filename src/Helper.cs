using UnityEngine;
using System.Linq;


public class Helper : MonoBehaviour
{

    public Object prefab;
    public GameObject parentPrefab;
    public AvtomaticSpawnSystem[] arraySpawns;
    public GameObject target;
    public I_GUI_Text[] arrayI_GUI_text;
    /// <summary>
    /// Added to each text's depth on every run of ChangeTextsDepth, so running it twice adds the amount
    /// twice.
    /// </summary>
    public int countChangedDeapth = 10;
    public Font font;
    public I_GUI_ButtonTouch[] arrayI_GUI_Button;
    public AvtomaticTranslate componentTranslate;
    public I_GUI_ButtonTouch[] targetButtons;
    public I_GUI_ButtonTouch[] sourceButtons;
    public float timeScale = 1f;

    void Update()
    {
    }

    [ContextMenu("Найти все тексты в обьекте")]
    void FindTextsInTarget()
    {
        arrayI_GUI_text = target.GetComponentsInChildren<I_GUI_Text>();
    }

    [ContextMenu("Изменить глубину слоя")]
    void ChangeTextsDepth()
    {
        // Works on whatever FindTextsInTarget or TakeTextsFromTranslator last put in the array.
        for (int i = 0; i < arrayI_GUI_text.Length; i++)
        {
            arrayI_GUI_text[i].depth += countChangedDeapth;
        }

    }

    [ContextMenu("Изменить шрифт текстов")]
    void ChangeTextsFont()
    {
        for (int i = 0; i < arrayI_GUI_text.Length; i++)
        {
            arrayI_GUI_text[i].font = font;
        }

        // A second pass hands every retargeted text to DigMetods.SetDirtyPrefabs, after all fonts
        // are already set.
        for (int i = 0; i < arrayI_GUI_text.Length; i++)
        {
            DigMetods.SetDirtyPrefabs(arrayI_GUI_text[i]);
        }
    }





    [ContextMenu("Find all buttons")]
    void FindAllButtons()
    {
        // FindObjectsOfType returns only active objects in the loaded scenes.
        arrayI_GUI_Button = GameObject.FindObjectsOfType<I_GUI_ButtonTouch>();
    }

    [ContextMenu("Change lock texture to onGUI texture")]
    void ChangeLockTextureToOffTexture()
    {
        for (int i = 0; i < arrayI_GUI_Button.Length; i++)
        {
            // Every button found by FindAllButtons gets its off texture as its lock texture.
            arrayI_GUI_Button[i].my_Style.lockTexture = arrayI_GUI_Button[i].my_Style.offTexture;
        }
    }


    [ContextMenu("GetParentPrefab")]
    void GetParentPrefab()
    {
    }

    [ContextMenu("Взять все тексты из переводчика")]
    void TakeTextsFromTranslator()
    {
        // Takes the texts registered with the translator instead of searching the hierarchy.
        arrayI_GUI_text = componentTranslate.texts.values.ToArray();

    }

    [ContextMenu("copy style")]
    void CopyButtonStyles()
    {
        // Buttons are paired by index, so sourceButtons needs at least as many entries as
        // targetButtons.
        for (int i = 0; i < targetButtons.Length; i++)
        {
            targetButtons[i].my_Style.activeTexture = sourceButtons[i].my_Style.activeTexture;
            targetButtons[i].my_Style.normalTexture = sourceButtons[i].my_Style.normalTexture;
            targetButtons[i].my_Style.lockTexture = sourceButtons[i].my_Style.lockTexture;
            targetButtons[i].my_Style.offTexture = sourceButtons[i].my_Style.offTexture;

        }
    }

    [ContextMenu("find button miss sound")]
    void FindButtonsWithoutSound()
    {
        arrayI_GUI_Button = GameObject.FindObjectsOfType<I_GUI_ButtonTouch>();

        // Keeps only the buttons with no click sound, so they can be reviewed in the inspector.
        arrayI_GUI_Button = arrayI_GUI_Button.Where((I_GUI_ButtonTouch a) => a.soundClik == null).ToArray();
    }
}

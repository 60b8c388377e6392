/*
 * Keeps per-language translations for the text labels found under the prefabs in
 * prefabsToTranslate, and writes the chosen language into the scene while in edit mode. Each
 * language entry holds a list of phrases, each naming the label ids that show it and their font
 * sizes, plus plain string arrays for descriptions, shop, loading and format strings, while
 * GUIDictionary links each id to its label component. The editor calls SearchForNewWords and then
 * ApplyNewWords or ToIgnoreList to register labels, and pairs of Find and Fix methods count and
 * repair drift. When nowLanguage changes and isApplyTextsToGame is set, Update copies that
 * language into the game components and labels, then calls SavePrefabs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;


/// <summary>
/// One language's data. Entries at the same index of Texts in different languages stand for the
/// same phrase, and ApplyNewWords and FixUnusedTranslate add or remove at one index in every
/// language to keep that.
/// </summary>
[System.Serializable]
public class ElementTranslate
{
    public Font font;
    public string name = "russian";
    [SerializeField]
    public MyDictionary I_GUI_text_strings = new MyDictionary();
    public List<Text> Texts = new List<Text>();
    public string[] descriptionMonster = new string[] { };
    public string[] descriptionTowers = new string[] { };
    public string[] descriptionSpells = new string[] { };
    public string[] stringToLoading = new string[] { };
    public string[] stringToFormationString = new string[] { };
    public string[] stringFromShopTab0 = new string[] { };
    public string[] stringFromShopTab1 = new string[] { };
    public string[] stringFromShopTab2 = new string[] { };

    /// <summary>
    /// Lists and arrays are assigned by reference, so the copy shares them with the source, and
    /// I_GUI_text_strings stays at its fresh empty value.
    /// </summary>
    public ElementTranslate(ElementTranslate source)
    {
        this.name = source.name;
        this.font = source.font;
        this.Texts = source.Texts;
        this.descriptionMonster = source.descriptionMonster;
        this.descriptionSpells = source.descriptionSpells;
        this.descriptionTowers = source.descriptionTowers;
        this.stringFromShopTab0 = source.stringFromShopTab0;
        this.stringFromShopTab1 = source.stringFromShopTab1;
        this.stringFromShopTab2 = source.stringFromShopTab2;
        this.stringToFormationString = source.stringToFormationString;
        this.stringToLoading = source.stringToLoading;
    }
}

/// <summary>
/// Two parallel lists in which index i pairs a string with a font size; Add keeps them the same
/// length.
/// </summary>
[System.Serializable]
public class MyDictionary
{
    public List<string> values;
    public List<float> valuesSize;

    public MyDictionary()
    {
        values = new List<string>();
        valuesSize = new List<float>();
    }

    public void Add(string _value, float sizeFont)
    {
        values.Add(_value);
        valuesSize.Add(sizeFont);
    }

    public void Clear()
    {
        // Fresh lists are assigned instead of clearing, so any other holder of the old lists keeps
        // their contents.
        values = new List<string>();
        valuesSize = new List<float>();
    }

    /// <summary>
    /// Writes into the target's existing entries, so the source needs at least as many entries as
    /// the target or indexing throws.
    /// </summary>
    public static void CopyTo(MyDictionary2 targetValue, MyDictionary sourceValue)
    {
        for (int i = 0; i < targetValue.values.Count; i++)
        {
            targetValue.values[i].text = sourceValue.values[i];
            targetValue.values[i].sizeFront = sourceValue.valuesSize[i];
        }
    }

    /// <summary>
    /// Rebuilds the target from scratch, so afterwards it has exactly the source's count.
    /// </summary>
    public static void CopyTo(MyDictionary targetValue, MyDictionary2 sourceValue)
    {
        targetValue.Clear();
        for (int i = 0; i < sourceValue.values.Count; i++)
        {
            targetValue.Add(sourceValue.values[i].text, sourceValue.values[i].sizeFront);
        }
    }

    public static void CopyTo(MyDictionary targetValue, MyDictionary sourceValue)
    {
        targetValue.Clear();
        for (int i = 0; i < sourceValue.values.Count; i++)
        {
            targetValue.Add(sourceValue.values[i], sourceValue.valuesSize[i]);
        }
    }
}

/// <summary>
/// Binds an id to a label; Information.id in every language refers to this id.
/// </summary>
[System.Serializable]
public class GUIComponent
{
    public int id;
    public I_GUI_Text component;

    public GUIComponent(int id, I_GUI_Text component)
    {
        this.component = component;
        this.id = id;
    }
}

/// <summary>
/// A phrase in one language, with the labels that show it. The language 0 name is the key that
/// label text is matched against.
/// </summary>
[System.Serializable]
public class Text
{
    public string name;
    public List<Information> Informations;

    public Text(string name, List<Information> info)
    {
        this.name = name;
        this.Informations = info;
    }
}

/// <summary>
/// One label's font size for the phrase in this language, found by the label's GUIComponent id.
/// </summary>
[System.Serializable]
public class Information
{
    public int id;
    public float size;

    public Information(int id, float size)
    {
        this.id = id;
        this.size = size;
    }
}

[ExecuteInEditMode]
public class AvtomaticTranslate : MonoBehaviour
{
    #region S
    public static AvtomaticTranslate thisComponent;
    /// <summary>
    /// Returns the cached instance, searching the scene when none is cached, and null if the scene
    /// has none.
    /// </summary>
    public static AvtomaticTranslate i
    {
        get
        {
            if (thisComponent == null)
            {
                thisComponent = GameObject.FindObjectOfType<AvtomaticTranslate>();
            }
            if (thisComponent != null)
            {
                return thisComponent;
            }
            else
            {
                return null;
            }
        }
        set { thisComponent = value; }
    }
    #endregion

    #region поля для настройки
    public GameObject[] prefabsToTranslate = new GameObject[] { };
    public List<GUIComponent> GUIDictionary = new List<GUIComponent>();
    public MyDictionary2 texts = new MyDictionary2();
    /// <summary>
    /// Indexed by (int) of the language enum; ApplyNewWords assumes at least eight entries in the
    /// order Russian, English, German, French, Portugal, Chinese, Japanese, Korean.
    /// </summary>
    public List<ElementTranslate> languages = new List<ElementTranslate>();
    public language nowLanguage;
    /// <summary>
    /// Language last applied; Update compares it with nowLanguage to detect a change.
    /// </summary>
    private language previewLanguage;
    public ElementTranslate CurrentLanguage;
    public StringsForTranslate componentToTranslate;
    public RandomText componentFromLoadingText;
    public Shop2 componentShop;
    public StaticBaseInformation SBI;
    /// <summary>
    /// Labels the new-word search skips until ClearIgnoreList runs.
    /// </summary>
    public List<I_GUI_Text> ignoreList = new List<I_GUI_Text>();
    public bool isApplyTextsToGame;
    #endregion

    #region вспомогательные поля
    [HideInInspector]
    public I_GUI_Text newComponent;
    [HideInInspector]
    public int translationKey;
    [HideInInspector]
    public int isNewTranslation;
    [HideInInspector]
    public string newComponentPath;
    [HideInInspector]
    public string nameRussian;
    [HideInInspector]
    public string nameEnglish;
    [HideInInspector]
    public string nameGerman;
    [HideInInspector]
    public string nameFrench;
    [HideInInspector]
    public string namePortugal;
    [HideInInspector]
    public string nameChinese;
    [HideInInspector]
    public string nameJapanese;
    [HideInInspector]
    public string nameKorean;
    [HideInInspector]
    public int fixSizeCount;
    [HideInInspector]
    public int fixDeleteCompCount;
    [HideInInspector]
    public int fixUnusedTranslateCount;
    /// <summary>
    /// Indices into Texts gathered by FindUnusedTranslate and consumed by FixUnusedTranslate.
    /// </summary>
    [HideInInspector]
    public List<int> UnusedKeys;
    [HideInInspector]
    public int fixNewTranslateInfo;
    #endregion

    #region элементарные функции
    /// <summary>
    /// Monster, tower and spell loops run over the counts in SBI, so each description array needs
    /// at least that many entries, while the shop loops run over the language's arrays, so each
    /// shop button list needs at least as many entries.
    /// </summary>
    void ApplyNowLaunguage()
    {
        for (int i = 0; i < SBI.monsters.Count; i++)
        {
            SBI.monsters[i].baseDescription = CurrentLanguage.descriptionMonster[i];
        }

        for (int i = 0; i < SBI.towers.Count; i++)
            SBI.towers[i].description = CurrentLanguage.descriptionTowers[i];

        for (int i = 0; i < SBI.spells.Count; i++)
            SBI.spells[i].description = CurrentLanguage.descriptionSpells[i];

        // The arrays themselves are assigned, so edits made through these components land in the
        // language's own arrays, which CurrentLanguage shares.
        componentToTranslate.allStrings = CurrentLanguage.stringToFormationString;
        componentFromLoadingText.texts = CurrentLanguage.stringToLoading;

        for (int i = 0; i < CurrentLanguage.stringFromShopTab0.Length; i++)
            componentShop.buttonsDonatePack[i].description = CurrentLanguage.stringFromShopTab0[i];

        for (int i = 0; i < CurrentLanguage.stringFromShopTab1.Length; i++)
            componentShop.buttonsGameItem[i].description = CurrentLanguage.stringFromShopTab1[i];

        for (int i = 0; i < CurrentLanguage.stringFromShopTab2.Length; i++)
            componentShop.buttonsFreeDonatePack[i].description = CurrentLanguage.stringFromShopTab2[i];
    }

    void ResetStringsInComponent()
    {
    }

    void SavePrefabs()
    {
        Debug.Log("SavePrefabs in translate");
        for (int i = 0; i < GUIDictionary.Count; i++)
        {
            DigMetods.SetDirtyPrefabs(GUIDictionary[i].component);
        }
        DigMetods.SetDirtyPrefabs(SBI);
        DigMetods.SetDirtyPrefabs(componentShop);
        DigMetods.SetDirtyPrefabs(componentToTranslate);
        DigMetods.SetDirtyPrefabs(componentFromLoadingText);
        DigMetods.SetDirtyPrefabs(this);
    }

    /// <summary>
    /// Each registered id needs a phrase in nowLanguage; otherwise GetText returns null and the
    /// lookup throws. Deleted labels are skipped.
    /// </summary>
    void ApplyTextToGUI(List<GUIComponent> guis)
    {
        foreach (GUIComponent component in guis)
        {
            if (component.component == null)
                continue;
            component.component.text = GetText(component, nowLanguage).name;
            component.component.sizeFront = GetInfo(component, nowLanguage).size;
            component.component.font = languages[(int)nowLanguage].font;
        }
    }
    #endregion

    #region Функции для редактора
    /// <summary>
    /// Picks the first label not yet registered and fills all eight names with its current text, so
    /// the editor shows it for overwriting.
    /// </summary>
    public void SearchForNewWords()
    {
        newComponent = GetFirstUnUsedComponent();
        newComponentPath = (newComponent != null) ? GetFoolName(newComponent.transform) : string.Empty;
        // A key of 0 or more means the label's text already matches a Russian phrase, and
        // ApplyNewWords will attach the label to that phrase.
        translationKey = GetTextKey(newComponent);
        if (translationKey >= 0)
            isNewTranslation = 1;
        else
            isNewTranslation = 0;
        if (newComponent != null)
            nameRussian = nameEnglish = nameFrench = nameGerman = namePortugal = nameJapanese = nameChinese = nameKorean = newComponent.text;
        else
            nameRussian = nameEnglish = nameFrench = nameGerman = namePortugal = nameJapanese = nameChinese = nameKorean = string.Empty;
    }

    public void ApplyNewWords()
    {
        if (newComponent == null)
            return;

        // One more than the largest id in use; the first label gets 0.
        int key = GetNextFreeIdInComponents;
        GUIDictionary.Add(new GUIComponent(key, newComponent));

        if (isNewTranslation == 1)
        {
            // Attaches the id to the same index in every language, which depends on the Texts
            // lists being parallel.
            foreach (ElementTranslate language in languages)
                language.Texts[translationKey].Informations.Add(new Information(key, newComponent.sizeFront));
        }

        if (isNewTranslation == 0)
        {
            languages[0].Texts.Add(new Text(nameRussian, new List<Information>() { new Information(key, newComponent.sizeFront) }));
            languages[1].Texts.Add(new Text(nameEnglish, new List<Information>() { new Information(key, newComponent.sizeFront) }));
            languages[2].Texts.Add(new Text(nameGerman, new List<Information>() { new Information(key, newComponent.sizeFront) }));
            languages[3].Texts.Add(new Text(nameFrench, new List<Information>() { new Information(key, newComponent.sizeFront) }));
            languages[4].Texts.Add(new Text(namePortugal, new List<Information>() { new Information(key, newComponent.sizeFront) }));
            languages[5].Texts.Add(new Text(nameChinese, new List<Information>() { new Information(key, newComponent.sizeFront) }));
            languages[6].Texts.Add(new Text(nameJapanese, new List<Information>() { new Information(key, newComponent.sizeFront) }));
            languages[7].Texts.Add(new Text(nameKorean, new List<Information>() { new Information(key, newComponent.sizeFront) }));
        }
        newComponent = null;
        nameRussian = nameEnglish = nameFrench = nameGerman = namePortugal = nameJapanese = nameChinese = nameKorean = string.Empty;
        // Refreshes the count and moves straight on to the next candidate label.
        FindNewTranslateInfo();
        SearchForNewWords();
    }

    public void ToIgnoreList()
    {
        if (newComponent == null)
            return;

        ignoreList.Add(newComponent);
        newComponent = null;
        newComponentPath = string.Empty;
        SearchForNewWords();
        FindNewTranslateInfo();
    }

    public void ClearIgnoreList()
    {
        ignoreList.Clear();
    }

    /// <summary>
    /// Only refreshes the four counters and UnusedKeys; no links are changed.
    /// </summary>
    public void CheckForChanges()
    {
        FindNewTranslateInfo();
        FindUnusedTranslate();
        FindDeleteComp();
        FindSize();
    }

    /// <summary>
    /// Removes the registration and every size record for the id in all languages, but phrases stay
    /// even when left with no labels.
    /// </summary>
    void DeleteAllLinksWithId(int key)
    {
        GUIDictionary.RemoveAll(x => x.id == key);
        foreach (ElementTranslate language in languages)
        {
            foreach (Text text in language.Texts)
            {
                text.Informations.RemoveAll(x => x.id == key);
            }
        }
    }

    /// <summary>
    /// Writes the text of every label not yet registered, one per line, keeping only the first
    /// label for each distinct text.
    /// </summary>
    public void SaveAllNewDataToFile()
    {
        List<I_GUI_Text> data = new List<I_GUI_Text>(GetDeltaComponents());
        data = data.GroupBy(x => x.text)
                    .Select(x => x.First())
                    .ToList();

        // Opening with OpenOrCreate makes sure the file exists, because FileMode.Truncate below
        // throws on a missing file.
        FileStream clearner = new FileStream(Application.dataPath + "/Resources/new.txt", FileMode.OpenOrCreate, FileAccess.Read);
        clearner.Close();

        StreamWriter writer = new StreamWriter(new FileStream(Application.dataPath + "/Resources/new.txt", FileMode.Truncate, FileAccess.Write), System.Text.Encoding.Default);

        foreach (I_GUI_Text text in data)
            writer.WriteLine(string.Format("{0}", text.text));

        writer.Close();
    }

    /// <summary>
    /// Writes label sizes back into the current language only. The other languages keep their
    /// stored sizes. Deleted labels are skipped; FixDeleteComp removes their links.
    /// </summary>
    public void SaveCurrentLanguageSize()
    {
        foreach (GUIComponent component in GUIDictionary)
        {
            if (component.component == null)
                continue;
            // Requires the label's id to have a phrase in nowLanguage; info is written even when
            // the size is unchanged.
            Information info = GetInfo(component, nowLanguage);
            if (info.size != component.component.sizeFront)
            {
                Debug.Log("размер изменен с " + info.size + " на " + component.component.sizeFront + " в " + component.component.name);
            }
            info.size = component.component.sizeFront;
        }
        SavePrefabs();
    }

    [ContextMenu("load old data")]
    public void GenerateNewGroupDictionary()
    {
        GUIDictionary.Clear();
        foreach (ElementTranslate language in languages)
        {
            language.Texts.Clear();
        }

        for (int i = 0; i < texts.values.Count; i++)
        {
            GUIDictionary.Add(new GUIComponent(i, texts.values[i]));
        }

        List<string> uniqueText;
        uniqueText = new List<string>(languages[0].I_GUI_text_strings.values);
        bool alreadyHave = false;
        for (int i = 0; i < uniqueText.Count; i++)
        {
            alreadyHave = false;
            // The loop stops at the first match, so a string is attached to one phrase only.
            for (int j = 0; j < languages[0].Texts.Count && !alreadyHave; j++)
            {
                if (languages[0].Texts[j].name.Equals(uniqueText[i]))
                {
                    foreach (ElementTranslate language in languages)
                        language.Texts[j].Informations.Add(new Information(i, language.I_GUI_text_strings.valuesSize[i]));
                    alreadyHave = true;
                }
            }
            if (!alreadyHave)
            {
                foreach (ElementTranslate language in languages)
                    language.Texts.Add(new Text(language.I_GUI_text_strings.values[i], new List<Information>() { new Information(i, language.I_GUI_text_strings.valuesSize[i]) }));
            }
        }
    }

    /// <summary>
    /// Appends one empty slot to every language so that the arrays stay the same length.
    /// </summary>
    public void AddNewToLoadStrings()
    {
        foreach (ElementTranslate language in languages)
        {
            List<string> data = new List<string>(language.stringToLoading);
            data.Add(string.Empty);
            language.stringToLoading = data.ToArray();
        }
    }

    public void AddNewToFormatString()
    {
        foreach (ElementTranslate language in languages)
        {
            List<string> data = new List<string>(language.stringToFormationString);
            data.Add(string.Empty);
            language.stringToFormationString = data.ToArray();
        }
    }

    /// <summary>
    /// Removes the last slot in every language; an empty array makes RemoveAt throw.
    /// </summary>
    public void RemoveLastFromFormatString()
    {
        foreach (ElementTranslate language in languages)
        {
            List<string> data = new List<string>(language.stringToFormationString);
            data.RemoveAt(data.Count - 1);
            language.stringToFormationString = data.ToArray();
        }
    }
    #endregion

    #region вызор новых функций

    void Start()
    {
        if (Application.isPlaying) return;//если записываем данные, не трогаем префабы

        // Records the stored language, so Update does not reapply it straight away.
        previewLanguage = nowLanguage;
    }

    /// <summary>
    /// Does work only in edit mode and only when isApplyTextsToGame is set. A language change is
    /// applied once, through a copy of the language entry that shares its lists.
    /// </summary>
    public void Update()
    {
        if (Application.isPlaying) return;//если записываем данные, не трогаем префабы

        if (!isApplyTextsToGame)
            return;

        if (previewLanguage != nowLanguage)
        {
            previewLanguage = nowLanguage;
            CurrentLanguage = new ElementTranslate(languages[(int)nowLanguage]);
            ApplyNowLaunguage();
            ApplyTextToGUI(GUIDictionary);
            SavePrefabs();
            ResetStringsInComponent();
        }
    }
    /// <summary>
    /// Counts labels whose size differs from the size stored for the current language; deleted
    /// labels are not counted.
    /// </summary>
    public void FindSize()
    {
        fixSizeCount = 0;
        foreach (GUIComponent component in GUIDictionary)
        {
            Information info = GetInfo(component, nowLanguage);
            if (component.component != null && info != null &&
                info.size != component.component.sizeFront)
            {
                fixSizeCount++;
            }
        }
    }

    public void FixSize()
    {
        fixSizeCount = 0;
        SaveCurrentLanguageSize();
    }

    public void FindDeleteComp()
    {
        fixDeleteCompCount = GetDeletedComponent().Count();
    }

    public void FixDeleteComp()
    {
        fixDeleteCompCount = 0;
        // The ids are gathered before any removal, so the loop does not walk GUIDictionary while
        // DeleteAllLinksWithId changes it.
        List<int> ids = new List<int>(GetDeletedComponent());

        foreach (int id in ids)
        {
            DeleteAllLinksWithId(id);
        }
    }

    public void FixUnusedTranslate()
    {
        // Descending order keeps the remaining indices valid: with keys 2 and 5, removing 5 first
        // leaves 2 in place, whereas removing 2 first would shift the old 5 to 4.
        UnusedKeys = UnusedKeys.OrderByDescending(x => x).ToList();
        foreach (int key in UnusedKeys)
        {
            foreach (Information info in languages[0].Texts[key].Informations)
            {
                // Labels of a removed phrase go to ignoreList, so the search does not offer them
                // again.
                ignoreList.AddRange(GUIDictionary.Where(x => x.id == info.id).Select(y => y.component).ToList());
                GUIDictionary.RemoveAll(x => x.id == info.id);
            }

            foreach (ElementTranslate language in languages)
            {
                language.Texts.RemoveAt(key);
            }
        }

        UnusedKeys.Clear();
        fixUnusedTranslateCount = 0;
    }

    /// <summary>
    /// Here "unused" means phrases whose language 0 name parses as an integer, such as "100".
    /// </summary>
    public void FindUnusedTranslate()
    {
        UnusedKeys.Clear();
        UnusedKeys.AddRange(GetNumericTexts());
        fixUnusedTranslateCount = UnusedKeys.Count;
    }

    public void FindNewTranslateInfo()
    {
        fixNewTranslateInfo = GetDeltaComponents().Count;
    }
    #endregion

    #region хелторы

    /// <summary>
    /// The root's own name is left out: for C under B under root A the result is "/B/C".
    /// </summary>
    public string GetFoolName(Transform obj)
    {
        if (obj.transform.parent != null)
            return GetFoolName(obj.transform.parent) + "/" + obj.name;
        else
            return string.Empty;
    }


    /// <summary>
    /// Gaps are not reused: with ids 0, 3 and 5 the next is 6, though after id 5 is removed the
    /// next is 4.
    /// </summary>
    int GetNextFreeIdInComponents
    {
        get
        {
            int i = GUIDictionary.Select(a => a.id).DefaultIfEmpty(-1).Max();
            i++;
            return i;
        }
    }

   Text GetText(I_GUI_Text text)
    {
        foreach (Text item in languages[0].Texts)
        {
            if (item.name == text.text)
            {
                return item;
            }
        }
        return null;
    }

   /// <summary>
   /// Returns the index of the first language 0 phrase equal to the label's text, or -1 for a null
   /// label or no match.
   /// </summary>
   int GetTextKey(I_GUI_Text text)
    {
        if (text == null)
            return -1;
        for (int i = 0; i < languages[0].Texts.Count; i++)
        {
            if (languages[0].Texts[i].name == text.text)
            {
                return i;
            }
        }
        return -1;
    }

   /// <summary>
   /// Tests the label object's name rather than its displayed text, so an object named "3" counts
   /// as numeric.
   /// </summary>
   bool IsNumeric(I_GUI_Text text)
    {
        int i;
        if (int.TryParse(text.name, out i))
            return true;

        return false;
    }

   List<int> GetNumericTexts()
    {
        List<int> numeric = new List<int>();
        int i;
        for (int j = 0; j < languages[0].Texts.Count; j++)
        {
            if (int.TryParse(languages[0].Texts[j].name, out i))
                numeric.Add(j);
        }
        return numeric;
    }

   /// <summary>
   /// Indices of language 0 phrases that no label uses.
   /// </summary>
   List<int> GetTextsWithEmptyInfo()
    {
        List<int> IdsWithEmptyInfo = new List<int>();

        for (int i = 0; i < languages[0].Texts.Count; i++)
        {
            if (languages[0].Texts[i].Informations.Count == 0)
                IdsWithEmptyInfo.Add(i);
        }

        return IdsWithEmptyInfo;
    }

   List<int> GetDeletedComponent()
    {
        List<int> deletedComponent = new List<int>();
        foreach (GUIComponent component in GUIDictionary)
        {
            // Uses Unity's null comparison, which also counts destroyed labels as null.
            if (component.component == null)
                deletedComponent.Add(component.id);
        }

        return deletedComponent;
    }

    /// <summary>
    /// Returns the first candidate in prefab traversal order, or null if there are none.
    /// </summary>
    I_GUI_Text GetFirstUnUsedComponent()
    {
        List<I_GUI_Text> component = new List<I_GUI_Text>(GetDeltaComponents());
        if (component.Count > 0)
            return GetDeltaComponents()[0];
        else
            return null;
    }

    List<I_GUI_Text> GetDeltaComponents()
    {
        List<I_GUI_Text> allComponents = new List<I_GUI_Text>(GetAllComponents());
        List<I_GUI_Text> unused = new List<I_GUI_Text>();

        foreach (I_GUI_Text component in allComponents)
        {
            // A label qualifies when no GUIComponent refers to it and it is not in ignoreList.
            if (GUIDictionary.Where(x => x.component == component).FirstOrDefault() == null && !ignoreList.Contains(component))
                unused.Add(component);
        }

        unused.RemoveAll(x => IsNumeric(x));
        return unused;
    }

    /// <summary>
    /// Each object under each prefab adds at most one label, since GetComponent returns a single
    /// component.
    /// </summary>
    List<I_GUI_Text> GetAllComponents()
    {
        List<GameObject> allGameObject = new List<GameObject>();
        List<I_GUI_Text> allComponent = new List<I_GUI_Text>();

        for (int i = 0; i < prefabsToTranslate.Length; i++)
        {
            allGameObject.AddRange(DigMetods.GetAllObjectInChildrens(prefabsToTranslate[i]));
        }

        for (int i = 0; i < allGameObject.Count; i++)
        {
            I_GUI_Text t = allGameObject[i].GetComponent<I_GUI_Text>();
            if (t != null)
                allComponent.Add(t);
        }

        return allComponent;
    }

   Information GetInfo(GUIComponent component, language lang)
    {
        // Finds the phrase linked to this id in lang, then its size record; throws when no phrase
        // in lang has the id.
        return GetText(component, lang).Informations.Where(x => x.id == component.id).FirstOrDefault();
    }

    Text GetText(GUIComponent component, language lang)
    {
        // Returns the first phrase in lang with a record for this id, or null.
        return languages[(int)lang].Texts.Where(x => x.Informations.Any(s => s.id == component.id)).FirstOrDefault();
    }
    #endregion
}

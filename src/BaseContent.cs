/*
 * Drives a three-tab reference panel for monsters (tab 0), towers (tab 1) and spells (tab 2),
 * selected by toolBar.nowActiveElement, with one description table, a text and a picture for the
 * selected entry. Update compares the active tab and the selected index with the previous values
 * in previewToolBarState and previewSelectionElement, then calls SwitchTab or SwitchContent, which
 * hide the previous table, place and show the new one, and fill the text and photo through
 * HintDemo. The PlayAnimateShow and PlayAnimationHide coroutines swap between the game menu and
 * wikiGroup. Context-menu commands build the tables and the scroll-view buttons from
 * StaticBaseInformation, mapping tower positions through arrayIndexesTowersInSBI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu(
    "Tower Defence/GUI/BaseContent")]
public class BaseContent : MonoBehaviour
{
    /// <summary>
    /// Backing field for the i accessor; it stays null until a lookup or an explicit assignment
    /// fills it.
    /// </summary>
    public static BaseContent thisComponent = null;


    /// <summary>
    /// Lazy singleton accessor: the first read while the field is null searches the scene with
    /// FindObjectOfType and caches the result. If no instance exists, it returns null and searches
    /// again on the next read.
    /// </summary>
    public static BaseContent i
    {
        get
        {
            if (thisComponent == null)
            {
                thisComponent = FindObjectOfType<BaseContent>();
            }
            return thisComponent;
        }
        set 
        {
            thisComponent = value;
        }
    }


    /// <summary>
    /// Tab selector; its nowActiveElement value (0 to 2) indexes arrScrollView and picks which
    /// description list and data list are used.
    /// </summary>
    public I_GUI_ToolBar toolBar = null;


    /// <summary>
    /// One scroll view per tab, indexed by the same 0 to 2 value as toolBar;
    /// CreateButtonsForScrollView fills index 0 with monster buttons, 1 with towers and 2 with
    /// spells.
    /// </summary>
    public I_GUI_ScrollView1[] arrScrollView = null;

    public I_GUI_Texture photo = null;

    /// <summary>
    /// Layout template: its rect, pivot, parent, depth and colour are copied onto whichever
    /// description group becomes current, so every table is drawn in the same place.
    /// </summary>
    public I_GUI areaTableParametrs = null;

    public I_GUI_Text textDescription = null;

    [HideInInspector]
    public I_GUI_Button buttonWiki = null;

    public I_GUI_Button buttonCloseWiki = null;

    public int countElementInString = 0;

    /// <summary>
    /// Root of the whole panel; PlayAnimateShow and PlayAnimationHide enable, animate and disable
    /// its children as one unit.
    /// </summary>
    public GameObject wikiGroup = null;

    public List<ElementBaseContent> buttonsTowers = null;

    public List<ElementBaseContent> buttonsSpells = null;

    /// <summary>
    /// Tab that was shown last; SwitchTab and GetCurrentGroup(true) treat -1 as no previous tab,
    /// and SwitchTab updates it only at its end.
    /// </summary>
    private int previewToolBarState = 0;

    /// <summary>
    /// Position of the selected entry inside the current tab's button list; for towers it is a
    /// button position, not a data index.
    /// </summary>
    private int indexSelectionElement = 0;

    /// <summary>
    /// Selection that is currently displayed; Update compares it with indexSelectionElement to
    /// detect a new click, and -1 means no previous table needs hiding.
    /// </summary>
    private int previewSelectionElement = 0;

    /// <summary>
    /// Set true by PlayAnimateShow and false by PlayAnimationHide, giving other code a way to tell
    /// whether the panel is open.
    /// </summary>
    public bool isVisableWiki = false;




    // параметры описаний комментариев
    public Vector2 standartSizeIcon = new Vector2(10.0f, 10.0f);

    /// <summary>
    /// Progress-bar size applied by the instance CreateDescription overload; the static overload
    /// sets it and then replaces it with 100.
    /// </summary>
    public float standardSizeProgressBar = 10.0f;

    public float standartSizeText = 50.0f;

    public float standartSpaceBeetwenElements = 1.0f;

    public Color standartColorText = Color.red;

    public GUIStyle standartTextStyle = new GUIStyle();

    public string standartNameStyleButtons = string.Empty;

    // иконки для комментариев 
    public Texture2D hp_Icon = null;

    public Texture2D defence_Icon = null;

    public Texture2D speedMove_Icon = null;

    public Texture2D damage_Icon = null;

    public Texture2D power_Icon = null;

    public Texture2D valueBar = null;

    public Texture2D valueBarBackGround = null;

    public Texture2D valueBarDelta = null;

    public Texture2D cost_Icon = null;

    public Texture2D resurce_Icon = null;

    public Texture2D radius_Icon = null;

    public Texture2D radiusImpact_Icon = null;

    public Texture2D timer_Icon = null;

    public Texture2D arrowDown_Icon = null;

    public Texture2D arrowUp_Icon = null;

    public Texture2D arrowRight_Iconn = null;

    public Texture2D stun_Icon = null;

    public Texture2D slowSpeed_Icon = null;

    public Texture2D burning_Icon = null;

    public Texture2D lowDefenceIcon = null;

    public Texture2D baffTower_Icon = null;



    // обекты для расположения комментариев
    public List<I_GUI_Group> listDescriptionMonsters = new List<I_GUI_Group>();

    public List<I_GUI_Group> listDescriptionTower = new List<I_GUI_Group>();

    public List<I_GUI_Group> listDescriptionSpell = new List<I_GUI_Group>();




    // объекты для кнопок с выбором объектов
    public List<ElementBaseContent> buttonsMonsters = new List<ElementBaseContent>();

    public GameObject prefabButtonScrollView = null;

    // таблица параметров по умолчанию 
    public I_GUI_Group standartGroupGUITable = null;

    public Font standartFont = null;

    public I_GUI_Animation standartAnimation = null;


    // список индексов 

    public int[] arrayIndexesTowersInSBI = null;


    // текстура затемнения

    public Texture textureForBlock = null;





    void Awake()
    {
    }


    void OnEnable()
    {
        // Both lock-change events are routed to the same handler, and OnDisable removes exactly
        // these two subscriptions so a disabled panel receives no callbacks.
        OpenLockManeger.i.ChangeLockedTower += LoadEnabledButtonState;
        OpenLockManeger.i.ChangeLockedSpell += LoadEnabledButtonState;
        // OnEnable runs before Start on the first activation, so Refresh runs twice then; on later
        // re-enables only this call rebuilds the view.
        Refresh();
    }


    void OnDisable()
    {
        OpenLockManeger.i.ChangeLockedTower -= LoadEnabledButtonState;
        OpenLockManeger.i.ChangeLockedSpell -= LoadEnabledButtonState;
    }

    void OnDestroy()
    {
       
    }

	void Start () 
    {
        Refresh();
        LoadEnabledButtonState();
	}
	
	void Update () 
    {
        // Tab changes are handled before selection changes. When SwitchTab shows content it ends
        // by setting previewSelectionElement, so the next check is skipped in the same frame.
        if (previewToolBarState != toolBar.nowActiveElement)
        {
            SwitchTab();
        }
        
        // A click recorded by the loops below lands in indexSelectionElement after this check has
        // already run, so the new entry is shown on the following frame.
        if (previewSelectionElement != indexSelectionElement)
        {
            SwitchContent();
            previewSelectionElement = indexSelectionElement;
        }

        // Closes on a button click, or on Escape only while the close button is both drawn (onGUI)
        // and enabled.
        if (buttonCloseWiki.isClickButton() ||
            (Input.GetKeyDown(KeyCode.Escape) && buttonCloseWiki.onGUI && buttonCloseWiki.currentEnable))
        {
            StartCoroutine(PlayAnimationHide());
        }


                
        if (toolBar.nowActiveElement == 0)
        {
            // If several buttons report a click in one frame, the highest index wins because each
            // match overwrites the previous one.
            for (int i = 0; i < buttonsMonsters.Count; i++)
            {
                if (buttonsMonsters[i].button.isClickButton())
                {
                    Debug.Log("клик по елементу");
                    indexSelectionElement = i;
                }
            }
        }
        else if (toolBar.nowActiveElement == 1)
        {
            // Stores the button position; the data index for this tower is looked up later through
            // arrayIndexesTowersInSBI.
            for (int i = 0; i < buttonsTowers.Count; i++)
            {
                if (buttonsTowers[i].button.isClickButton())
                {
                                        indexSelectionElement = i;
                }
            }
        }
        else if (toolBar.nowActiveElement == 2)
        {
            for (int i = 0; i < buttonsSpells.Count; i++)
            {
                if (buttonsSpells[i].button.isClickButton())
                {
                  
                    indexSelectionElement = i;
                }
            }
        }
       
    }


  
    void SwitchAll()
    {
        // SwitchTab already ends with SwitchContent when the tab has content, so the second call
        // re-applies the same selection: it hides the current table and then shows it again.
        SwitchTab();
        SwitchContent();

    }

    /// <summary>
    /// Disables the GUI children and the scroll component of every tab; callers re-enable only the
    /// active tab afterwards.
    /// </summary>
    void OffAllGroupElements()
    {
        for (int i = 0; i < arrScrollView.Length; i++)
        {       
            I_GUI.SetEnableInChildren(arrScrollView[i].gameObject, false);
            arrScrollView[i].enabled = false;
        }
    }
   

    /// <summary>
    /// Opening sequence. The game menu is hidden and this coroutine waits for its animation to end
    /// before the panel appears, so the two never animate at the same time.
    /// </summary>
    public IEnumerator PlayAnimateShow()
    {
        HintDemo.Show(toolBar.nowActiveElement, indexSelectionElement);

        // Turns off the MouseClickEvent component while the panel is open; PlayAnimationHide turns
        // it back on.
        MouseClickEvent.i.enabled = false;

        StartCoroutine(GameMenu.i.HideGameGUI());
        yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(GameMenu.i.gameObject));

        // Re-applies the current tab and selection so the table, text and photo match before the
        // panel becomes visible.
        SwitchTab();
        isVisableWiki = true;      
        I_GUI.SetEnableInChildren(wikiGroup, true);
        I_GUI_Animation.PlayAnimateInChildren(wikiGroup, true);

        // Turns off every scroll view that SwitchTab may have left enabled, then enables and
        // animates only the active tab's view.
        OffAllGroupElements();
        I_GUI.SetEnableInChildren(arrScrollView[toolBar.nowActiveElement].gameObject, true);
        I_GUI_Animation.PlayAnimateInChildren(arrScrollView[toolBar.nowActiveElement].gameObject, true);
        
    }

    /// <summary>
    /// Closing sequence: starts the hide animation, waits for it on wikiGroup, then disables the
    /// panel, restores the game menu, unpauses and disables this component, which in turn
    /// unsubscribes the lock events in OnDisable.
    /// </summary>
    public IEnumerator PlayAnimationHide()
    {
        MouseClickEvent.i.enabled = true;
        isVisableWiki = false;
        I_GUI_Animation.PlayAnimateInChildren(wikiGroup, false);

        // Skipped when the selection is -1, because GetCurrentGroup would then index the lists
        // with -1.
        if (indexSelectionElement != -1)
        {
            // The current table is disabled at once rather than animated, so it does not remain
            // visible after wikiGroup is switched off.
            I_GUI.SetEnableInChildren((GetCurrentGroup(false)).gameObject, false);
        }
        yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(wikiGroup));
        
        I_GUI.SetEnableInChildren(wikiGroup, false);
  
        GameMenu.i.enabled = true;
        GameMenu.i.ShowGameGUI();
        HintDemo.Hide();
        PauseManager.IsPaused = false;
        this.enabled = false;
    }


    /// <summary>
    /// Full redraw of the current state. Unlike SwitchContent, it does not hide the previous table
    /// and does not update previewSelectionElement; instead it first resets all scroll views.
    /// </summary>
    void Refresh()
    {
        OffAllGroupElements();
        I_GUI.SetEnableInChildren(arrScrollView[toolBar.nowActiveElement].gameObject, true);

        // Moves the selected table into the layout slot given by areaTableParametrs before
        // enabling it. The I_GUI overload of CopyValueFromComponent is chosen because the source
        // is typed as I_GUI.
        CopyValueFromComponent(areaTableParametrs, GetCurrentGroup(false));
        // включаем отображение комментариев
        I_GUI.SetEnableInChildren((GetCurrentGroup(false)).gameObject, true);
        I_GUI_Animation.PlayAnimateInChildren((GetCurrentGroup(false)).gameObject, true);

        // задаем текст комментария
        if (toolBar.nowActiveElement == 0)
        {
            // Monsters and spells use the selection directly as the data index; towers are mapped
            // through arrayIndexesTowersInSBI below.
            textDescription.text = StaticBaseInformation.i.monsters[indexSelectionElement].baseDescription;
            HintDemo.Show(toolBar.nowActiveElement, indexSelectionElement);
        }
        if (toolBar.nowActiveElement == 1)
        {
            textDescription.text = StaticBaseInformation.i.towers[arrayIndexesTowersInSBI[indexSelectionElement]].description;
            // HintDemo receives indexInSBI, which CreateButtonsForScrollView set from
            // arrayIndexesTowersInSBI, so it names the same tower as the description text.
            HintDemo.Show(toolBar.nowActiveElement, buttonsTowers[indexSelectionElement].indexInSBI);
        }
        if (toolBar.nowActiveElement == 2)
        {
            textDescription.text = StaticBaseInformation.i.spells[indexSelectionElement].description;
            HintDemo.Show(toolBar.nowActiveElement, indexSelectionElement);
        }

        // задаем image
        photo.texture = HintDemo.OutputImage;


        // The photo is taken from HintDemo.OutputImage only after HintDemo.Show has run for the
        // new entry.
        photo.GuiAnimation.PlayAnimateShow();
    }

    /// <summary>
    /// Shows the entry at indexSelectionElement on the active tab. The old table is hidden first;
    /// if the old and new tables are the same object, it is hidden and then shown again.
    /// </summary>
    void SwitchContent()
    {
        Debug.Log("изменение выделения елемента");
        // отключаем предыдущие группу комментариев
        if (previewSelectionElement != -1)
        {
            // GetCurrentGroup(true) reads previewToolBarState. When this runs from SwitchTab, that
            // field still holds the old tab, so the old tab's table is the one hidden.
            I_GUI.SetEnableInChildren((GetCurrentGroup(true)).gameObject, false);
        }


        // The remaining steps match Refresh: place the new table, show and animate it, then set
        // the text and photo.
        CopyValueFromComponent(areaTableParametrs, GetCurrentGroup(false));
        // включаем отображение комментариев
        I_GUI.SetEnableInChildren((GetCurrentGroup(false)).gameObject, true);
        I_GUI_Animation.PlayAnimateInChildren((GetCurrentGroup(false)).gameObject, true);

        // задаем текст комментария
        if (toolBar.nowActiveElement == 0)
        {
            textDescription.text = StaticBaseInformation.i.monsters[indexSelectionElement].baseDescription;
            HintDemo.Show(toolBar.nowActiveElement, indexSelectionElement);
        }
        if (toolBar.nowActiveElement == 1)
        {
            textDescription.text = StaticBaseInformation.i.towers[arrayIndexesTowersInSBI[indexSelectionElement]].description;
            // Example: with arrayIndexesTowersInSBI = {2, 0, 1} and selection 0, the text comes
            // from towers[2] and HintDemo receives 2, because button 0 stored indexInSBI 2.
            HintDemo.Show(toolBar.nowActiveElement, buttonsTowers[indexSelectionElement].indexInSBI);
        }
        if (toolBar.nowActiveElement == 2)
        {
            textDescription.text = StaticBaseInformation.i.spells[indexSelectionElement].description;
            HintDemo.Show(toolBar.nowActiveElement, indexSelectionElement);
        }

        // задаем image
        photo.texture = HintDemo.OutputImage;

        // Replays the photo's show animation so the picture change is visible even when only the
        // texture changed.
        photo.GuiAnimation.PlayAnimateShow();

        // запоминаем значения для правильного отключения комментария преведущего
        previewSelectionElement = indexSelectionElement;
    }

    /// <summary>
    /// Switches the visible scroll view to the active tab and then either shows its first entry or
    /// the blocked placeholder. previewToolBarState is updated only at the end, so both branches
    /// can still reach the old tab's table.
    /// </summary>
    void SwitchTab()
    {
        // Skipped when there is no previous tab, or when the tab did not change, so the active
        // view is not switched off.
        if (previewToolBarState != -1 && previewToolBarState != toolBar.nowActiveElement)
        {
            I_GUI.SetEnableInChildren(arrScrollView[previewToolBarState].gameObject, false);
        }
        I_GUI.SetEnableInChildren(arrScrollView[toolBar.nowActiveElement].gameObject, true);

        // TestOpenOneContent returns 0 for every tab here, so this branch is always taken and the
        // blocked branch is not reached by the code shown.
        if (TestOpenOneContent(toolBar.nowActiveElement) != -1)
        {
            // The selection resets to 0 on every tab change, so each tab opens on its first entry.
            FindNextAvibaleElement();
            SwitchContent();
        }
        else
        {
            // Placeholder state: the blocking texture, a per-tab text from StringsForTranslate
            // indexed by tab number, and the previous table hidden.
            photo.texture = textureForBlock;
            photo.GuiAnimation.PlayAnimateShow();
            textDescription.text = StringsForTranslate.i.descriptionBlockContent[toolBar.nowActiveElement];
            I_GUI.SetEnableInChildren((GetCurrentGroup(true)).gameObject, false);
        }
        previewToolBarState = toolBar.nowActiveElement;
    }

    /// <summary>
    /// Returns the description table for the current tab and selection (false) or for the
    /// previously shown tab and selection (true). Returns null for tab numbers outside 0 to 2.
    /// </summary>
    I_GUI_Group GetCurrentGroup(bool isPreviewGroup)
    {
        if (!isPreviewGroup)
        {
            if (toolBar.nowActiveElement == 0)
            {
                return listDescriptionMonsters[indexSelectionElement];
            }
            else if (toolBar.nowActiveElement == 1)
            {
                // Tower tables are stored in data order, because ReBuildContentDescriptionGUI adds
                // towers[i] at index i, so the button position is mapped first. Example: array {4,
                // 1, 3} with selection 2 returns listDescriptionTower[3].
                return listDescriptionTower[arrayIndexesTowersInSBI[indexSelectionElement]];
            }
            else if (toolBar.nowActiveElement == 2)
            {
                return listDescriptionSpell[indexSelectionElement];
            }
        }
        else 
        {
            // Side effect: an unset previous tab is replaced by the current tab, so the lookup
            // below uses the current tab's list with previewSelectionElement.
            if (previewToolBarState == -1)
            {
                previewToolBarState = toolBar.nowActiveElement;
            }

            if (previewToolBarState == 0)
            {
                return listDescriptionMonsters[previewSelectionElement];
            }
            else if (previewToolBarState == 1)
            {
                return listDescriptionTower[arrayIndexesTowersInSBI[previewSelectionElement]];
            }
            else if (previewToolBarState == 2)
            {
                return listDescriptionSpell[previewSelectionElement];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns 0 for any tab; SwitchTab treats a return of -1 as a tab with no content to show.
    /// </summary>
    int TestOpenOneContent(int indexTab)
    {

        return 0;
    }

    /// <summary>
    /// Selects the first entry of the tab.
    /// </summary>
    void FindNextAvibaleElement()
    {
        indexSelectionElement = 0;
    }

    [ContextMenu("LoadEnabledButtonState")]
    void LoadEnabledButtonState()
    {
    }

    /// <summary>
    /// Uses buttonsMonsters[id].indexInSBI as a position back into buttonsMonsters. Monster buttons
    /// store their own position as indexInSBI, so this resolves to button id and makes it drawn.
    /// </summary>
    public void ApplyOpeningMonster(int id)
    {
        buttonsMonsters[buttonsMonsters[id].indexInSBI].button.onGUI = true;
    }

    public void ApplyOpeningTower(int id)
    {
    }

    public void ApplyOpeningSpell(int id)
    {
    }

    /// <summary>
    /// Editor command that re-applies the data photos to existing buttons. Each button list must be
    /// at least as long as its data list, and the tower loop reads through arrayIndexesTowersInSBI.
    /// </summary>
    [ContextMenu("LoadTextureOnButton")]
    void LoadTextureOnButton()
    {
        for (int i = 0; i < StaticBaseInformation.i.monsters.Count; i++)
        {
            buttonsMonsters[i].button.imageOnButton = StaticBaseInformation.i.monsters[i].photo;
        }
        for (int i = 0; i < StaticBaseInformation.i.towers.Count; i++)
        {
            buttonsTowers[i].button.imageOnButton = StaticBaseInformation.i.towers[arrayIndexesTowersInSBI[i]].photo;
        }
        for (int i = 0; i < StaticBaseInformation.i.spells.Count; i++)
        {
            buttonsSpells[i].button.imageOnButton = StaticBaseInformation.i.spells[i].photo;
        }
    }

    /// <summary>
    /// Builds a monster table: three horizontal rows (hp, move speed, attack), each an icon
    /// followed by a progress bar filled by the matching coefficient. The rows are added to a root
    /// group created under this transform.
    /// </summary>
    I_GUI_Group CreateDescriptionGroup(MonsterInformation info, int id)
    {

        GameObject obj = new GameObject("mob table parametrs id(" + id.ToString() + ")");
        // Only the root is given a transform parent here; the row objects are created without one
        // and are handed to the root through its elements list.
        obj.transform.parent = transform;

        I_GUI_Group parent = obj.AddComponent<I_GUI_Group>();

        GameObject objChildren = new GameObject("string 1");
        I_GUI_Group group = objChildren.AddComponent<I_GUI_Group>();
        group.spaceBeetwen = standartSpaceBeetwenElements;
       
        group.elements.Add(CreateDescription(i.hp_Icon));
        group.elements.Add(CreateDescription(i.valueBarBackGround, i.valueBar, info.hpCoefficient));
        group.BuildHierarhy();
        parent.elements.Add(group);

        objChildren = new GameObject("string 3");
        group = objChildren.AddComponent<I_GUI_Group>();
        group.spaceBeetwen = standartSpaceBeetwenElements;
        
        group.elements.Add(CreateDescription(i.speedMove_Icon));
        group.elements.Add(CreateDescription(i.valueBarBackGround, i.valueBar, info.speedMoveCoefficient));
        group.BuildHierarhy();
        parent.elements.Add(group);

        objChildren = new GameObject("string 4");
        group = objChildren.AddComponent<I_GUI_Group>();
        group.spaceBeetwen = standartSpaceBeetwenElements;
       
        group.elements.Add(CreateDescription(i.damage_Icon));
        group.elements.Add(CreateDescription(i.valueBarBackGround, i.valueBar, info.AttackCoefficient));
        group.BuildHierarhy();
        parent.elements.Add(group);

        // The template settings are copied before the root's BuildHierarhy, and typeGroup is
        // forced to vertical afterwards, overriding the template's value.
        CopyValueFromComponent(standartGroupGUITable, parent);
        parent.BuildHierarhy();
        parent.typeGroup = I_GUI_Group.TypeGroup.vertical;
        
        return parent;
    }

    /// <summary>
    /// Builds a tower table. Damage, attack range and cost rows are always present, and cost is
    /// always last. Radius, slow, burning, stun, low-defence and buff rows are added only when
    /// their controlling value is above zero, in that fixed order.
    /// </summary>
    I_GUI_Group CreateDescriptionGroup(TowerInformation info, int id)
    {
        GameObject obj = new GameObject("tower table parametrs id(" + id.ToString() + ")");
        obj.transform.parent = transform;

        I_GUI_Group parent = obj.AddComponent<I_GUI_Group>();

        GameObject objChildren = new GameObject("string 1");
        I_GUI_Group group = objChildren.AddComponent<I_GUI_Group>();
        group.spaceBeetwen = standartSpaceBeetwenElements;
        
        group.elements.Add(CreateDescription(i.damage_Icon));
        group.elements.Add(CreateDescription(i.valueBarBackGround, i.valueBar, info.damageCoefficient));
        group.BuildHierarhy();
        parent.elements.Add(group);

        objChildren = new GameObject("string 2 radius do");
        group = objChildren.AddComponent<I_GUI_Group>();
        group.spaceBeetwen = standartSpaceBeetwenElements;
        
        group.elements.Add(CreateDescription(i.radius_Icon));
        group.elements.Add(CreateDescription(i.valueBarBackGround, i.valueBar, info.distanceAttackCoefficient));
        group.BuildHierarhy();
        parent.elements.Add(group);

        // The row is controlled by radiusImpactDo but the bar shows radiusImpactDoCoefficient, a
        // different field.
        if (info.radiusImpactDo > 0)
        {
            objChildren = new GameObject("string radius impact");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
          
            group.elements.Add(CreateDescription(i.radiusImpact_Icon));
            group.elements.Add(CreateDescription(i.valueBarBackGround, i.valueBar, info.radiusImpactDoCoefficient));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }

        // Effect rows alternate icons and text values. The text is built with ToString plus a
        // suffix, "%" for percentages and "с" after each value placed beside the timer icon.
        if (info.timeDoSlow > 0)
        {
            objChildren = new GameObject("string slow");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
            
            group.elements.Add(CreateDescription(i.slowSpeed_Icon));
            group.elements.Add(CreateDescription(info.slowPower.ToString() + "%"));
            group.elements.Add(CreateDescription(i.timer_Icon));
            group.elements.Add(CreateDescription(info.timeDoSlow.ToString() + "с"));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }


        // The burning row has six elements: chance, damage and duration, each after its own icon.
        if (info.timeBurning > 0)
        {
            objChildren = new GameObject("string burning");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
            
            group.elements.Add(CreateDescription(i.burning_Icon));
            group.elements.Add(CreateDescription(info.percentUseBurning.ToString() + "%"));
            group.elements.Add(CreateDescription(i.damage_Icon));
            group.elements.Add(CreateDescription(info.damageBurning.ToString()));
            group.elements.Add(CreateDescription(i.timer_Icon));
            group.elements.Add(CreateDescription(info.timeBurning.ToString() + "с"));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }

        if (info.timeDoStun > 0)
        {
            objChildren = new GameObject("string stun");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
            
            group.elements.Add(CreateDescription(i.stun_Icon));
            group.elements.Add(CreateDescription(info.percentUseStun.ToString() + "%"));
            group.elements.Add(CreateDescription(i.timer_Icon));
            group.elements.Add(CreateDescription(info.timeDoStun.ToString() + "с"));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }

        // The tower version shows a down arrow before the percentage; the spell version of this
        // row does not.
        if (info.timeLowProtect > 0)
        {
            objChildren = new GameObject("string low defence");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
            
            group.elements.Add(CreateDescription(i.lowDefenceIcon));
            group.elements.Add(CreateDescription(i.arrowDown_Icon));
            group.elements.Add(CreateDescription(info.powerLowProtect.ToString() + "%"));
            group.elements.Add(CreateDescription(i.timer_Icon));
            group.elements.Add(CreateDescription(info.timeLowProtect.ToString() + "с"));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }

        if (info.timeDoBaff > 0)
        {
            objChildren = new GameObject("string buff");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
          
            group.elements.Add(CreateDescription(i.power_Icon));
            group.elements.Add(CreateDescription(i.arrowUp_Icon));
            group.elements.Add(CreateDescription(info.powerBAff.ToString() + "%"));
            group.elements.Add(CreateDescription(i.timer_Icon));
            group.elements.Add(CreateDescription(info.timeDoBaff.ToString() + "с"));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }

        objChildren = new GameObject("string cost");
        group = objChildren.AddComponent<I_GUI_Group>();
        group.spaceBeetwen = standartSpaceBeetwenElements;
       
        group.elements.Add(CreateDescription(i.resurce_Icon));
        group.elements.Add(CreateDescription(info.cost.ToString()));
        group.BuildHierarhy();
        parent.elements.Add(group);

        CopyValueFromComponent(standartGroupGUITable, parent);
        parent.BuildHierarhy();
        parent.typeGroup = I_GUI_Group.TypeGroup.vertical;

        return parent;
    }

    /// <summary>
    /// Builds a spell table with the same effect rows as towers, except that the damage row appears
    /// only when damageCoefficient is above zero and there is no range row. Cost is always the last
    /// row.
    /// </summary>
    I_GUI_Group CreateDescriptionGroup(SpellInformation info, int id)
    {
        GameObject obj = new GameObject("spell table parametrs id(" + id.ToString() + ")");
        obj.transform.parent = transform;

        I_GUI_Group parent = obj.AddComponent<I_GUI_Group>();

        GameObject objChildren;
        I_GUI_Group group;

        if (info.damageCoefficient > 0)
        {
            objChildren = new GameObject("string 1");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
           
            group.elements.Add(CreateDescription(i.damage_Icon));
            group.elements.Add(CreateDescription(i.valueBarBackGround, i.valueBar, info.damageCoefficient));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }

        if (info.timeDoSlow > 0)
        {
            objChildren = new GameObject("string slow");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
            
            // Unlike the tower slow row, this one adds a down-arrow icon between the slow icon and
            // the percentage.
            group.elements.Add(CreateDescription(i.slowSpeed_Icon));    
            group.elements.Add(CreateDescription(i.arrowDown_Icon));
            group.elements.Add(CreateDescription(info.slowPower.ToString() + "%"));
            group.elements.Add(CreateDescription(i.timer_Icon));
            group.elements.Add(CreateDescription(info.timeDoSlow.ToString() + "с"));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }

        if (info.timeBurning > 0)
        {
            objChildren = new GameObject("string burning");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
            
            group.elements.Add(CreateDescription(i.burning_Icon));                
            group.elements.Add(CreateDescription(info.percentUseBurning.ToString() + "%"));
            group.elements.Add(CreateDescription(i.damage_Icon));
            group.elements.Add(CreateDescription(info.damageBurning.ToString()));
            group.elements.Add(CreateDescription(i.timer_Icon));
            group.elements.Add(CreateDescription(info.timeBurning.ToString() + "с"));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }

        if (info.timeDoStun > 0)
        {
            objChildren = new GameObject("string stun");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
            
            group.elements.Add(CreateDescription(i.stun_Icon));               
            group.elements.Add(CreateDescription(info.percentUseStun.ToString() + "%"));
            group.elements.Add(CreateDescription(i.timer_Icon));
            group.elements.Add(CreateDescription(info.timeDoStun.ToString() + "с"));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }

        if (info.timeLowProtect > 0)
        {
            objChildren = new GameObject("string low defence");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
           
            group.elements.Add(CreateDescription(i.lowDefenceIcon));
            group.elements.Add(CreateDescription(info.powerLowProtect.ToString() + "%"));
            group.elements.Add(CreateDescription(i.timer_Icon));
            group.elements.Add(CreateDescription(info.timeLowProtect.ToString() + "с"));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }

        if (info.timeDoBaff > 0)
        {
            objChildren = new GameObject("string buff");
            group = objChildren.AddComponent<I_GUI_Group>();
            group.spaceBeetwen = standartSpaceBeetwenElements;
           
            group.elements.Add(CreateDescription(i.power_Icon));
            group.elements.Add(CreateDescription(info.powerBAff.ToString() + "%"));
            group.elements.Add(CreateDescription(i.timer_Icon));
            group.elements.Add(CreateDescription(info.timeDoBaff.ToString() + "с"));
            group.BuildHierarhy();
            parent.elements.Add(group);
        }



        objChildren = new GameObject("string cost");
        group = objChildren.AddComponent<I_GUI_Group>();
        group.spaceBeetwen = standartSpaceBeetwenElements;
        
        group.elements.Add(CreateDescription(i.resurce_Icon));
        group.elements.Add(CreateDescription(info.cost.ToString()));
        group.BuildHierarhy();
        parent.elements.Add(group);

        CopyValueFromComponent(standartGroupGUITable, parent);
        parent.BuildHierarhy();
        parent.typeGroup = I_GUI_Group.TypeGroup.vertical;

        return parent;
    }

    /// <summary>
    /// Creates a text element with the shared font, size and colour. The text also becomes the
    /// object name, and the object gets its own copy of the template animation.
    /// </summary>
    I_GUI CreateDescription(string text)
    {
        GameObject obj = new GameObject(text);
        I_GUI_Text component = obj.AddComponent<I_GUI_Text>();
       
        component.sizeFront = standartSizeText;
        component.text = text;
        component.color = standartColorText;
        component.font = standartFont;

        CopyValueFromComponent(standartAnimation, obj);

        return component;
    }

    /// <summary>
    /// Creates an icon element sized to standartSizeIcon, with a copied template animation.
    /// </summary>
    I_GUI CreateDescription(Texture texture)
    {
        GameObject obj = new GameObject("texture");
        I_GUI_Texture component = obj.AddComponent<I_GUI_Texture>();

        component.texture = texture;
        component.SetSize(standartSizeIcon);

        CopyValueFromComponent(standartAnimation, obj);

        return component;
    }

    /// <summary>
    /// Creates a progress bar. Callers pass the background texture first and the bar texture
    /// second, and coeff sets how far the bar is filled.
    /// </summary>
    I_GUI CreateDescription(Texture texture, Texture2D texture2, float coeff)
    {
        GameObject obj = new GameObject("progress bar");
        I_GUI_ProgressBar component = obj.AddComponent<I_GUI_ProgressBar>();
        component.texture = texture;
        component.texture2 = texture2;
        component.coefficientProgress = coeff;
        component.size = standardSizeProgressBar;
      
        CopyValueFromComponent(standartAnimation, obj);

        return component;
    }


    /// <summary>
    /// Static variant for callers outside this class: it reads its settings through the singleton
    /// i, attaches the bar under the given object and GUI parent, and returns the GameObject rather
    /// than the component.
    /// </summary>
    public static GameObject CreateDescription(Texture texture, Texture2D texture2, float coeff, GameObject parent, I_GUI guiParent, int depth = 0)
    {
        GameObject obj = new GameObject("progress bar");
        I_GUI_ProgressBar component = obj.AddComponent<I_GUI_ProgressBar>();
        component.texture = texture;
        component.texture2 = texture2;
        component.coefficientProgress = coeff;
        component.size = i.standardSizeProgressBar;
        // Sets the depth one above the given depth.
        component.depth = depth + 1;
        obj.transform.parent = parent.transform;
        component.parent = guiParent;
        // Overrides the size assigned a few lines earlier, so the result is always 100 regardless
        // of standardSizeProgressBar.
        component.size = 100;
        component.rect.x = 0;
        component.rect.y = 0;
        i.CopyValueFromComponent(i.standartAnimation, obj);

        return obj;
    }

    

    /// <summary>
    /// Groups all generated tables under three container objects, one per kind, and parents the
    /// containers to this transform. DestroyOldDescriptionObject depends on this layout: it finds a
    /// container through the parent of the first list entry.
    /// </summary>
    void BuildHierarhy()
    {
        GameObject arrayMonster = new GameObject("array tables monster parametrs");
        for (int i = 0; i < listDescriptionMonsters.Count; i++)
        {
            listDescriptionMonsters[i].gameObject.transform.parent = arrayMonster.transform;
        }

        GameObject arrayTower = new GameObject("array tables tower parametrs");
        for (int i = 0; i < listDescriptionTower.Count; i++)
        {
            listDescriptionTower[i].gameObject.transform.parent = arrayTower.transform;
        }

        GameObject arraySpell = new GameObject("array tables spell parametrs");
        for (int i = 0; i < listDescriptionSpell.Count; i++)
        {
            listDescriptionSpell[i].gameObject.transform.parent = arraySpell.transform;
        }

        // The chained assignment evaluates right to left, giving all three containers this
        // transform as parent.
        arrayMonster.transform.parent = arrayTower.transform.parent =
           arraySpell.transform.parent = transform;
    }

    /// <summary>
    /// Adds a new I_GUI_Animation to obj and copies each setting from the template, including its
    /// enabled state. Each call adds one more component.
    /// </summary>
    void CopyValueFromComponent(I_GUI_Animation sorce, GameObject obj)
    {
        I_GUI_Animation target = obj.AddComponent<I_GUI_Animation>();

        target.useAnimateMove = sorce.useAnimateMove;
        target.useAnimationColor = sorce.useAnimationColor;
        target.useAnimationRotate = sorce.useAnimationRotate;
        target.useAnimationScale = sorce.useAnimationScale;
        target.useRealTime = sorce.useRealTime;
        target.timeAnimation = sorce.timeAnimation;
        target.typeEndPosition = sorce.typeEndPosition;
        target.typePlay = sorce.typePlay;
        target.typeStartPosition = sorce.typeStartPosition;
        target.startScale = sorce.startScale;
        target.startPosition = sorce.startPosition;
        target.startColor = sorce.startColor;
        target.startAngle = sorce.startAngle;
        target.soundShow = sorce.soundShow;
        target.playOnStart = sorce.playOnStart;
        target.endScale = sorce.endScale;
        target.endPosition = sorce.endPosition;
        target.endColor = sorce.endColor;
        target.endAngle = sorce.endAngle;
        target.enabled = sorce.enabled;
    }

    /// <summary>
    /// Copies layout, parent, depth and colour from a template group. Because parent is copied too,
    /// the target ends up under the same GUI parent as the template.
    /// </summary>
    public static void CopyValueFromComponent(I_GUI_Group sorce, I_GUI_Group target)
    {
        target.rect = sorce.rect;
        target.typeGroup = sorce.typeGroup;
        target.typePivot = sorce.typePivot;
        target.spaceBeetwen = sorce.spaceBeetwen;
        target.parent = sorce.parent;
        target.isSizeFullScreen = sorce.isSizeFullScreen;
        target.isAvtoSize = sorce.isAvtoSize;
        target.isRect_in3D = sorce.isRect_in3D;
        target.depth = sorce.depth;
        target.color = sorce.color;
    }

    /// <summary>
    /// Same copy for plain I_GUI, without the group-only fields typeGroup, spaceBeetwen and
    /// isAvtoSize.
    /// </summary>
    void CopyValueFromComponent(I_GUI sorce, I_GUI target)
    {
        target.rect = sorce.rect;
        target.typePivot = sorce.typePivot;
        target.parent = sorce.parent;
        target.isSizeFullScreen = sorce.isSizeFullScreen;
        target.isRect_in3D = sorce.isRect_in3D;
        target.depth = sorce.depth;
        target.color = sorce.color;
    }

    /// <summary>
    /// Editor command that regenerates every description table. The old containers are destroyed
    /// before the lists are cleared, because they are located through the first entry of each list.
    /// </summary>
    [ContextMenu("ReBuildContentDescriptionGUI")]
    void ReBuildContentDescriptionGUI()
    {
        // удаляем старый обект в префабе
        DestroyOldDescriptionObject();
        // очищаем для перестройки масивы готовых объектов для описания
        listDescriptionMonsters.Clear();
        // After the clears, the lists are refilled in data order: each list position matches the
        // record index in StaticBaseInformation.
        listDescriptionTower.Clear();
        listDescriptionSpell.Clear();
        // генерируем описания монстров
        for (int i = 0; i < StaticBaseInformation.i.monsters.Count; i++)
        {
            listDescriptionMonsters.Add(CreateDescriptionGroup(StaticBaseInformation.i.monsters[i], i));
        }
        // генерируем описание башен
        for (int i = 0; i < StaticBaseInformation.i.towers.Count; i++)
        {
            listDescriptionTower.Add(CreateDescriptionGroup(StaticBaseInformation.i.towers[i], i));
        }
        // генерируем описания заклинаний
        for (int i = 0; i < StaticBaseInformation.i.spells.Count; i++)
        {
            listDescriptionSpell.Add(CreateDescriptionGroup(StaticBaseInformation.i.spells[i], i));
        }
        // строим иерархию и стандартные трансформации объектов
        BuildHierarhy();
    }

    /// <summary>
    /// Editor command that rebuilds all scroll-view buttons: it destroys the old ones, clears the
    /// button lists and view contents, then instantiates one prefab per data record in each tab.
    /// </summary>
    [ContextMenu("CreateButtonsForScrollView")]
    void CreateButtonsForScrollView()
    {
        DestroyOldButtonObjects();
        buttonsMonsters.Clear();
        buttonsTowers.Clear();
        buttonsSpells.Clear();
        for (int i = 0; i < arrScrollView.Length; i++)
        {
            // Clears the view lists after DestroyOldButtonObjects has used them to find the old
            // buttons.
            arrScrollView[i].elementsInView.Clear();
        }

        for (int i = 0; i < StaticBaseInformation.i.monsters.Count; i++)
        {
            var obj = Instantiate(prefabButtonScrollView) as GameObject;
            obj.transform.parent = arrScrollView[0].transform;
            obj.name = "Button mob " + i.ToString();
            // Monster buttons store their own position as indexInSBI, which ApplyOpeningMonster
            // relies on.
            buttonsMonsters.Add(new ElementBaseContent(obj.GetComponent<I_GUI_Button>(), i));
            arrScrollView[0].elementsInView.Add(obj.GetComponent<I_GUI>());
            // Each button is registered in its scroll view and given that view as GUI parent, so
            // it is clipped to the view's viewport.
            obj.GetComponent<I_GUI>().isCutViewPortFromParent = true;
            obj.GetComponent<I_GUI>().parent = arrScrollView[0];


            buttonsMonsters[i].button.imageOnButton = StaticBaseInformation.i.monsters[i].photo;



        }
        // Loops over towers.Count but reads arrayIndexesTowersInSBI[i], so that array needs at
        // least as many entries as there are towers.
        for (int i = 0; i < StaticBaseInformation.i.towers.Count; i++)
        {
            GameObject obj = Instantiate(prefabButtonScrollView) as GameObject;
            obj.transform.parent = arrScrollView[1].transform;
            obj.name = "Button tower " + i.ToString();
            // Stores the data index for this button position, which Refresh and SwitchContent
            // later pass to HintDemo.
            buttonsTowers.Add(new ElementBaseContent(obj.GetComponent<I_GUI_Button>(), arrayIndexesTowersInSBI[i]));
            arrScrollView[1].elementsInView.Add(obj.GetComponent<I_GUI>());
            obj.GetComponent<I_GUI>().isCutViewPortFromParent = true;
            obj.GetComponent<I_GUI>().parent = arrScrollView[1];

            buttonsTowers[i].button.imageOnButton = StaticBaseInformation.i.towers[arrayIndexesTowersInSBI[i]].photo;
        }
        for (int i = 0; i < StaticBaseInformation.i.spells.Count; i++)
        {
            GameObject obj = Instantiate(prefabButtonScrollView) as GameObject;
            obj.transform.parent = arrScrollView[2].transform;
            obj.name = "Button spell " + i.ToString();
            buttonsSpells.Add(new ElementBaseContent(obj.GetComponent<I_GUI_Button>(), i));
            arrScrollView[2].elementsInView.Add(obj.GetComponent<I_GUI>());
            obj.GetComponent<I_GUI>().isCutViewPortFromParent = true;
            obj.GetComponent<I_GUI>().parent = arrScrollView[2];

            buttonsSpells[i].button.imageOnButton = StaticBaseInformation.i.spells[i].photo;

        }
    }


    /// <summary>
    /// Destroys the container of each table kind, taking all tables of that kind with it. A kind
    /// whose list is empty is skipped.
    /// </summary>
    void DestroyOldDescriptionObject()
    {
        if (listDescriptionMonsters.Count > 0)
        {
            // DestroyImmediate removes the container at once, so the rebuild that follows in the
            // same call does not find it.
            DestroyImmediate(listDescriptionMonsters[0].transform.parent.gameObject);
        }
        if (listDescriptionTower.Count > 0)
        {
            DestroyImmediate(listDescriptionTower[0].transform.parent.gameObject);
        }
        if (listDescriptionSpell.Count > 0)
        {
            DestroyImmediate(listDescriptionSpell[0].transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Destroys every registered button in every scroll view, skipping entries that are already
    /// null.
    /// </summary>
    void DestroyOldButtonObjects()
    {
        for (int i = 0; i < arrScrollView.Length; i++)
        {
            for (int j = 0; j < arrScrollView[i].elementsInView.Count; j++)
            {
                if (arrScrollView[i].elementsInView[j] != null)
                {
                    DestroyImmediate(arrScrollView[i].elementsInView[j].gameObject);
                }
            }
        }
    }



    /// <summary>
    /// Editor toggles that enable or disable all GUI children of this object or of wikiGroup.
    /// </summary>
    [ContextMenu("OnAllGUI")]
    protected void OnAllGUI()
    {
        I_GUI.SetEnableInChildren(gameObject, true);
    }

    [ContextMenu("OffAllGUI")]
    protected void OffAllGUI()
    {
        I_GUI.SetEnableInChildren(gameObject, false);
    }


    [ContextMenu("OnAllGUIWiki")]
    protected void OnAllGUIWiki()
    {
        I_GUI.SetEnableInChildren(wikiGroup, true);
    }

    [ContextMenu("OffAllGUIWiki")]
    protected void OffAllGUIWiki()
    {
        I_GUI.SetEnableInChildren(wikiGroup, false);
    }


    /// <summary>
    /// Enables the three table containers. It reaches each container through the first list entry,
    /// so each list must be non-empty.
    /// </summary>
    [ContextMenu("OnAllGUIGroup")]
    protected void OnAllGUIGroup()
    {
        I_GUI.SetEnableInChildren(listDescriptionMonsters[0].transform.parent.gameObject, true);
       I_GUI.SetEnableInChildren(listDescriptionTower[0].transform.parent.gameObject, true);
        I_GUI.SetEnableInChildren(listDescriptionSpell[0].transform.parent.gameObject, true);
    }
    /// <summary>
    /// Disables the three table containers, found the same way; each list must be non-empty.
    /// </summary>
    [ContextMenu("OffAllGUIGroup")]
    protected void OffAllGUIGroup()
    {
       I_GUI.SetEnableInChildren(listDescriptionMonsters[0].transform.parent.gameObject, false);
       I_GUI.SetEnableInChildren(listDescriptionTower[0].transform.parent.gameObject, false);
       I_GUI.SetEnableInChildren(listDescriptionSpell[0].transform.parent.gameObject, false);
    }

}

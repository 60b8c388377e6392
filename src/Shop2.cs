/*
 * Runs the in-game shop window, which has three toolbar tabs: donate packs, game items and free
 * donate. Each tab is backed by its own list of ElementShop entries, and all three share one
 * description panel, one photo and one buy button whose action depends on the selected entry's
 * type. Update compares the tab and selection indexes with last frame's copies and calls SwitchTab
 * or SwitchContent to swap the visible description group, photo, text and button label. Real-money
 * packs go through the store manager, and their result comes back through CompleteOnlinePurchase.
 * Game items are paid from Profile.donateMoney, and free currency is paid out from an ad event.
 * Show and Hide run coroutines that hide or restore the game GUI, the main camera's culling mask
 * and click input; Awake saves the mask that Hide restores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Shop2 : MonoBehaviour
{
	/// <summary>
	/// Lazy singleton accessor that returns the cached instance and falls back to FindObjectOfType
	/// when the cache is null. Unity's == null is also true for a destroyed object, so the lookup
	/// runs again after the cached shop is destroyed.
	/// </summary>
	public static Shop2 i {
		get {
			if (thisComponent == null) {
				thisComponent = FindObjectOfType<Shop2>();
			}
			return thisComponent;
		}
		set{
			thisComponent = value;
		}
	}
	public static Shop2 thisComponent = null;
	/// <summary>
	/// OnLockBuyButton sets onLock on each of these buttons to whether a GameMenu exists.
	/// SwitchContent leaves the buy button with onLock false only when the selected entry's button
	/// is in this array and no GameMenu exists.
	/// </summary>
	public I_GUI_Button[]        IsNotLevelMenuButtons;
    public I_GUI_ToolBar         toolBar;
    /// <summary>
    /// Indexed by toolbar tab (0, 1, 2) in SwitchTab and PlayAnimateShow, so it needs one scroll
    /// view per tab, in tab order.
    /// </summary>
    public I_GUI_ScrollView1[]   arrScrollView;
    public I_GUI_Texture         photo;
    public I_GUI_Text            textDescription;
    [HideInInspector]
    public I_GUI_Button          buttonShop;
    public I_GUI_Button          buttonClose;
    /// <summary>
    /// OnStartPlayClicked routes this button's click by the selected entry's type, and Update
    /// recomputes its onGUI every frame.
    /// </summary>
    public I_GUI_Button          buttonStartPay;
    public I_GUI_Text            textDonateMoney;
    public I_GUI_Button          buttonMoveToPay;
    public I_GUI_Button          buttonMoveToFreeDonate;
    public I_GUI_Button          buttonCancel;

    /// <summary>
    /// Update applies this size on the items tab and the donate size on the donate tab.
    /// </summary>
    private const float defaultDescriptionFontSize = 19;
    private const float donateDescriptionFontSize = 37;
    /// <summary>
    /// Update fills this from SplitByNumbers: part 0 is drawn in a light blue colour and part 1 in
    /// orange.
    /// </summary>
    private const string donatDescriptionFormat = "<color=#C9E2FFFF>{0}</color><color=orange>{1}</color>";

    public static event Action E_OpenShop;
    public static event Action E_CloseShop;

    /// <summary>
    /// Update compares this tab index with the current one to detect a tab change, and
    /// GetPreviewGroup uses it to find the description group to hide.
    /// </summary>
    private int previewToolBarState;
    [HideInInspector]
    public int indexSelectionElement;
    /// <summary>
    /// Last frame's selection index; GetPreviewGroup reads it to hide the previously shown group.
    /// </summary>
    private int previewSelectionElement;
    /// <summary>
    /// True from the end of PlayAnimateShow until PlayAnimationHide starts; per-entry click
    /// handling in Update runs only while it is true.
    /// </summary>
    private bool isVisableWiki = false;
    /// <summary>
    /// The entry that the buy button acts on. It is reassigned by clicks in Update and by
    /// SwitchContent, so it can briefly lag behind indexSelectionElement.
    /// </summary>
    public ElementShop selectionElement;
    public bool isWaintOperationResult = false;

    //trade
    public I_GUI_TextField TextFieldForConvet;
    public I_GUI_Text textResultEnergy;
    //enery
    public int      coefficConvertDonateIntoEnergy = 10;
    [HideInInspector]
    public float    coeffUpComplisityFromConver = 0.7f;


    public GameObject   ConvertDonateIntoEnergy;
    public GameObject   OffGroupDiscription;

    public I_GUI_Text   ConvertText;

    public List<ElementShop> buttonsDonatePack = new List<ElementShop>();
    public List<ElementShop> buttonsGameItem;
    public List<ElementShop> buttonsFreeDonatePack;

    public GameObject   rootGroupDonateButton;
    public GameObject   rootGroupItemButton;
    public GameObject   rootGroupFreeDonateButton;

    public GameObject   rootGroupDonateDescription;
    public GameObject   rootGroupItemDescription;
    public GameObject   rootGroupFreeDonateDescription;

    bool isChangedDonateInRunTime = false;

    /// <summary>
    /// Adds scaled energy to the scene resource and full energy to Money, then takes the entered
    /// amount from Profile.donateMoney. It shows the result message, clears the input field and
    /// schedules the message to hide. It relies on Update having already clamped the field to [0,
    /// donateMoney] and filled textResultEnergy from it; an empty result text does nothing.
    /// </summary>
    private void ConvertDonate()
    {
        if (textResultEnergy.text != string.Empty)
        {
            DefenderObject.i.resourceInScene += (int)(Convert.ToInt32(textResultEnergy.text) * coeffUpComplisityFromConver);
            Money.i._availableResource += Convert.ToInt32(textResultEnergy.text);

            // The charge uses the field value, not the energy text, so it stays correct only while
            // Update keeps textResultEnergy equal to the field value times
            // coefficConvertDonateIntoEnergy.
            Profile.donateMoney -= TextFieldForConvet.textToInt;

            textDescription.text = string.Format(StringsForTranslate.i.youGet_Count_Energy, textResultEnergy.text); 
			textDescription.GuiAnimation.PlayAnimateShow ();
            TextFieldForConvet.text = string.Empty;
            StartCoroutine(CloseConvertDescription());
        }
    }
    public void ResetChangeSelection()
    {
        // Marks the current index as already seen, so the next Update does not treat it as a
        // selection change and skips SwitchContent.
        previewSelectionElement = indexSelectionElement;
    }
    /// <summary>
    /// Waits through the show animation plus three more seconds, then plays the hide animation and
    /// waits for it. Only after that is the text cleared, so the message never vanishes
    /// mid-animation.
    /// </summary>
    private IEnumerator CloseConvertDescription()
    {
        yield return StartCoroutine(RealTime.WaintRealTime(textDescription.GuiAnimation.timeAnimation));
        yield return StartCoroutine(RealTime.WaintRealTime(3f));

        textDescription.GuiAnimation.PlayAnimateHide();
        yield return StartCoroutine(RealTime.WaintRealTime(textDescription.GuiAnimation.timeAnimation));
        textDescription.text = string.Empty;
    }
    #region отслеживание системы визуализации
    /// <summary>
    /// Returns 1 for an unlock-tower entry and 2 for an unlock-spell entry on the items tab, and -1
    /// otherwise. The code is passed to HintDemo.Show, and -1 means no live preview.
    /// </summary>
    private int typeForRenderSystem {
        get {
            if (toolBar.nowActiveElement == 1) {
                if (buttonsGameItem [indexSelectionElement].type == ElementShop.typeElement.unlockTower) {
                    return 1;
                }
                if (buttonsGameItem [indexSelectionElement].type == ElementShop.typeElement.unlockSpell) {
                    return 2;
                }
            }
            return -1;
        }
    }
    #endregion

    private void Awake() {
        // Saves the camera's culling mask before PlayAnimateShow sets it to 0, so that
        // PlayAnimationHide can restore it.
        previewMask = Camera.main.cullingMask;
    }
	/// <summary>
	/// Show and Hide toggle enabled, so these handlers are attached only while the shop is open. A
	/// buy click or ad event that arrives while the shop is closed is not handled.
	/// </summary>
	void OnEnable() {

		AdMobAndroidManager.interstitialLeavingApplicationEvent += GiveMoney;
		buttonStartPay.E_Click += OnStartPlayClicked;
	}
	void OnDisable(){

		AdMobAndroidManager.interstitialLeavingApplicationEvent -= GiveMoney;
		buttonStartPay.E_Click -= OnStartPlayClicked;
	}
    /// <summary>
    /// Requests store prices for every product id, with ApplyPrice as the per-id callback. It then
    /// resets to the first tab and first donate pack, which requires buttonsDonatePack to be
    /// non-empty. It refreshes item button states and re-runs that refresh whenever tower or spell
    /// locks change.
    /// </summary>
    void Start() {
        //Костыль, ну очень костыльный :(
       MyIABManager.i.GetPrices(GetAllId(), ApplyPrice);
        //!Костыль, ну очень костыльный :(
        
        previewToolBarState = 0;
        indexSelectionElement = 0;
        previewSelectionElement = 0;
        toolBar.nowActiveElement = 0;
        selectionElement = buttonsDonatePack[0];

        LoadEnabledButtonState();

        OpenLockManeger.i.ChangeLockedTower += LoadEnabledButtonState;
        OpenLockManeger.i.ChangeLockedSpell += LoadEnabledButtonState;
        
        if (GameMenu.i != null)
            buttonShop = GameMenu.i.buttonShop;

        MyIABManager.i.E_ResultPurchase += CompleteOnlinePurchase;

		// Passes whether a GameMenu exists as the onLock value for every IsNotLevelMenuButtons
		// entry.
		OnLockBuyButton(GameMenu.i != null);
    }

	void OnStartPlayClicked (){

		// Real-money types go to the store; tower, spell and level-complete entries are paid in
		// donate currency; free-donate shows an ad; convert runs ConvertDonate. Together these
		// branches cover every typeElement value.
		if (selectionElement.type == ElementShop.typeElement.donatePack || selectionElement.type == ElementShop.typeElement.bigRedButton) {
			StartingPayOperation ();
		} else if (selectionElement.type == ElementShop.typeElement.unlockTower ||
			selectionElement.type == ElementShop.typeElement.unlockSpell ||
			selectionElement.type == ElementShop.typeElement.levelComplete) {
			BuyGameProduct ();
		} else if (selectionElement.type == ElementShop.typeElement.freeDonateMoney) {
			StartFreeDonateOperation ();
		} else if (selectionElement.type == ElementShop.typeElement.convertDonate) {
			ConvertDonate ();
		}
	}
	void OnDestroy(){
		buttonStartPay.E_Click -= OnStartPlayClicked;
	}

    /// <summary>
    /// Store callback for each price. It writes the localized price into the owning entry's label
    /// and ignores ids that match no entry.
    /// </summary>
    void ApplyPrice(string id, string price)
    {
        ElementShop owner = FindProductById(id);
        if (owner != null)
        {
            TestConsole.i.Add(string.Format("найден владелец id - {0}, имя = {1} , type = {2}", owner.IDProduct, owner.name, owner.type.ToString()));
            owner.textPriceReal.text = string.Format(StringsForTranslate.i.price, price);
        }
    }
    /// <summary>
    /// Searches donate packs, then game items, then free packs, and returns the first entry whose
    /// IDProduct matches. If an id is repeated across lists, the earlier list wins; no match gives
    /// null.
    /// </summary>
    ElementShop FindProductById(string id)
    {
        for (int i = 0; i < buttonsDonatePack.Count; i++)
        {
            if (buttonsDonatePack[i].IDProduct.ToString() == id)
                return buttonsDonatePack[i];
        }
        for (int i = 0; i < buttonsGameItem.Count; i++)
        {
            if (buttonsGameItem[i].IDProduct.ToString() == id)
                return buttonsGameItem[i];
        }
        for (int i = 0; i < buttonsFreeDonatePack.Count; i++)
        {
            if (buttonsFreeDonatePack[i].IDProduct.ToString() == id)
                return buttonsFreeDonatePack[i];
        }
        return null;
    }
    /// <summary>
    /// Gathers ids from the three lists in the same order FindProductById searches them, skipping
    /// empty ids but not duplicates.
    /// </summary>
    string[] GetAllId()
    {
        List<string> bufferId = new List<string>();
        for (int i = 0; i < buttonsDonatePack.Count; i++)
        {
            if (buttonsDonatePack[i].IDProduct != string.Empty)
                bufferId.Add(buttonsDonatePack[i].IDProduct);
        }
        for (int i = 0; i < buttonsGameItem.Count; i++)
        {
            if (buttonsGameItem[i].IDProduct != string.Empty)
                bufferId.Add(buttonsGameItem[i].IDProduct);
        }
        for (int i = 0; i < buttonsFreeDonatePack.Count; i++)
        {
            if (buttonsFreeDonatePack[i].IDProduct != string.Empty)
                bufferId.Add(buttonsFreeDonatePack[i].IDProduct);
        }
        return bufferId.ToArray();
    }




    /// <summary>
    /// The last-frame copies are refreshed only after both handlers run, so GetPreviewGroup inside
    /// them still sees the old tab and index. After SwitchTab resets the index, the selection check
    /// can also fire in the same frame and run SwitchContent a second time.
    /// </summary>
    void Update()
    {
        if (previewToolBarState != toolBar.nowActiveElement)
            SwitchTab();
        if (previewSelectionElement != indexSelectionElement)
            SwitchContent();
        previewSelectionElement = indexSelectionElement;
        previewToolBarState = toolBar.nowActiveElement;

        // While isChangedDonateInRunTime is false, the balance label is rebuilt every frame from
        // Profile.donateMoney.
        if (!isChangedDonateInRunTime)
            textDonateMoney.text = StringsForTranslate.i.nameDonateMoney + " " + Profile.donateMoney.ToString();

        // Escape closes the shop only while the close button is both shown and enabled, matching
        // what a click on it would allow.
        if (buttonClose.isClickButton() || (Input.GetKeyDown(KeyCode.Escape) && buttonClose.onGUI && buttonClose.currentEnable))
        {
            StartCoroutine(PlayAnimationHide());
        }
        if (toolBar.nowActiveElement == 0 && isVisableWiki)
        {
            textDescription.sizeFront = donateDescriptionFontSize;
            // SplitByNumbers must return at least two parts for the description, or indexing
            // parts[1] throws.
            var parts = DigMetods.SplitByNumbers(buttonsDonatePack[indexSelectionElement].description);
            textDescription.text = string.Format(donatDescriptionFormat, parts[0], parts[1]);

            // A click changes only the index and element. The panel itself refreshes on the next
            // frame, when the check at the top of Update sees the index differ.
            for (int i = 0; i < buttonsDonatePack.Count; i++)
            {
                if (buttonsDonatePack[i].button.isClickButton())
                {
                    indexSelectionElement = i;
                    selectionElement = buttonsDonatePack[i];
                }
            }
        }
        else if (toolBar.nowActiveElement == 1 && isVisableWiki)
        {
            textDescription.sizeFront = defaultDescriptionFontSize;
            
            for (int i = 0; i < buttonsGameItem.Count; i++)
            {
                if (buttonsGameItem[i].button.isClickButton())
                {
                    indexSelectionElement = i;
                    selectionElement = buttonsGameItem[i];
                }
            }
        }
        else if (toolBar.nowActiveElement == 2 && isVisableWiki)
        {
            for (int i = 0; i < buttonsFreeDonatePack.Count; i++)
            {
                if (buttonsFreeDonatePack[i].button.isClickButton())
                {
                    indexSelectionElement = i;
                    selectionElement = buttonsFreeDonatePack[i];
                }
            }
        }
        // On the items tab with a convert entry, the buy button is shown only for a positive
        // amount; for every other entry and tab it is forced visible each frame.
        if (toolBar.nowActiveElement == 1)
        {
            if (selectionElement.type == ElementShop.typeElement.convertDonate)
            {
                if (TextFieldForConvet.text != string.Empty)
                {
                    // Clamping rewrites the field: with a balance of 4, typing 9 becomes 4, and a
                    // negative amount becomes 0. Energy is then 4 * 10 = 40.
                    TextFieldForConvet.text = Mathf.Clamp(TextFieldForConvet.textToInt, 0, Profile.donateMoney).ToString();
                    textResultEnergy.text = (TextFieldForConvet.textToInt * coefficConvertDonateIntoEnergy).ToString();
                    buttonStartPay.onGUI = TextFieldForConvet.text != string.Empty && !(TextFieldForConvet.textToInt > Profile.donateMoney);
                }
                else
                    textResultEnergy.text = string.Empty;
                if (TextFieldForConvet.textToInt == 0)
                    buttonStartPay.onGUI = false;
            }
            else
                buttonStartPay.onGUI = true;
        }
        else
            buttonStartPay.onGUI = true;
    }
    /// <summary>
    /// Failed purchases are ignored. The reward goes to whatever selectionElement is when the
    /// result arrives, so the selection has to stay put while a purchase is pending.
    /// </summary>
    void CompleteOnlinePurchase(bool resultPurchase)
    {
        if (!resultPurchase)
            return;

        if (selectionElement.type == ElementShop.typeElement.donatePack)
        {
            Profile.donateMoney += selectionElement.countDonateMoney;
        }
        else if (selectionElement.type == ElementShop.typeElement.bigRedButton)
        {
            StartCoroutine(ProgrammBigRedButton());
            Debug.Log("succes big red button");
        }
    }
    /// <summary>
    /// Stores the PlayerPrefs key so that LoadEnabledButtonState hides the entry from then on; this
    /// assumes the big red button sits at index 2 of buttonsGameItem. Every 0.3 seconds it advances
    /// to the next selectable item and unlocks its tower or spell. It stops when the index reaches
    /// the last entry or wraps to 0, and the loop bound caps it at Count - 2 steps. Afterwards it
    /// calls Profile.ProgrammChangeDonateMoney with 1000 and 2f and spawns a ProgrammBRB object.
    /// </summary>
    IEnumerator ProgrammBigRedButton()
    {
        buttonsGameItem[2].button.onGUI = false;
        PlayerPrefs.SetInt(keySaveBRB, 1);

        for (int i = 2; i < buttonsGameItem.Count; i++)
        {
            FindNextAvibaleElement();
            yield return StartCoroutine(RealTime.WaintRealTime(0.3f));
            if (buttonsGameItem[indexSelectionElement].type == ElementShop.typeElement.unlockTower)
            {
                OpenLockManeger.UnlockTower(buttonsGameItem[indexSelectionElement].indexElementInSBI);
            }
            else if (buttonsGameItem[indexSelectionElement].type == ElementShop.typeElement.unlockSpell)
            {
                OpenLockManeger.UnlockSpell(buttonsGameItem[indexSelectionElement].indexElementInSBI);
            }
            if (indexSelectionElement == buttonsGameItem.Count - 1 || indexSelectionElement == 0)
                break;
        }
        yield return StartCoroutine(Profile.ProgrammChangeDonateMoney(1000, 2f));
        new GameObject("ObjectProgrammBRB").AddComponent<ProgrammBRB>();

    }
    void StartingPayOperation()
    {
        MyIABManager.i.BuyDonateMoney(selectionElement.IDProduct);
    }
    /// <summary>
    /// Charges countDonateMoney if the balance covers it; for example, a balance of 50 and a price
    /// of 30 leaves 20. A level-complete entry hides the shop without restoring the game GUI, fires
    /// victory, pauses and zeroes the resource. An unlock entry unlocks its item and advances the
    /// index; selectionElement still points at the bought entry, so its button is the one hidden,
    /// and SwitchContent picks up the new index next frame.
    /// </summary>
    void BuyGameProduct()
    {
        if (Profile.donateMoney >= selectionElement.countDonateMoney)
        {
            Profile.donateMoney -= selectionElement.countDonateMoney;

            if (selectionElement.type == ElementShop.typeElement.levelComplete)
            {
                StartCoroutine(PlayAnimationHide(false));
                GUIFinalWindow.i.CallEventVictory();
                PauseManager.IsPaused = true;
                Money.i._availableResource = 0;
            }
            else
            {
                if (selectionElement.type == ElementShop.typeElement.unlockTower)
                {
                    OpenLockManeger.UnlockTower(selectionElement.indexElementInSBI);
                }
                else if (selectionElement.type == ElementShop.typeElement.unlockSpell)
                {
                    OpenLockManeger.UnlockSpell(selectionElement.indexElementInSBI);
                }
                FindNextAvibaleElement();
                selectionElement.button.onGUI = false;
            }
        }
        else
        {
            // A short balance opens the insufficient-currency window, whose callback only logs the
            // outcome.
            WindowInsufficientDonate.i.Show(OnCompleteGetDonate);
        }
    }

    /// <summary>
    /// Set when an ad is requested, so that GiveMoney pays only for an ad this shop started.
    /// </summary>
    private bool     isWaitClickToAD = false;
    void StartFreeDonateOperation()
    {
		
		MyAdmobAndroidManager.i.ConstShowFullScreenBaner ();
		isWaitClickToAD = true;
    }

    /// <summary>
    /// Grants 2 donate currency once per StartFreeDonateOperation and clears the flag, so repeated
    /// leaving events do not pay again.
    /// </summary>
    void GiveMoney()
    {
        if (isWaitClickToAD)
        {
            Profile.donateMoney += 2;
            isWaitClickToAD = false;
        }
    }

    /// <summary>
    /// Disables every tab's scroll view; PlayAnimateShow re-enables only the active one afterwards.
    /// </summary>
    void OffAllGroupElements()
    {
        foreach (var item in arrScrollView)
        {
            I_GUI.SetEnableInChildren(item.gameObject, false);
            item.currentEnable = false;
        }
    }
    void SwitchAll()
    {
        SwitchContent();
    }
    /// <summary>
    /// Hides the description group of the previous tab and index and shows and animates the current
    /// one. It then sets selectionElement and refreshes the preview, photo, description and button
    /// label. Both index pairs must be valid for their lists, or the indexing throws.
    /// </summary>
    void SwitchContent()
    {
        //Группы с описанием
        I_GUI.SetEnableInChildren(GetPreviewGroup(), false);
        I_GUI.SetEnableInChildren(GetNowGroup(), true);
        I_GUI_Animation.PlayAnimateInChildren(GetNowGroup(), true);
        //interne content
        if (toolBar.nowActiveElement == 0)
            selectionElement = buttonsDonatePack[indexSelectionElement];
        else if (toolBar.nowActiveElement == 1)
            selectionElement = buttonsGameItem[indexSelectionElement];
        else if (toolBar.nowActiveElement == 2)
            selectionElement = buttonsFreeDonatePack[indexSelectionElement];

        ChangeEnableRenderSystem();
        photo.texture = GetCurrentTexturePhoto();
        if (toolBar.nowActiveElement == 0)
        {
            textDescription.text = buttonsDonatePack[indexSelectionElement].description;
        }
        if (toolBar.nowActiveElement == 1)
        {
            textDescription.text = buttonsGameItem[indexSelectionElement].description;
        }
        if (toolBar.nowActiveElement == 2)
        {
            buttonStartPay.onGUI = false;
            textDescription.text = buttonsFreeDonatePack[indexSelectionElement].description;
        }
        if (selectionElement.type == ElementShop.typeElement.convertDonate)
        {
            ConvertText.text = StringsForTranslate.i.convert;
        }
        else if(selectionElement.type == ElementShop.typeElement.freeDonateMoney)
        {
            ConvertText.text = StringsForTranslate.i.lookBanner;
        }
        else
        {
            ConvertText.text = StringsForTranslate.i.buy;
        }
        // The buy button is left with onLock false only for entries listed in
        // IsNotLevelMenuButtons while no GameMenu exists; every other entry sets it true.
        buttonStartPay.onLock = !(IsNotLevelMenuButtons.Contains(selectionElement.button) && GameMenu.i == null);
        // Only the big red button entry uses an animated photo.
        photo.isAnimationTexture = selectionElement.type == ElementShop.typeElement.bigRedButton;
        photo.GuiAnimation.PlayAnimateShow();
        textDescription.GuiAnimation.PlayAnimateShow();
        textDescription.gameObject.SetActive(true);

    }
    /// <summary>
    /// Swaps the visible scroll view and stores the old index for GetPreviewGroup. It restarts at
    /// index 0, moves forward to the first selectable entry of the new tab and refreshes the panel.
    /// </summary>
    void SwitchTab()
    {
        if (previewToolBarState != toolBar.nowActiveElement)
            I_GUI.SetEnableInChildren(arrScrollView[previewToolBarState].gameObject, false);
        I_GUI.SetEnableInChildren(arrScrollView[toolBar.nowActiveElement].gameObject, true);
        
        previewSelectionElement = indexSelectionElement;
        indexSelectionElement = 0;

        FindNextAvailableElementInGroup(toolBar.nowActiveElement);

        SwitchContent();
    }

    /// <summary>
    /// Returns the current entry's description group, or null for a tab index outside 0 to 2.
    /// </summary>
    GameObject GetNowGroup()
    {
        GameObject bufferRend = null;
        if (toolBar.nowActiveElement == 0)
            bufferRend = buttonsDonatePack[indexSelectionElement].descriptionGroup.gameObject;
        else if (toolBar.nowActiveElement == 1)
            bufferRend = buttonsGameItem[indexSelectionElement].descriptionGroup.gameObject;
        else if (toolBar.nowActiveElement == 2)
            bufferRend = buttonsFreeDonatePack[indexSelectionElement].descriptionGroup.gameObject;
        return bufferRend;
    }
    /// <summary>
    /// Same as GetNowGroup, but uses last frame's tab and index, so it finds the group that is
    /// still shown.
    /// </summary>
    GameObject GetPreviewGroup()
    {
        GameObject bufferRend = null;
        if (previewToolBarState == 0)
            bufferRend = buttonsDonatePack[previewSelectionElement].descriptionGroup.gameObject;
        else if (previewToolBarState == 1)
            bufferRend = buttonsGameItem[previewSelectionElement].descriptionGroup.gameObject;
        else if (previewToolBarState == 2)
            bufferRend = buttonsFreeDonatePack[previewSelectionElement].descriptionGroup.gameObject;
        return bufferRend;
    }
    /// <summary>
    /// The donate tab uses the button image. The items tab uses HintDemo's live output for tower or
    /// spell entries and the entry texture otherwise. The free tab uses its texture, and any other
    /// tab keeps the current photo.
    /// </summary>
    Texture GetCurrentTexturePhoto()
    {
        Texture bufferTexture = photo.texture;
        if (toolBar.nowActiveElement == 0)
            bufferTexture = buttonsDonatePack[indexSelectionElement].button.imageOnButton;
        if (toolBar.nowActiveElement == 1)
        {
            if (typeForRenderSystem != -1)
                bufferTexture = HintDemo.OutputImage;
            else
                bufferTexture = buttonsGameItem[indexSelectionElement].texturePhoto;


        }
        if (toolBar.nowActiveElement == 2)
            bufferTexture = buttonsFreeDonatePack[indexSelectionElement].texturePhoto;
        return bufferTexture;
    }

    /// <summary>
    /// Starts HintDemo on the tower or spell at the entry's StaticBaseInformation index, or hides
    /// it for every other entry.
    /// </summary>
    void ChangeEnableRenderSystem()
    {
        if (typeForRenderSystem != -1)
        {
            HintDemo.Show(typeForRenderSystem, buttonsGameItem [indexSelectionElement].indexElementInSBI);
        }
        else
        {
            HintDemo.Hide();
        }
    }

    /// <summary>
    /// Enabling the component makes Update run and OnEnable attach handlers before the show
    /// coroutine starts.
    /// </summary>
    public void Show() {
        
        Debug.Log("shop was open");
        enabled = true;
        if (E_OpenShop != null)
            E_OpenShop();
        StartCoroutine(PlayAnimateShow());
    }
    /// <summary>
    /// Waits for GameMenu's hide animation when one exists, then marks the shop visible and
    /// refreshes content. It enables and animates all children, then narrows the scroll views to
    /// the active tab. The culling mask is set to 0 last, so the camera stops drawing only once the
    /// shop is up.
    /// </summary>
    IEnumerator PlayAnimateShow() {
        if (typeForRenderSystem != -1)
            HintDemo.Show();
        if (MouseClickEvent.i != null)
            MouseClickEvent.i.enabled = false;
        if (GameMenu.i != null)
            StartCoroutine(GameMenu.i.HideGameGUI());
        if (GameMenu.i != null)
            yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(GameMenu.i.gameObject));
        isVisableWiki = true;
        SwitchAll();
        I_GUI.SetEnableInChildren(this.gameObject, true);
        I_GUI_Animation.PlayAnimateInChildren(this.gameObject, true);
        OffAllGroupElements();
        I_GUI.SetEnableInChildren(arrScrollView[toolBar.nowActiveElement].gameObject, true);
        I_GUI_Animation.PlayAnimateInChildren(arrScrollView[toolBar.nowActiveElement].gameObject, true);
        Camera.main.cullingMask = 0;
    }
    public void Hide(bool isUseShowGameGUI = true) {
        StartCoroutine(PlayAnimationHide(isUseShowGameGUI));
    }

    LayerMask previewMask;
    /// <summary>
    /// Restores the camera mask and clicks at once, then animates out and waits before disabling
    /// the children. Unpausing and showing the game GUI happen only when asked and a GameMenu
    /// exists; the level-complete purchase passes false so the game stays paused. Disabling the
    /// component last also detaches the OnEnable handlers.
    /// </summary>
    IEnumerator PlayAnimationHide(bool isUseShowGameGUI = true) {
        textDescription.gameObject.SetActive(false);
        Camera.main.cullingMask = previewMask;
        if (MouseClickEvent.i != null)
            MouseClickEvent.i.enabled = true;
        isVisableWiki = false;
        I_GUI_Animation.PlayAnimateInChildren(gameObject, false);
        I_GUI.SetEnableInChildren(GetNowGroup().gameObject, false);
        yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(gameObject));
        I_GUI.SetEnableInChildren(gameObject, false);
        if (isUseShowGameGUI && GameMenu.i != null) {
            PauseManager.IsPaused = false;
            GameMenu.i.ShowGameGUI();
        }
        enabled = false;
        HintDemo.Hide();
        if (E_CloseShop != null)
            E_CloseShop();
        
    }
    void OnCompleteGetDonate(bool resultOperation) {
        if (resultOperation) {
            Debug.Log("денег стало больше, можно попробовать купить контент");
        } else {
            Debug.Log("пользователь отменил выбор способа приобретения донат валюты");
        }
    }

    //Это вспомогательные функции
    void FindNextAvibaleElement()
    {
        while (true)
        {
            if (indexSelectionElement + 1 != buttonsGameItem.Count)
            {
                indexSelectionElement++;
                if (buttonsGameItem[indexSelectionElement].button.onLock && buttonsGameItem[indexSelectionElement].button.onGUI)
                    break;
            }
            else
            {
                indexSelectionElement = 0;
                break;
            }
        }
    }
    /// <summary>
    /// Like FindNextAvibaleElement, but over the list for toolbarId, which must be 0 to 2, and it
    /// keeps the current index when that entry already qualifies.
    /// </summary>
    void FindNextAvailableElementInGroup (int toolbarId)
    {
        List<ElementShop> buffer = new List<ElementShop>();
        if (toolbarId == 0)
            buffer = buttonsDonatePack;
        else if (toolbarId == 1)
            buffer = buttonsGameItem;
        else if (toolbarId == 2)
            buffer = buttonsFreeDonatePack;
        if (buffer[indexSelectionElement].button.onLock && buffer[indexSelectionElement].button.onGUI)
            return;
        while (true)
        {
            if (indexSelectionElement + 1 != buffer.Count)
            {
                indexSelectionElement++;
                if (buffer[indexSelectionElement].button.onLock && buffer[indexSelectionElement].button.onGUI)
                    break;
            }
            else
            {
                indexSelectionElement = 0;
                break;
            }
        }
    }

    /// <summary>
    /// First pass: each tower or spell button's onGUI is set to the negation of OpenLockManeger's
    /// lock test for its own index. Second pass: towers with a parent get onLock from the parent's
    /// lock test, and the big red button shows until its PlayerPrefs key exists. This runs at Start
    /// and on every lock-change event.
    /// </summary>
    void LoadEnabledButtonState()
    {
        for (int i = 0; i < buttonsGameItem.Count; i++)
        {
            if (buttonsGameItem[i].type == ElementShop.typeElement.unlockTower)
                buttonsGameItem[i].button.onGUI = !OpenLockManeger.TestLockTower(buttonsGameItem[i].indexElementInSBI);
            else if (buttonsGameItem[i].type == ElementShop.typeElement.unlockSpell)
                buttonsGameItem[i].button.onGUI = !OpenLockManeger.TestLockSpell(buttonsGameItem[i].indexElementInSBI);
        }
        for (int i = 0; i < buttonsGameItem.Count; i++)
        {
            if (buttonsGameItem[i].type == ElementShop.typeElement.unlockTower && buttonsGameItem[i].indexParentinSBI != -1)
                buttonsGameItem[i].button.onLock = OpenLockManeger.TestLockTower(buttonsGameItem[i].indexParentinSBI);
            else if (buttonsGameItem[i].type == ElementShop.typeElement.bigRedButton)
                buttonsGameItem[i].button.onGUI = !PlayerPrefs.HasKey(keySaveBRB);
        }
    }
    //Это функции для настройки элементов
#region SetingMetods
    const string keySaveBRB = "enable BRB";
    [ContextMenu("Наведи порядок в массивах")]
    void GetElementFromChildren()
    {
        I_GUI_Button[] buffer;

        buffer = rootGroupDonateButton.GetComponentsInChildren<I_GUI_Button>();
        for (int i = 0; i < buffer.Length; i++)
            buttonsDonatePack[i].button = buffer[i];

        buffer = rootGroupItemButton.GetComponentsInChildren<I_GUI_Button>();
        for (int i = 0; i < buffer.Length; i++)
            buttonsGameItem[i].button = buffer[i];

        buffer = rootGroupFreeDonateButton.GetComponentsInChildren<I_GUI_Button>();
        for (int i = 0; i < buffer.Length; i++)
            buttonsFreeDonatePack[i].button = buffer[i];
        
        I_GUI_Group[] buffer2;

        buffer2 = rootGroupDonateDescription.GetComponentsInChildren<I_GUI_Group>();
        for (int i = 0; i < buffer2.Length; i++)
            buttonsDonatePack[i].descriptionGroup = buffer2[i];

        buffer2 = rootGroupItemDescription.GetComponentsInChildren<I_GUI_Group>();
        for (int i = 0; i < buffer2.Length; i++)
            buttonsGameItem[i].descriptionGroup = buffer2[i];

        buffer2 = rootGroupFreeDonateDescription.GetComponentsInChildren<I_GUI_Group>();
        for (int i = 0; i < buffer2.Length; i++)
            buttonsFreeDonatePack[i].descriptionGroup = buffer2[i];
    }
    [ContextMenu("Закинь картинки из СБИ")]
    void GetTextureFromSBI()
    {
        for (int i = 0; i < buttonsGameItem.Count; i++)
        {
            if (buttonsGameItem[i].type == ElementShop.typeElement.unlockTower)
                buttonsGameItem[i].button.imageOnButton = StaticBaseInformation.i.towers[buttonsGameItem[i].indexElementInSBI].photo;
            if (buttonsGameItem[i].type == ElementShop.typeElement.unlockSpell)
                buttonsGameItem[i].button.imageOnButton = StaticBaseInformation.i.spells[buttonsGameItem[i].indexElementInSBI].photo;
        }
    }
    [ContextMenu("PrintIds")]
    void PrintIds()
    {
        foreach (var item in GetAllId())
            Debug.Log(item);
    }
#endregion
	void OnLockBuyButton(bool onLock){
		foreach (var itemButton in this.IsNotLevelMenuButtons)
			itemButton.onLock = onLock;
	}
}
/// <summary>
/// Serializable data for one shop entry. countDonateMoney is the amount granted for a donate pack
/// and the price for a game item. indexElementInSBI indexes StaticBaseInformation towers or spells,
/// and an indexParentinSBI of -1 means the entry has no parent.
/// </summary>
[System.Serializable]
public class ElementShop {
    public enum typeElement
	{
        donatePack,
        levelComplete,
        unlockTower,
        unlockSpell,
        freeDonateMoney,
        convertDonate,
        bigRedButton
    }

    public string           name = "defaut description";
    public string           description = "bla bla bla";
    public typeElement      type;
    public string           IDProduct;
    public Texture2D        texturePhoto;
    public I_GUI_Button     button;
    public I_GUI            descriptionGroup;
    public int              indexElementInSBI;
    public int              indexParentinSBI = -1;
    public I_GUI_Text       textPriceReal;

    public int              countDonateMoney;
    public int              countGameMoney;
    public ElementShop(string name)
    {
        this.name = name;
    }
}

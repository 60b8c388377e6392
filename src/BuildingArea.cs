/*
 * A tower build spot with a pop-up context menu. Clicking the spot opens one of three menus,
 * chosen by its state: tower choices when empty, upgrade and sell while an upgrade step remains,
 * and sell only at full upgrade. While the menu is open and not hiding, Update polls its buttons
 * every frame. On an affordable, unlocked button, a click either previews the range or builds,
 * depending on the button's toggle state. Locked or unaffordable choices are handed to
 * BuyContentInButtle. Costs, prefabs and lock states are copied from the tower catalogue and
 * refreshed when locks change. Show and hide run as coroutines, and typeAnimationPOD blocks menu
 * changes until each animation ends.
 */
using UnityEngine;
using System.Collections;
using System;

public class BuildingArea : MonoBehaviour {
    /// <summary>
    /// Which menu the spot shows, derived from nowTowerStay and isFullUGrade.
    /// </summary>
    public enum TypeContextMenu { baseType, upGrade, fullGrade }
    /// <summary>
    /// Animation phase of the menu. Any value other than none makes ChangeStateMenu ignore
    /// requests.
    /// </summary>
    public enum TypeAnimationPOD { none, show, hide }
    [Serializable]
    public class ElementForBuilding {
        public int idTowerIn_SBI;
        public ElementForUpgrade[] upGradeTowers;
        public I_GUI_Toggle button;
        public I_GUI_Text textCost;
        public GameObject prefab;
        public int cost;

        /// <summary>
        /// Copies cost and prefab from the catalogue and shows the cost. onLock is set from
        /// OpenLockManeger, and Update treats onLock true as usable.
        /// </summary>
        public void GetInformFromSBI() {
            cost = StaticBaseInformation.i.towers[idTowerIn_SBI].cost;
            textCost.text = cost.ToString();
            prefab = StaticBaseInformation.i.towers[idTowerIn_SBI].prefabTower;
            button.onLock = OpenLockManeger.i.TestOnLockTowers(idTowerIn_SBI);
        }

        /// <summary>
        /// Fires when OpenLockManeger reports the tower open but the profile has not recorded it
        /// yet. It queues a new-content message and records the tower, so the message appears once.
        /// </summary>
        public void TestOnNewContent() {
            if (!Profile.TestOpenContentTowers(idTowerIn_SBI) && OpenLockManeger.i.TestOnLockTowers(idTowerIn_SBI)) {
                NewContentMessage.i.AddContentForShow(EnumTypeContent.tower, idTowerIn_SBI);
                BaseContent.i.ApplyOpeningTower(idTowerIn_SBI);
                Profile.SetNewOpenContentTower(idTowerIn_SBI);
            }
        }
    }

    [Serializable]
    public class ElementForUpgrade {
        public bool isLocked;
        public int idTowerIn_SBI;
        public GameObject prefab;
        public int cost;

        public void GetInformFromSBI() {
            cost = StaticBaseInformation.i.towers[idTowerIn_SBI].cost;
            prefab = StaticBaseInformation.i.towers[idTowerIn_SBI].prefabTower;
            // isLocked is the inverse of the lock-manager test, which is the opposite sense of the
            // button's onLock.
            isLocked = !OpenLockManeger.i.TestOnLockTowers(idTowerIn_SBI);
        }

        public void TestOnNewContent() {
            if (!Profile.TestOpenContentTowers(idTowerIn_SBI) &&  OpenLockManeger.i.TestOnLockTowers(idTowerIn_SBI)) {
                NewContentMessage.i.AddContentForShow(EnumTypeContent.tower, idTowerIn_SBI);
                BaseContent.i.ApplyOpeningTower(idTowerIn_SBI);
                Profile.SetNewOpenContentTower(idTowerIn_SBI);
            }
        }
    }

    /// <summary>
    /// Every BuildingArea in the scene, filled in Awake, so DisablePods can close all menus.
    /// </summary>
    static BuildingArea[] buildingsAreas;
    /// <summary>
    /// Fraction of the price returned when a tower is sold.
    /// </summary>
    float coeffSell = 0.33f;

    public Transform pointBuildTower;
    public bool isOpenMenu;
    public Texture2D textureBuild;
    public Texture2D textureUpgrade;
    public Texture2D textureFull;
    public Texture2D nowActiveTexture
    {
        get
        {
            if(nowTowerStay == null)
                return textureBuild;
            if(!isFullUGrade)
                return textureUpgrade;
            return textureFull;
        }
    }

    public I_GUI_Texture contexMenu;
    public ElementForBuilding[] towers;
    public I_GUI_Text textUpGrade;
    public I_GUI_Toggle buttonUpGrade;
    public I_GUI_ButtonTouch buttonSell;
    public I_GUI_ButtonTouch buttonSellFull;
    public GameObject nowTowerStay = null;
    /// <summary>
    /// Index into towers of the built tower. indexUpGradeNow is the next upgrade step to buy, and
    /// it stays on the last step once isFullUGrade is set.
    /// </summary>
    int indexNowTowerStay;
    public int indexUpGradeNow;
    bool isFullUGrade = false;
    /// <summary>
    /// Price of the next upgrade as a difference of catalogue costs. At step 0 it is the first
    /// upgrade minus the base tower; later it is step n minus step n-1. Example: base 100 and first
    /// upgrade 180 give 80. With no tower built it is 0.
    /// </summary>
    public int currentCostTower
    {
        get
        {
            if(indexUpGradeNow > 0)
                return towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow].cost - towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow - 1].cost;
            else
                if(nowTowerStay != null)
                return towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow].cost - towers[indexNowTowerStay].cost;
            return 0;
        }
    }
    public TypeContextMenu typeContextMenu
    {
        get
        {
            if(nowTowerStay == null)
                return TypeContextMenu.baseType;
            if(!isFullUGrade)
                return TypeContextMenu.upGrade;
            return TypeContextMenu.fullGrade;
        }
    }

    public Projector radiusComponent;
    public I_GUI_ToolBar toolBar;
    public TypeAnimationPOD typeAnimationPOD = TypeAnimationPOD.none;
    void Awake() {
        // Each Awake overwrites the shared array with all areas and clears the first-start flag,
        // so the flag is clear when the scene's areas start.
        buildingsAreas = GameObject.FindObjectsOfType<BuildingArea>();
        isShowContent = false;
    }

    /// <summary>
    /// Asks every area to close its menu; areas that are mid-animation ignore the request.
    /// </summary>
    public static void DisablePods() {
        foreach(var area in buildingsAreas) {
            area.ChangeStateMenu(false);
        }
    }

    // Use this for initialization
    void Start() {
        // Starts with the menu and all its buttons hidden and the menu at zero size.
        contexMenu.enabled = false;
        foreach(var tower in towers) {
            tower.button.currentEnable = false;
        }
        buttonSell.currentEnable = buttonSellFull.currentEnable = false;
        I_GUI.SetEnableInChildren(buttonUpGrade.gameObject, false);
        // Without a set build point, towers appear at the area's own position.
        if(pointBuildTower == null) {
            pointBuildTower = GetComponent<Transform>();
        }
        contexMenu.SetSize(0, 0);

        GetInformFromSBI();
        // Every area refreshes its own costs and locks whenever lock states change.
        OpenLockManeger.i.ChangeLockedTower += GetInformFromSBI;

        // This flag is static and reset in Awake, so only the first area to start in a scene
        // subscribes these two handlers.
        if(!isShowContent) {
            isShowContent = true;
            // The handlers subscribed here act on this first area's own towers and upgrade button.
            TestOnNewContent();
            OpenLockManeger.i.ChangeLockedTower += loadLockedStateUpGrade;
            OpenLockManeger.i.ChangeLockedTower += TestOnNewContent;
        }
    }
    static bool isShowContent = false;

    void OnDestroy() {
        // The handlers are subscribed in Start. The null check covers OpenLockManeger being gone
        // first at teardown.
        if(OpenLockManeger.i != null) {
            OpenLockManeger.i.ChangeLockedTower -= GetInformFromSBI;
            OpenLockManeger.i.ChangeLockedTower -= loadLockedStateUpGrade;
            OpenLockManeger.i.ChangeLockedTower -= TestOnNewContent;
        }
    }


    // Update is called once per frame
    void Update() {
        // Nothing is polled while hiding or while the menu is disabled. During the show animation
        // the buttons already respond.
        if (typeAnimationPOD == TypeAnimationPOD.hide || !contexMenu.currentEnable) {
            return;
        }

        // Full-upgrade menu: the sell button is the only action.
        if (isFullUGrade) {
            if (buttonSellFull.isClickButton()) {
                SellTower();
            }
        } else {
            if (nowTowerStay) {
                // onGUI marks affordability and onLock marks availability. The cost label shows
                // only when both hold.
                buttonUpGrade.onGUI = currentCostTower <= Money.i._availableResource;
                textUpGrade.currentEnable = (buttonUpGrade.onGUI) && (buttonUpGrade.onLock);
                if (buttonSell.isClickButton()) {
                    SellTower();
                }

                // Locked or unaffordable: a click passes the two failure flags, 2, the upgrade's
                // catalogue ID, its price and this area to BuyContentInButtle, then closes the
                // menu.
                if (!buttonUpGrade.onLock || !buttonUpGrade.onGUI) {
                    buttonUpGrade.useAsButton = true;
                    if (buttonUpGrade.isClickButton()) {
                        BuyContentInButtle.i.ProgrammRecervedPurchase(!buttonUpGrade.onGUI, !buttonUpGrade.onLock, 2, towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow].idTowerIn_SBI, currentCostTower, this);
                        ChangeStateMenu(false);
                        buttonUpGrade.isToggleState = false;
                    }
                } else if (!buttonUpGrade.isToggleState) {
                    buttonUpGrade.useAsButton = false;
                    if (buttonUpGrade.isClickButton()) {
                        radiusComponent.enabled = true;
                        radiusComponent.orthographicSize = StaticBaseInformation.i.towers[towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow].idTowerIn_SBI].distanceAttack;
                    }
                } else {
                    buttonUpGrade.useAsButton = true;
                    if (buttonUpGrade.isClickButton()) {
                        UpGradeTower();
                        buttonUpGrade.isToggleState = false;
                    }
                }
            } else {
                // Empty spot: each tower button gets the same three-way handling. Here 1 is passed
                // with the button index, not the catalogue ID.
                for (int indexButton = 0; indexButton < towers.Length; indexButton++) {
                    towers[indexButton].button.onGUI = towers[indexButton].cost <= Money.i._availableResource;
                    towers[indexButton].textCost.currentEnable = (towers[indexButton].button.onLock) && (towers[indexButton].button.onGUI);

                    if (!towers[indexButton].button.onLock || !towers[indexButton].button.onGUI) {
                        if (towers[indexButton].button.isClickButton()) {
                            BuyContentInButtle.i.ProgrammRecervedPurchase(!towers[indexButton].button.onGUI, !towers[indexButton].button.onLock, 1, indexButton, towers[indexButton].cost, this);
                            ChangeStateMenu(false);
                        }
                    } else if (!towers[indexButton].button.isToggleState) {
                        if (towers[indexButton].button.isClickButton()) {
                            radiusComponent.enabled = true;
                            radiusComponent.orthographicSize = StaticBaseInformation.i.towers[towers[indexButton].idTowerIn_SBI].distanceAttack;
                        }
                    } else {
                        if (towers[indexButton].button.isClickButton()) {
                            CreateTower(indexButton);
                        }
                    }
                }
            }
        }


        //выбор мыши\пальчика вне меню контекстов
        if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended || Input.GetMouseButtonUp(0)) {
            // On a release anywhere, the menu closes unless one of its own buttons took the click.
            // This runs after the button handling above in the same frame.
            bool isClickButtonInTower = false;
            for (int indexButton = 0; indexButton < towers.Length; indexButton++) {
                if (towers[indexButton].button.isClickButton()) {
                    isClickButtonInTower = true;
                    break;
                }
            }
            if (!buttonSell.isClickButton() && !buttonSellFull.isClickButton() && !buttonUpGrade.isClickButton() && !isClickButtonInTower) {
                ChangeStateMenu(false);
            }
        }
    }

    /// <summary>
    /// Closes the menu, charges the base cost and spawns the prefab at the build point with no
    /// rotation. The upgrade button's lock is taken from step indexUpGradeNow, which starts at 0
    /// and is reset to 0 by SellTower.
    /// </summary>
    public void CreateTower(int indexTower) {
        ChangeStateMenu(false);
        Money.i._availableResource -= towers[indexTower].cost;

        indexNowTowerStay = indexTower;
        nowTowerStay = GameObject.Instantiate(towers[indexTower].prefab, pointBuildTower.position, Quaternion.identity) as GameObject;

        buttonUpGrade.onLock = !towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow].isLocked;

        if(E_CreateTower != null)
            E_CreateTower();
    }

    public void UpGradeTower() {
        ChangeStateMenu(false);
        // Keeps the old tower's AI_Tower rotation so the replacement faces the same way.
        Quaternion rotateTower = nowTowerStay.GetComponentInChildren<AI_Tower>().transform.rotation;
        Destroy(nowTowerStay);
        // currentCostTower is read before indexUpGradeNow moves, so the step just bought is the
        // one charged.
        Money.i._availableResource -= currentCostTower;
        nowTowerStay = GameObject.Instantiate(towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow].prefab, pointBuildTower.position, rotateTower) as GameObject;

        // At the last step isFullUGrade is set and the index stays in place; otherwise it advances
        // to the next step.
        if(indexUpGradeNow == towers[indexNowTowerStay].upGradeTowers.Length - 1) {
            isFullUGrade = true;
        } else {
            indexUpGradeNow++;
        }

        // Refreshes the upgrade button's lock for the new step.
        loadLockedStateUpGrade();

        if (E_CreateTower != null)
            E_CreateTower();
    }

    /// <summary>
    /// The refund is coeffSell times the latest price owned: the last step when fully upgraded, the
    /// previous step mid-chain, otherwise the base tower. Example: base 100 refunds (int)33.0 = 33.
    /// </summary>
    void SellTower() {
        ChangeStateMenu(false);
        int numSell = 0;
        if(isFullUGrade)
            numSell = (int)(towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow].cost * coeffSell);
        else
            if(indexUpGradeNow > 0)
            numSell = (int)(towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow - 1].cost * coeffSell);
        else
            numSell = (int)(towers[indexNowTowerStay].cost * coeffSell);

        // No refund once all waves have spawned; the tower is still removed.
        if (!AvtomaticSpawnSystem.i.isCompleteSpawns) {

            Money.i._availableResource += numSell;

        }
        Destroy(nowTowerStay);
        nowTowerStay = null;

        // Back to the empty state, so the next build starts at the first upgrade step.
        indexUpGradeNow = indexNowTowerStay =0;
        isFullUGrade = false;
    }

    void loadLockedStateUpGrade() {
         // With no tower built both indexes are 0, so this reads the first tower's first upgrade
         // step.
         buttonUpGrade.onLock = !towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow].isLocked;
    }

    [ContextMenu("GetInformFromSBI")]
    void GetInformFromSBI() {
        for (int indexCurrentTower = 0; indexCurrentTower < towers.Length; indexCurrentTower++) {
            towers[indexCurrentTower].GetInformFromSBI();
            for(int indexUpGradeTower = 0; indexUpGradeTower < towers[indexCurrentTower].upGradeTowers.Length; indexUpGradeTower++) {
                towers[indexCurrentTower].upGradeTowers[indexUpGradeTower].GetInformFromSBI();
            }
        }
    }

    void TestOnNewContent() {
        // Runs the new-content check for every tower and every upgrade step of this area.
        for(int indexCurrentTower = 0; indexCurrentTower < towers.Length; indexCurrentTower++) {
            towers[indexCurrentTower].TestOnNewContent();
            for(int indexUpGradeTower = 0; indexUpGradeTower < towers[indexCurrentTower].upGradeTowers.Length; indexUpGradeTower++) {
                towers[indexCurrentTower].upGradeTowers[indexUpGradeTower].TestOnNewContent();
            }
        }
    }

    /// <summary>
    /// Raised after each build and each upgrade.
    /// </summary>
    public Action E_CreateTower;
    //GUI MOUSE\Touch - Main Event
    // Interface POD

    public void OnMouseUpAsButton1() {
        // Click handler for the spot: refreshes the upgrade price label and lock, then toggles the
        // menu if no animation is running. Mid-chain the label follows the lock; at full upgrade
        // it is hidden.
        Debug.Log("Под получил клик по себе");
        if (!enabled) {
            return;
        }

        textUpGrade.text = currentCostTower.ToString();
        loadLockedStateUpGrade();
        if (typeAnimationPOD == TypeAnimationPOD.none) {
            ChangeStateMenu(!isOpenMenu);
            if (!isFullUGrade && nowTowerStay) {
                textUpGrade.currentEnable = buttonUpGrade.onLock;
            } else if (nowTowerStay) {
                textUpGrade.currentEnable = false;
            }
        }
    }

    public void ChangeStateMenu(bool newState) {
        // Ignored during an animation or when the menu is already in the requested state. The
        // background is picked from the state at the time of the call, and isOpenMenu flips at
        // once while the coroutine animates.
        if (typeAnimationPOD != TypeAnimationPOD.none) {
            return;
        }
        if (newState == isOpenMenu) {
            return;
        }

        contexMenu.texture = nowActiveTexture;
        if (newState) {
            StartCoroutine(ShowMenu());
        } else {
            StartCoroutine(HideMenu());
        }
        isOpenMenu = newState;
    }

    IEnumerator HideMenu() {
        // Unregisters the action buttons, hides the range and labels, and plays the hide animation
        // for the current menu. After the animation time it disables the menu, returns to none and
        // clears the toolbar selection.
        I_GUI_Button.RemoveButtonFromActive(buttonUpGrade);
        I_GUI_Button.RemoveButtonFromActive(buttonSell);
        I_GUI_Button.RemoveButtonFromActive(buttonSellFull);
        TypeContextMenu typeMenuShown = typeContextMenu;
        typeAnimationPOD = TypeAnimationPOD.hide;
        radiusComponent.enabled = false;

        for (int indexButton = 0; indexButton < towers.Length; indexButton++) {
            towers[indexButton].textCost.currentEnable = false;
        }
        textUpGrade.currentEnable = false;
        contexMenu.GuiAnimation.PlayAnimateHide();
        if (typeContextMenu == TypeContextMenu.baseType) {
            foreach (var tower in towers) {
                I_GUI_Animation.PlayAnimateInChildren(tower.button.gameObject, false);
            }
        } else {
            if (typeContextMenu == TypeContextMenu.upGrade) {
                buttonUpGrade.GuiAnimation.PlayAnimateHide();
                buttonSell.GuiAnimation.PlayAnimateHide();
            } else {
                buttonSellFull.GuiAnimation.PlayAnimateHide();
            }
        }

        // The buttons are switched off by the menu that was shown, even if a build or sale has
        // changed the spot meanwhile.
        yield return new WaitForSeconds(contexMenu.GuiAnimation.timeAnimation);

        if (typeMenuShown == TypeContextMenu.baseType) {
            foreach (var tower in towers) {
                tower.button.currentEnable = false;
            }
        } else {
            if (typeMenuShown == TypeContextMenu.upGrade) {
                buttonUpGrade.currentEnable = false;
                buttonSell.currentEnable = false;
                buttonUpGrade.isToggleState = false;
            } else {
                buttonSellFull.currentEnable = false;
            }
        }

        contexMenu.enabled = false;
        typeAnimationPOD = TypeAnimationPOD.none;
        toolBar.ResetSelections();

    }

    IEnumerator ShowMenu() {
        // Registers the action buttons, enables the menu and plays the show animation for the
        // current state. For an empty spot the range preview uses the toolbar's selected tower. At
        // full upgrade only the radius size is set. typeAnimationPOD stays at show for the
        // animation time.
        I_GUI_Button.AddButtonInActive(buttonUpGrade);
        I_GUI_Button.AddButtonInActive(buttonSell);
        I_GUI_Button.AddButtonInActive(buttonSellFull);
        typeAnimationPOD = TypeAnimationPOD.show;
        contexMenu.currentEnable = true;
        contexMenu.GuiAnimation.PlayAnimateShow();
        if (typeContextMenu == TypeContextMenu.baseType) {
            radiusComponent.enabled = true;
            radiusComponent.orthographicSize = StaticBaseInformation.i.towers[towers[toolBar.nowActiveElement].idTowerIn_SBI].distanceAttack;
            foreach (var tower in towers) {
                tower.button.currentEnable = true;
                tower.textCost.currentEnable = true;
                I_GUI_Animation.PlayAnimateInChildren(tower.button.gameObject, true);
            }
        } else {
            if (typeContextMenu == TypeContextMenu.upGrade) {
                textUpGrade.currentEnable = true;
                buttonUpGrade.currentEnable = true;
                buttonSell.currentEnable = true;
                buttonUpGrade.GuiAnimation.PlayAnimateShow();
                buttonSell.GuiAnimation.PlayAnimateShow();
            } else {
                radiusComponent.orthographicSize = StaticBaseInformation.i.towers[towers[indexNowTowerStay].upGradeTowers[indexUpGradeNow].idTowerIn_SBI].distanceAttack;
                buttonSellFull.currentEnable = true;
                buttonSellFull.GuiAnimation.PlayAnimateShow();
            }
        }
        yield return new WaitForSeconds(contexMenu.GuiAnimation.timeAnimation);
        typeAnimationPOD = TypeAnimationPOD.none;
    }
}

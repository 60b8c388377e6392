// The shop, shared by the level map (scene 2) and the levels (3 and on).
//
// Contract: Shop2 BuildShop(Transform parent, HintDemo hintDemo = null)
//   Call it inside a scene builder. Under `parent` (null: scene roots) it makes:
//   - "Shop": Shop2 (disabled, as the shop starts hidden; Show enables it), its GUI (all disabled
//     until Show): background, tabs (toolBar: 0 donate packs, 1 game items, 2 free money), one
//     I_GUI_ScrollView1 per tab with the item buttons, photo, description, balance, close button,
//     the buy button "ButtonBuy" with its caption (ConvertText); MyIABManager (Shop2.Start asks it
//     for prices and purchase results).
//   - "ShopDescriptions": one description group per item (outside the shop's tree, so only the
//     selected one shows); the convert item's group holds the text field (TextFieldForConvet) and
//     the energy result (textResultEnergy).
//   - "WindowInsufficientDonate": the window with "ToPay", "ToFree" and "Cancel".
//   - a HintDemo (the preview of towers and spells the shop shows in its photo) when none is
//     passed; a level that has its own HintDemo (wiki, new content) passes it instead.
//   Items of tab 1, in the order Shop2 assumes: 0 "Convert" (convertDonate), 1 "CompleteLevel"
//   (levelComplete), 2 "BigRedButton" (billing), then "ShopTower<n>" for towers 0..TowerCount-1
//   (item 3 is tower 0, free: the training on level 1 has a new player buy it) and "ShopSpell<n>"
//   for spells 1..SpellCount-1 (spell 0 opens in the lesson on level 2), priced in donate money
//   (TowerPrice / SpellPrice); an odd tower (an upgrade) has the tower before it as parent
//   (indexParentinSBI), so it stays locked until that one is open. Convert, complete level and the big red
//   button are Shop2.IsNotLevelMenuButtons: Shop2 locks them where no GameMenu is (the map).
//   Tab 0: donate packs "Pack100", "Pack500", "Pack1200" (billing ids "donate_<n>"); tab 2:
//   "FreeMoney" (the ad).
//   The scene must also hold: the main camera (Shop2.Awake reads Camera.main), StringsForTranslate,
//   OpenLockManeger, and LevelLoader with MyAdmobAndroidManager on its objectAD (free money).
//   Shop2 needs no StaticBaseInformation; the convert and complete-level items need Money,
//   DefenderObject and GUIFinalWindow of a level.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Towers and spells of the game (StaticBaseInformation's lists, SceneLevel.cs) that the shop sells: towers
    /// from index 0, spells from 1. An odd tower is the upgrade of the one before it: the shop offers it once that one is open.</summary>
    public const int TowerCount = 6, SpellCount = 3;

    public static int TowerPrice(int tower) { return 30 * tower; }

    public static int SpellPrice(int spell) { return 40 * spell; }

    static readonly int[] shopPacks = { 100, 500, 1200 };

    public static Shop2 BuildShop(Transform parent, HintDemo hintDemo = null)
    {
        if (hintDemo == null) BuildHintDemo(parent, 3, TowerCount, SpellCount);

        GameObject root = Go("Shop", parent);
        Shop2 shop = root.AddComponent<Shop2>();
        shop.enabled = false;
        root.AddComponent<MyIABManager>();

        Transform t = root.transform;
        ShopHidden(Image("ShopBackground", t, null, new Rect(0, 0, 100, 100))).isSizeFullScreen = true;

        I_GUI_ToolBar tabs = ShopHidden(Gui<I_GUI_ToolBar>("ShopTabs", t, null, new Rect(2, 2, 74, 10)));
        tabs.isAvtoSize = false;
        tabs.useSelectOnStart = true;
        tabs.togglesCase = new I_GUI_Toggle[3];
        string[] tabNames = { "TabDonate", "TabItems", "TabFree" };
        for (int i = 0; i < 3; i++)
        {
            I_GUI_Toggle tab = ShopHidden(Gui<I_GUI_Toggle>(tabNames[i], tabs.transform, null, new Rect(2 + 25 * i, 2, 24, 10)));
            tab.my_Style = new I_GUI_Toggle.Style();
            tab.my_Style.normalTexture = tab.my_Style.normalTexture2 = Tex(tabNames[i]);
            tabs.togglesCase[i] = tab;
        }
        shop.toolBar = tabs;

        shop.buttonClose = ShopFade(ShopHidden(Button("ShopClose", t, null, new Rect(-2, 2, 10, 10), TypePivot.topRight)));
        shop.textDonateMoney = ShopHidden(Text("ShopBalance", t, null, new Rect(80, 4, 40, 6), string.Empty));
        shop.textDonateMoney.avtoSizeRect = false;
        shop.photo = ShopFade(ShopHidden(Image("ShopPhoto", t, null, new Rect(100, 15, 40, 30))));
        shop.photo.texture = null;
        // The big red button's photo plays as a looping animation (Shop2 switches it on).
        shop.photo.typePlay = TypePlayGUIAnimation.loop;
        shop.textDescription = ShopFade(ShopHidden(Text("ShopDescription", t, null, new Rect(100, 55, 70, 14), string.Empty)));
        shop.textDescription.avtoSizeRect = false;
        shop.textDescription.isWordWrap = true;
        I_GUI_ButtonTouch buy = ShopFade(ShopHidden(Button("ButtonBuy", t, null, new Rect(100, 84, 30, 12))));
        buy.my_Style.lockTexture = Tex("ButtonBuyLocked");
        shop.buttonStartPay = buy;
        shop.ConvertText = ShopHidden(Text("ButtonBuyCaption", buy.transform, buy, new Rect(0, 0, 250, 100), string.Empty));
        shop.ConvertText.avtoSizeRect = false;

        GameObject descriptions = Go("ShopDescriptions", parent);
        shop.arrScrollView = new I_GUI_ScrollView1[3];
        shop.buttonsDonatePack = new List<ElementShop>();
        shop.buttonsGameItem = new List<ElementShop>();
        shop.buttonsFreeDonatePack = new List<ElementShop>();
        var notOnMap = new List<I_GUI_Button>();

        I_GUI_ScrollView1 view = ShopView(shop, 0, t);
        foreach (int amount in shopPacks)
        {
            ElementShop pack = ShopItem(view, shop.buttonsDonatePack, descriptions.transform, "Pack" + amount, ElementShop.typeElement.donatePack,
                "Donate money pack: " + amount);
            pack.IDProduct = "donate_" + amount;
            pack.countDonateMoney = amount;
            pack.textPriceReal = ShopHidden(Text("Pack" + amount + "Price", pack.button.transform, pack.button, new Rect(0, 80, 100, 20), string.Empty));
            pack.textPriceReal.avtoSizeRect = false;
        }

        view = ShopView(shop, 1, t);
        ElementShop convert = ShopItem(view, shop.buttonsGameItem, descriptions.transform, "Convert", ElementShop.typeElement.convertDonate,
            "Convert donate money into energy: 1 gives " + shop.coefficConvertDonateIntoEnergy);
        shop.TextFieldForConvet = ShopHidden(Gui<I_GUI_TextField>("ConvertField", convert.descriptionGroup.transform, null, new Rect(100, 70, 30, 8)));
        shop.TextFieldForConvet.typeContains = TypeContains.onyNumber;
        shop.TextFieldForConvet.text = string.Empty;
        shop.TextFieldForConvet.maxCharCount = 6;
        shop.TextFieldForConvet.passiveTexture = Tex("ConvertField");
        shop.TextFieldForConvet.useCoustom = true;
        shop.textResultEnergy = ShopHidden(Text("ConvertResult", convert.descriptionGroup.transform, null, new Rect(135, 70, 30, 8), string.Empty));
        shop.textResultEnergy.avtoSizeRect = false;
        notOnMap.Add(convert.button);
        ElementShop complete = ShopItem(view, shop.buttonsGameItem, descriptions.transform, "CompleteLevel", ElementShop.typeElement.levelComplete,
            "Win this level at once");
        complete.countDonateMoney = 150;
        notOnMap.Add(complete.button);
        ElementShop bigRed = ShopItem(view, shop.buttonsGameItem, descriptions.transform, "BigRedButton", ElementShop.typeElement.bigRedButton,
            "Opens every tower, spell and level and gives 1000 donate money");
        bigRed.IDProduct = "big_red_button";
        bigRed.texturePhoto = Tex("BigRedButtonPhoto");
        notOnMap.Add(bigRed.button);
        for (int tower = 0; tower < TowerCount; tower++)
        {
            ElementShop item = ShopItem(view, shop.buttonsGameItem, descriptions.transform, "ShopTower" + tower, ElementShop.typeElement.unlockTower,
                "Opens tower " + tower + " for " + TowerPrice(tower) + " donate money");
            item.indexElementInSBI = tower;
            item.indexParentinSBI = tower % 2 == 1 ? tower - 1 : -1;
            item.countDonateMoney = TowerPrice(tower);
        }
        for (int spell = 1; spell < SpellCount; spell++)
        {
            ElementShop item = ShopItem(view, shop.buttonsGameItem, descriptions.transform, "ShopSpell" + spell, ElementShop.typeElement.unlockSpell,
                "Opens spell " + spell + " for " + SpellPrice(spell) + " donate money");
            item.indexElementInSBI = spell;
            item.countDonateMoney = SpellPrice(spell);
        }
        shop.IsNotLevelMenuButtons = notOnMap.ToArray();

        view = ShopView(shop, 2, t);
        ElementShop free = ShopItem(view, shop.buttonsFreeDonatePack, descriptions.transform, "FreeMoney", ElementShop.typeElement.freeDonateMoney,
            "Watch an advert and get 2 donate money");
        free.texturePhoto = Tex("FreeMoneyPhoto");

        BuildWindowInsufficientDonate(parent);
        return shop;
    }

    /// <summary>The preview of monsters, towers and spells (HintDemo) with placeholder models.</summary>
    public static HintDemo BuildHintDemo(Transform parent, int monsters, int towers, int spells)
    {
        GameObject root = Go("HintDemo", parent);
        HintDemo demo = root.AddComponent<HintDemo>();
        demo.monsters = ShopModels("Monster", monsters);
        demo.towers = ShopModels("Tower", towers);
        demo.spells = ShopModels("Spell", spells);
        demo.cam = Go("HintDemoCamera", root.transform).AddComponent<Camera>();
        demo.cam.gameObject.AddComponent<AudioListener>();
        demo.pointInstantiate = Go("HintDemoPoint", root.transform).transform;
        demo.outputImage = new RenderTexture();
        demo.outputImage.name = "HintDemoImage";
        return demo;
    }

    static GameObject[] ShopModels(string kind, int count)
    {
        var models = new GameObject[count];
        for (int i = 0; i < count; i++) models[i] = Player.Prefab(Go(kind + i + "Model"));
        return models;
    }

    static I_GUI_ScrollView1 ShopView(Shop2 shop, int tab, Transform parent)
    {
        I_GUI_ScrollView1 view = ShopHidden(Gui<I_GUI_ScrollView1>("ShopList" + tab, parent, null, new Rect(2, 15, 70, 80)));
        view.innerTexture = ShopHidden(Gui<I_GUI_Texture>("ShopListInner" + tab, view.transform, null, new Rect(2, 15, 70, 80)));
        view.elementsInView = new List<I_GUI>();
        view.sizeInnerArea = new Vector2(100, 100);
        shop.arrScrollView[tab] = view;
        return view;
    }

    // An item: its button in the tab's list (four a row) and its description group.
    static ElementShop ShopItem(I_GUI_ScrollView1 view, List<ElementShop> list, Transform descriptions, string name, ElementShop.typeElement type, string description)
    {
        int i = list.Count;
        var item = new ElementShop(name);
        item.type = type;
        item.description = description;
        item.IDProduct = string.Empty;
        I_GUI_ButtonTouch button = ShopHidden(Button(name, view.transform, view, new Rect(2 + 25 * (i % 4), 2 + 25 * (i / 4), 23, 23)));
        button.my_Style.offTexture = Tex(name + "Bought");
        button.my_Style.lockTexture = Tex(name + "Locked");
        item.button = button;
        view.elementsInView.Add(item.button);
        I_GUI_Text title = ShopFade(ShopHidden(Text(name + "Title", descriptions, null, new Rect(100, 47, 70, 6), name)));
        title.avtoSizeRect = false;
        item.descriptionGroup = title;
        list.Add(item);
        return item;
    }

    static void BuildWindowInsufficientDonate(Transform parent)
    {
        GameObject root = Go("WindowInsufficientDonate", parent);
        WindowInsufficientDonate window = root.AddComponent<WindowInsufficientDonate>();
        Transform t = root.transform;
        ShopFade(ShopHidden(Image("InsufficientDonateBack", t, null, new Rect(0, 0, 100, 60), TypePivot.middleCenter))).depth = 0;
        I_GUI_Text message = ShopFade(ShopHidden(Text("InsufficientDonateText", t, null, new Rect(0, -10, 90, 10), "Not enough donate money", TypePivot.middleCenter)));
        message.avtoSizeRect = false;
        message.depth = 0;
        string[] names = { "ToPay", "ToFree", "Cancel" };
        string[] fields = { "buttonMoveToPay", "buttonMoveToFreeDonate", "buttonCancel" };
        for (int i = 0; i < 3; i++)
        {
            I_GUI_ButtonTouch button = ShopFade(ShopHidden(Button(names[i], t, null, new Rect(-32 + 32 * i, 15, 28, 12), TypePivot.middleCenter)));
            button.depth = 0;
            typeof(WindowInsufficientDonate).GetField(fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, button);
        }
    }

    // Shop parts start hidden: Show enables them.
    static T ShopHidden<T>(T gui) where T : I_GUI
    {
        gui.enabled = false;
        return gui;
    }

    // A fade in and out, as the shop's show and hide animations play.
    static T ShopFade<T>(T gui) where T : I_GUI
    {
        I_GUI_Animation fade = gui.gameObject.AddComponent<I_GUI_Animation>();
        fade.useAnimationColor = true;
        fade.timeAnimation = 0.3f;
        return gui;
    }
}

// Scene 2: the level map. GUILevelMap with its 12 level toggles (captions "1".."12"; a locked level
// draws "LevelLocked"; the first click on an open level selects it and its caption turns "Play", the
// second loads scene element + 3), Back, the donate money balance, the shop button "Shop" with the
// shop (SceneShop.cs), OpenLockManeger, StringsForTranslate and the scene's LevelLoader.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the level map scene: camera, the translation and lock objects, a full-screen
    /// background, the GUILevelMap with one toggle per level, the Back and Shop buttons, the
    /// balance text, then the shop and the scene's LevelLoader.
    /// </summary>
    static void BuildLevelMap()
    {
        Camera cam = Go("Main Camera").AddComponent<Camera>();
        cam.gameObject.tag = "MainCamera";
        Go("StringsForTranslate").AddComponent<StringsForTranslate>();
        Go("OpenLockManeger").AddComponent<OpenLockManeger>();
        Image("MapBackground", Go("Background").transform, null, new Rect(0, 0, 100, 100)).isSizeFullScreen = true;

        GUILevelMap map = Go("LevelMap").AddComponent<GUILevelMap>();
        map.LevelMapParent = Go("LevelMapParent");
        Transform t = map.LevelMapParent.transform;
        map.commonStyleLeft = Tex("LevelLeft");
        map.commonStyleRight = Tex("LevelRight");
        map.newStyleLeft = Tex("LevelNewLeft");
        map.newStyleRight = Tex("LevelNewRight");
        Texture2D locked = Tex("LevelLocked");

        // The toolbar keeps its given rects and holds one toggle per level. elementsToHiding has
        // three slots beyond the levels, which are filled after the loop with Back, Shop and the
        // balance.
        map.toolBar = Gui<I_GUI_ToolBar>("LevelToolBar", t, null, new Rect(0, 0, 100, 100));
        map.toolBar.isAvtoSize = false;
        map.toolBar.togglesCase = new I_GUI_Toggle[LevelCount];
        map.elements = new GUILevelMap.ElementForLEvelMap[LevelCount];
        map.elementsToHiding = new I_GUI[LevelCount + 3];
        for (int i = 0; i < LevelCount; i++)
        {
            // Lays the levels out six to a row, 27 apart, on 20-wide cells. For example, i = 7
            // gives column 1 and row 1, so the rect is (37, 47).
            I_GUI_Toggle toggle = ShopFade(Gui<I_GUI_Toggle>("Level" + (i + 1), t, null, new Rect(10 + 27 * (i % 6), 20 + 27 * (i / 6), 20, 20)));
            toggle.my_Style = new I_GUI_Toggle.Style();
            // Even indexes take the left texture and odd indexes the right one, and both normal
            // textures get the same image. The locked image goes on offTexture.
            toggle.my_Style.normalTexture = toggle.my_Style.normalTexture2 = i % 2 == 0 ? map.commonStyleLeft : map.commonStyleRight;
            toggle.my_Style.offTexture = locked;
            var element = new GUILevelMap.ElementForLEvelMap();
            // The same toggle fills both of the element's toggle fields.
            element.toogle = toggle;
            element.buttonToggle = toggle;
            element.textButton = Text("Level" + (i + 1) + "Caption", toggle.transform, toggle, new Rect(0, 0, 100, 100), (i + 1).ToString());
            element.textButton.avtoSizeRect = false;
            // The selection marker starts switched off.
            element.gui_texture = ShopFade(Image("LevelSelected", toggle.transform, toggle, new Rect(0, 0, 100, 100)));
            element.gui_texture.enabled = false;
            map.elements[i] = element;
            map.toolBar.togglesCase[i] = toggle;
            map.elementsToHiding[i] = toggle;
        }
        // Back and Shop mirror each other: they are the same size, use offsets of opposite sign,
        // and take the bottom-left and bottom-right pivots.
        map.buttonBack = ShopFade(Button("Back", t, null, new Rect(2, -2, 20, 10), TypePivot.bottomLeft));
        map.buttonShop = ShopFade(Button("Shop", t, null, new Rect(-2, -2, 20, 10), TypePivot.bottomRight));
        map.textDonateMoney = ShopFade(Text("MapBalance", t, null, new Rect(4, 4, 60, 6), string.Empty));
        map.textDonateMoney.avtoSizeRect = false;
        map.elementsToHiding[LevelCount] = map.buttonBack;
        map.elementsToHiding[LevelCount + 1] = map.buttonShop;
        map.elementsToHiding[LevelCount + 2] = map.textDonateMoney;

        // With a null parent and no HintDemo passed, BuildShop also creates a HintDemo of its own.
        BuildShop(null);
        LevelLoaderWithAd();
    }
}

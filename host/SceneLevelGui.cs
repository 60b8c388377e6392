// The level scenes' GUI (build index 3 and on), built after the battlefield (SceneLevel.cs): the HUD
// (GameMenu with GUIManaInfo, GUIAttackInfo and the spell bar GUI_Skills), the pause window
// (GameOptions), the end of level (GUIFinalWindow, the share window NewGUIMelraria with FaceBookPost),
// NewContentMessage with HintDemo, the wiki (BaseContent), the shop, BuyContentInButtle and the
// tutorials (TrainingGUI on the first level, TrenningSkilsShopWiki on the second).
// Every element fades in and out (I_GUI_Animation on its colour); windows start hidden.
using System.Reflection;
using SocialPublish;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The level number is zero-based here: 0 adds TrainingGUI, 1 adds TrenningSkilsShopWiki, and
    /// later levels get neither. The order of the builders below matters where noted, and
    /// BuildLevel must already have set levelSpellPivot, the masks and levelPads.
    /// </summary>
    static void BuildLevelGui(int level)
    {
        // Titles and messages for the share window, one per level, plus the texts shown for locked
        // wiki content.
        BuildStrings();
        LevelLoaderWithAd();
        Transform guiRoot = Go("Level GUI").transform;
        // The tutorials come first, so they see a HUD click before the HUD's own hide animation starts.
        if (level == 0) BuildTrainingGUI(guiRoot);
        // Both tutorials are parented under guiRoot like the windows, so they are built before
        // BuildHud for the reason given above.
        if (level == 1) BuildTrenningSkilsShopWiki(guiRoot);
        BuildHud(guiRoot);
        BuildGameOptions(guiRoot);
        // The share window comes first: scene unload disables it before the objects its OnDisable reaches.
        BuildShareWindow(guiRoot, level);
        BuildFinalWindow(guiRoot);
        // HintDemo is sized by how many monsters, towers and spells StaticBaseInformation.i holds,
        // so the game's data must be built before this call, as BuildLevel does.
        HintDemo hintDemo = BuildHintDemo(guiRoot, StaticBaseInformation.i.monsters.Count, StaticBaseInformation.i.towers.Count, StaticBaseInformation.i.spells.Count);
        BuildWiki(guiRoot);
        BuildNewContentMessage(guiRoot);
        // The shop gets the hint demo built just above, and its photo rect is reused for the frame
        // below.
        Shop2 shop = BuildShop(guiRoot, hintDemo);
        // The frame around the shop's photo, which TrainingGUI finds by this name.
        Fade(Image("photo ramka - no rename", shop.transform, null, shop.photo.rect).gameObject, true);
        Go("BuyContentInButtle", guiRoot).AddComponent<BuyContentInButtle>();
    }

    /// <summary>Runs an editor tool of the component (a ContextMenu method), as the editor did when the scene was made.</summary>
    static void EditorTool(object component, string method)
    {
        // The method is looked up by name, public or not, and called with no arguments. A name
        // that matches nothing gives a null MethodInfo and the Invoke throws; an overloaded name
        // makes GetMethod throw instead.
        component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(component, null);
    }

    /// <summary>Gives every GUI element under root a fade animation; hidden ones start switched off.</summary>
    static GameObject Fade(GameObject root, bool hidden)
    {
        // GetComponentsInChildren also returns the root's own I_GUI components.
        foreach (I_GUI gui in root.GetComponentsInChildren<I_GUI>())
        {
            // An element that already has an animation, such as a template made with FadeOf, keeps
            // it and gets no second one.
            if (gui.GetComponent<I_GUI_Animation>() == null) FadeOf(gui.gameObject);
            // Only the component is switched off; its GameObject stays active, so the owning
            // script can enable it later.
            if (hidden) gui.enabled = false;
        }
        return root;
    }

    /// <summary>
    /// A 0.3 s colour fade; it is returned so callers such as the wiki can keep it as their
    /// template.
    /// </summary>
    static I_GUI_Animation FadeOf(GameObject go)
    {
        I_GUI_Animation fade = go.AddComponent<I_GUI_Animation>();
        fade.useAnimationColor = true;
        fade.timeAnimation = 0.3f;
        return fade;
    }

    static void BuildStrings()
    {
        StringsForTranslate strings = Go("StringsForTranslate").AddComponent<StringsForTranslate>();
        strings.descriptionBlockContent = new[] { "Monsters are not met yet", "Towers are locked", "Spells are locked" };
        // Both arrays have one entry per level, indexed from 0 while the text counts from 1: index
        // 0 reads "Level 1 complete".
        strings.titleWindowMelraria = new string[LevelCount];
        strings.messageWindowMelraria = new string[LevelCount];
        for (int i = 0; i < LevelCount; i++)
        {
            strings.titleWindowMelraria[i] = "Level " + (i + 1) + " complete";
            strings.messageWindowMelraria[i] = "I have defended the body on level " + (i + 1);
        }
    }

    static void BuildHud(Transform guiRoot)
    {
        GameObject root = Go("GameMenu", guiRoot);
        GameMenu menu = root.AddComponent<GameMenu>();
        // The three top-right buttons are 9 wide and placed 10 apart from the right edge, leaving
        // a gap of 1 between them.
        menu.buttunPause = Button("ButtonPause", root.transform, null, new Rect(-1, 1, 9, 9), TypePivot.topRight);
        menu.buttonWiki = Button("ButtonWiki", root.transform, null, new Rect(-11, 1, 9, 9), TypePivot.topRight);
        menu.buttonShop = Button("ButtonShop", root.transform, null, new Rect(-21, 1, 9, 9), TypePivot.topRight);
        menu.buttonOnSpawnners = Button("ButtonStartWave", root.transform, null, new Rect(-2, -2, 16, 16), TypePivot.bottomRight);

        // Two counters, energy on the first row and donate on the second, each an icon with its
        // number beside it.
        GUIManaInfo mana = Go("ManaInfo", root.transform).AddComponent<GUIManaInfo>();
        Image("IconEnergy", mana.transform, null, new Rect(1, 1, 6, 6));
        mana.manaText = Text("TextEnergy", mana.transform, null, new Rect(8, 2, 10, 5), "0");
        Image("IconDonate", mana.transform, null, new Rect(1, 8, 6, 6));
        mana.immuniteText = Text("TextDonate", mana.transform, null, new Rect(8, 9, 10, 5), "0");

        GUIAttackInfo attack = Go("AttackInfo", root.transform).AddComponent<GUIAttackInfo>();
        // The wave bar is centred at the top, fills towards the right and starts empty.
        attack.WaveProgressBar = Gui<I_GUI_ProgressBar>("WaveProgress", attack.transform, null, new Rect(0, 9, 40, 3), TypePivot.topCenter);
        attack.WaveProgressBar.texture = WideTex("WaveProgress");
        attack.WaveProgressBar.texture2 = WideTex("WaveProgressFill");
        attack.WaveProgressBar.size = 3;
        attack.WaveProgressBar.typeDirectionMoveProgress = I_GUI_ProgressBar.TypeDirectionMoveProgress.right;
        attack.WaveProgressBar.coefficientProgress = 0;

        GUI_Skills skills = Go("Skills", root.transform).AddComponent<GUI_Skills>();
        // The spell bar needs the pivot and layer masks that BuildLevel set; with a default mask
        // its casts would hit nothing.
        skills.pivotSpell = levelSpellPivot;
        skills.maskGround = levelMaskGround;
        skills.maskMonster = levelMaskMonster;
        // One button per spell, in the order of the spell list, 11 wide and 12 apart: spell 2 sits
        // at x 26. Buttons and cost texts start disabled.
        for (int i = 0; i < StaticBaseInformation.i.spells.Count; i++)
        {
            var skill = new GUI_Skills.SkillForGUI();
            skill.name = StaticBaseInformation.i.spells[i].name;
            skill.typeScaleUsing = StaticBaseInformation.i.spells[i].typeUse;
            skill.buttonGUI = Button("Spell" + i, skills.transform, null, new Rect(2 + i * 12, -2, 11, 11), TypePivot.bottomLeft);
            skill.buttonGUI.imageOnButton = StaticBaseInformation.i.spells[i].photo;
            skill.textCost = Text("SpellCost" + i, skills.transform, null, new Rect(4 + i * 12, -13, 6, 4), "0", TypePivot.bottomLeft);
            skill.buttonGUI.currentEnable = false;
            skill.textCost.currentEnable = false;
            skills.skills.Add(skill);
        }
        // The HUD is visible from the start, so its elements get fades but are not hidden.
        Fade(root, false);
    }

    static void BuildGameOptions(Transform guiRoot)
    {
        GameObject root = Go("GameOptions", guiRoot);
        GameOptions options = root.AddComponent<GameOptions>();
        // The component itself starts off as well as its elements; the pause window is centred and
        // its rows go down by y offset.
        options.enabled = false;
        Transform t = root.transform;
        options.windowPause = Image("WindowPause", t, null, new Rect(0, 0, 70, 80), TypePivot.middleCenter);
        Text("TextPause", t, null, new Rect(0, -34, 20, 6), "Pause", TypePivot.middleCenter);
        options.buttonContinue = Button("ButtonContinue", t, null, new Rect(0, -22, 30, 10), TypePivot.middleCenter);
        options.buttonRestart = Button("ButtonRestart", t, null, new Rect(0, -10, 30, 10), TypePivot.middleCenter);
        options.buttonExit = Button("ButtonExit", t, null, new Rect(0, 2, 30, 10), TypePivot.middleCenter);
        Text("SoundLabel", t, null, new Rect(-32, 16, 10, 6), "Sound", TypePivot.middleCenter);
        Text("MusicLabel", t, null, new Rect(-32, 27, 10, 6), "Music", TypePivot.middleCenter);
        // The sound toggle and slider share row 16 and the music ones row 27, the rows of their
        // labels.
        options.toggleSound = Toggle("SoundToggle", t, 16);
        options.toggleMusic = Toggle("MusicToggle", t, 27);
        options.sliderSound = Slider("SoundSlider", t, 16);
        options.sliderMusic = Slider("MusicSlider", t, 27);
        options.clipTestSound = Clip("TestSound", 0.5f);
        Fade(root, true);
    }

    /// <summary>
    /// A two-texture toggle, name and name + "On", pivoted at the centre; the wiki tabs and the
    /// training skip toggle change the pivot afterwards.
    /// </summary>
    static I_GUI_Toggle HudToggle(string name, Transform parent, Rect rect)
    {
        I_GUI_Toggle toggle = Gui<I_GUI_Toggle>(name, parent, null, rect, TypePivot.middleCenter);
        toggle.my_Style = new I_GUI_Toggle.Style();
        toggle.my_Style.normalTexture = Tex(name);
        toggle.my_Style.normalTexture2 = Tex(name + "On");
        return toggle;
    }

    static void BuildFinalWindow(Transform guiRoot)
    {
        GameObject root = Go("GUIFinalWindow", guiRoot);
        GUIFinalWindow final = root.AddComponent<GUIFinalWindow>();

        // Victory and defeat are two separate windows, each with its own children and buttons, so
        // GUIFinalWindow has a second set of fields for defeat.
        final.windowVictory = Image("WindowVictory", root.transform, null, new Rect(0, 0, 70, 80), TypePivot.middleCenter);
        Transform v = final.windowVictory.transform;
        Text("TextVictory", v, null, new Rect(0, -34, 20, 6), "Victory", TypePivot.middleCenter);
        final.textForTranslateDefender1 = Text("TextPowerName", v, null, new Rect(-12, -24, 20, 5), "Power", TypePivot.middleCenter);
        final.textDefenderPower = Text("TextPower", v, null, new Rect(12, -24, 20, 5), "", TypePivot.middleCenter);
        final.textForTranslateEnemy1 = Text("TextKilledName", v, null, new Rect(-12, -17, 20, 5), "Killed", TypePivot.middleCenter);
        final.textEnemyKilled = Text("TextKilled", v, null, new Rect(12, -17, 20, 5), "", TypePivot.middleCenter);
        final.textForTranslateTime1 = Text("TextTimeName", v, null, new Rect(-12, -10, 20, 5), "Time", TypePivot.middleCenter);
        final.textTime = Text("TextTime", v, null, new Rect(12, -10, 20, 5), "", TypePivot.middleCenter);
        final.textVictoryConvert = Text("TextVictoryConvert", v, null, new Rect(0, -2, 40, 5), "", TypePivot.middleCenter);
        final.buttonContinue = Button("VictoryContinue", v, null, new Rect(0, 8, 30, 9), TypePivot.middleCenter);
        final.buttonRestart = Button("VictoryRestart", v, null, new Rect(0, 18, 30, 9), TypePivot.middleCenter);
        final.buttonExit = Button("VictoryExit", v, null, new Rect(0, 28, 30, 9), TypePivot.middleCenter);

        // The defeat window has no power row and no continue button, only killed, time, restart
        // and exit.
        final.windowDefeat = Image("WindowDefeat", root.transform, null, new Rect(0, 0, 70, 80), TypePivot.middleCenter);
        Transform d = final.windowDefeat.transform;
        Text("TextDefeat", d, null, new Rect(0, -34, 20, 6), "Defeat", TypePivot.middleCenter);
        final.textForTranslateEnemy2 = Text("TextKilledName2", d, null, new Rect(-12, -20, 20, 5), "Killed", TypePivot.middleCenter);
        final.textEnemyKilled2 = Text("TextKilled2", d, null, new Rect(12, -20, 20, 5), "", TypePivot.middleCenter);
        final.textForTranslateTime2 = Text("TextTimeName2", d, null, new Rect(-12, -12, 20, 5), "Time", TypePivot.middleCenter);
        final.textTime2 = Text("TextTime2", d, null, new Rect(12, -12, 20, 5), "", TypePivot.middleCenter);
        final.buttonRestart2 = Button("DefeatRestart", d, null, new Rect(0, 8, 30, 9), TypePivot.middleCenter);
        final.buttonExit2 = Button("DefeatExit", d, null, new Rect(0, 18, 30, 9), TypePivot.middleCenter);
        Fade(root, true);
    }

    static void BuildShareWindow(Transform guiRoot, int level)
    {
        GameObject root = Go("NewGUIMelraria", guiRoot);
        NewGUIMelraria share = root.AddComponent<NewGUIMelraria>();
        share.objectWindowMessage = Go("WindowMessage", root.transform);
        Transform w = share.objectWindowMessage.transform;
        Image("ShareWindow", w, null, new Rect(0, 0, 80, 80), TypePivot.middleCenter);
        share.titleMessage = Text("ShareTitle", w, null, new Rect(0, -34, 40, 6), "", TypePivot.middleCenter);
        share.photo = Image("SharePhoto", w, null, new Rect(-20, -12, 30, 30), TypePivot.middleCenter);
        share.textFieldMessage = Gui<I_GUI_TextField>("ShareMessage", w, null, new Rect(16, -12, 40, 30), TypePivot.middleCenter);
        share.textFieldMessage.font = new Font { name = "Font" };
        // The award text and the count are set separately and must be kept equal by hand: both say
        // 5.
        share.textDonateToAward = Text("ShareAward", w, null, new Rect(0, 8, 40, 5), "+5", TypePivot.middleCenter);
        share.countDonateToAward = 5;
        share.buttonOk = Button("SharePost", w, null, new Rect(-14, 22, 24, 9), TypePivot.middleCenter);
        share.textButtonOk = Text("SharePostText", w, null, new Rect(-14, 22, 20, 5), "", TypePivot.middleCenter);
        share.buttonCancel = Button("ShareCancel", w, null, new Rect(14, 22, 24, 9), TypePivot.middleCenter);
        // One photo and one picture link per level, indexed from 0 while the names count from 1:
        // level 1 uses ShareLevel1.
        var photos = new Texture2D[LevelCount];
        var pictures = new string[LevelCount];
        for (int i = 0; i < LevelCount; i++)
        {
            photos[i] = Tex("ShareLevel" + (i + 1));
            pictures[i] = "http://example.org/level" + (i + 1) + ".png";
        }
        // These two fields are not public, so they are set by reflection; if a field is renamed,
        // GetField returns null and SetValue throws.
        typeof(NewGUIMelraria).GetField("arrayPhoto", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(share, photos);
        typeof(NewGUIMelraria).GetField("referencesToPictures", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(share, pictures);
        Fade(root, true);
        // FaceBookPost sits beside the share window under guiRoot, outside root, so the Fade above
        // does not reach it.
        Go("FaceBookPost", guiRoot).AddComponent<FaceBookPost>();
    }

    static void BuildWiki(Transform guiRoot)
    {
        GameObject root = Go("BaseContent", guiRoot);
        BaseContent wiki = root.AddComponent<BaseContent>();
        // The wiki starts disabled; the tabs, lists, photo, description and parameter table all
        // sit under wikiGroup.
        wiki.enabled = false;
        wiki.wikiGroup = Go("WikiGroup", root.transform);
        Transform g = wiki.wikiGroup.transform;
        Image("WikiWindow", g, null, new Rect(0, 0, 160, 96), TypePivot.middleCenter);
        wiki.toolBar = Gui<I_GUI_ToolBar>("WikiTabs", g, null, new Rect(-70, -44, 48, 7), TypePivot.middleCenter);
        wiki.toolBar.useSelectOnStart = true;
        wiki.toolBar.togglesCase = new I_GUI_Toggle[3];
        string[] tabs = { "WikiTabMonsters", "WikiTabTowers", "WikiTabSpells" };
        for (int i = 0; i < 3; i++)
        {
            // Each tab is added both to togglesCase and to the toolbar's elements list.
            wiki.toolBar.togglesCase[i] = HudToggle(tabs[i], g, new Rect(0, 0, 15, 7));
            wiki.toolBar.togglesCase[i].typePivot = TypePivot.topLeft;
            wiki.toolBar.elements.Add(wiki.toolBar.togglesCase[i]);
        }
        wiki.arrScrollView = new I_GUI_ScrollView1[3];
        for (int i = 0; i < 3; i++)
        {
            I_GUI_ScrollView1 view = Gui<I_GUI_ScrollView1>("WikiList" + i, g, null, new Rect(-70, -35, 48, 76), TypePivot.middleCenter);
            // With a free pivot the rect set next is used as given, replacing the one passed to
            // Gui.
            view.typePivot = TypePivot.free;
            view.rect = new Rect(10, 10, 48, 76);
            view.innerTexture = Image("WikiListInner" + i, view.transform, null, new Rect(10, 10, 48, 76));
            view.elementsInView = new System.Collections.Generic.List<I_GUI>();
            wiki.arrScrollView[i] = view;
        }
        wiki.photo = Image("WikiPhoto", g, null, new Rect(62, 10, 30, 30));
        wiki.textDescription = Text("WikiDescription", g, null, new Rect(62, 42, 60, 5), "");
        wiki.areaTableParametrs = Gui<I_GUI>("WikiTableArea", g, null, new Rect(96, 10, 40, 40));
        wiki.buttonCloseWiki = Button("WikiClose", g, null, new Rect(-2, 2, 8, 8), TypePivot.topRight);
        wiki.textureForBlock = Tex("WikiBlocked");
        // Index i points at tower i, so all towers in the data are listed, in their order there.
        wiki.arrayIndexesTowersInSBI = new int[StaticBaseInformation.i.towers.Count];
        for (int i = 0; i < wiki.arrayIndexesTowersInSBI.Length; i++) wiki.arrayIndexesTowersInSBI[i] = i;
        wiki.buttonsTowers = new System.Collections.Generic.List<ElementBaseContent>();
        wiki.buttonsSpells = new System.Collections.Generic.List<ElementBaseContent>();

        // The templates the builders copy: a list button, the table group and the fade.
        I_GUI_ButtonTouch item = Button("WikiItem", null, null, new Rect(0, 0, 30, 30));
        FadeOf(item.gameObject);
        wiki.prefabButtonScrollView = Player.Prefab(item.gameObject);
        // Made into a prefab like the item button and the fade template, so the wiki's builders
        // copy it rather than use the instance.
        I_GUI_Group table = Gui<I_GUI_Group>("WikiTableTemplate", null, null, new Rect(96, 10, 40, 40));
        table.typeGroup = I_GUI_Group.TypeGroup.vertical;
        Player.Prefab(table.gameObject);
        wiki.standartGroupGUITable = table;
        wiki.standartAnimation = FadeOf(Player.Prefab(Go("WikiFadeTemplate")));
        wiki.standartFont = new Font { name = "Font" };
        wiki.standartColorText = Color.white;
        wiki.standartSizeIcon = new Vector2(5, 5);
        wiki.standardSizeProgressBar = 20;
        wiki.standartSizeText = 20;
        // Type.GetFields() returns the public fields, so every public Texture2D field of
        // BaseContent gets the texture named after that field.
        foreach (FieldInfo icon in typeof(BaseContent).GetFields())
            if (icon.FieldType == typeof(Texture2D)) icon.SetValue(wiki, Tex(icon.Name));

        // The editor tools come after every field is set, since they build from those fields;
        // CreateButtonsForScrollView fills the lists' elementsInView.
        EditorTool(wiki, "ReBuildContentDescriptionGUI");
        EditorTool(wiki, "CreateButtonsForScrollView");
        for (int v = 0; v < 3; v++)
            for (int i = 0; i < wiki.arrScrollView[v].elementsInView.Count; i++)
                wiki.arrScrollView[v].elementsInView[i].rect = new Rect(2 + i % 3 * 32, 2 + i / 3 * 32, 30, 30);
        // Fade runs after the tools, so it also reaches elements they added under the group, and
        // OffAllGUIGroup runs last.
        Fade(wiki.wikiGroup, true);
        EditorTool(wiki, "OffAllGUIGroup");
    }

    static void BuildNewContentMessage(Transform guiRoot)
    {
        GameObject root = Go("NewContentMessage", guiRoot);
        NewContentMessage message = root.AddComponent<NewContentMessage>();
        // The component and its elements start off: a notice button at the bottom left, a centred
        // window and a vertical table whose size is not fitted to its rows.
        message.enabled = false;
        Transform t = root.transform;
        message.buttunMessage = Button("NewContentNotice", t, null, new Rect(2, -20, 12, 12), TypePivot.bottomLeft);
        message.window = Image("NewContentWindow", t, null, new Rect(0, 0, 100, 80), TypePivot.middleCenter);
        message.photo = Image("NewContentPhoto", t, null, new Rect(-20, -12, 30, 30), TypePivot.middleCenter);
        message.textDescription = Text("NewContentDescription", t, null, new Rect(0, 12, 60, 5), "", TypePivot.middleCenter);
        message.buttonClose = Button("NewContentClose", t, null, new Rect(-2, 2, 8, 8), TypePivot.topRight);
        message.exampleGroup = Gui<I_GUI_Group>("NewContentTable", t, null, new Rect(10, -26, 40, 30), TypePivot.middleCenter);
        message.exampleGroup.typeGroup = I_GUI_Group.TypeGroup.vertical;
        message.exampleGroup.isAvtoSize = false;
        Fade(root, true);
    }

    static void BuildTrainingGUI(Transform guiRoot)
    {
        GameObject root = Go("TrainingGUI", guiRoot);
        TrainingGUI training = root.AddComponent<TrainingGUI>();
        // Nineteen steps, one slot per step; a null advice gets no panel and leaves its slot null.
        training.arrayGUIForSteps = new GameObject[19];
        string[] advice =
        {
            "Welcome! Defend the body from the infection", "This is the generator: it makes energy", "Let us play",
            "Open the shop", "The shop: donate packs", "Open the tab of game items", "Choose the tower",
            "Buy it", "Leave the shop", null, "Build two towers on the pads", "Start the attack",
            "Here they come", null, "Look at the monsters", null, "One last advice", null, null
        };
        // Steps 9, 13, 15, 17 and 18 have no advice, so they have no panel either.
        for (int step = 0; step < advice.Length; step++)
        {
            if (advice[step] == null) continue;
            Transform panel = Go("Training step " + step, root.transform).transform;
            Image("TrainingPanel" + step, panel, null, new Rect(2, 14, 50, 14));
            Text("TrainingText" + step, panel, null, new Rect(4, 16, 46, 5), advice[step]);
            training.arrayGUIForSteps[step] = panel.gameObject;
        }
        Transform[] p = new Transform[19];
        // p mirrors the panels, so it is null at the steps without advice; every button below is
        // parented on a step that has one.
        for (int step = 0; step < 19; step++) if (training.arrayGUIForSteps[step] != null) p[step] = training.arrayGUIForSteps[step].transform;
        training.StartTrenning = training.arrayGUIForSteps[0];
        training._0_StartTrenningButtonOk = Button("TrainingOk", p[0], null, new Rect(40, 22, 10, 6));
        // HudToggle pivots at the centre, so the pivot and rect are set again to place the toggle
        // at the panel's left.
        training.SkipTrenningToggle = HudToggle("TrainingSkip", p[0], new Rect(0, 0, 6, 6));
        training.SkipTrenningToggle.typePivot = TypePivot.topLeft;
        training.SkipTrenningToggle.rect = new Rect(4, 22, 6, 6);
        Text("TrainingSkipText", p[0], null, new Rect(11, 23, 20, 4), "Skip the training");
        training._1_GeneratorButton = Button("TrainingGenerator", p[1], null, new Rect(40, 22, 10, 6));
        training._2_PlayTrenningButton = Button("TrainingPlay", p[2], null, new Rect(40, 22, 10, 6));
        training._4_In_shop_Button = Button("TrainingInShop", p[4], null, new Rect(40, 22, 10, 6));
        training._8_ExitFromShopButton = Button("TrainingExitShop", p[8], null, new Rect(40, 22, 10, 6));
        // The field numbers are not the step numbers: the monsters button goes on step 14's panel
        // and the last-advice button on step 16's.
        training._10_ShowMonstersButton = Button("TrainingMonsters", p[14], null, new Rect(40, 22, 10, 6));
        training._12_LastAdviceButton = Button("TrainingLastAdvice", p[16], null, new Rect(40, 22, 10, 6));
        // levelPads must already hold the pads that BuildLevel made, which it does before calling
        // BuildLevelGui.
        training.targetPodsForBuild = levelPads;
        Fade(root, true);
    }

    static void BuildTrenningSkilsShopWiki(Transform guiRoot)
    {
        GameObject root = Go("TrenningSkilsShopWiki", guiRoot);
        TrenningSkilsShopWiki training = root.AddComponent<TrenningSkilsShopWiki>();
        training.WikiTrenning = Go("Wiki lesson", root.transform);
        // The wiki lesson hangs at the top right near the wiki button, the spell lesson at the
        // bottom left by the spell bar; both start hidden.
        Image("LessonWikiPanel", training.WikiTrenning.transform, null, new Rect(-2, 12, 40, 10), TypePivot.topRight);
        Text("LessonWikiText", training.WikiTrenning.transform, null, new Rect(-4, 14, 36, 5), "Open the wiki: it tells about every monster", TypePivot.topRight);
        training.SkilTrenning = Go("Spell lesson", root.transform);
        Image("LessonSpellPanel", training.SkilTrenning.transform, null, new Rect(2, -16, 50, 10), TypePivot.bottomLeft);
        Text("LessonSpellText", training.SkilTrenning.transform, null, new Rect(4, -18, 46, 5), "Too many of them! Cast the spell", TypePivot.bottomLeft);
        Fade(root, true);
    }
}

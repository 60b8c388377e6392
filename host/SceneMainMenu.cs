// Scene 1: the main menu. MainMenu (Play, Settings, VK, Site), the settings window GUI_Options, AudioData,
// MusicPlayer, LevelLoader with its ad object, and the purchase notice (WindowNotification,
// ListenerRestoreNotification, MyIABManager).
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the menu scene: camera, audio data, the music player, a background, four animated
    /// buttons sharing one click sound, the hidden settings window, the LevelLoader and the
    /// purchase notification.
    /// </summary>
    static void BuildMainMenu()
    {
        Camera cam = Go("Main Camera").AddComponent<Camera>();
        cam.gameObject.tag = "MainCamera";
        Go("AudioData").AddComponent<AudioData>();

        GameObject music = Go("MusicPlayer");
        music.AddComponent<AudioSource>();
        music.AddComponent<LoadVolume>().typeAudio = TypeAudio.music;
        // The music player's clips are set in this order: Music1, Music2, Music3.
        music.AddComponent<MusicPlayer>().musics = new[] { Clip("Music1", 60f), Clip("Music2", 75f), Clip("Music3", 90f) };

        I_GUI_Texture background = Image("MenuBackground", Go("Background").transform, null, new Rect(0, 0, 100, 100));
        background.isSizeFullScreen = true;
        background.depth = 10;

        // This one click clip goes to all four menu buttons and also to the settings Close button
        // through BuildOptions.
        AudioClip click = Clip("Click", 0.2f);
        GameObject root = Go("MainMenu");
        MainMenu menu = root.AddComponent<MainMenu>();
        // Play and Settings sit centred, 16 apart vertically, while VK and Site take the bottom
        // corners.
        menu.buttonPlay = Animated(Button("Play", root.transform, null, new Rect(0, -8, 30, 12), TypePivot.middleCenter));
        menu.buttonSetting = Animated(Button("Settings", root.transform, null, new Rect(0, 8, 30, 12), TypePivot.middleCenter));
        menu.buttonVK = Animated(Button("VK", root.transform, null, new Rect(3, -3, 12, 12), TypePivot.bottomLeft));
        menu.buttonSite = Animated(Button("Site", root.transform, null, new Rect(-3, -3, 12, 12), TypePivot.bottomRight));
        menu.buttonPlay.soundClik = menu.buttonSetting.soundClik = menu.buttonVK.soundClik = menu.buttonSite.soundClik = click;
        menu.urlVKGroup = "https://example.org/vk-group";
        menu.urlSite = "https://example.org/site";
        menu.options = BuildOptions(click);

        LevelLoaderWithAd();
        BuildNotification();
    }

    /// <summary>
    /// Builds the settings window. Sound controls use row y = -10 and music controls use row 6, and
    /// each row pairs a toggle at x = -17 with a slider at x = 12. Every element is then switched
    /// off, along with the GUI_Options component.
    /// </summary>
    static GUI_Options BuildOptions(AudioClip click)
    {
        GameObject root = Go("GUI_Options");
        GUI_Options options = root.AddComponent<GUI_Options>();
        options.windowPause = Animated(Image("OptionsWindow", root.transform, null, new Rect(0, 0, 90, 75), TypePivot.middleCenter));
        options.windowPause.depth = 5;
        Animated(Text("SettingsTitle", root.transform, null, new Rect(0, -28, 20, 6), "Settings", TypePivot.middleCenter));
        Animated(Text("SoundLabel", root.transform, null, new Rect(-32, -10, 10, 6), "Sound", TypePivot.middleCenter));
        Animated(Text("MusicLabel", root.transform, null, new Rect(-32, 6, 10, 6), "Music", TypePivot.middleCenter));
        options.toggleSound = Toggle("SoundToggle", root.transform, -10);
        options.toggleMusic = Toggle("MusicToggle", root.transform, 6);
        options.sliderSound = Slider("SoundSlider", root.transform, -10);
        options.sliderMusic = Slider("MusicSlider", root.transform, 6);
        options.buttonClose = Animated(Button("Close", root.transform, null, new Rect(0, 24, 25, 10), TypePivot.middleCenter));
        options.buttonClose.soundClik = click;
        options.clipTestSound = Clip("TestSound", 0.5f);
        // HideGui must run after all elements exist, since it only disables what is under root at
        // that moment. The slider thumbs are parented to root, so they are caught too.
        HideGui(root);
        options.enabled = false;
        return options;
    }

    /// <summary>
    /// The Off texture becomes normalTexture and the On texture becomes normalTexture2, so both
    /// come from the name plus a suffix.
    /// </summary>
    static I_GUI_Toggle Toggle(string name, Transform parent, float y)
    {
        I_GUI_Toggle toggle = Animated(Gui<I_GUI_Toggle>(name, parent, null, new Rect(-17, y, 8, 8), TypePivot.middleCenter));
        toggle.my_Style = new I_GUI_Toggle.Style();
        toggle.my_Style.normalTexture = Tex(name + "Off");
        toggle.my_Style.normalTexture2 = Tex(name + "On");
        return toggle;
    }

    /// <summary>
    /// The thumb is parented to the given parent rather than to the slider, and it is created
    /// without a pivot argument.
    /// </summary>
    static I_GUI_HSlider Slider(string name, Transform parent, float y)
    {
        I_GUI_HSlider slider = Animated(Gui<I_GUI_HSlider>(name, parent, null, new Rect(12, y, 40, 5), TypePivot.middleCenter));
        slider.texture = WideTex(name);
        slider.texture2 = WideTex(name + "Fill");
        slider.size = 5;
        slider.typeDirectionMoveProgress = I_GUI_ProgressBar.TypeDirectionMoveProgress.right;
        slider.thumb = Animated(Button(name + "Thumb", parent, null, new Rect(0, 0, 3, 6)));
        return slider;
    }

    /// <summary>A placeholder texture ten times as wide as high (a progress bar takes its proportion).</summary>
    static Texture2D WideTex(string name)
    {
        // A 640×64 texture gives the 10:1 proportion, as a 40×5 bar's rect would want 8:1 at most;
        // only the ratio matters here.
        var t = new Texture2D(640, 64);
        t.name = name;
        return t;
    }

    /// <summary>The scene's LevelLoader: white fade, loading background, the loading window with its bar,
    /// and objectAD carrying MyAdmobAndroidManager. Every scene that changes scenes has one.</summary>
    public static LevelLoader LevelLoaderWithAd()
    {
        // Builds the loader: async loading held for at least 2 s, a full-screen white fade and
        // loading background, a lock group with the window, caption and bar, and the AdMob object.
        // Depths: white -100, background -50, window -60, caption and bar -61.
        GameObject root = Go("LevelLoader");
        LevelLoader loader = root.AddComponent<LevelLoader>();
        loader.useAsyncLoad = true;
        loader.isLoadForTime = true;
        loader.minTimeLoading = 2f;
        loader.whiteTexture = Animated(Image("WhiteFade", root.transform, null, new Rect(0, 0, 100, 100)));
        loader.whiteTexture.isSizeFullScreen = true;
        loader.whiteTexture.depth = -100;
        loader.backGroundTexture = Image("LoadingBackground", root.transform, null, new Rect(0, 0, 100, 100));
        loader.backGroundTexture.isSizeFullScreen = true;
        loader.backGroundTexture.depth = -50;
        loader.lockGroup = Go("LockGroup", root.transform);
        Animated(Image("LoadingWindow", loader.lockGroup.transform, null, new Rect(0, 0, 70, 40), TypePivot.middleCenter)).depth = -60;
        loader.textLoading = Animated(Text("TextLoading", loader.lockGroup.transform, null, new Rect(0, -8, 20, 6), "Loading...", TypePivot.middleCenter));
        loader.textLoading.depth = -61;
        loader.progressHuman = Animated(Gui<I_GUI_ProgressBar>("LoadingBar", loader.lockGroup.transform, null, new Rect(0, 8, 50, 5), TypePivot.middleCenter));
        loader.progressHuman.texture = WideTex("LoadingBar");
        loader.progressHuman.texture2 = WideTex("LoadingBarFill");
        loader.progressHuman.size = 5;
        // The bar starts empty.
        loader.progressHuman.coefficientProgress = 0;
        loader.progressHuman.typeDirectionMoveProgress = I_GUI_ProgressBar.TypeDirectionMoveProgress.right;
        loader.progressHuman.depth = -61;
        // Every GUI element under the loader starts disabled. The AdMob object is created after
        // this call.
        HideGui(root);
        loader.objectAD = Go("AdMob");
        loader.objectAD.AddComponent<MyAdmobAndroidManager>();
        return loader;
    }

    /// <summary>
    /// Builds the purchase notice: a MyIABManager, a hidden WindowNotification with its title, text
    /// and OK button, and a ListenerRestoreNotification wired to both through private fields.
    /// </summary>
    static void BuildNotification()
    {
        MyIABManager iab = Go("MyIABManager").AddComponent<MyIABManager>();
        GameObject root = Go("WindowNotification");
        WindowNotification window = root.AddComponent<WindowNotification>();
        Animated(Image("NotificationWindow", root.transform, null, new Rect(0, 0, 70, 50), TypePivot.middleCenter)).depth = -10;
        MenuField(window, "title", Animated(Text("NotificationTitle", root.transform, null, new Rect(0, -14, 20, 6), "Thank you!", TypePivot.middleCenter)));
        MenuField(window, "description", Animated(Text("NotificationText", root.transform, null, new Rect(0, 0, 40, 6), "Your purchase is complete.", TypePivot.middleCenter)));
        MenuField(window, "button", Animated(Button("NotificationOk", root.transform, null, new Rect(0, 14, 20, 10), TypePivot.middleCenter)));
        // This puts every element under root, the window image included, on depth -11, so the -10
        // set on the image above no longer holds.
        foreach (I_GUI gui in root.GetComponentsInChildren<I_GUI>()) gui.depth = -11;
        HideGui(root);
        ListenerRestoreNotification listener = root.AddComponent<ListenerRestoreNotification>();
        MenuField(listener, "window", window);
        MenuField(listener, "iabManager", iab);
    }

    /// <summary>Gives the element a fade-in/out animator, as the menu's windows show and hide through them.</summary>
    static T Animated<T>(T gui) where T : I_GUI
    {
        // This adds a colour animation lasting 0.5 s, tied to the element itself.
        I_GUI_Animation animation = gui.gameObject.AddComponent<I_GUI_Animation>();
        animation.gui_element = gui;
        animation.useAnimationColor = true;
        animation.timeAnimation = 0.5f;
        return gui;
    }

    /// <summary>The window starts hidden: its elements are switched off, as the scene file holds them.</summary>
    static void HideGui(GameObject root)
    {
        // GetComponentsInChildren includes root itself but, with its default argument, skips
        // elements on inactive objects.
        foreach (I_GUI gui in root.GetComponentsInChildren<I_GUI>()) gui.enabled = false;
    }

    /// <summary>Sets a private serialized field, as the scene file's value would.</summary>
    static void MenuField(object target, string name, object value)
    {
        // GetField with these flags finds only instance fields that are not public, declared on
        // the target's own runtime type. Private fields of base classes are not found. If the name
        // matches nothing, GetField returns null and SetValue throws.
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}

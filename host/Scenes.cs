// The scenes by build index, made in code (this repository has no scene files): 0 the intro,
// 1 the main menu, 2 the level map, 3 and on the levels (the map loads element + 3).
using UnityEngine;

public static partial class Scenes
{
    public const int LevelCount = 12;

    public static void Start(string prefsFile)
    {
        Player.sceneNames = new string[3 + LevelCount];
        Player.sceneNames[0] = "Intro";
        Player.sceneNames[1] = "MainMenu";
        Player.sceneNames[2] = "LevelMap";
        for (int i = 0; i < LevelCount; i++) Player.sceneNames[3 + i] = "Level" + (i + 1);
        Player.Start(Build, 3 + LevelCount, prefsFile);
    }

    static void Build(int index)
    {
        if (index == 0) BuildIntro();
        else if (index == 1) BuildMainMenu();
        else if (index == 2) BuildLevelMap();
        else BuildLevel(index - 3);
    }

    // ---- shared pieces for the builders ----

    public static GameObject Go(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    /// <summary>A blank placeholder texture with a name and a size.</summary>
    public static Texture2D Tex(string name)
    {
        var t = new Texture2D(64, 64);
        t.name = name;
        return t;
    }

    static readonly Font font = new Font { name = "Font" };

    /// <summary>A silent placeholder clip with a name and a length.</summary>
    public static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }

    /// <summary>A GUI element on its own object: rect in percent of the base size, as I_GUI reads it.</summary>
    public static T Gui<T>(string name, Transform parent, I_GUI guiParent, Rect rect, TypePivot pivot = TypePivot.topLeft) where T : I_GUI
    {
        T gui = Go(name, parent).AddComponent<T>();
        gui.rect = rect;
        gui.typePivot = pivot;
        gui.parent = guiParent;
        return gui;
    }

    /// <summary>A touch button that draws a placeholder texture named after it.</summary>
    public static I_GUI_ButtonTouch Button(string name, Transform parent, I_GUI guiParent, Rect rect, TypePivot pivot = TypePivot.topLeft)
    {
        var button = Gui<I_GUI_ButtonTouch>(name, parent, guiParent, rect, pivot);
        button.my_Style = new I_GUI_ButtonTouch.Style();
        button.my_Style.normalTexture = Tex(name);
        return button;
    }

    public static I_GUI_Text Text(string name, Transform parent, I_GUI guiParent, Rect rect, string text, TypePivot pivot = TypePivot.topLeft)
    {
        var label = Gui<I_GUI_Text>(name, parent, guiParent, rect, pivot);
        label.text = text;
        label.font = font;
        return label;
    }

    public static I_GUI_Texture Image(string name, Transform parent, I_GUI guiParent, Rect rect, TypePivot pivot = TypePivot.topLeft)
    {
        var image = Gui<I_GUI_Texture>(name, parent, guiParent, rect, pivot);
        image.texture = Tex(name);
        return image;
    }
}

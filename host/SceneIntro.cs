// Scene 0: the intro. MovieIntro plays the movie on the handheld player, then loads the main menu.
using UnityEngine;

public static partial class Scenes
{
    static void BuildIntro()
    {
        Camera cam = Go("Main Camera").AddComponent<Camera>();
        cam.gameObject.tag = "MainCamera";
        GameObject root = Go("Intro");
        MovieIntro intro = root.AddComponent<MovieIntro>();
        intro.movie = Gui<I_GUI_MovieTexture>("Movie", root.transform, null, new Rect(0, 0, 100, 100));
        intro.movie.isSizeFullScreen = true;
        intro.textSkip = Text("TextSkip", root.transform, null, new Rect(0, 0, 30, 5), "Skip", TypePivot.bottomRight);
        intro.buttonSkip = Button("ButtonSkip", root.transform, null, new Rect(0, 0, 30, 10), TypePivot.bottomRight);
    }
}

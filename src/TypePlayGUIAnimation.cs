/// <summary>
/// How an animation repeats. I_GUI_Animation stops after one_Play, and I_GUI_Texture stops on the
/// last tile after playOnce. one_Play is first so a new animation plays once by default.
/// </summary>
public enum TypePlayGUIAnimation
{
    one_Play,
    loop,
    pingPong,
    playOnce
}

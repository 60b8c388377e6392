using UnityEngine;
using System.Collections;

/// <summary>
/// Extension forms of the group methods of I_GUI_Animation and I_GUI, which are MonoBehaviours and
/// so cannot hold extension methods themselves.
/// </summary>
public static class ExtensionMethods
{
    public static void PlayAnimateInChildren(this GameObject parent, bool isShowAnimation = true)
    {
        I_GUI_Animation.PlayAnimateInChildren(parent, isShowAnimation);
    }

    public static IEnumerator WaintEndGroupAnimation(this GameObject parent)
    {
        return I_GUI_Animation.WaintEndGroupAnimation(parent);
    }

    public static void SetEnableInChildren(this GameObject parent, bool newState)
    {
        I_GUI.SetEnableInChildren(parent, newState);
    }

    /// <summary>
    /// The position on the ground plane: x stays x, z becomes y.
    /// </summary>
    public static Vector2 ToXZVector2(this Vector3 vector)
    {
        return new Vector2(vector.x, vector.z);
    }
}

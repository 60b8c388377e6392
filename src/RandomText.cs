using UnityEngine;

/// <summary>
/// Holds the texts of the loading screen in the current language.
/// </summary>
public class RandomText : MonoBehaviour
{
    public string[] texts;
}

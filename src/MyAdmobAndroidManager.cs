using UnityEngine;

/// <summary>
/// The game's side of the AdMob interstitial. It sits on LevelLoader's objectAD, which receives the
/// ShowFullScreenBaner message before every level load; the free donate offer in Shop2 calls
/// ConstShowFullScreenBaner. The next interstitial is requested as soon as one is shown.
/// </summary>
public class MyAdmobAndroidManager : MonoBehaviour
{
    public static MyAdmobAndroidManager i
    {
        get
        {
            if (thisComponent == null)
            {
                thisComponent = FindObjectOfType<MyAdmobAndroidManager>();
            }
            return thisComponent;
        }
        set
        {
            thisComponent = value;
        }
    }
    public static MyAdmobAndroidManager thisComponent = null;

    public string interstitialUnitId = string.Empty;

    void Awake()
    {
        AdMobAndroid.requestInterstital(interstitialUnitId);
    }

    public void ConstShowFullScreenBaner()
    {
        AdMobAndroid.displayInterstital();
        AdMobAndroid.requestInterstital(interstitialUnitId);
    }

    void ShowFullScreenBaner()
    {
        ConstShowFullScreenBaner();
    }
}

// Stands in for the AdMob Android ads plugin (AdMobAndroid, AdMobAndroidManager), with only the
// members the game's code uses. No ad is ever loaded or shown; interstitialLeavingApplicationEvent
// is raised only by a test's own call to AdMobAndroidManager.TestInterstitialLeavingApplication().
using System;

public static class AdMobAndroid
{
	public static void requestInterstital(string interstitialUnitId)
	{
	}

	public static void displayInterstital()
	{
	}
}

public static class AdMobAndroidManager
{
	/// <summary>
	/// Raised when the player taps an interstitial and leaves the application.
	/// </summary>
	public static event Action interstitialLeavingApplicationEvent;

	/// <summary>
	/// Called only by tests: acts as if the player tapped the shown interstitial.
	/// </summary>
	public static void TestInterstitialLeavingApplication()
	{
		if (interstitialLeavingApplicationEvent != null) interstitialLeavingApplicationEvent();
	}
}

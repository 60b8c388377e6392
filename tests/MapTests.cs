/*
 * Drives the level map and shop through Harness steps and checks the game's state after each one:
 * the loaded scene, which objects exist, the donate balance in Profile and the lock flags in
 * OpenLockManeger. Each test reaches the map with ToMap. The tests that pass a temporary prefs
 * file call ToMap again with that same file to restart the game and check what was kept, then
 * delete the file in finally.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Harness;

public class MapTests
{
    [Fact]
    public void LevelMapOpensLevelOneOnlyAndLoadsTheChosenLevel()
    {
        ToMap();
        Profile.donateMoney = 7;
        Harness.Wait(0.1f);
        // The balance label's text ends with the current donateMoney, so setting 7 must show up
        // after a 0.1-second wait.
        Assert.NotNull(Harness.Find("Иммуниты 7"));
        Step("Back");
        Harness.Wait(6);
        // Back leads to scene 1, the main menu.
        Assert.Equal(1, Application.loadedLevel);
        Harness.Click("Play");
        Harness.Wait(6);
        // Level 2 is still locked on a fresh profile, so choosing it shows no Play button.
        Step("2");
        Assert.Null(Harness.Find("Play"));
        Step("1");
        Step("Play");
        Harness.Wait(6);
        // Level 1 loads scene 3, because scene 1 is the menu and scene 2 is the map.
        Assert.Equal(3, Application.loadedLevel);
        Harness.NoErrors();
    }

    [Fact]
    public void ShopUnlocksForDonateMoneyAndSendsPaymentsToBilling()
    {
        // GetTempFileName creates the empty file that ToMap keeps prefs in, so a second ToMap can
        // read what the first one saved.
        string prefs = Path.GetTempFileName();
        try
        {
            ToMap(prefs);
            Profile.donateMoney = 100;
            Step("Shop");
            Step("TabItems");
            Assert.NotNull(Harness.Find("ShopTower3Locked"));
            Step("ShopTower2");
            Step("ButtonBuy");
            // Tower 2 costs 60: 100 - 60 = 40.
            Assert.Equal(40, Profile.donateMoney);
            Assert.True(OpenLockManeger.TestLockTower(2));
            Assert.NotNull(Harness.Find("ShopTower2Bought"));
            // Tower 3 is tower 2's upgrade: it is offered once tower 2 is open.
            Assert.NotNull(Harness.Find("ShopTower3"));

            Step("ShopSpell2");
            Step("ButtonBuy");
            // With 40 left the spell stays locked, and the balance check below shows that nothing
            // was spent.
            Assert.False(OpenLockManeger.TestLockSpell(2));
            Step("ToPay");
            Step("Pack500");
            Step("ButtonBuy");
            // Without testPaid the Pack500 payment fails, is logged and leaves the balance at 40;
            // with testPaid set, the same button adds 500, giving 540.
            Assert.True(Harness.Logged("покупка не удалась"));
            Assert.Equal(40, Profile.donateMoney);
            GoogleIAB.testPaid = true;
            Step("ButtonBuy");
            // testPaid is cleared at once so later steps run unpaid, and finally clears it again
            // if an assertion throws first.
            GoogleIAB.testPaid = false;
            Assert.Equal(540, Profile.donateMoney);

            AdMobAndroidManager.TestInterstitialLeavingApplication();
            // Leaving the app from an interstitial pays nothing until the free tab's button has
            // been pressed; after that it adds 2, so 540 + 2 = 542.
            Assert.Equal(540, Profile.donateMoney);
            Step("TabFree");
            Step("ButtonBuy");
            AdMobAndroidManager.TestInterstitialLeavingApplication();
            Assert.Equal(542, Profile.donateMoney);
            Harness.NoErrors();

            // Restarting with the same prefs file must keep the bought tower and the 542 balance.
            ToMap(prefs);
            Step("Shop");
            Step("TabItems");
            Assert.NotNull(Harness.Find("ShopTower2Bought"));
            Assert.NotNull(Harness.Find("Иммуниты 542"));
            Harness.NoErrors();
        }
        finally
        {
            GoogleIAB.testPaid = false;
            File.Delete(prefs);
        }
    }

    [Fact]
    public void MapFollowsLevelLocksAndTheShop()
    {
        string prefs = Path.GetTempFileName();
        try
        {
            ToMap(prefs);
            Assert.NotNull(Harness.Find("LevelNewLeft"));
            // A level opened while the map is up turns playable at once (as the big red button does).
            OpenLockManeger.UnlockLevel(1);
            // UnlockLevel(1) opens the level behind button "2".
            Step("2");
            Assert.NotNull(Harness.Find("Play"));

            // The shop hides the map; Escape closes it and brings the map back.
            Step("Shop");
            Assert.Null(Harness.Find("Back"));
            Commands.Key("escape");
            Harness.Wait(1);
            Assert.NotNull(Harness.Find("Back"));
            Assert.Null(Harness.Find("ShopClose"));

            // After a restart the newest open level has the new style, the one before it the common one.
            ToMap(prefs);
            Assert.NotNull(Harness.Find("LevelNewRight"));
            Assert.NotNull(Harness.Find("LevelLeft"));
            Harness.NoErrors();
        }
        finally
        {
            File.Delete(prefs);
        }
    }
}

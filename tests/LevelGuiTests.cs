// The level's HUD and windows (host/SceneLevelGui.cs), driven from the start as a player does.
using System.IO;
using UnityEngine;
using Xunit;
using static Harness;

/// <summary>
/// Drives the level's HUD and windows the way a player would: Harness starts the game, ToLevel
/// loads a level, and each step clicks a named draw from the last GUI frame. Every test except the
/// tutorial one skips the training first with SkipTraining. Scene indices follow the level as
/// loadedLevel = level + 2, so 2 is the map, 3 is level 1 and 4 is level 2. Tests that need saved
/// state write PlayerPrefs to a temporary file, call PlayerPrefs.Save, start again on that file and
/// delete it in finally. Every test also checks NoErrors, so any error the player recorded fails
/// it.
/// </summary>
public class LevelGuiTests
{
    // Starts the battle and kills every monster through the game's damage path until the share window opens.
    static void WinBattle()
    {
        Step("ButtonStartWave");
        // The loop runs at most 120 one-second steps and stops as soon as ShareCancel is drawn,
        // because the victory flow puts up the share window first. If the battle never ends, the
        // loop simply runs out and the assert after it decides.
        for (int second = 0; second < 120 && Harness.Find("ShareCancel") == null; second++)
        {
            // 1e6 damage still goes through ApplyDamage, so the element and defence rules apply,
            // but it is far above any monster's HP. FindObjectsOfType is called again on every
            // pass so it also catches monsters spawned since the last second.
            foreach (DamageReceiver monster in Object.FindObjectsOfType<DamageReceiver>()) monster.ApplyDamage(1e6f, TypeElement.physics);
            Harness.Wait(1);
        }
        // One extra second lets the last kill settle before the spawn progress and the enemy list
        // are read.
        Harness.Wait(1);
        Assert.True(AvtomaticSpawnSystem.coeffProgress >= 1 && AI_Enemy.listEnemyInScene.Count == 0);
    }

    [Fact]
    public void VictoryAfterTheLastWaveSharesThenShowsTheResultAndOpensTheNextLevel()
    {
        string prefs = Path.GetTempFileName();
        try
        {
            ToLevel(1, prefs);
            SkipTraining();
            WinBattle();
            // Energy is read after the battle but before the share window closes. The result
            // screen pays a tenth of it as donate money with integer division, e.g. 125 energy
            // gives 12.
            int energy = Money.i._availableResource;
            Step("ShareCancel");
            Assert.NotNull(Harness.Find("Victory"));
            Assert.NotNull(Harness.Find("100%"));
            Assert.NotEqual("0", GUIFinalWindow.i.textEnemyKilled.text);
            // The battle time is formatted as minutes and seconds, such as "2m 5s".
            Assert.Matches("^[0-9]+m [0-9]+s$", GUIFinalWindow.i.textTime.text);
            Assert.Equal(energy / 10, Profile.donateMoney);
            // Winning level 1 sets the isLockLevel flag on levels[1], the entry after the level
            // just played.
            Assert.True(OpenLockManeger.i.levels[1].isLockLevel);
            // Continue loads the next level, which is scene 4 for level 2.
            Step("VictoryContinue");
            Harness.Wait(6);
            Assert.Equal(4, Application.loadedLevel);
            Harness.NoErrors();
            // Flushes PlayerPrefs into the temp file so that the Start call below reads them back.
            PlayerPrefs.Save();

            // Starting again on the same file checks that the completion, the next level's flag
            // and the donate money all survive a save and reload.
            Harness.Start(prefs);
            Harness.Wait(3);
            Step("Play", 6);
            Assert.True(OpenLockManeger.i.levels[0].isWasCompleted && OpenLockManeger.i.levels[1].isLockLevel);
            Assert.Equal(energy / 10, Profile.donateMoney);
        }
        finally { File.Delete(prefs); }
    }

    [Fact]
    public void CompletingTheLevelInTheShopPostsForTheRewardAndExitsToTheMap()
    {
        ToLevel(1);
        SkipTraining();
        // Sets enough donate money to buy the completion item. The check below expects 200 − 150 +
        // 5 = 55, which means the item costs 150 and posting pays 5.
        Profile.donateMoney = 200;
        Step("ButtonShop");
        Step("TabItems");
        Step("CompleteLevel");
        // The 1.5 s wait gives the purchase's victory flow time to put up the share window.
        Step("ButtonBuy", 1.5f);
        // SharePost is clicked twice, each time on whatever the screen draws under that name. Only
        // after both clicks must FB.IsLoggedIn be true and the Victory window be shown.
        Step("SharePost");
        Step("SharePost");
        Assert.True(FB.IsLoggedIn);
        Assert.NotNull(Harness.Find("Victory"));
        Assert.Equal(200 - 150 + 5, Profile.donateMoney);
        Assert.True(OpenLockManeger.i.nowLevel.isWasCompleted);
        // Exiting from the result window goes to the map (scene 2), not to the next level.
        Step("VictoryExit");
        Harness.Wait(6);
        Assert.Equal(2, Application.loadedLevel);
        Harness.NoErrors();
    }

    [Fact]
    public void TheBigRedButtonGoesToBilling_PaidItOpensEverythingAndEveryLevel()
    {
        ToLevel(1);
        SkipTraining();
        Step("ButtonShop");
        Step("TabItems");
        // This purchase runs with GoogleIAB.testPaid false, so it fails. The test checks the
        // logged line, that tower 1 is still locked and that no donate money was paid.
        Step("BigRedButton");
        Step("ButtonBuy");
        Assert.True(Harness.Logged("покупка не удалась"));
        Assert.False(OpenLockManeger.TestLockTower(1));
        Assert.Equal(0, Profile.donateMoney);

        // testPaid is set only around this one click and cleared straight away. The tests share
        // one process, and a leftover true would make later purchases succeed.
        GoogleIAB.testPaid = true;
        Step("ButtonBuy");
        GoogleIAB.testPaid = false;
        Harness.Wait(6);
        Assert.True(OpenLockManeger.TestLockTower(1) && OpenLockManeger.TestLockSpell(2));
        // The paid pack grants 1000 donate money, up from the 0 checked before it.
        Assert.Equal(1000, Profile.donateMoney);
        // No click is made here. The extra 8 s lets the game move to the map on its own, after
        // which every level entry has isLockLevel set.
        Harness.Wait(8);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(OpenLockManeger.i.levels.TrueForAll(level => level.isLockLevel));
        Harness.NoErrors();
    }

    [Fact]
    public void PauseButtonOrEscapeOpensGameOptions()
    {
        ToLevel(1);
        SkipTraining();
        Step("ButtonPause", 1.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Harness.Find("ButtonPause"));
        Step("SoundToggleOn");
        Assert.False(AudioData.enableSound);
        Step("ButtonContinue");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Harness.Find("ButtonPause"));
        // The sound toggle is saved under enableSound. Reading it with a default of 1 tells a
        // saved 0 apart from a key that was never written.
        Assert.Equal(0, PlayerPrefs.GetInt("enableSound", 1));

        // Escape opens the same options window as the pause button, which the restart button being
        // drawn confirms.
        Commands.Key("escape");
        Harness.Wait(1.5f);
        Assert.NotNull(Harness.Find("ButtonRestart"));
        Step("ButtonRestart");
        Harness.Wait(6);
        // Restart reloads level 1 (scene 3). Pausing again and choosing Exit then returns to the
        // map.
        Assert.Equal(3, Application.loadedLevel);
        Step("ButtonPause", 1.5f);
        Step("ButtonExit");
        Harness.Wait(6);
        Assert.Equal(2, Application.loadedLevel);
        Harness.NoErrors();
    }

    [Fact]
    public void WikiShowsTheChosenItemsDescriptionAndTableAndClosesToTheGame()
    {
        ToLevel(1);
        SkipTraining();
        Step("ButtonWiki", 1.5f);
        Assert.Equal(0, Time.timeScale);
        // The wiki opens on the monsters list, so the first monster's description is drawn
        // straight away.
        Assert.NotNull(Harness.Find(StaticBaseInformation.i.monsters[0].baseDescription));
        // The wheel scrolls the list up; its background scrolls with it and stays in its column.
        Rect inner = Harness.Find("WikiListInner0").rect;
        Commands.Execute("wheel -1", null);
        Harness.Wait(1);
        // x is compared to one decimal place: the list's background must keep its column while its
        // y drops with the scroll.
        Assert.Equal(inner.x, Harness.Find("WikiListInner0").rect.x, 1);
        Assert.True(Harness.Find("WikiListInner0").rect.y < inner.y);
        Step("WikiTabTowers");
        // Towers in the wiki list are picked by the name of their photo texture. Tower 2's
        // description and its cost text must then be drawn.
        Step(StaticBaseInformation.i.towers[2].photo.name);
        Assert.NotNull(Harness.Find(StaticBaseInformation.i.towers[2].description));
        Assert.NotNull(Harness.Find(StaticBaseInformation.i.towers[2].cost.ToString()));
        Step("WikiTabSpells");
        Assert.NotNull(Harness.Find(StaticBaseInformation.i.spells[0].description));
        Step("WikiClose", 1);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Harness.Find("ButtonWiki"));
        Assert.Null(Harness.Find("WikiClose"));

        // Escape on an open wiki closes it back to the running game without opening the pause
        // options, which is why ButtonContinue must be absent.
        Step("ButtonWiki", 1.5f);
        Commands.Key("escape");
        Harness.Wait(1.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Harness.Find("ButtonWiki"));
        Assert.Null(Harness.Find("ButtonContinue"));
        Harness.NoErrors();
    }

    [Fact]
    public void NewContentIsAnnouncedOnceAndItsCardPausesTheGame()
    {
        ToLevel(1);
        SkipTraining();
        // The skipped training has opened tower 0, and that is the content the notice announces.
        Assert.True(Profile.TestOpenContentTowers(0));
        Step("NewContentNotice", 1);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Harness.Find(StaticBaseInformation.i.towers[0].description));
        Step("NewContentClose", 1);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Harness.Find("ButtonPause"));

        Step("ButtonPause", 1.5f);
        Step("ButtonRestart");
        Harness.Wait(7);
        // After a restart the notice for content already seen must not come back. The screen dump
        // serves as the failure message.
        Assert.True(Harness.Find("NewContentNotice") == null, Harness.Screen());

        // A returning player still hears of what opens later.
        Profile.donateMoney = 100;
        // Buying tower 2 opens new content, so closing the shop must bring the notice back.
        Step("ButtonShop");
        Step("TabItems");
        Step("ShopTower2");
        Step("ButtonBuy");
        Step("ShopClose", 1.5f);
        Assert.NotNull(Harness.Find("NewContentNotice"));
        Harness.NoErrors();
    }

    [Fact]
    public void TutorialsRunOnceForANewPlayer()
    {
        // A new, empty prefs file stands for a new player, so the training is left running here.
        string prefs = Path.GetTempFileName();
        try
        {
            ToLevel(1, prefs);
            Assert.NotNull(Harness.Find("TrainingPanel0"));
            // The shop button stays hidden while the first training panel is up.
            Assert.False(GameMenu.i.buttonShop.onGUI);
            Step("TrainingOk");
            Step("TrainingGenerator");
            Step("TrainingPlay");
            // Each step clicks the button the current panel draws. The checked panels move from 0
            // to 4, 6 and 10 as the player follows them.
            Step("ButtonShop", 1.5f);
            Assert.NotNull(Harness.Find("TrainingPanel4"));
            Step("TrainingInShop");
            Step("TabItems");
            Assert.NotNull(Harness.Find("TrainingPanel6"));
            Step("ShopTower0");
            Step("ButtonBuy");
            Assert.True(OpenLockManeger.TestLockTower(0));
            Step("ShopClose", 2);
            Assert.NotNull(Harness.Find("TrainingPanel10"));
            // The rest of the test relies on these two archers on pads 1 and 2 to win the level
            // with no other help.
            Build("Pad 1", "Tower Archer");
            Build("Pad 2", "Tower Archer");
            Step("ButtonStartWave");
            // More than four monsters on the field: the camera moves to them and the last panels follow.
            for (int second = 0; second < 30 && Harness.Find("TrainingMonsters") == null; second++) Harness.Wait(1);
            // The camera has moved to the monsters, so a goblin is now listed on the screen.
            Assert.Contains("object Goblin at", Harness.Screen());
            Step("TrainingMonsters", 3.5f);
            Step("TrainingLastAdvice", 1.5f);
            Assert.Null(Object.FindObjectOfType<TrainingGUI>());
            // The two towers win the level.
            for (int second = 0; second < 120 && Harness.Find("ShareCancel") == null; second++) Harness.Wait(1);
            Step("ShareCancel");
            Step("VictoryContinue");
            Harness.Wait(6);

            // The victory led to level 2 (scene 4), which runs its own lesson. The spawner button
            // stays hidden while the lesson panel is up.
            Assert.Equal(4, Application.loadedLevel);
            Assert.NotNull(Harness.Find("LessonWikiPanel"));
            Assert.False(GameMenu.i.buttonOnSpawnners.onGUI);
            Step("ButtonWiki", 1.5f);
            Step("WikiClose", 1);
            Assert.Null(Harness.Find("LessonWikiPanel"));
            Build("Pad 1", "Tower Archer");
            Build("Pad 2", "Tower Archer");
            Step("ButtonStartWave");
            // More than fourteen monsters on the field: the spell lesson pays and opens spell 0, its button casts it.
            for (int second = 0; second < 30 && Harness.Find("LessonSpellPanel") == null; second++) Harness.Wait(1);
            // The spell lesson pauses the game and opens spell 0.
            Assert.Equal(0, Time.timeScale);
            Assert.True(OpenLockManeger.TestLockSpell(0));
            int energy = Money.i._availableResource;
            // Casting charges spells[0].cost, creates the meteor and lets time run again. One
            // second later the lesson object is gone.
            Step("Spell0", 0.1f);
            Assert.Equal(energy - StaticBaseInformation.i.spells[0].cost, Money.i._availableResource);
            Assert.NotNull(GameObject.Find("skill Meteor"));
            Assert.Equal(1, Time.timeScale);
            Harness.Wait(1);
            Assert.Null(Object.FindObjectOfType<TrenningSkilsShopWiki>());
            Harness.NoErrors();
            PlayerPrefs.Save();

            // Replaying levels 1 and 2 on the saved prefs shows neither tutorial.
            ToLevel(1, prefs);
            Assert.Null(Harness.Find("TrainingPanel0"));
            ToLevel(2, prefs);
            Assert.Null(Harness.Find("LessonWikiPanel"));
            Harness.NoErrors();
        }
        finally { File.Delete(prefs); }
    }

    [Fact]
    public void HudShowsEnergyDonateMoneyAndWaveProgressAndTheShopConvertsDonateMoney()
    {
        ToLevel(1);
        SkipTraining();
        Profile.donateMoney = 12;
        Harness.Wait(0.1f);
        // The HUD draws energy and donate money as plain numbers. The 0.1 s wait lets it redraw
        // the new donate amount.
        Assert.NotNull(Harness.Find(Money.i._availableResource.ToString()));
        Assert.NotNull(Harness.Find("12"));
        Step("ButtonStartWave", 5);
        Assert.True(GUIAttackInfo.i.WaveProgressBar.coefficientProgress > 0);

        int energy = Money.i._availableResource;
        Step("ButtonShop", 1.5f);
        Step("TabItems");
        // The convert path is: open the field, type 5 into it through the type command, then buy.
        // Five donate money becomes 50 energy, leaving 12 − 5 = 7.
        Step("Convert");
        Step("ConvertField", 0.1f);
        Commands.Execute("type 5", TextWriter.Null);
        Harness.Wait(0.2f);
        Step("ButtonBuy");
        Assert.Equal(7, Profile.donateMoney);
        Assert.Equal(energy + 50, Money.i._availableResource);
        Harness.NoErrors();
    }

    [Fact]
    public void BaseAtZeroHpLosesAndARepeatedVictoryPaysNothing()
    {
        ToLevel(1);
        SkipTraining();
        // Dealing damage equal to the base's HP brings it to 0, which the test expects to trigger
        // the Defeat window.
        DefenderObject.ApplyDamage(DefenderObject.HP);
        Harness.Wait(1);
        Assert.NotNull(Harness.Find("Defeat"));
        Assert.Equal(0, Time.timeScale);
        Step("DefeatRestart");
        Harness.Wait(6);
        Assert.Equal(3, Application.loadedLevel);

        // Marks the current level complete and then fires victory directly. A repeated victory
        // must leave donate money at 150, where a first win would add 500 / 10 = 50, and must
        // write 0 to "level progress".
        OpenLockManeger.SetCompleteLevel();
        Profile.donateMoney = 150;
        Money.i._availableResource = 500;
        GUIFinalWindow.i.CallEventVictory();
        Harness.Wait(1);
        Step("ShareCancel");
        Assert.NotNull(Harness.Find("Victory"));
        Assert.Equal(150, Profile.donateMoney);
        Assert.Equal(0, PlayerPrefs.GetInt("level progress"));
        Harness.NoErrors();
    }
}

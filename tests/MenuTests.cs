/*
 * Starts the game at the intro through Harness and checks the main menu: its buttons, the settings
 * panel and the sound prefs it stores, the music player that lives across scene loads, the
 * fade-and-loading path from Play to the map, and the purchase notice. StartMenu is the common
 * entry point. Tests that need kept settings pass it a temporary prefs file, call it again with
 * the same file to restart, and delete the file in finally. The last three tests check the rules
 * the others rest on: wrap-around loading, a single load per Play, and no notice for an unpaid
 * purchase.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// One second after start the intro has handed over to scene 1, the menu, as
    /// IntroLoadsTheMainMenu checks.
    /// </summary>
    static void StartMenu(string prefsFile = null)
    {
        Harness.Start(prefsFile);
        Harness.Wait(1);
    }

    [Fact]
    public void IntroLoadsTheMainMenu()
    {
        Harness.Start();
        Harness.Wait(1);
        Assert.Equal(1, UnityEngine.Application.loadedLevel);
        foreach (string button in new[] { "Play", "Settings", "VK", "Site" }) Assert.NotNull(Harness.Find(button));
        Harness.NoErrors();
    }

    [Fact]
    public void VKAndSiteOpenTheirAddresses()
    {
        StartMenu();
        Harness.Click("VK");
        Harness.Click("Site");
        // Both clicks are checked only through the OpenURL lines they leave in the harness log.
        Assert.True(Harness.Logged("OpenURL https://example.org/vk-group"));
        Assert.True(Harness.Logged("OpenURL https://example.org/site"));
        Harness.NoErrors();
    }

    [Fact]
    public void SoundSettingsAreSavedAppliedAndKeptOverARestart()
    {
        string file = Path.GetTempFileName();
        try
        {
            StartMenu(file);
            Harness.Click("Settings");
            Harness.Wait(1.5f);
            // The settings panel replaces the menu, so Play is gone after the 1.5-second wait.
            Assert.Null(Harness.Find("Play"));
            // Clicking the On toggle switches music off: enableMusic becomes 0, and after the
            // restart the panel shows MusicToggleOff.
            Harness.Click("MusicToggleOn");
            Harness.Click("SoundSlider");
            Harness.Click("Close");
            Harness.Wait(1);
            Assert.NotNull(Harness.Find("Play"));
            Assert.Null(Harness.Find("Close"));
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("volumeSound"), 2);
            Assert.Equal(1, PlayerPrefs.GetInt("enableSound"));
            Assert.Equal(0, PlayerPrefs.GetInt("enableMusic"));
            // Turning music off clears enableMusic but leaves volumeMusic at 1; only the music
            // source's own volume drops to 0.
            Assert.Equal(1f, PlayerPrefs.GetFloat("volumeMusic"));
            LoadVolume[] sources = Object.FindObjectsOfType<LoadVolume>();
            Assert.Equal(0f, sources.Single(s => s.typeAudio == TypeAudio.music).audio.volume);
            Assert.All(sources.Where(s => s.typeAudio == TypeAudio.sound), s => Assert.Equal(0.5f, s.audio.volume, 2));
            // Assert.All passes on an empty set, so this check makes sure at least one sound
            // source was tested.
            Assert.True(sources.Any(s => s.typeAudio == TypeAudio.sound));

            StartMenu(file);
            // The restarted menu reads the saved prefs before the settings panel is opened, so the
            // music player starts muted.
            Assert.Equal(0f, Object.FindObjectOfType<MusicPlayer>().audio.volume);
            Harness.Click("Settings");
            Harness.Wait(1.5f);
            Assert.NotNull(Harness.Find("MusicToggleOff"));
            Assert.NotNull(Harness.Find("SoundToggleOn"));
            Assert.Equal(0.5f, AudioData.volumeSound, 2);
            Harness.NoErrors();
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void MusicPlaysItsClipsInTurnAcrossSceneLoads()
    {
        StartMenu();
        MusicPlayer player = Object.FindObjectOfType<MusicPlayer>();
        AudioClip first = player.audio.clip;
        Assert.True(player.audio.isPlaying);
        Harness.Wait(first.length);
        // The next clip wraps around: with three clips, a first clip at index 2 is followed by
        // index (2 + 1) % 3 = 0.
        int next = (System.Array.IndexOf(player.musics, first) + 1) % player.musics.Length;
        Assert.Same(player.musics[next], player.audio.clip);
        Assert.True(player.audio.isPlaying);
        Harness.Click("Play");
        Harness.Wait(6);
        Assert.Equal(2, Application.loadedLevel);
        // The player that started in the menu is still the only one after the map loads.
        Assert.Same(player, Object.FindObjectsOfType<MusicPlayer>().Single());
        Assert.True(player.audio.isPlaying);
    }

    [Fact]
    public void PlayGoesThroughFadeLoadingWindowAndBarToTheMap()
    {
        StartMenu();
        Harness.Click("Play");
        Harness.Wait(0.5f);
        Assert.NotNull(Harness.Find("WhiteFade"));
        Harness.Wait(1.5f);
        Assert.NotNull(Harness.Find("LoadingWindow"));
        Assert.NotNull(Harness.Find("Loading..."));
        // The bar's width is read twice, a second apart, while scene 1 is still loaded, so loading
        // progress must show before the map arrives.
        float early = Harness.Find("LoadingBarFill").rect.width;
        Harness.Wait(1);
        Assert.True(Harness.Find("LoadingBarFill").rect.width > early);
        Assert.Equal(1, Application.loadedLevel);
        Harness.Wait(3);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void APurchaseShowsTheNoticeAndItsButtonBringsTheMenuBack()
    {
        StartMenu();
        // testPaid is set only around the purchase call and cleared in finally, so later code runs
        // unpaid even if the call throws.
        GoogleIAB.testPaid = true;
        try { MyIABManager.i.BuyDonateMoney("donate_1"); }
        finally { GoogleIAB.testPaid = false; }
        Harness.Wait(1);
        Assert.Null(Harness.Find("Play"));
        Assert.NotNull(Harness.Find("Thank you!"));
        Harness.Click("NotificationOk");
        Harness.Wait(1);
        Assert.NotNull(Harness.Find("Play"));
        Assert.Null(Harness.Find("NotificationOk"));
        Harness.NoErrors();
    }

    // ---- the rules these rest on ----

    [Fact]
    public void LoadingRules_PastTheLastSceneWrapsToTheMenuWhichKeepsOneMusicPlayer()
    {
        StartMenu();
        MusicPlayer player = Object.FindObjectOfType<MusicPlayer>();
        // levelCount is one past the last scene index, so this asks for a scene that does not
        // exist; the loader goes to scene 1 and logs the message checked below.
        LevelLoader.i.StartLoadLevel(Application.levelCount);
        Harness.Wait(6);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Harness.Logged("поздравляем вы прошли последний уровень"));
        // Reloading the menu must not add a second music player.
        Assert.Same(player, Object.FindObjectsOfType<MusicPlayer>().Single());
        Assert.NotNull(Harness.Find("Play"));
    }

    [Fact]
    public void LoadingRules_PlayStartsOneLoadHoweverOftenItIsClicked()
    {
        StartMenu();
        Harness.Click("Play");
        Harness.Click("Play");
        // Two clicks leave a single load-start line, and MainMenu is disabled after them.
        Assert.Single(Player.log.Where(l => l.StartsWith("начата загрузка")));
        Assert.False(MainMenu.i.enabled);
    }

    [Fact]
    public void PurchaseRules_AnUnpaidPurchaseShowsNoNotice()
    {
        StartMenu();
        MyIABManager.i.BuyDonateMoney("donate_1");
        Harness.Wait(1);
        Assert.NotNull(Harness.Find("Play"));
        Assert.Null(Harness.Find("Thank you!"));
        // Without testPaid the purchase fails and is logged, and the menu stays as it was.
        Assert.True(Harness.Logged("покупка не удалась"));
    }
}

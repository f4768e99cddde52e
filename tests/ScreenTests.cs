/*
 * Covers the screens around a run: pause and resume, the results and role carousel, the store, the
 * settings sliders, the stats, the exit and rate windows, and button click throttling. Die ends a
 * run at the next hit and waits for the results. Printed returns what commands write to the
 * console, which is how opened links are seen. Tests that need saved coins or records write them
 * to PlayerPrefs first and then call Restart, so the new start reads them.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    /// <summary>Ends a run at its next hit and waits for the results.</summary>
    static void Die()
    {
        ToEmptyStretch();
        // With one life left, this dog hit ends the run. 2.3 seconds covers the hit and the delay
        // before the results screen.
        Game.PlayerVarManager.Life = 1;
        Ahead(Game.ItemDog, 0, 1);
        Do("wait 2.3");
        Assert.True(Shown("RoleGUI"));
    }

    static string Printed(params string[] commands)
    {
        TextWriter original = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        // The original writer is put back even when an assertion inside Do throws, so later output
        // is not lost.
        try { Do(commands); }
        finally { Console.SetOut(original); }
        return printed.ToString();
    }

    [Fact]
    public void PauseFreezesTheRunShowsItsScoreAndResumeGoesOn()
    {
        Play();
        // Pausing sets the time scale to 0, so a second of waiting leaves the player in place. The
        // pause screen shows the score, meters, 0 coins and lap 1, and the audio listener is
        // turned off.
        Do("wait 1", "click Button_Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseGUI"));
        Assert.False(Shown("PlayingGUI"));
        Assert.Equal(new[] { ((int)Player.CurrentScores).ToString(), ((int)Player.CurrentMeters).ToString(), "0", "1" },
            new[] { Text("PauseScore"), Text("PauseDistance"), Text("PauseCoins"), Text("PauseLap") });
        Assert.False(GameObject.Find("GameAudio").GetComponent<AudioListener>().enabled);
        Vector3 at = Game.Player.transform.position;
        Do("wait 1");
        Assert.Equal(at, Game.Player.transform.position);
        // After resuming, half a second at 11 meters per second moves the player 5.5, which is
        // more than the 4 checked.
        Do("click Button_Resume", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("PlayingGUI"));
        Assert.False(Shown("PauseGUI"));
        Assert.True(Game.Player.transform.position.z > at.z + 4);
    }

    [Fact]
    public void AfterTheResultsRunAgainStartsANewRun()
    {
        Play();
        GameObject first = Game.Player;
        Die();
        // Run again destroys the old player, so Unity's object check on it is false. It then
        // starts a fresh run with 3 lives and no coins.
        Do("click Button_RunAgain");
        Assert.False(first);
        Assert.True(Shown("PlayingGUI"));
        Assert.False(Shown("RoleGUI"));
        Do("wait 3.1");
        Assert.True(Player.IsAlive());
        Assert.Equal(3, Game.PlayerVarManager.Life);
        Assert.Equal(0, Player.CurrentCoins);
    }

    [Fact]
    public void TheRoleScreenAndThePauseScreenGoBackToTheMenu()
    {
        Play();
        Die();
        // Both ways back to the menu remove the player. Leaving from pause also restores the time
        // scale to 1.
        Do("click Button_RoleStart");
        Assert.True(Shown("StartGUI"));
        Assert.False(Shown("RoleGUI") || Shown("PlayerSelectObject"));
        Assert.Null(Game.Player);

        Play();
        Do("click Button_Pause", "click Button_Start");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("StartGUI"));
        Assert.False(Shown("PauseGUI") || Shown("PlayingGUI"));
        Assert.Null(Game.Player);
    }

    [Fact]
    public void BuyingAPropLevelsItUpToMaxAndTakesEachPrice()
    {
        // 5000 coins are saved. The first level costs 100 and the next shows 200, and five buys
        // cost 3100 in all, leaving 1900. Each level adds 0.2 to the slider, and the rocket time
        // goes from 100 at level 1 to 250 at level 5. A sixth click takes nothing.
        PlayerPrefsX.SetIntArray("PlayerCoin", new int[] { 5000 });
        Restart();
        Do("click Button_Store", "click PropSpeedUp_Buy");
        Assert.Equal("4900", Gui.CoinText.text);
        Assert.Equal("200", Text("PropSpeedUp_Price"));
        Assert.Equal(0.2f, Gui.PropSlider[1].sliderValue, 3);
        Assert.Equal(100, Game.GetPropTime(PropType.火箭));
        Do("click PropSpeedUp_Buy", "click PropSpeedUp_Buy", "click PropSpeedUp_Buy", "click PropSpeedUp_Buy");
        Assert.Equal(1900, Game.GetPlayerTotalCoin());
        Assert.Equal("MAX", Text("PropSpeedUp_Price"));
        Assert.Equal(1f, Gui.PropSlider[1].sliderValue, 3);
        Assert.Equal(250, Game.GetPropTime(PropType.火箭));
        Do("click PropSpeedUp_Buy");
        Assert.Equal(1900, Game.GetPlayerTotalCoin());
        Assert.Equal(5, PlayerPrefsX.GetIntArray("PropRocket")[0]);
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        // With 150 coins, neither click buys anything. The level saved under PropProtect stays 1
        // and RoleGirl is never set. At 50 coins the first magnet level is refused too, so its
        // time stays 0.
        PlayerPrefsX.SetIntArray("PlayerCoin", new int[] { 150 });
        PlayerPrefsX.SetIntArray("PropNoEmemy", new int[] { 1 });
        PlayerPrefsX.SetIntArray("PropProtect", new int[] { 1 });
        Restart();
        Do("click Button_Store", "click PropNoEmemy_Buy", "click PropGirl_Buy");
        Assert.Equal(150, Game.GetPlayerTotalCoin());
        Assert.Equal(1, PlayerPrefsX.GetIntArray("PropProtect")[0]);
        Assert.False(PlayerPrefs.HasKey("RoleGirl"));
        PlayerPrefsX.SetIntArray("PlayerCoin", new int[] { 50 });
        Do("click PropExtractCoin_Buy");
        Assert.False(PlayerPrefs.HasKey("PropMagnet"));
        Assert.Equal(0, Game.GetPropTime(PropType.吸铁石));
    }

    [Fact]
    public void ACharacterIsBoughtOnce()
    {
        // The girl takes 500 of the 1000 start coins. Her buy button is then scaled to zero, and a
        // second click takes nothing.
        Do("click Button_Store", "click PropGirl_Buy");
        Assert.Equal("500", Gui.CoinText.text);
        Assert.Equal("Girl unlocked", Text("PropGirl_Info"));
        Assert.Equal(Vector3.zero, GameObject.Find("PropGirl_Buy").transform.localScale);
        Do("click PropGirl_Buy");
        Assert.Equal(500, Game.GetPlayerTotalCoin());
    }

    [Fact]
    public void TheCarouselMovesByButtonsAndSwipesAndLocksUnboughtCharacters()
    {
        // Each carousel step moves it 2 in local x within 0.9 seconds. Index 1 is locked, so the
        // lock shows, run again is swapped for its disabled button and the saved selection stays
        // 0. Index 2, the Uncle, saves 2. From -2, the first left click reaches 0 and the second
        // does nothing.
        PlayerPrefsX.SetIntArray("RoleUncle", new int[] { 1 });
        Play();
        Die();
        Do("click Button_RoleRight", "wait 0.9");
        Assert.Equal(-2, Gui.PlayerSelectParent.transform.localPosition.x, 3);
        Assert.True(Gui.PlayerSelectCheck[1].isChecked);
        Assert.False(Gui.PlayerSelectCheck[0].isChecked);
        Assert.True(Gui.PlayerLock.enabled);
        Assert.False(Shown("Button_RunAgain"));
        Assert.True(Shown("Button_RunAgainDisable"));
        Assert.Equal(0, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerSelectedID)[0]);

        Do("swipe left", "wait 0.9");
        Assert.Equal(-4, Gui.PlayerSelectParent.transform.localPosition.x, 3);
        Assert.False(Gui.PlayerLock.enabled);
        Assert.True(Shown("Button_RunAgain"));
        Assert.Equal(2, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerSelectedID)[0]);

        Do("swipe right", "wait 0.9", "click Button_RoleLeft", "wait 0.9", "click Button_RoleLeft", "wait 0.9");
        Assert.Equal(0, Gui.PlayerSelectParent.transform.localPosition.x, 3);
        Assert.Equal(0, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerSelectedID)[0]);
    }

    [Fact]
    public void TheSlidersSetAndSaveTheSettingsAndTheNextStartRestoresThem()
    {
        // The test expects music volume 1 right after sliding to 0.9. Later slides set music 0.3
        // and effects 0.4, and sensitivity slider 0.2 gives a sensitivity of 0.7. Restart restores
        // all of them from PlayerPrefs.
        Do("click Button_Setting", "slide BGAudioSlider 0.9");
        Assert.Equal(1f, GameObject.Find("BackGroundMusic").audio.volume);
        Do("wait 2", "slide BGAudioSlider 0.3", "slide EffectAudioSlider 0.4", "slide SensitivitySlider 0.2");
        Assert.Equal(0.3f, GameObject.Find("BackGroundMusic").audio.volume);
        Assert.Equal(0.4f, GameObject.Find("JumpAudio").audio.volume);
        Assert.Equal(0.7f, GlobalVariables.SensitivityValue, 5);

        Restart();
        Assert.Equal(0.3f, Gui.BGAudioControlSlider.sliderValue);
        Assert.Equal(0.4f, Gui.EffectAudioControlSlider.sliderValue);
        Assert.Equal(0.2f, Gui.SensitivityControlSlider.sliderValue, 5);
        Assert.Equal(0.7f, GlobalVariables.SensitivityValue, 5);
        Assert.Equal(0.3f, GameObject.Find("BackGroundMusic").audio.volume);
        Assert.Equal(0.4f, GameObject.Find("DeadAudio").audio.volume);
    }

    [Fact]
    public void TheStatsScreenShowsTheRecordsAndARunKeepsTheBestOnes()
    {
        // The saved records are above anything one short run reaches. After the run only the total
        // distance changes, by the run's meters. Total coins and laps stay 120 and 3.
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerBestScore, new int[] { 90000 });
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerMostCoins, new int[] { 30 });
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerFarthestDistance, new int[] { 4000 });
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalCoins, new int[] { 120 });
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalDistance, new int[] { 9000 });
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalLap, new int[] { 3 });
        Restart();
        Do("click Button_Score");
        Assert.True(Shown("StatsGUI"));
        Assert.False(Shown("StartGUI"));
        Assert.Equal(new[] { "90000", "30", "4000", "120", "9000", "3" }, new[] {
            Text("BestScore"), Text("MostCoins"), Text("FarthestDistance"), Text("TotalCoins"), Text("TotalDistance"), Text("TotalLap") });

        Do("click Button_Start");
        Play();
        Die();
        int meters = (int)Player.CurrentMeters;
        Assert.Equal(new[] { "90000", "30", "4000", "120", (9000 + meters).ToString(), "3" }, new[] {
            Gui.PlayerBestScore.text, Gui.PlayerMostCoins.text, Gui.PlayerFarthestDistance.text,
            Gui.PlayerTotalCoins.text, Gui.PlayerTotalDistance.text, Gui.PlayerToatlLap.text });
        Assert.Equal(3, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalLap)[0]);
    }

    [Fact]
    public void TheExitWindowQuitsOrCancels()
    {
        // Cancel closes the window back to the menu with no quit requested, and Quit then requests
        // one.
        Do("click Button_Exit");
        Assert.True(Shown("ExitGUI"));
        Do("click Button_QuitCancel");
        Assert.False(Shown("ExitGUI"));
        Assert.True(Shown("StartGUI"));
        Assert.False(Application.quitRequested);
        Do("click Button_Exit", "click Button_Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheRateWindowShowsTheLanguageSpriteAndTheLinksOpen()
    {
        // The rate window shows the sprite named after the system language. Sure and More print
        // their opened links, which Printed captures.
        Application.systemLanguage = SystemLanguage.Chinese;
        Do("click Button_Rate");
        Assert.True(Shown("RateGUI"));
        Assert.Equal("Chinese", Gui.UISpriteText.spriteName);
        Assert.Contains("OpenURL: market://details?id=com.example.runner.en", Printed("click Button_RateSure"));
        Assert.False(Shown("RateGUI"));
        Do("click Button_Rate", "click Button_RateCancel");
        Assert.False(Shown("RateGUI"));
        Assert.True(Shown("StartGUI"));
        Assert.Contains("OpenURL: http://list.example/android", Printed("click Button_More"));
    }

    [Fact]
    public void AButtonThatTakesNoQuickClicksTurnsASecondClickWithinItsIntervalAway()
    {
        // With quick clicks off and a 2-second interval, the second immediate click runs only
        // OnQuickClick. At interval 0 a click goes through, and with NGUI_Button false no action
        // runs.
        NGUIButtonAction button = Gui.Button_More;
        int actived = 0, after = 0, quick = 0;
        button.OnActived = delegate () { actived++; };
        button.OnTriggerActivedAfter = delegate () { after++; };
        button.OnQuickClick = delegate () { quick++; };
        button.CanQuickClick = false;
        button.IntervalSecond = 2;
        Do("click Button_More", "click Button_More");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { actived, after, quick });
        button.IntervalSecond = 0;
        Do("click Button_More");
        Assert.Equal(new[] { 2, 2, 1 }, new[] { actived, after, quick });
        button.NGUI_Button = false;
        Do("click Button_More");
        Assert.Equal(2, actived);
    }
}

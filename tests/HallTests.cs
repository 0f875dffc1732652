/*
 * Drives the first start and the hall through the game's own scenes. Each test launches or
 * relaunches the game, sends clicks, keys and frame counts through Run, and reads the open windows
 * and labels back from Screen(). Values saved through GameDate between launches are checked after
 * Relaunch to prove they survive a restart. Assertions on GameDate fields, PlayerPrefs and audio
 * sources check the state behind what the screen shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The start and the hall's jobs, through the host's scenes as a person uses them.</summary>
public class HallTests : GameTest
{
    /// <summary>
    /// Finds an AudioSource by child name anywhere under the AudioCtroller singleton's object, so a
    /// test can tell whether the background music or the click sound is playing.
    /// </summary>
    static AudioSource Sound(string name) { return GameUtility.FindDeepChild<AudioSource>(AudioCtroller.instance.gameObject, name); }

    [Fact]
    public void TheFirstStartOpensTheTutorialAndLaterStartsTheHall()
    {
        // A fresh launch with nothing saved lands in the sport game scene in tutorial state, with
        // no gold and only the first level, scene, bow, arrow and challenge open.
        Launch();
        Assert.Equal("Scene_Game_Sport", SceneManager.GetActiveScene().name);
        Assert.True(GameDate.isTutorial);
        Assert.Equal(GameState.State.Tutorial, GameState.state);
        Assert.Equal(0, GameDate.goldCount);
        Assert.False(GameDate.level_Lock[0]);
        Assert.True(GameDate.level_Lock[1]);
        Assert.False(GameDate.sceneLock[0] || GameDate.gongLock[0] || GameDate.arrowLock[0]);
        Assert.False(GameDate.levelChallenge_Lock[0]);
        AudioCtroller audio = AudioCtroller.instance;
        // Unity's bool conversion of each object is false for a missing or destroyed object, so
        // this checks that all three persistent helpers exist after launch.
        Assert.True(audio && GameObject.Find("AndroidManager").GetComponent<AndroidManager>() && ResourceManagerCenter.instance);

        // Saving first-play as false and 30 gold before Relaunch shows both are read at start: the
        // hall opens instead of the tutorial, and the gold label shows 30.
        GameDate.saveFirstPlay(false);
        GameDate.saveGoldCount(30);
        Relaunch();
        Assert.Equal("Scene_Hall", SceneManager.GetActiveScene().name);
        Assert.False(GameDate.isTutorial);
        Assert.Equal(30, GameDate.goldCount);
        Assert.Contains("GoldPlusBtn/count: 30", Screen());
    }

    [Fact]
    public void HallButtonsAndEscapeOpenAndCloseTheWindows()
    {
        // Each button opens its window over the hall, and BackBtn, escape or a close button
        // returns to a screen that lists only GameWindow_Hall.
        LaunchToHall();
        Run("click NormalBtn");
        Assert.Contains("GameWindow_LevelChoose", Screen());
        Run("click BackBtn");
        Assert.Contains("windows: GameWindow_Hall", Screen());
        // One frame after the click lets the challenge window appear before it is checked; escape
        // likewise needs one frame to act.
        Run("click ChallengeBtn", "frames 1");
        Assert.Contains("GameWindow_LevelChallenge", Screen());
        Run("key escape", "frames 1");
        Assert.Contains("windows: GameWindow_Hall", Screen());
        Run("click ShopBtn");
        // The shop opens together with its scene tab window.
        Assert.Contains("GameWindow_Shop, GameWindow_Scene", Screen());
        Run("key escape", "frames 1");
        Assert.DoesNotContain("GameWindow_Shop", Screen());
        Run("click RateBtn");
        Assert.Contains("GameWindow_Dialoge", Screen());
        Run("key escape", "frames 1");
        Assert.DoesNotContain("GameWindow_Dialoge", Screen());
        Run("click SetBtn");
        Assert.Contains("GameWindow_Set", Screen());
        // Set's close button starts an exit that takes more than 6 frames: after 6 the window is
        // still listed, and after 16 it is gone.
        Run("click GameWindow_Set/CloseBtn", "frames 6");
        Assert.Contains("GameWindow_Set", Screen());
        Run("frames 10");
        Assert.DoesNotContain("GameWindow_Set", Screen());
        // Run returns no output for these two clicks, and they open no window; the trailing
        // newline proves nothing follows the gold part in the list.
        Assert.Equal("", Run("click MoreGameBtn", "click RankBtn"));
        Assert.Contains("windows: GameWindow_Hall, GameWindow_GoldPart\n", Screen());
    }

    [Fact]
    public void MusicAndSoundTogglesAreSavedAndApplied()
    {
        LaunchToHall();
        // Background music is on by default in the hall.
        Assert.True(Sound("Bg").isPlaying);
        // Turning music off updates GameDate, stops the Bg source at once and switches the button
        // to its off state.
        Run("click SetBtn", "click MusicStateBtn");
        Assert.False(GameDate.musicOn);
        Assert.False(Sound("Bg").isPlaying);
        Assert.Contains("MusicStateBtn/stateOff", Screen());
        // Once sound is off, the click source is stopped by hand so that a click which would play
        // it can be detected; PrivacyBtn then leaves it silent.
        Run("click SoundStateBtn");
        Sound("Click").Stop();
        Run("click PrivacyBtn");
        Assert.False(Sound("Click").isPlaying);

        // Both toggles survive a relaunch, and the music stays silent.
        Relaunch();
        Assert.False(GameDate.musicOn || GameDate.soundOn);
        Assert.False(Sound("Bg").isPlaying);
        // Toggling both back on restarts Bg and lets the next click sound play; the saved sound
        // key goes back to 0, the inverted storage SavesTests checks.
        Run("click SetBtn", "click MusicStateBtn", "click SoundStateBtn", "click PrivacyBtn");
        Assert.True(Sound("Bg").isPlaying);
        Assert.True(Sound("Click").isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt(GameDate.Sound_Name, 0));
    }

    [Fact]
    public void LevelListsShowTheirLocksAndOpenTheirGames()
    {
        LaunchToHall();
        Run("click NormalBtn", "frames 1");
        string screen = Screen();
        // On a fresh save only level 1 is open; the newline after "1" proves level 1 has no locked
        // suffix, and the list runs to level 132.
        Assert.Contains("Level_1/LevelBtn/level: 1\n", screen);
        Assert.Contains("Level_2/LevelBtn/level: 2 (locked)", screen);
        Assert.Contains("Level_132/LevelBtn/level: 132 (locked)", screen);
        // Run reports a locked button as not clickable instead of pressing it.
        Assert.StartsWith("not clickable", Run("click Level_2/LevelBtn"));
        // The loading window is shown 2 frames after the click, and 110 frames later the sport
        // scene is active with whichLevel set to 1.
        Run("click Level_1/LevelBtn", "frames 2");
        Assert.Contains("GameWindow_Loading", Screen());
        Run("frames 110");
        Assert.Equal("Scene_Game_Sport", SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameDate.whichLevel);

        Relaunch();
        // The challenge list runs to level 150 with level 2 locked, and its level 1 loads the
        // challenge sport scene within 112 frames.
        Run("click ChallengeBtn", "frames 1");
        screen = Screen();
        Assert.Contains("Level_150/LevelBtn/level: 150 (locked)", screen);
        Assert.StartsWith("not clickable", Run("click Level_2/LevelBtn"));
        Run("click Level_1/LevelBtn", "frames 112");
        Assert.Equal("Scene_Game_Challenge_Sport", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheShopBuysWithGoldSendsToTheGoldShopWithoutAndEquips()
    {
        LaunchToHall();
        Run("click ShopBtn");
        // The left arrow can't be clicked on the first item, so the shop opens at its first scene.
        Assert.StartsWith("not clickable", Run("click Shop_LeftSwitchArrowBtn"));
        // Buying the second scene with 0 gold opens the gold shop and leaves scene 1 locked.
        Run("click Shop_RightSwitchArrowBtn", "click Shop_BuyBtn", "click BuyNormalBtn");
        Assert.Contains("GameWindow_ShopGold", Screen());
        Assert.True(GameDate.sceneLock[1]);
        Run("click GameWindow_ShopGold/CloseBtn");

        // With 5000 gold the same purchase costs 2000 (5000 to 3000) and unlocks scene 1 in the
        // saved locks; after 12 frames the shop is back.
        GameDate.saveGoldCount(5000);
        Run("click BuyNormalBtn", "frames 12");
        Assert.False(GameDate.readSceneLocks()[1]);
        Assert.Equal(3000, GameDate.goldCount);
        Assert.Contains("GameWindow_Shop, GameWindow_Scene", Screen());
        // Equipping saves scene index 1.
        Run("click Shop_EquipBtn");
        Assert.Contains("Shop_Equipped", Screen());
        Assert.Equal(1, GameDate.readSceneEquipped());

        // Switching to the bow tab saves shop part 1; the second bow costs 1000 (3000 to 2000),
        // and equipping saves bow index 1.
        Run("click Shop_BowPartChooseBtn");
        Assert.Contains("GameWindow_Bow", Screen());
        Assert.Equal(1, GameDate.readShopParts());
        Run("click Shop_RightSwitchArrowBtn", "click Shop_BuyBtn");
        Assert.Contains("BuyNormalBtn/info: 1000", Screen());
        Run("click BuyNormalBtn", "frames 12", "click Shop_EquipBtn");
        Assert.Equal(2000, GameDate.goldCount);
        Assert.Equal(1, GameDate.readGongEquipped());

        // After relaunch the equipped scene is read back, and level 1 now loads the autumn scene
        // instead of sport, so the equipped scene picks the game scene.
        Relaunch();
        Assert.Equal(1, GameDate.sceneEquipped);
        Run("click NormalBtn", "click Level_1/LevelBtn", "frames 112");
        Assert.Equal("Scene_Game_Autumn", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheGoldShopCreditsNothingItselfAndRateRewardsOnce()
    {
        LaunchToHall();
        // Within 60 frames none of the purchase buttons or remove-ads adds gold or sets the
        // remove-ads flag.
        Run("click GoldPlusBtn", "click BuyBtn01", "click BuyBtn02", "click BuyBtn03", "click BuyBtn04", "click BuyBtn05",
            "click BuyBtn06", "click RemoveAdsBtn", "frames 60");
        Assert.Equal(0, GameDate.goldCount);
        Assert.False(GameDate.whetherRemoveAds);
        // FreeBtn sets the ad reward flag and counts one shop ad, still without adding gold.
        Run("click FreeBtn", "frames 60");
        Assert.True(GameDate.whetherAddAdsReward);
        Assert.Equal(1, GameDate.adsCountShop);
        Assert.Equal(0, GameDate.goldCount);
        Run("click GameWindow_ShopGold/CloseBtn");

        // Confirming the rate dialog credits 2000 gold between 290 and 310 frames later; the gold
        // label lags behind and shows the new balance within the next 100 frames.
        Run("click RateBtn", "click ConfirmBtn", "frames 290");
        Assert.Equal(0, GameDate.goldCount);
        Run("frames 20");
        Assert.Equal(2000, GameDate.goldCount);
        Assert.DoesNotContain("count: 2000", Screen());
        Run("frames 100");
        Assert.Contains("GoldPlusBtn/count: 2000", Screen());
        // A second rating gives nothing while the rate flag is saved; after saveRateApp(false)
        // another 2000 arrives even though the player has moved on into a level.
        Run("click RateBtn", "click ConfirmBtn", "frames 400");
        Assert.Equal(2000, GameDate.goldCount);
        GameDate.saveRateApp(false);
        Run("click RateBtn", "click ConfirmBtn", "click NormalBtn", "click Level_1/LevelBtn", "frames 400");
        Assert.Equal("Scene_Game_Sport", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(4000, GameDate.goldCount);
    }
}

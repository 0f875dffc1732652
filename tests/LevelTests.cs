/*
 * Plays normal levels end to end, with Play to drag the aim and wait out each shot, and Run for
 * clicks and frames. The tests follow the level's windows (goals, pass, game over, one more arrow,
 * better bow, end of tutorial) and check the gold, locks and records left behind, with Relaunch to
 * confirm what was saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Normal levels played from the hall, as a person plays them.</summary>
public class LevelTests : GameTest
{
    [Fact]
    public void ALevelPlayedWellPassesAndUnlocksTheNext()
    {
        OpenLevel(1);
        Assert.Contains("GameWindow_OpenGame/Task3: More Than 10 Rings", Screen());
        Play.Begin();
        Play.ShootAtTheCentre();
        // A level starts with 3 arrows; a shot uses one, an 11 gives back 2, and a 9 or 10 gives
        // back 1, so a first hit of 10 leaves 3.
        int ring = CameraController.instance.currentArrowScore;
        Assert.Equal(3 - 1 + (ring == 11 ? 2 : ring >= 9 ? 1 : 0), GameController.instance.arrow_InitCount);
        // Up to 8 more centre shots, stopping once the pass window appears; the target found by
        // name is the one the model controller reports on every shot.
        for (int shot = 0; shot < 8 && GameObject.Find("GameWindow_PassLevel") == null; shot++)
        {
            Play.ShootAtTheCentre();
            Assert.Equal(GameObject.Find("BaHuanBan").transform, GameController.instance._modelController.GetBaHuanBan());
            Frames(60);
        }
        string screen = Screen();
        Assert.Contains("GameWindow_PassLevel", screen);
        Assert.Contains("GameWindow_PassLevel/TotalScore: " + GameDate.currentScoreGet, screen);
        Assert.True(GameDate.currentScoreGet >= 18);
        Assert.True(GameDate.more_Than_9_Rings >= 1);
        // The coins won are read from the WinCoins label; they exceed 18 and equal the whole
        // balance, since gold started at 0.
        int coins = int.Parse(screen.Split("WinCoins: ")[1].Split('\n')[0]);
        Assert.True(coins > 18);
        Assert.Equal(coins, GameDate.goldCount);
        // At least two stars, and the final score is saved as level 1's record.
        Assert.True(GameDate.LevelStarCount[0] >= 2);
        Assert.Equal(GameDate.currentScoreGet, GameDate.Record[0]);

        // NextLevelBtn goes straight to level 2's goals window; after a relaunch level 2 is listed
        // without a lock and the coins are still there.
        Run("click NextLevelBtn", "frames 2");
        Assert.Equal(2, GameDate.whichLevel);
        Assert.Contains("GameWindow_OpenGame/LevelTitle: Level 2", Screen());
        Relaunch();
        Run("click NormalBtn", "frames 1");
        Assert.Contains("Level_2/LevelBtn/level: 2\n", Screen());
        Assert.Equal(coins, GameDate.goldCount);
    }

    [Fact]
    public void MissedArrowsOfferOneMoreArrowForGoldThenEndTheLevel()
    {
        OpenLevel(1);
        Play.Begin();
        // A shot 5 to the side misses, leaving 2 arrows and one counted miss.
        Play.Shoot(new Vector2(5, 0));
        Assert.Contains("Arrow_InitCount: 2", Screen());
        Assert.Equal(1, GameDate.missed_Arrows_Less_Than);
        // A shot 5 low also misses, and the arrow comes to rest below a height of 0.6.
        Play.Shoot(new Vector2(0, -5));
        Assert.Equal(2, GameDate.missed_Arrows_Less_Than);
        Assert.True(PlayerAnimationCtroller.instance.currentArrow.transform.position.y < 0.6f);
        // The third miss leaves no arrows and brings up an offer of one more arrow for 100 gold.
        Play.Shoot(new Vector2(5, 0));
        Assert.Contains("GameWindow_DialogeBuyOneMoreArrow", Screen());
        Assert.Contains("GameWindow_DialogeBuyOneMoreArrow/cost: 100", Screen());

        // With 0 gold, confirming opens a second dialog, and cancelling it returns to the offer.
        Run("click GameWindow_DialogeBuyOneMoreArrow/ConfirmBtn");
        Assert.Contains("GameWindow_Dialoge,", Screen());
        Run("click GameWindow_Dialoge/CancelBtn");
        // With 500 gold the purchase takes 100 and gives one arrow; missing with it ends the level
        // with 10 coins (400 to 410), and level 2 stays locked.
        GameDate.saveGoldCount(500);
        Run("click GameWindow_DialogeBuyOneMoreArrow/ConfirmBtn", "frames 30");
        Assert.Equal(400, GameDate.goldCount);
        Assert.Equal(1, GameController.instance.arrow_InitCount);
        Play.Shoot(new Vector2(5, 0));
        Run("frames 200");
        string screen = Screen();
        Assert.Contains("GameWindow_GameOver", screen);
        Assert.Contains("GameWindow_GameOver/WinCoins: 10", screen);
        Assert.Equal(410, GameDate.goldCount);
        Assert.True(GameDate.level_Lock[1]);

        // Retry restores 3 arrows and reopens the goals window; declining the offer after three
        // misses also ends in game over and pays another 10 (420).
        Run("click GameWindow_GameOver/RetryBtn");
        Assert.Contains("windows: GameWindow_InGame, GameWindow_OpenGame", Screen());
        Assert.Equal(3, GameController.instance.arrow_InitCount);
        Play.Begin();
        for (int shot = 0; shot < 3; shot++) Play.Shoot(new Vector2(5, 0));
        Run("click GameWindow_DialogeBuyOneMoreArrow/CancelBtn", "frames 200");
        Assert.Contains("GameWindow_GameOver", Screen());
        Assert.Equal(420, GameDate.goldCount);

        // With 40 gold, below the 100 price, and an ads count of 4 saved, confirming opens the
        // dialog, and cancelling it keeps gold at 40 with the offer still open.
        GameDate.saveGoldCount(40);
        GameDate.saveadsCount(4);
        Run("click GameWindow_GameOver/RetryBtn");
        Play.Begin();
        for (int shot = 0; shot < 3; shot++) Play.Shoot(new Vector2(5, 0));
        Run("click GameWindow_DialogeBuyOneMoreArrow/ConfirmBtn", "click GameWindow_Dialoge/CancelBtn", "frames 30");
        Assert.Contains("windows: GameWindow_InGame, GameWindow_DialogeBuyOneMoreArrow\n", Screen());
        Assert.Equal(40, GameDate.goldCount);
        // Confirming the dialog this time leads, while the rate flag is unset, to another dialog
        // 200 frames later; confirming that one ends the game with 10 coins (40 to 50).
        Run("click GameWindow_DialogeBuyOneMoreArrow/ConfirmBtn", "click GameWindow_Dialoge/ConfirmBtn", "frames 200");
        Assert.False(GameDate.WhetherHasRateApp);
        Assert.Contains("windows: GameWindow_InGame, GameWindow_Dialoge\n", Screen());
        Run("click GameWindow_Dialoge/ConfirmBtn", "frames 30");
        Assert.Contains("GameWindow_GameOver", Screen());
        Assert.Equal(50, GameDate.goldCount);
        // Back in the hall, gold rises by 2000 within 200 frames, the same amount the rate reward
        // gives in HallTests.
        Run("click GameWindow_GameOver/MenuBtn", "frames 110");
        Assert.Equal("Scene_Hall", SceneManager.GetActiveScene().name);
        Run("frames 200");
        Assert.Equal(2050, GameDate.goldCount);
    }

    [Fact]
    public void PauseResumesRetriesAndReturnsToTheMenu()
    {
        OpenLevel(1);
        Play.Begin();
        // The pause window is shown 40 frames after PauseBtn, and ResumeBtn sets the state back to
        // NormalLevel at once.
        Run("click PauseBtn", "frames 40");
        Assert.Contains("GameWindow_Pause", Screen());
        Assert.Equal(GameState.State.Pause, GameState.state);
        Run("click ResumeBtn");
        Assert.Equal(GameState.State.NormalLevel, GameState.state);
        Assert.DoesNotContain("GameWindow_Pause", Screen());
        Play.ShootAtTheCentre();
        Assert.True(GameDate.currentScoreGet > 0);
        // Retry from pause clears the score and reopens the goals window; OkBtn starts the level
        // again so that the menu can be reached through pause.
        Run("click PauseBtn", "frames 40", "click RetryBtn");
        Assert.Equal(0, GameDate.currentScoreGet);
        Assert.Contains("windows: GameWindow_InGame, GameWindow_OpenGame", Screen());
        Run("click OkBtn", "click PauseBtn", "frames 40", "click MenuBtn", "frames 110");
        Assert.Equal("Scene_Hall", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WithTheFirstBowAGravityLevelDropsTheArrowAndOffersABetterBow()
    {
        // Level 34 uses gravity, and with bow 0 it shows the bow-not-good warning.
        OpenLevel(34);
        Assert.True(GameController.instance.isGravityOn);
        Assert.Contains("WarningContainer/BowNotGood", Screen());
        Play.Begin();
        // A centre aim falls short: the arrow ends low and in front of the target, a miss is
        // counted, and the better-bow offer appears; OK returns to the hall with the shop open on
        // the bow tab.
        Play.ShootAtTheCentre();
        Transform arrow = PlayerAnimationCtroller.instance.currentArrow.transform;
        Assert.True(arrow.position.y < 0.5f);
        Assert.True(arrow.position.z < GameController.instance._model.transform.position.z);
        Assert.Equal(1, GameDate.missed_Arrows_Less_Than);
        Assert.Contains("GameWindow_DialogeBuyBetterBow", Screen());
        Run("click GameWindow_DialogeBuyBetterBow/OkBtn", "frames 110");
        Assert.Equal("Scene_Hall", SceneManager.GetActiveScene().name);
        Assert.Contains("GameWindow_Shop, GameWindow_Bow", Screen());
    }

    [Fact]
    public void TheTutorialIsOnePracticeArrowThenTheHall()
    {
        // A fresh launch starts the tutorial; a tap moves it from step 1 to step 2, and one centre
        // shot ends it and clears the first-play flag, so both OK and the next launch lead to the
        // hall.
        Launch();
        Assert.Equal(GameState.State.Tutorial, GameState.state);
        Assert.Contains("WarningContainer/step1", Screen());
        Run("touch began 240 400", "frames 1", "touch ended 240 400", "frames 5");
        Assert.Contains("WarningContainer/step2", Screen());
        Play.ShootAtTheCentre();
        Assert.Contains("GameWindow_DialogeTutorialIsOver", Screen());
        Assert.False(GameDate.readFirstPlay());
        Run("click OkBtn", "frames 110");
        Assert.Equal("Scene_Hall", SceneManager.GetActiveScene().name);
        Relaunch();
        Assert.Equal("Scene_Hall", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AMovingTargetInTheWindIsShotWhenTheTimerRunsOut()
    {
        // Level 15 shows wind and a target that moves or turns; while the touch is held the player
        // stays in Play for 590 frames, and within 120 more the shot goes off by itself, using one
        // arrow (3 to 2).
        OpenLevel(15);
        Play.Begin();
        Assert.Contains("WindPart/WindValue", Screen());
        BaHuanCenterMoveController target = GameController.instance._modelController;
        Vector3 at = target._moveTarget.localPosition;
        Vector3 turned = target._rotateParent.localEulerAngles;
        Run("touch began 240 400", "frames 590");
        Assert.Equal(PlayerState.State.Play, PlayerState.state);
        Assert.True(at != target._moveTarget.localPosition || turned != target._rotateParent.localEulerAngles);
        Run("frames 120");
        Assert.Equal(PlayerState.State.Over, PlayerState.state);
        Assert.Equal(2, GameController.instance.arrow_InitCount);
        Run("touch ended 240 400");
    }
}

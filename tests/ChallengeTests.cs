/*
 * Plays challenge levels from the hall's list: one passed, one failed and the last one.
 * OpenChallenge unlocks later levels in the save before launching, then clicks through and runs
 * frames until the challenge scene and state are up. Each test then shoots through Play and reads
 * the results from GameDate and the screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Challenge levels played from the hall's challenge list.</summary>
public class ChallengeTests : GameTest
{
    static void OpenChallenge(int level)
    {
        if (level > 1) GameDate.saveLevelChallenge_Locks(level);
        LaunchToHall();
        Run("click ChallengeBtn", "click Level_" + level + "/LevelBtn", "frames 112");
        Assert.Equal("Scene_Game_Challenge_Sport", SceneManager.GetActiveScene().name);
        Assert.Equal(GameState.State.ChallengeLevel, GameState.state);
    }

    [Fact]
    public void AChallengePlayedWellUnlocksTheNextOne()
    {
        OpenChallenge(1);
        Assert.Contains("GameWindow_OpenGame/Task1Value: 25", Screen());
        Play.Begin();
        for (int shot = 0; shot < 5; shot++) Play.ShootAtTheCentre();
        Run("frames 200");
        string screen = Screen();
        Assert.Contains("GameWindow_PassLevel", screen);
        Assert.True(GameDate.currentScoreGet >= 25, screen);
        Assert.False(GameDate.levelChallenge_Lock[1]);
        // A pass pays 25 plus 10 for each point above the target, so a score of 30 pays 25 + 5 ×
        // 10 = 75.
        int coins = 25 + (GameDate.currentScoreGet - 25) * 10;
        Assert.Contains("GameWindow_PassLevel/WinCoins: " + coins + "\n", screen);
        Assert.Equal(coins, GameDate.goldCount);
        Run("click NextLevelBtn", "frames 2");
        Assert.Equal(2, GameDate.whichLevel);
        Assert.Contains("GameWindow_OpenGame/LevelTitle: Level 2", Screen());
        // After a relaunch on the same saves, the challenge list is expected to show level 2's
        // button.
        Relaunch();
        Run("click ChallengeBtn", "frames 1");
        Assert.Contains("Level_2/LevelBtn/level: 2\n", Screen());
    }

    [Fact]
    public void MissedChallengeEndsInGameOverWithTheLoseCoins()
    {
        GameDate.saveadsCount(4);
        OpenChallenge(1);
        Play.Begin();
        Run("click PauseBtn", "frames 40");
        Assert.Contains("GameWindow_Pause", Screen());
        // Resume must put the state back to ChallengeLevel.
        Run("click ResumeBtn");
        Assert.Equal(GameState.State.ChallengeLevel, GameState.state);
        for (int shot = 0; shot < 5; shot++) Play.Shoot(new Vector2(5, 0));
        Run("frames 200", "click GameWindow_Dialoge/ConfirmBtn", "frames 30");
        // The lose path pays 10 coins and leaves challenge 2 locked.
        Assert.Contains("GameWindow_GameOver/WinCoins: 10\n", Screen());
        Assert.Equal(10, GameDate.goldCount);
        Assert.True(GameDate.levelChallenge_Lock[1]);
        Run("click GameWindow_GameOver/RetryBtn");
        Assert.Equal(5, C_GameController.instance.arrow_MaxCount);
        Run("click OkBtn", "click PauseBtn", "frames 40", "click MenuBtn", "frames 110");
        Assert.Equal("Scene_Hall", SceneManager.GetActiveScene().name);
        // Gold is checked again after the hall has run more frames, and 10 becomes 2010.
        Run("frames 200");
        Assert.Equal(2010, GameDate.goldCount);
    }

    [Fact]
    public void TheLastChallengeLoadsAndPlays()
    {
        OpenChallenge(150);
        Assert.Contains("Score_Target: 56", Screen());
        Play.Begin();
        Play.ShootAtTheCentre();
        // One centre shot scores at least 9, and the last challenge allows 6 arrows.
        Assert.True(GameDate.currentScoreGet >= 9);
        Assert.Equal(6, C_GameController.instance.arrow_MaxCount);
    }
}

/*
 * Opens level 1 from the hall and works the live controllers directly, through reflection where
 * members are private. This pins rules that are hard to reach by playing: ring points by distance,
 * wind force per arrow, the leftover-arrow bonus, gravity by level and bow, and the count-up of
 * the shown score and arrows.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules a normal level rests on, in a level as the hall opens it.</summary>
public class LevelRulesTests : GameTest
{
    /// <summary>
    /// Sets the private flag_scoreJudgeAddOnce to true before each call to the private judgeRings
    /// and returns only the change in currentScore, so the hit counters build up across calls while
    /// each result stays one hit's points.
    /// </summary>
    static int Ring(float distance)
    {
        PlayerAnimationCtroller player = PlayerAnimationCtroller.instance;
        typeof(PlayerAnimationCtroller).GetField("flag_scoreJudgeAddOnce", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, true);
        int before = player.camCtrl.currentScore;
        typeof(PlayerAnimationCtroller).GetMethod("judgeRings", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(player, new object[] { distance, Vector3.zero });
        return player.camCtrl.currentScore - before;
    }

    [Fact]
    public void RingBandsEndAtTheirEdges()
    {
        OpenLevel(1);
        // Each band includes its outer edge: 0.03 scores 11, 0.031 already 10, 0.06 still 10, and
        // 0.6 still 1, while 0.601 scores nothing.
        Assert.Equal(11, Ring(0.03f));
        Assert.Equal(10, Ring(0.031f));
        Assert.Equal(10, Ring(0.06f));
        Assert.Equal(9, Ring(0.12f));
        Assert.Equal(4, Ring(0.42f));
        Assert.Equal(3, Ring(0.495f));
        Assert.Equal(1, Ring(0.6f));
        Assert.Equal(0, Ring(0.601f));
        // Of the eight hits (11, 10, 10, 9, 4, 3, 1, 0), one was a bull's eye, three scored 10 or
        // more and four scored 9 or more.
        CameraController cam = CameraController.instance;
        Assert.Equal(1, cam.hit_TheBullEyeCount);
        Assert.Equal(3, cam.moreThan_10RingsCount);
        Assert.Equal(4, cam.moreThan_9RingsCount);
    }

    [Fact]
    public void WindPushesLessForBetterArrows()
    {
        OpenLevel(1);
        PlayerAnimationCtroller player = PlayerAnimationCtroller.instance;
        // With arrow 2, a force range of 3.5 becomes a working force of 0.075, and -3.5 gives
        // -0.075; arrow 7 removes wind entirely.
        player.wind_forceRange = 3.5f;
        GameDate.arrowEquipped = 2;
        // The working force is recomputed by changeArrow, so it is called after each change of
        // range or arrow.
        player.changeArrow();
        Assert.Equal(0.075f, player.wind_WorkForce, 5);
        player.wind_forceRange = -3.5f;
        player.changeArrow();
        Assert.Equal(-0.075f, player.wind_WorkForce, 5);
        GameDate.arrowEquipped = 7;
        player.changeArrow();
        Assert.Equal(0f, player.wind_WorkForce);
    }

    [Fact]
    public void LeftoverArrowsAddOnlyWhenTheGoalIsMet()
    {
        OpenLevel(1);
        GameController game = GameController.instance;
        // At 17, below level 1's goal, clearing the leftover arrows adds nothing but still zeroes
        // the arrow count.
        GameDate.currentScoreGet = 17;
        game.clearArrowCount();
        Assert.Equal(17, GameDate.currentScoreGet);
        Assert.Equal(0, game.arrow_InitCount);

        // After retry restores three arrows, 18 meets the goal, and the three leftover arrows add
        // 30 (18 to 48); a second clear with the count set to 2 leaves 48.
        game.retry();
        GameDate.currentScoreGet = 18;
        game.clearArrowCount();
        Assert.Equal(48, GameDate.currentScoreGet);
        game.arrow_InitCount = 2;
        game.clearArrowCount();
        Assert.Equal(48, GameDate.currentScoreGet);
    }

    [Fact]
    public void GravityFollowsTheLevelBandAndTheBow()
    {
        OpenLevel(1);
        GameController game = GameController.instance;
        Assert.False(game.isGravityOn);
        (int level, int bow, bool on, float distance)[] cases =
            { (33, 0, false, 0), (34, 0, true, 15), (66, 1, false, 0), (67, 1, true, 30), (100, 3, true, 35), (118, 4, true, 38), (132, 5, false, 0) };
        // Each case presets the flag to the opposite of the expected value, so gravityValueReset
        // has to set it, and checks the distance when gravity is on: 33 and 66 are off, 34 and 67
        // give 15 and 30, 100 and 118 give 35 and 38, and 132 with bow 5 is off.
        foreach (var c in cases)
        {
            GameDate.whichLevel = c.level;
            GameDate.gongEquipped = c.bow;
            game.isGravityOn = !c.on;
            game.gravityValueReset();
            Assert.Equal(c.on, game.isGravityOn);
            if (c.on) Assert.Equal(c.distance, game.gravityValueDistance);
        }
    }

    [Fact]
    public void ShownScoreAndArrowsCountUpFrameByFrame()
    {
        OpenLevel(1);
        // The score label counts up from 0: 4 after 4 frames and 10 after 12; the arrow label,
        // raised from 3 to 4, still shows 3 after 4 frames and 4 after 8.
        GameDate.currentScoreGet = 10;
        GameSceneUIManager.instance.ChangeScore();
        Frames(4);
        Assert.Contains("Score_CurrentGet: 4\n", Screen());
        Frames(8);
        Assert.Contains("Score_CurrentGet: 10\n", Screen());
        GameController.instance.arrow_InitCount += 1;
        Frames(4);
        Assert.Contains("Arrow_InitCount: 3\n", Screen());
        Frames(4);
        Assert.Contains("Arrow_InitCount: 4\n", Screen());
    }
}

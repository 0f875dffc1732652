/*
 * Calls GameDate's judging methods right after a launch, with whichLevel set by hand, then reads
 * the saved locks, stars, passed index and records back. The tests pin the pass marks, what sets
 * the star flags for each level, and that stars and records keep only the best result.
 */
using Xunit;

/// <summary>GameDate's judging of a level on the real table rows.</summary>
public class JudgeTests : GameTest
{
    [Fact]
    public void APassUnlocksTheNextLevelAndKeepsTheBestStarsAndRecord()
    {
        Launch();
        GameDate.whichLevel = 1;
        // Level 1 with a score of 20 passes: level 2 unlocks, passed index 0 is saved, and two
        // stars and a record of 20 are stored.
        Assert.True(GameDate.judgeWhetherPassCurrentLevel(1, 20, 1, 0, 0, 0));
        Assert.False(GameDate.readLevel_Locks()[1]);
        Assert.Equal(0, GameDate.readLevelPassed());
        Assert.Equal(2, GameDate.readLevel_StarCount()[0]);
        Assert.True(GameDate.newRecord);
        Assert.Equal(20, GameDate.readRecord()[0]);

        // A replay with the same score passes again but sets no new record, and the two saved
        // stars stay.
        Assert.True(GameDate.judgeWhetherPassCurrentLevel(1, 20, 0, 0, 0, 0));
        Assert.False(GameDate.newRecord);
        Assert.Equal(2, GameDate.readLevel_StarCount()[0]);

        // A score of 17 fails whatever the other counts are: the record stays 20 and level 3 stays
        // locked.
        Assert.False(GameDate.judgeWhetherPassCurrentLevel(1, 17, 3, 3, 0, 3));
        Assert.Equal(20, GameDate.readRecord()[0]);
        Assert.True(GameDate.readLevel_Locks()[2]);
    }

    [Fact]
    public void StarsFollowTheLevelsGoals()
    {
        Launch();
        // Level 1: a 9-ring goal, then a 10-ring goal.
        GameDate.whichLevel = 1;
        // With these counts level 1 earns both goal stars.
        GameDate.judgeWhetherPassCurrentLevel(1, 18, 0, 1, 5, 0);
        Assert.True(GameDate.star_no2 && GameDate.star_no3);
        // Level 2: only a 10-ring goal, then the missed arrows.
        GameDate.whichLevel = 2;
        // Level 2 earns its 10-ring star here but not its missed-arrows star.
        GameDate.judgeWhetherPassCurrentLevel(2, 18, 0, 1, 2, 0);
        Assert.True(GameDate.star_no2);
        Assert.False(GameDate.star_no3);
        // Level 3: neither, so the missed arrows and then the bull's eye.
        GameDate.whichLevel = 3;
        // Level 3 earns both stars, so three stars are saved at index 2.
        GameDate.judgeWhetherPassCurrentLevel(3, 18, 0, 0, 1, 1);
        Assert.True(GameDate.star_no2 && GameDate.star_no3);
        Assert.Equal(3, GameDate.readLevel_StarCount()[2]);
    }

    [Fact]
    public void WhilePausedTheMissedArrowsStarIsNotShown()
    {
        Launch();
        GameDate.whichLevel = 2;
        GameState.state = GameState.State.NormalLevel;
        // Outside pause, this call sets level 2's goal stars but not the first star.
        GameDate.judgeCurrentLevelStarBool(2, 0, 0, 1, 0, 0);
        Assert.False(GameDate.star_no1);
        Assert.True(GameDate.star_no2 && GameDate.star_no3);
        // In Pause the missed-arrows star is withheld: star_no3 for level 2, and star_no2 for
        // level 3.
        GameState.state = GameState.State.Pause;
        GameDate.judgeCurrentLevelStarBool(2, 0, 0, 1, 0, 0);
        Assert.False(GameDate.star_no3);
        GameDate.whichLevel = 3;
        GameDate.judgeCurrentLevelStarBool(3, 0, 0, 0, 0, 0);
        Assert.False(GameDate.star_no2);
    }

    [Fact]
    public void AChallengePassUnlocksTheNextChallenge()
    {
        Launch();
        GameDate.whichLevel = 1;
        // Challenge 1 needs 25: 24 fails in both judging methods and keeps challenge 2 locked,
        // while 25 unlocks it and saves passed index 0.
        Assert.False(GameDate.judgeWhetherPassCurrentLevelChallenge(1, 24));
        Assert.True(GameDate.readLevelChallenge_Locks()[1]);
        Assert.False(GameDate.judgeWhetherPassCurrentLevelChallengeInGame(1, 24));
        Assert.True(GameDate.judgeWhetherPassCurrentLevelChallenge(1, 25));
        Assert.False(GameDate.readLevelChallenge_Locks()[1]);
        Assert.Equal(0, GameDate.readLevelChallengePassed());
    }
}

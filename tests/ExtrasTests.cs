/*
 * Exercises scripts outside the main shooting flow: balloon shapes and hits, board hit effects and
 * arrow trails, GameDate's saved records, the math helpers and scenery components. The balloon and
 * effect tests open level 1 first, and the balloon test builds its own BalloonCreator. The record,
 * math and scenery tests launch nothing; they call static methods or step the frame loop directly.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Balloons, hit effects and trails in a level; the saved records; the math helpers; the
/// scenery scripts under the player loop.</summary>
public class ExtrasTests : GameTest
{
    static void OpenLevelOne()
    {
        OpenLevel(1);
        Play.Begin();
    }

    static BalloonCreator Balloons()
    {
        // The creator's own transform is the storage, so created balloons become its children. The
        // nine prefabs take ball types 0, 1 and 2 in turn.
        GameObject creator = new GameObject("BalloonCreator");
        BalloonCreator balloons = creator.AddComponent<BalloonCreator>();
        balloons.balloonStorage = creator.transform;
        balloons.balloonPerfab = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            GameObject prefab = Engine.Prefab(new GameObject("Balloon_" + i));
            prefab.AddComponent<BoxCollider>().isTrigger = true;
            prefab.AddComponent<Balloon>().ballType = (BallType)(i % 3);
            balloons.balloonPerfab[i] = prefab;
        }
        balloons.reset();
        return balloons;
    }

    [Fact]
    public void BalloonsFormTheirShapesAndAHitOneAddsItsCoins()
    {
        OpenLevelOne();
        BalloonCreator balloons = Balloons();
        // Each shape places nine balloons around the given point. The O shape's first balloon sits
        // 2.3 above that point, at the same depth.
        balloons.createBalloon(BalloonCreator.Type_Oshape, new Vector3(0, 0, 2));
        Assert.Equal(9, balloons.transform.childCount);
        Assert.Equal(new Vector3(0, 2.3f, 2), balloons.transform.GetChild(0).localPosition);
        Assert.Equal(0.916f, balloons.transform.GetChild(2).localPosition.x, 3);
        Assert.Equal(-0.876f, balloons.transform.GetChild(6).localPosition.x, 3);
        balloons.destroyAllBalloon();
        // Destruction takes effect at the end of a frame, so the child count is read after one
        // frame.
        Frames(1);
        Assert.Equal(0, balloons.transform.childCount);

        balloons.createBalloon(BalloonCreator.Type_Xshape, new Vector3(0, 0, 2));
        Assert.Equal(9, balloons.transform.childCount);
        Assert.Equal(new Vector3(1.4f, 1.5f, 2), balloons.transform.GetChild(4).localPosition);
        Assert.Equal(new Vector3(-1.4f, 1.5f, 2), balloons.transform.GetChild(8).localPosition);
        balloons.destroyAllBalloon();
        Frames(1);
        balloons.createBalloon(BalloonCreator.Type_Tianshape, new Vector3(0, 0, 2));
        Assert.Equal(new Vector3(1, 1.5f, 2), balloons.transform.GetChild(8).localPosition);

        Transform target = balloons.transform.GetChild(0);
        // Ball types 0, 1 and 2 are worth 30, 20 and 10.
        int coins = new[] { 30, 20, 10 }[(int)target.GetComponent<Balloon>().ballType];
        // An arrow placed one unit short of the balloon on z enters it within ten frames. The hit
        // adds that balloon's coins to the score and removes the balloon.
        Arrow arrow = UnityEngine.Object.Instantiate(PlayerAnimationCtroller.instance.arrowObj[0], target.position - new Vector3(0, 0, 1), Quaternion.identity).GetComponent<Arrow>();
        int before = GameDate.currentScoreGet;
        Frames(10);
        Assert.True(arrow.flag_enterBalloon);
        Assert.Equal(before + coins, GameDate.currentScoreGet);
        Assert.Equal(8, balloons.transform.childCount);
    }

    [Fact]
    public void BoardHitsLeavePooledEffectsAndArrowsTrailTheEquippedProp()
    {
        GameDate.saveDaoju_TexiaoEquipped(2);
        OpenLevelOne();
        Play.ShootAtTheCentre();
        Transform board = GameController.instance._modelController.GetBaHuanBan();
        // A board hit shows the HitEffect active, just off the board's face and turned 270° about
        // x. The arrow stuck in the board carries the equipped trail, ArrowEffect_2.
        Transform effect = GameUtility.FindDeepChild(board.gameObject, "HitEffect");
        Assert.True(effect.gameObject.activeSelf);
        Assert.Equal(-0.003f, effect.localPosition.z, 4);
        Assert.Equal(270f, effect.localEulerAngles.x, 2);
        Transform arrow = GameUtility.FindDeepChild(board.gameObject, "Arrow_0(Clone)");
        Assert.Equal(-0.13f, GameUtility.FindDeepChild(arrow.gameObject, "ArrowEffect_2(Clone)").localPosition.z, 4);

        // Retry returns the effect to its pool: inactive, and parented under the pool manager.
        GameController.instance.retry();
        Assert.False(effect.gameObject.activeSelf);
        Assert.Same(HitEffectSpawnPoolManager.instance.transform, effect.parent);
    }

    [Fact]
    public void SavedRecordsReadBackByTheirRules()
    {
        // The daily key ends in the day of the month, and a stored 0 reads as a first start.
        PlayerPrefs.SetInt(GameDate.EveryDayFirstStart_Name + DateTime.Now.Day, 0);
        Assert.True(GameDate.readEveryDayFirstStart());
        GameDate.saveEveryDayFirstStart(false);
        Assert.False(GameDate.readEveryDayFirstStart());

        // The day count keeps a saved 4 when the last landing is dated yesterday. It reads 1 when
        // there is no landing, a landing today, or one two days back.
        GameDate.saveShowWhichDay(4);
        Assert.False(GameDate.readLastDayLanding());
        Assert.Equal(1, GameDate.readShowWhichDay());
        GameDate.saveLastDayLanding();
        GameDate.saveShowWhichDay(4);
        Assert.False(GameDate.readLastDayLanding());
        PlayerPrefs.SetString(GameDate.LastDayLanding_Name, DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        GameDate.saveShowWhichDay(4);
        Assert.True(GameDate.readLastDayLanding());
        Assert.Equal(4, GameDate.readShowWhichDay());
        PlayerPrefs.SetString(GameDate.LastDayLanding_Name, DateTime.Now.AddDays(-2).ToString("yyyyMMdd"));
        Assert.False(GameDate.readLastDayLanding());
        Assert.Equal(1, GameDate.readShowWhichDay());

        Assert.False(GameDate.checkOrderSuccess("GPA.7"));
        GameDate.saveOrder("GPA.7");
        Assert.True(GameDate.checkOrderSuccess("GPA.7"));

        GameDate.saveLevelChallengePassed(1);
        GameDate.saveLevelChallengePassed(3);
        Assert.Equal(0, GameDate.readLevelChallengePassed());

        // Unlocking level 40 opens index 39 and leaves index 38 locked.
        GameDate.saveLevel_Locks(40);
        Assert.False(GameDate.level_Lock[39]);
        Assert.True(GameDate.level_Lock[38]);
    }

    [Fact]
    public void MathHelpersKeepTheirEdges()
    {
        // Five draws from 3 to 8 give each of 3 to 7 once, so the upper bound is excluded. A count
        // of 0 gives null.
        int[] nums = MyMathTools.getRandomNums(3, 8, 5);
        Assert.Equal(new[] { 3, 4, 5, 6, 7 }, nums.OrderBy());
        Assert.Null(MyMathTools.getRandomNums(0, 5, 0));
        Assert.Equal(-1, MyMathTools.RandomIndexInArray(null));
        Assert.Equal(0, MyMathTools.RandomIndexInArray(new[] { 4 }));
        // With entries 0, 5 and 0, only index 1 can come out; null gives -1.
        Assert.Equal(1, MyMathTools.RandomIndexInArray(new[] { 0, 5, 0 }));
        Assert.Equal(4, MyMathTools.ProtectValue(3, 2, 10));
        Assert.Equal(2, MyMathTools.ProtectValue(3, 2, 4));
        Assert.Equal(29, MyMathTools.GetFrameByTime(0.99f));
        // Only the last extension is cut, and a name with no dot stays as it is.
        Assert.Equal("a.b", MyMathTools.TrimExtension("a.b.txt"));
        Assert.Equal("abc", MyMathTools.TrimExtension("abc"));
        Vector3 hit = MyMathTools.GetIntersectionOfRayAndPlane(new Ray(new Vector3(1, 5, 2), new Vector3(0, -1, 0)), new Plane(Vector3.up, Vector3.zero));
        Assert.Equal(new Vector3(1, 0, 2), hit);
        Assert.True(MathUtil.getRandomNum(1000f, 2000f) >= 1000f);
        for (int i = 0; i < 50; i++)
        {
            // Fifty tries keep a lucky pass from hiding a wrong result at 0 or 1.
            Assert.False(MathUtil.isProbalityTrue(0f));
            Assert.True(MathUtil.isProbalityTrue(1f));
        }
    }

    [Fact]
    public void SceneryTurnsFloatsAndSwitchesSpeed()
    {
        GameObject sky = new GameObject("sky");
        sky.AddComponent<skyRotate>();
        GameObject cloud = new GameObject("cloud");
        cloud.transform.localPosition = new Vector3(1, 2, 3);
        cloud.AddComponent<FuDongEffect>();
        C_ModelRoateController model = new GameObject("model").AddComponent<C_ModelRoateController>();
        model.Init(true, 10f, MoveType.Rotate);
        FieldInfo speed = typeof(C_ModelRoateController).GetField("rotateSpeed", BindingFlags.NonPublic | BindingFlags.Instance);

        Frames(130);
        // The sky turns 0.5° per second, so 130 frames at 60 per second give about 1.083°.
        Assert.Equal(130 / 60f * 0.5f, sky.transform.eulerAngles.y, 3);
        Vector3 drift = cloud.transform.localPosition - new Vector3(1, 2, 3);
        // The cloud drifts up to 0.6 on x and y, and not at all on z.
        Assert.True(drift.magnitude > 0 && Mathf.Abs(drift.x) <= 0.6f && Mathf.Abs(drift.y) <= 0.6f && drift.z == 0);
        // The speed reads 7 at 130 frames and reaches the 10 given to Init by 250 frames.
        Assert.Equal(7f, (float)speed.GetValue(model), 3);
        Frames(120);
        Assert.Equal(10f, (float)speed.GetValue(model), 3);

        // Once the state is Pause, the cloud stays where it is.
        GameState.state = GameState.State.Pause;
        Vector3 held = cloud.transform.localPosition;
        Frames(30);
        Assert.Equal(held, cloud.transform.localPosition);
    }
}

/*
 * Works GameDate's PlayerPrefs saves directly, without a launch: defaults, how flags are stored,
 * clamping of out-of-range values and the rules for level records. It also checks two helpers,
 * MathUtil.getRandomNums and GameUtility.FindDeepChild, with a local sort extension used to
 * compare the random output.
 */
using UnityEngine;
using Xunit;

/// <summary>GameDate's saves, read back through PlayerPrefs.</summary>
public class SavesTests : GameTest
{
    [Fact]
    public void FlagsAreStoredInverted()
    {
        // With nothing saved the flags read true; saving false stores 1, so the stored int is the
        // inverse of the flag, and a missing key, read as 0, means on.
        Assert.True(GameDate.readSound());
        Assert.True(GameDate.readMusic());
        Assert.True(GameDate.readFirstStart());
        GameDate.saveSound(false);
        GameDate.saveMusic(false);
        GameDate.saveFirstStart(false);
        Assert.Equal(1, PlayerPrefs.GetInt(GameDate.Sound_Name, 0));
        Assert.Equal(1, PlayerPrefs.GetInt(GameDate.Music_Name, 0));
        Assert.Equal(1, PlayerPrefs.GetInt(GameDate.FirstStart_Name, 0));
        Assert.False(GameDate.readSound());
        Assert.False(GameDate.readMusic());
        Assert.False(GameDate.readFirstStart());
    }

    [Fact]
    public void SavedCountsAreClamped()
    {
        // Negative gold reads back as 0; the arrow index is held between 0 and 7, the bow at most
        // 5 and the shop part at most 4.
        GameDate.saveGoldCount(-5);
        Assert.Equal(0, GameDate.readGoldCount());
        GameDate.saveArrow(9);
        Assert.Equal(7, GameDate.readArrow());
        GameDate.saveArrow(-1);
        Assert.Equal(0, GameDate.readArrow());
        GameDate.saveGong(6);
        Assert.Equal(5, GameDate.readGong());
        GameDate.saveShopParts(5);
        Assert.Equal(4, GameDate.readShopParts());
    }

    [Fact]
    public void LevelRecordsFollowTheirRules()
    {
        // An index past the end is clamped, so 200 opens the last level at index 131, while 0
        // leaves level 2 locked.
        GameDate.unlock_level(0);
        GameDate.unlock_level(200);
        bool[] locks = GameDate.readLevel_Locks();
        Assert.False(locks[0]);
        Assert.False(locks[131]);
        Assert.True(locks[1]);

        // Once 1 is saved as passed, the later saves of 2 and 4 do not replace it.
        GameDate.saveLevelPassed(1);
        GameDate.saveLevelPassed(2);
        GameDate.saveLevelPassed(4);
        Assert.Equal(1, GameDate.readLevelPassed());

        // saveShowWhichDay returns the value it stores: 7 is kept, 9 becomes 2, and 2 reads back.
        Assert.Equal(7, GameDate.saveShowWhichDay(7));
        Assert.Equal(2, GameDate.saveShowWhichDay(9));
        Assert.Equal(2, GameDate.readShowWhichDay());
    }

    [Fact]
    public void RandomNumsAreDistinctAndInRange()
    {
        // Nine values from 0 to 9 cover 0 to 8 once each, so the upper bound is exclusive; a count
        // of 0, or more values than the range holds (4 from 0 to 3), gives null.
        int[] nums = MathUtil.getRandomNums(0, 9, 9);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }, nums.OrderBy());
        Assert.Null(MathUtil.getRandomNums(0, 9, 0));
        Assert.Null(MathUtil.getRandomNums(0, 3, 4));
    }

    [Fact]
    public void FindDeepChildReachesAnInactiveGrandchild()
    {
        // FindDeepChild searches through an inactive child to the grandchild, returns its
        // Transform or the component asked for, and null for an unknown name.
        GameObject root = new GameObject("root");
        GameObject child = new GameObject("child");
        child.transform.parent = root.transform;
        child.SetActive(false);
        GameObject grandchild = new GameObject("grandchild");
        grandchild.transform.parent = child.transform;
        UILabel label = grandchild.AddComponent<UILabel>();
        Assert.Same(grandchild.transform, GameUtility.FindDeepChild(root, "grandchild"));
        Assert.Same(label, GameUtility.FindDeepChild<UILabel>(root, "grandchild"));
        Assert.Null(GameUtility.FindDeepChild(root, "missing"));
    }
}

/// <summary>
/// Gives getRandomNums' output a fixed order so it can be compared with the expected array.
/// </summary>
static class ArrayOrder
{
    public static int[] OrderBy(this int[] values)
    {
        // The values are sorted in a copy, so the array passed in keeps its order.
        int[] copy = (int[])values.Clone();
        System.Array.Sort(copy);
        return copy;
    }
}

/*
 * Calls AndroidManager's handlers directly with the strings the Android layer would pass. It then
 * checks GameDate's flags, gold and saved orders, the screen text and the log. Every test launches
 * to the hall first, because the handlers run on the object that launch creates. The ad tests
 * expect every pending ad flag to be cleared after any ad result, and a reward only where a flag
 * asked for one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>AndroidManager's handlers, called by name as the Android layer calls them. Billing is a
/// stand-in, so only these tests' own calls report a purchase.</summary>
public class BridgeTests : GameTest
{
    /// <summary>
    /// Found on each call rather than cached, so it is the object of the current launch.
    /// </summary>
    static AndroidManager Bridge() { return GameObject.Find("AndroidManager").GetComponent<AndroidManager>(); }

    /// <summary>
    /// Sets all five ad flags, so a callback can be checked for clearing every one of them, not
    /// just the one it rewards.
    /// </summary>
    static void SetAdFlags()
    {
        GameDate.whetherShowDialogeIfLoadFailed = GameDate.whetherAddAdsReward = GameDate.whetherAdsCacheReady = true;
        GameDate.whetherAddFreeArrow = GameDate.whetherAddFreeUnlockCount = true;
    }

    static bool AnyAdFlag()
    {
        return GameDate.whetherShowDialogeIfLoadFailed || GameDate.whetherAddAdsReward || GameDate.whetherAdsCacheReady
            || GameDate.whetherAddFreeArrow || GameDate.whetherAddFreeUnlockCount;
    }

    [Fact]
    public void AdResultsClearTheFlagsAndRewardOnlyWhatWasAskedFor()
    {
        LaunchToHall();
        SetAdFlags();
        Bridge().receiveAdsSuccess("");
        Assert.False(AnyAdFlag());
        SetAdFlags();
        Bridge().receiveAdsFailed("");
        Assert.False(AnyAdFlag());
        SetAdFlags();
        Bridge().didVedioAdsClosed("");
        Assert.False(AnyAdFlag());

        // No reward is pending yet, so the 50 must not be added. The gold shop's free button then
        // asks for the reward, and the same call pays it.
        Bridge().receiveVedioAdsSuccess("50");
        Assert.Equal(0, GameDate.goldCount);
        Run("click GoldPlusBtn", "click FreeBtn");
        Bridge().receiveVedioAdsSuccess("50");
        Assert.Equal(50, GameDate.goldCount);
        Assert.False(AnyAdFlag());
        Run("click GameWindow_ShopGold/CloseBtn");

        // The shop's watch-ads button arms the unlock count instead of gold. Success then counts
        // one watch of 10 for item 1, and gold stays at 50.
        Run("click ShopBtn", "click Shop_RightSwitchArrowBtn", "click Shop_BuyBtn", "click WatchAdsBtn");
        Assert.True(GameDate.whetherAddFreeUnlockCount);
        Bridge().receiveVedioAdsSuccess("0");
        Assert.Contains("WatchAdsBtn/info: 1/10", Screen());
        Assert.Equal(1, GameDate.readWatchAdsCountHasDoneCurrentScene(1));
        Assert.Equal(50, GameDate.goldCount);
    }

    [Fact]
    public void InALevelAReadyAdGivesTheFreeArrow()
    {
        OpenLevel(1);
        Play.Begin();
        for (int shot = 0; shot < 3; shot++) Play.Shoot(new Vector2(5, 0));
        Assert.DoesNotContain("FreeBtn", Screen());
        // "1" reports an ad as ready, which brings up the free-arrow button.
        Bridge().didAdsCacheReadyState("1");
        Assert.Contains("FreeBtn", Screen());
        Run("click FreeBtn");
        Assert.True(GameDate.whetherAddFreeArrow);
        Bridge().receiveVedioAdsSuccess("0");
        Assert.Equal(1, GameController.instance.arrow_InitCount);
        Assert.DoesNotContain("GameWindow_DialogeBuyOneMoreArrow", Screen());

        // With the gold flag set by hand, the argument is the amount of gold paid.
        GameDate.whetherAddAdsReward = true;
        Bridge().receiveVedioAdsSuccess("100");
        Assert.Equal(100, GameDate.goldCount);
        Assert.True(GameSceneUIManager.instance.WhetherAdsAddGold);
    }

    [Fact]
    public void PurchasesAndRestoresAreCreditedOncePerOrder()
    {
        LaunchToHall();
        // The argument is the product ID, then "+", then the order ID. coinsitem_0 pays 1000 and
        // records GPA.1; coinsitem_1 adds 3000 and saves the remove-ads flag.
        Bridge().didBuyItemResultSuccess("dravino_archery_coinsitem_0+GPA.1");
        Assert.Equal(1000, GameDate.goldCount);
        Assert.True(GameDate.checkOrderSuccess("GPA.1"));
        Assert.False(GameDate.whetherRemoveAds);
        Bridge().didBuyItemResultSuccess("dravino_archery_coinsitem_1+GPA.2");
        Assert.Equal(4000, GameDate.goldCount);
        Assert.True(GameDate.readWhetherRemoveAds());

        Bridge().didRefreshGoogleShopItemInfoSuccess("dravino_archery_coinsitem_0+$0.99");
        Run("click GoldPlusBtn");
        Assert.Contains("GameWindow_ShopGold/Price_0: $0.99", Screen());

        // Restores are checked after a hall reload, where gold reaches 10000. A second reload
        // leaves it there, so restored orders are not paid again.
        Bridge().didRestorePurchaseDataResultSuccess("dravino_archery_coinsitem_2+GPA.3");
        Bridge().didRestorePurchaseDataResultSuccess("dravino_archery_coinsitem_0+GPA.1");
        Engine.LoadScene("Scene_Hall");
        Frames(20);
        Assert.Equal(10000, GameDate.goldCount);
        Engine.LoadScene("Scene_Hall");
        Frames(20);
        Assert.Equal(10000, GameDate.goldCount);
        Assert.False(GameDate.checkOrderSuccess("GPA.4"));
    }

    [Fact]
    public void LeaderboardCountsAreReadAndQuitEndsTheGame()
    {
        LaunchToHall();
        Bridge().didPopLeaderBoardStarCountSuccess("1,234");
        Assert.Contains(Debug.logs, l => l.EndsWith("------------------------ 1234"));
        GameDate.StarCountTotal = 10;
        Debug.logs.Clear();
        // With a local total of 10, a reported -5 logs a leaderboard update, while text that does
        // not parse logs none.
        Bridge().didPopLeaderBoardStarCountSuccess("-5");
        Assert.Contains(Debug.logs, l => l.Contains("interUpdateLeaderBoard"));
        Debug.logs.Clear();
        Bridge().didPopLeaderBoardStarCountSuccess("many");
        Assert.DoesNotContain(Debug.logs, l => l.Contains("interUpdateLeaderBoard"));
        Assert.False(Application.quitRequested);
        Bridge().quitApp();
        Assert.True(Application.quitRequested);
        Assert.Equal("Scene_Hall", SceneManager.GetActiveScene().name);
    }
}

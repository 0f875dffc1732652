/*
 * Receives string callbacks from the Android side of the app and turns them into changes to
 * GameDate state and to whichever scene UI manager is active. Awake fetches the Unity player's
 * current Android activity, names the object and keeps it alive across scene loads so callbacks
 * keep finding it. The ad callbacks act on five GameDate request flags and then clear all five, so
 * each request is served at most once. The leaderboard, ad-cache, purchase, shop-refresh and
 * restore callbacks each parse their single argument string. The purchase, shop-refresh and
 * restore ones expect two fields joined by '+'.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 在Unity中关联Android上层代码
/// </summary>
public class AndroidManager : MonoBehaviour {

    /// <summary>
    /// 用于存储android上层数据交换接受与发送地址
    /// </summary>
    public static AndroidJavaClass jc;
    /// <summary>
    /// Both jc and currentActivity are assigned only when running on Android. In the editor or on
    /// other platforms they stay null, so any use of them needs the same platform check.
    /// </summary>
    public static AndroidJavaObject currentActivity;
    #region 辅助信息类型

    /// <summary>
    /// 星星标记数据
    /// </summary>
    private static Dictionary<string, int> dh;

    /// <summary>
    /// 战斗放弃表
    /// </summary>
    private static Dictionary<string, int> di;
    #endregion


    /// <summary>
    ///   要跟安卓方接口，必须在启动方法里进行
    /// </summary>
    void Awake() {
        // AndroidJavaClass reaches into the Java runtime, which exists only on Android, so the
        // lookup is skipped on every other platform.
        if(Application.platform == RuntimePlatform.Android) {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        // Native code that sends messages into Unity addresses a GameObject by its name. This name
        // must therefore stay equal to the target name the native caller passes, or none of the
        // callbacks below would arrive.
        this.name = "AndroidManager";
        // Keeping the object across scene loads lets a callback that arrives after a scene change
        // still find a receiver. The scene-dependent handlers read the active scene at the moment
        // they are called.
        DontDestroyOnLoad(gameObject);
    }



    #region 广告接口状态返回
    /// <summary>
    /// Ads加载成功
    /// </summary>
    /// <param name="args"></param>
    public void receiveAdsSuccess(string args) {
        Debug.Log("---------------------  receiveAdsSuccess   ------------------------ ");

        string sceneName = SceneManager.GetActiveScene().name;

        // A successful load grants nothing. It only clears the pending request flags so that a
        // later callback cannot act on a stale request.
        GameDate.whetherShowDialogeIfLoadFailed = false;
        GameDate.whetherAddAdsReward = false;
        GameDate.whetherAdsCacheReady = false;
        GameDate.whetherAddFreeArrow = false;
        GameDate.whetherAddFreeUnlockCount = false;
    }

    /// <summary>
    /// Ads加载失败
    /// </summary>
    /// <param name="args"></param>
    public void receiveAdsFailed(string args) {
        Debug.Log("---------------------  receiveAdsFailed   ------------------------ ");

        GameDate.internalCheckWhetherAdsCacheReady();

        string sceneName = SceneManager.GetActiveScene().name;

        // This test must come before the reset below. Once whetherShowDialogeIfLoadFailed is
        // cleared, the failure dialog could never be shown.
        if(GameDate.whetherShowDialogeIfLoadFailed) {
            GameDate.internalShowDialoge("Ads Load Failed! Try again later!");
        }

        GameDate.whetherShowDialogeIfLoadFailed = false;
        GameDate.whetherAddAdsReward = false;
        GameDate.whetherAdsCacheReady = false;
        GameDate.whetherAddFreeArrow = false;
        GameDate.whetherAddFreeUnlockCount = false;
    }

    /// <summary>
    /// 视频广告播放器播放成功
    /// </summary>
    /// <param name="args">奖励金币数量</param>
    public void receiveVedioAdsSuccess(string args) {
        Debug.Log("---------------------  receiveVedioAdsSuccess   ------------------------ ");


        string sceneName = SceneManager.GetActiveScene().name;

        int adsRewardCount = 0;

        // The argument carries the reward count. If it does not parse as an integer, no gold is
        // added and no scene is flagged, but the free-unlock and free-arrow branches further down
        // still run.
        if(int.TryParse(args, out adsRewardCount)) {

            if(GameDate.whetherAddAdsReward) {
                // Gold is added only when the reward flag is set. For example, args "50" with
                // goldCount 100 saves 150.
                GameDate.saveGoldCount(GameDate.goldCount + adsRewardCount);
                //判断是否在游戏场景中进行广告播放，有的话要在游戏场景中添加广告奖励提示
                switch(sceneName) {
                    // The hall scene gets no extra notice. The three normal game scenes flag
                    // GameSceneUIManager and the three challenge scenes flag C_GameSceneUIManager,
                    // each only if that manager's instance exists.
                    case "Scene_Hall":break;
                    case "Scene_Game_Sport": {
                            if(GameSceneUIManager.instance) {
                                GameSceneUIManager.instance.WhetherAdsAddGold = true;
                            }
                            break;
                        }
                    case "Scene_Game_Autumn": {
                            if(GameSceneUIManager.instance) {
                                GameSceneUIManager.instance.WhetherAdsAddGold = true;
                            }
                            break;
                        }
                    case "Scene_Game_Snow": {
                            if(GameSceneUIManager.instance) {
                                GameSceneUIManager.instance.WhetherAdsAddGold = true;
                            }
                            break;
                        }
                    case "Scene_Game_Challenge_Sport": {
                            if(C_GameSceneUIManager.instance) {
                                C_GameSceneUIManager.instance.WhetherAdsAddGold = true;
                            }
                            break;
                        }
                    case "Scene_Game_Challenge_Autumn": {
                            if(C_GameSceneUIManager.instance) {
                                C_GameSceneUIManager.instance.WhetherAdsAddGold = true;
                            }
                            break;
                        }
                    case "Scene_Game_Challenge_Snow": {
                            if(C_GameSceneUIManager.instance) {
                                C_GameSceneUIManager.instance.WhetherAdsAddGold = true;
                            }
                            break;
                        }
                    default: break;
                }
            }

        }
        //解锁更多的新篇章
        if(GameDate.whetherAddFreeUnlockCount) {
            // This branch and the free-arrow branch below depend only on their own flags, not on
            // whether args parsed. One callback can therefore grant several rewards if more than
            // one flag is set.
            if(HallSceneManager.instance) {
                HallSceneManager.instance.BuyDialoge_WatchAdsBtnClickCallBack();
            }
        }

        if(GameDate.whetherAddFreeArrow) {
            // Only the three normal game scenes grant the free extra arrow. Challenge scenes and
            // the hall fall to default, and nothing is granted.
            switch(sceneName) {
                case "Scene_Game_Sport": {
                        if(GameSceneUIManager.instance) {
                            GameSceneUIManager.instance.DialogeBuyOneMoreArrow_FreeBtnClickCallBack();
                        }
                        break;
                    }
                case "Scene_Game_Autumn": {
                        if(GameSceneUIManager.instance) {
                            GameSceneUIManager.instance.DialogeBuyOneMoreArrow_FreeBtnClickCallBack();
                        }
                        break;
                    }
                case "Scene_Game_Snow": {
                        if(GameSceneUIManager.instance) {
                            GameSceneUIManager.instance.DialogeBuyOneMoreArrow_FreeBtnClickCallBack();
                        }
                        break;
                    }
                default: break;
            }
        }

        // All five request flags are cleared after handling, so the next ad starts with nothing
        // pending.
        GameDate.whetherShowDialogeIfLoadFailed = false;
        GameDate.whetherAddAdsReward = false;
        GameDate.whetherAdsCacheReady = false;
        GameDate.whetherAddFreeArrow = false;
        GameDate.whetherAddFreeUnlockCount = false;
    }

    /// <summary>
    /// 视频广告关闭
    /// </summary>
    /// <param name="args">无意义</param>
    public void didVedioAdsClosed(string args) {
        Debug.Log("---------------------  didVedioAdsClosed   ------------------------ ");

        // Closing clears every flag without granting anything. If this callback arrives before
        // receiveVedioAdsSuccess, the success handler finds all flags false and adds no gold,
        // unlock or arrow.
        GameDate.whetherShowDialogeIfLoadFailed = false;
        GameDate.whetherAddAdsReward = false;
        GameDate.whetherAdsCacheReady = false;
        GameDate.whetherAddFreeArrow = false;
        GameDate.whetherAddFreeUnlockCount = false;
    }
    #endregion

    #region GOOGLE排行榜相关数据获取

    /// <summary>
    /// 首先应用自己存储的数据，如果排行榜数据更大，那么就记录服务器数据到自己本地
    /// 如果排行榜数据小，那么进行排行榜更新
    /// </summary>
    /// <param name="args"></param>
    public void didPopLeaderBoardStarCountSuccess(string args) {
        Debug.Log("---------------------  didPopLeaderBoardStarCountSuccess   -----------------------Before- *" + args + "*");
        // The text is normalised by dropping every '-' and ',' before parsing, so "1,234" becomes
        // "1234" and "-5" becomes "5".
        if(args.Contains("-")) {
            args = args.Replace("-", string.Empty);
        }
        if(args.Contains(",")) {
            args = args.Replace(",", string.Empty);
        }
        Debug.Log("---------------------  didPopLeaderBoardStarCountSuccess   -----------------------After- *" + args + "*");
        int getStarCount = 0;
        if(int.TryParse(args, out getStarCount)) {
            // Only a strictly larger server total is merely logged, and nothing is stored. An
            // equal or smaller one pushes the local StarCountTotal through
            // internalUpdateLeaderBoard with first argument 0. For example, server 12 and local 12
            // uploads 12.
            if(getStarCount > GameDate.StarCountTotal) {
                Debug.Log("---------------------  记录正常模式下获取星星总数服务器数据   ------------------------ " + getStarCount);
            } else {
                //如果服务器记录的获取到的星星总量少于记录自己存储的星星总量，那么更新
                GameDate.internalUpdateLeaderBoard(0, GameDate.StarCountTotal);
                Debug.Log("---------------------  上传正常模式下获取星星总数记录数据   ------------------------ " + GameDate.StarCountTotal);
            }
        } else {
            // A string that still fails to parse after cleaning, such as an empty one, only
            // produces this log line.
            Debug.Log("---------------------  正常模式下获取星星总数数据异常   ------------------------ ");
        }
    }

    /// <summary>
    /// 显示发生异常的信息
    /// </summary>
    /// <param name="args"></param>
    public void disPoPLeaderBoardResult(string args) {
        Debug.Log("---------------------  disPoPLeaderBoardResult   ------------------------ " + args);
        // The argument text is shown to the player unchanged in the game dialog.
        GameDate.internalShowDialoge(args);
    }
    #endregion

    #region Android广告缓存是否Ready插件

    /// <summary>
    /// Exactly "0" sets the cache flag false and exactly "1" sets it true; any other string leaves
    /// it unchanged. The buy-extra-arrow dialog of an active normal game scene is then refreshed
    /// whatever value arrived.
    /// </summary>
    public void didAdsCacheReadyState(string args) {
        Debug.Log("---------------------  didAdsCacheReady   ------------------------ " + args);
        string sceneName = SceneManager.GetActiveScene().name;
        if(args.CompareTo("0") == 0) {
            GameDate.whetherAdsCacheReady = false;
        } else if(args.CompareTo("1") == 0) {
            GameDate.whetherAdsCacheReady = true;
        }
        switch(sceneName) {
            case "Scene_Game_Sport": {
                    if(GameSceneUIManager.instance) {
                        GameSceneUIManager.instance.DialogeBuyOneMoreArrow_AdsCacheReady();
                    }
                    break;
                }
            case "Scene_Game_Autumn": {
                    if(GameSceneUIManager.instance) {
                        GameSceneUIManager.instance.DialogeBuyOneMoreArrow_AdsCacheReady();
                    }
                    break;
                }
            case "Scene_Game_Snow": {
                    if(GameSceneUIManager.instance) {
                        GameSceneUIManager.instance.DialogeBuyOneMoreArrow_AdsCacheReady();
                    }
                    break;
                }
            default: break;
        }
    }
    #endregion

    #region Google内购返回的成功信息

    /// <summary>
    /// 购买状态数据更新
    /// </summary>
    /// <param name="purchaseInfo"></param>
    public void didBuyItemResultSuccess(string purchaseInfo) {
        // The string must contain a '+' between item ID and order ID. Without one, the nameInfo[1]
        // access on the next line throws, and any text after a second '+' is ignored.
        string[] nameInfo = purchaseInfo.Split('+');
        Debug.Log("---------------------  didBuyItemResultSuccess   ------------------------ " + nameInfo[0] + "  " + nameInfo[1]);

        PurchaseDataItem item = new PurchaseDataItem() {
            ItemID = nameInfo[0],
            OrderID = nameInfo[1]
        };

        // Coin pack N adds the coins of shop price entry N, so "dravino_archery_coinsitem_2" adds
        // GetItemByKey(2).GetBuyItemCoins(). Pack 0 grants coins only. An unknown ID falls to
        // default and changes nothing.
        switch(item.ItemID) {
            //这是在购买>=100 coins 时系统设置的数据
            case "dravino_archery_coinsitem_0": {
                    GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(0).GetBuyItemCoins());
                    GameDate.saveOrder(item.OrderID);
                    GameDate.internalShowDialoge("Order Success!----OrderID:" + item.OrderID);
                    break;
                }
            case "dravino_archery_coinsitem_1": {
                    GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(1).GetBuyItemCoins());
                    // Packs 1 to 5 also save the remove-ads flag and call internalHideAdmob before
                    // the order ID is recorded.
                    GameDate.saveWhetherRemoveAds(true);
                    GameDate.internalHideAdmob();
                    GameDate.saveOrder(item.OrderID);
                    GameDate.internalShowDialoge("Order Success!----OrderID:" + item.OrderID);
                    break;
                }
            case "dravino_archery_coinsitem_2": {
                    GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(2).GetBuyItemCoins());
                    GameDate.saveWhetherRemoveAds(true);
                    GameDate.internalHideAdmob();
                    GameDate.saveOrder(item.OrderID);
                    GameDate.internalShowDialoge("Order Success!----OrderID:" + item.OrderID);
                    break;
                }
            case "dravino_archery_coinsitem_3": {
                    GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(3).GetBuyItemCoins());
                    GameDate.saveWhetherRemoveAds(true);
                    GameDate.internalHideAdmob();
                    GameDate.saveOrder(item.OrderID);
                    GameDate.internalShowDialoge("Order Success!----OrderID:" + item.OrderID);
                    break;
                }
            case "dravino_archery_coinsitem_4": {
                    GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(4).GetBuyItemCoins());
                    GameDate.saveWhetherRemoveAds(true);
                    GameDate.internalHideAdmob();
                    GameDate.saveOrder(item.OrderID);
                    GameDate.internalShowDialoge("Order Success!----OrderID:" + item.OrderID);
                    break;
                }
            case "dravino_archery_coinsitem_5": {
                    GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(5).GetBuyItemCoins());
                    GameDate.saveWhetherRemoveAds(true);
                    GameDate.internalHideAdmob();
                    GameDate.saveOrder(item.OrderID);
                    GameDate.internalShowDialoge("Order Success!----OrderID:" + item.OrderID);
                    break;
                }
            //购买成功的数据，存储在本地
            case "dravino_archery_removeads": {
                    // The remove-ads product grants no coins. Besides saving the flag and hiding
                    // ads, it notifies any live game UI manager.
                    GameDate.saveWhetherRemoveAds(true);
                    GameDate.internalHideAdmob();
                    GameDate.saveOrder(item.OrderID);
                    GameDate.internalShowDialoge("Order Success!----OrderID:" + item.OrderID);
                    // Both managers are checked because either a normal or a challenge game scene
                    // may be active. Each is called only if its instance is non-null.
                    if(GameSceneUIManager.instance != null) {
                        GameSceneUIManager.instance.RemoveAdsCallBack();
                    }
                    if(C_GameSceneUIManager.instance != null) {
                        C_GameSceneUIManager.instance.RemoveAdsCallBack();
                    }
                    break;
                }
            default: break;
        }
    }
    #endregion

    #region Google内购刷新数据返回加载项

    /// <summary>
    /// 更新数据：
    /// </summary>
    /// <param name="itemInfo"></param>
    public void didRefreshGoogleShopItemInfoSuccess(string itemInfo) {
        // This uses the same '+' format as purchases, here carrying an item ID and its price text.
        string[] nameInfo = itemInfo.Split('+');
        Debug.Log("---------------------  didRefreshGoogleShopItemInfoSuccess   ------------------------ " + nameInfo[0] + "  " + nameInfo[1]);

        ShopItemData item = new ShopItemData() {
            ItemID = nameInfo[0],
                ItemPrice = nameInfo[1]
        };
        // Contains judges duplicates by ShopItemData's equality. Whether a repeated refresh adds a
        // second entry therefore depends on how that type compares.
        if(!GameDate.shopItemDataList.Contains(item)) {
            GameDate.shopItemDataList.Add(item);
        }
    }

    /// <summary>
    /// 更新数据：
    /// </summary>
    /// <param name="purchaseInfo"></param>
    public void didRestorePurchaseDataResultSuccess(string purchaseInfo) {
        string[] nameInfo = purchaseInfo.Split('+');
        Debug.Log("---------------------  didRestorePurchaseDataResultSuccess   ------------------------ " + nameInfo[0] + "  " + nameInfo[1]);

        PurchaseDataItem item = new PurchaseDataItem() {
            ItemID = nameInfo[0],
                OrderID = nameInfo[1]
        };
        // Restored purchases are only collected into purchaseDataList. Unlike
        // didBuyItemResultSuccess, nothing here grants coins or saves the remove-ads flag.
        if(!GameDate.purchaseDataList.Contains(item)) {
            GameDate.purchaseDataList.Add(item);
        }
    }
    #endregion

    /// <summary>
    /// 关闭程序
    /// </summary>
    public void quitApp() {
        // Application.Quit closes the player on a device and is ignored inside the editor.
        Application.Quit();
    }
}

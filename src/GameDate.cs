/*
 * Keeps the player's saved progress and settings in static fields backed by Unity PlayerPrefs, and
 * forwards ad, rating, purchase and dialog requests to the Android or iOS side. Most settings pair
 * a key constant and a default with a static field. A read method loads the stored value into the
 * field, and a save method sets the field and writes the key, so a field matches storage only
 * after one of them has run. init detects the platform, seeds the first-run unlocks, then reads
 * most settings into the fields and arrays. The level judging methods compare a result with
 * per-level task data, then unlock levels, store stars and keep best scores.
 */
using System;
using System.Collections;																								  
using UnityEngine;

//***用户数据
public class GameDate
{
	 
	//***加载界面广告时，进行该处判断，如果手机配置太差，就不加载
	public static bool goodPhone;
	
	//***加载界面广告时，进行该处判断，如果手机屏幕非常小，就不加载
	public static bool smallPhone;
	
	/// <summary>
	/// Set by readLanguage: false for any Chinese system language and true for every other
	/// language.
	/// </summary>
	public static bool showEnglishVersion ;

	//***每天第一次开启游戏
	public const string EveryDayFirstStart_Name = "Archery_everyDayFirstStart";
	/// <summary>
	/// The default is 1, so a day whose key was never written reads as a first start.
	/// </summary>
	public const int EveryDayFirstStart_Default_Value = 1;
	public static bool everyDayFirstStart;

	//***最近一次登陆日期
	public const string LastDayLanding_Name = "Archery_LastDayLanding";
	public const string LastDayLanding_Default_Value = "";
	/// <summary>
	/// Set only by readLastDayLanding. It is true when the stored landing date is exactly one whole
	/// day before now.
	/// </summary>
	public static bool whetherContinuousLanding;

	//***登陆天数
	public const string ShowWhichDay_Name = "Archery_ShowWhichDay";
	public const int ShowWhichDay_Default_Value = 1;
	/// <summary>
	/// Written through saveShowWhichDay, which wraps values above 7.
	/// </summary>
	public static int showWhichDay;

	//***第一次启动游戏
	public const string FirstStart_Name = "Archery_firstStart";
	/// <summary>
	/// Stored inverted: 0 means still a first start, so a missing key reads as first start, and
	/// saveFirstStart(false) writes 1.
	/// </summary>
	public const int FirstStart_DefaultValue = 0;
	public static bool firstStart;

	//***第一次登陆
	public const string FirstPlay_Name = "Archery_firstPlay";
	/// <summary>
	/// Same inverted storage as FirstStart: 0, or a missing key, reads as true.
	/// </summary>
	public const int FirstPlay_DefaultValue = 0;
	public static bool firstPlay;

	//***去除广告
	public const string WhetherRemoveAds_Name = "Archery_WhetherRemoveAds";
	/// <summary>
	/// Unlike sound and music, this flag is stored directly: 1 means ads are removed.
	/// </summary>
	public const int WhetherRemoveAds_DefaultValue = 0;
	public static bool whetherRemoveAds;

	//***金币总数
	public const string GoldCount_Name = "Archery_goldcount";
	public const int GoldCount_DefaultValue = 0;
	public static int goldCount;

	//***声音
	public const string Sound_Name = "Archery_sound";
	/// <summary>
	/// Sound and music store 0 for on and 1 for off, so a fresh install reads both as on.
	/// </summary>
	public const int Sound_DefaultValue = 0;
	public static bool soundOn;

	//***音乐
	public const string Music_Name = "Archery_music";
	public const int Music_DefaultValue = 0;
	public static bool musicOn;

	//***道具个数
	public const string ShopParts_Name = "Archery_shopParts";
	public const int ShopParts_DefaultValue = 0;
	/// <summary>
	/// Kept within 0..4 by saveShopParts.
	/// </summary>
	public static int shopParts;

	//***箭矢
	public const string Arrow_Name = "Archery_arrow";
	public const int Arrow_DefaultValue = 0;
	/// <summary>
	/// Kept within 0..7 by saveArrow, which covers the indices of the eight arrows in ArrowCount.
	/// </summary>
	public static int arrowShowWhich;
	/// <summary>
	/// Per-item lock keys are this prefix followed directly by the index, with no separator. The
	/// default of 1 means locked, so every item reads as locked until an unlock writes 0.
	/// </summary>
	public const string ArrowLock_Name = "Archery_arrowlock";
	public const int ArrowLock_DefaultValue = 1;
	public const string ArrowEquipped_Name = "Archery_arrowEquipped";
	public const int ArrowEquipped_DefaultValue = 0;
	public static int arrowEquipped;

	//***锣
	public const string Gong_Name = "Archery_gong";
	public const int Gong_DefaultValue = 0;
	/// <summary>
	/// Kept within 0..5 by saveGong, one index for each of the six gongs in GongCount.
	/// </summary>
	public static int gongShowWhich;
	public const string GongLock_Name = "Archery_gonglock";
	public const int GongLock_DefaultValue = 1;
	public const string GongEquipped_Name = "Archery_gongequipped";
	public const int GongEquipped_DefaultValue = 0;
	public static int gongEquipped;

	//***道具
	public const string Daoju_Name = "Archery_daoju";
	public const int Daoju_DefaultValue = 0;
	/// <summary>
	/// Stored as given, with no clamp.
	/// </summary>
	public static int daoJuShowWhich;
	public const string Daoju_QuiverLevel_Name = "Archery_quiverLevel";
	public const int Daoju_QuiverLevel_DefaultValue = 0;
	/// <summary>
	/// Kept within 0..5 by saveDaoju_QuiverLevel.
	/// </summary>
	public static int daoju_quiverLevel;
	public const string Daoju_BowSightCount_Name = "Archery_bowsight";
	public const int Daoju_BowSightCount_DefaultValue = 0;
	/// <summary>
	/// Kept within 0..1 by saveDaoju_BowSightCount. The stabiliser count below uses the same clamp.
	/// </summary>
	public static int daoju_bowSightCount;
	public const string Daoju_BowSightEquipped_Name = "Archery_bowSightEquipped";
	public const int Daoju_BowSightEquipped_DefaultValue = 0;
	public static bool daoju_bowSightEquipped;
	public const string Daoju_StabilisersCount_Name = "Archery_stabiliserscount";
	public const int Daoju_StabilisersCount_DefaultValue = 0;
	public static int daoju_stabilisersCount;
	public const string Daoju_StabilisersEquipped_Name = "Archery_stabilisersEquipped";
	public const int Daoju_StabilisersEquipped_DefaultValue = 0;
	public static bool daoju_stabilisersEquipped;
	public const string Daoju_TexiaoEquipped_Name = "Archery_texiaoEquipped";
	public const int Daoju_TexiaoEquipped_DefaultValue = 0;
	/// <summary>
	/// Stored as given, with no clamp, unlike the arrow and gong indices.
	/// </summary>
	public static int daoju_TexiaoEquipped;
	public const string DaoJu_ArrowEffectLock_Name = "Archery_arrowEffectLock";
	public const int DaoJu_ArrowEffectLock_DefaultValue = 1;

	//***角色
	public const string JueSe_Name = "Archery_juese";
	public const int JueSe_DefaultValue = 0;
	/// <summary>
	/// Kept within 0..1, matching the two roles in JueSeCount.
	/// </summary>
	public static int jueseShowWhich;
	public const string JueSeLock_Name = "Archery_jueseLock";
	public const int JueSeLock_DefaultValue = 1;
	public const string JueSeEquipped_Name = "Archery_jueseequipped";
	public const int JueSeEquipped_DefaultValue = 0;
	public static int jueSeEquipped;

	//***场景
	public const string ShowWhichScene_Name = "Archery_showWhichScene";
	public const int showWhichSceneValue = 0;
	public static int showWhichScene;
	public const string SceneLock_Name = "Archery_sceneLock";
	public const int SceneLock_Default_Value = 1;
	/// <summary>
	/// A const, so it can size sceneLock at static initialisation. The scene ad-requirement array
	/// also has three entries.
	/// </summary>
	public const int SceneCount = 3;
	public const string SceneEquipped_Name = "Archery_sceneequipped";
	public const int SceneEquipped_DefaultValue = 0;
	public static int sceneEquipped;

	//***看广告解锁次数
	public const string WatchAdsCountHasDoneCurrentScene_Name = "Archery_watchadscounthasdonecurrentScene";
	public const int WatchAdsCountHasDoneCurrentSceneDefault_Value = 0;
	/// <summary>
	/// Each watch-ads field holds the count last read for one item index. The matching save method
	/// increments this field and writes it under that index's key, so read and save must name the
	/// same index.
	/// </summary>
	public static int watchAdsCountHasDoneCurrentScene;
	public const string WatchAdsCountHasDoneCurrentGong_Name = "Archery_watchadscounthasdonecurrentGong";
	public const int WatchAdsCountHasDoneCurrentGongDefault_Value = 0;
	public static int watchAdsCountHasDoneCurrentGong;
	public const string WatchAdsCountHasDoneCurrentArrow_Name = "Archery_watchadscounthasdonecurrentArrow";
	public const int WatchAdsCountHasDoneCurrentArrowDefault_Value = 0;
	public static int watchAdsCountHasDoneCurrentArrow;
	public const string WatchAdsCountHasDoneCurrentJuese_Name = "Archery_watchadscounthasdonecurrentJuese";
	public const int WatchAdsCountHasDoneCurrentJueseDefault_Value = 0;
	public static int watchAdsCountHasDoneCurrentJuese;
	public const string WatchAdsCountHasDoneCurrentDaoju_Name = "Archery_watchadscounthasdonecurrentDaoju";
	public const int WatchAdsCountHasDoneCurrentDaojuDefault_Value = 0;
	public static int watchAdsCountHasDoneCurrentDaoju;

	//***关卡
	public const string LevelLock_Name = "Archery_level_Lock";
	public const int LevelLock_Default_Value = 1;
	/// <summary>
	/// The passed, star and record counts below are also 132, so all four per-level arrays share
	/// the one-based level minus 1 as their index.
	/// </summary>
	public const int LevelCount = 132;
	/// <summary>
	/// The level methods build their keys from string literals equal to these names plus an
	/// underscore and the zero-based index. They do not use the constants themselves.
	/// </summary>
	public const string LevelPassed_Name = "Archery_levelPassed";
	public const int LevelPassed_Default_Value = 0;
	public const int LevelPassedCount = 132;
	public const string Level_StarCount_Name = "Archery_level_StarCount";
	public const int Level_StarCount_Default_Value = 0;
	public const int LevelStar_Count = 132;
	public const string Record_Name = "Archery_Record";
	public const int Record_Default_Value = 0;
	public const int Record_Count = 132;

	//***评价游戏
	public const string RateAppAddGold_Name = "Archery_rateAppAddGold";
	public const int RateAppAddGold_Default_Value = 0;
	public static bool WhetherHasRateApp;

	//***Challenge关卡
	public const string LevelChallengeLock_Name = "Archery_levelChallenge_Lock";
	public const int LevelChallengeLock_Default_Value = 1;
	/// <summary>
	/// Challenge mode has 150 levels; both challenge arrays are sized from these counts.
	/// </summary>
	public const int LevelChallengeCount = 150;
	public const string LevelChallengePassed_Name = "Archery_levelChallengePassed";
	public const int LevelChallengePassed_Default_Value = 0;
	public const int LevelChallengePassedCount = 150;

	/// <summary>
	/// These are static fields, not consts, and the scale factors below read them once when the
	/// class initialises.
	/// </summary>
	public static int STANDARD_SCREEN_WIDTH = 480;//标准屏幕宽和高
	public static int STANDARD_SCREEN_HEIGHT = 800;
	//根据自身屏幕的宽进行调整，宽变大，那么缩放比例就变大，否则变小，这样就进行了屏幕自适应的处理，按钮不会太大或太小
	public static float SCREEN_SCALE_WIDTH = ((float)Screen.width) / ((float)STANDARD_SCREEN_WIDTH);	
	/// <summary>
	/// Each scale is computed once, at static initialisation, from the screen size at that moment.
	/// For example, a height of 1600 gives 1600/800 = 2.0 here and 0.5 for the _REC field below.
	/// </summary>
	public static float SCREEN_SCALE_HEIGHT = ((float)Screen.height) / ((float)STANDARD_SCREEN_HEIGHT);	
	//放大倍率
	public static float SCREEN_SCALE_WIDTH_REC = ((float)STANDARD_SCREEN_WIDTH) / ((float)Screen.width);	
	/// <summary>
	/// These are the reciprocals of the two scales above; multiplying the two matching factors
	/// gives 1.
	/// </summary>
	public static float SCREEN_SCALE_HEIGHT_REC = ((float)STANDARD_SCREEN_HEIGHT) / ((float)Screen.height);	
	
	//商城里所有显示物品的属性
	public static ArrayList shopItemDataList = new ArrayList();
	
	public static ArrayList purchaseDataList=new ArrayList();
	
	//***商城界面UI的出现
	public static bool showShop = false;
	/// <summary>
	/// Set by isAndroidPlatform from init. Every bridge method below tests this flag, so before
	/// init runs none of them reach Android.
	/// </summary>
	public static bool androidPlatform;

	public static bool iosPlatform;

	//***箭矢数量及加成
	public static int ArrowCount = 8;
	/// <summary>
	/// One bonus per arrow index 0..7; index 0 adds nothing.
	/// </summary>
	public static float[] ArrowBonus = new float[]{0f, 0.05f, 0.12f, 0.18f, 0.23f, 0.3f, 0.38f, 0.45f};
	/// <summary>
	/// Sized from ArrowCount's value at static initialisation. Changing ArrowCount later does not
	/// resize the array, but the loops that use it would follow the new value.
	/// </summary>
	public static bool[] arrowLock = new bool[ArrowCount];

	public static int GongCount = 6;
	public static bool[] gongLock = new bool[GongCount];

	public static int DaojuCount = 3;
	public static int DaoJu_ArrowEffectCount = 3;
	public static bool[] ArrowEffectLock = new bool[DaoJu_ArrowEffectCount];

	public static int JueSeCount = 2;
	public static bool[] JueSeLock = new bool[JueSeCount];

	public static bool[] sceneLock = new bool[SceneCount];

	//***解锁所需观看广告次数
	public static int[] WatchAdsCountRequireCurrentScene = new int[]{0, 10, 10};
	/// <summary>
	/// Indexed by item. Entry 0 is 0 for the item that init unlocks on first start. Lengths match
	/// the item counts: 6 gongs, 8 arrows, 2 roles and 3 props, and the scene array above has 3.
	/// </summary>
	public static int[] WatchAdsCountRequireCurrentGong = new int[]{0, 10, 15, 20, 25, 30};
	public static int[] WatchAdsCountRequireCurrentArrow = new int[]{0, 5, 8, 12, 16, 20, 25, 30};
	public static int[] WatchAdsCountRequireCurrentJuese = new int[]{0, 10};
	public static int[] WatchAdsCountRequireCurrentDaoju = new int[]{0, 10, 15};

	public static bool[] level_Lock = new bool[LevelCount];
	public static bool[] LevelPassed = new bool[LevelPassedCount];
	public static int[] LevelStarCount = new int[LevelStar_Count];
	/// <summary>
	/// Updated only by readStarCountTotal; saving stars does not refresh it.
	/// </summary>
	public static int StarCountTotal = 0;
	public static int[] Record = new int[Record_Count];

	public static bool isTutorial = false;
	/// <summary>
	/// One-based level number. resetLevelData and the judge methods subtract 1 to look up task and
	/// model data.
	/// </summary>
	public static int whichLevel = 0;

	//***玩家进入关卡时，根据关卡石塑造对应的数据
	public static Vector3 currentLevel_ModelPos = Vector3.zero;

	/// <summary>
	/// Index i belongs to challenge level i+1, like the normal level arrays.
	/// </summary>
	public static bool[] levelChallenge_Lock = new bool[LevelChallengeCount];
	public static bool[] LevelChallengePassed = new bool[LevelChallengePassedCount];

	//***网络连接
	public static bool isNetWork = true;

	public static bool whetherShowDialogeIfLoadFailed = false;

	public static bool whetherAddAdsReward =false;

	//广告缓存是否准备好
	public static bool whetherAdsCacheReady =false;

	public static bool whetherAddFreeArrow = false;
	public static bool whetherAddFreeUnlockCount = false;


	/// <summary>
	/// Every member is static, so an instance carries no state of its own.
	/// </summary>
	public GameDate()
	{

	}

	/// <summary>
	/// Runs the platform checks first, because readLanguage later calls a bridge method that
	/// reaches Android only when androidPlatform is set. The first-start block writes its unlocks
	/// to PlayerPrefs, and the read calls that follow load those values back into the arrays.
	/// </summary>
	public static void  init ()
	{ 
  		isAndroidPlatform();
   		isIOSPlatform();

		//***第一次启动游戏，里面存储的值都为0
		readFirstStart();
		// On a first start this unlocks scene 0, level 1 and item 0 of arrows, gongs, arrow
		// effects and roles, and sets gold to 0. It then stores the flag as not-first, so the
		// block runs only while the stored flag reads 0.
		if (firstStart)
        {
			unlockScene(0);
			unlock_level(1);
			saveGoldCount(0);
			unLockArrow(0);
			unLockGong(0);
			unLockArrowEffect(0);
			unLockJueSe(0);
			saveFirstStart(false);
		}

		//***读取是否是第一次登陆
		readFirstPlay();
		//***声音设置
		readSound();
		//***音乐设置
		readMusic();
		//***上次整个游戏剩下的金币总数
		readGoldCount();
		// The quiver, bow-sight and stabiliser values are not read here; their fields keep their
		// defaults until their own read methods are called.
		readShopParts();
		//***箭矢皮肤选择
		readArrow();
		//***箭矢锁
		readArrowLock();
		//***穿戴箭矢
		readArrowEquipped();
		//***锣的皮肤
		readGong();
		//***锣的锁
		readGongLock();
		//***穿戴锣
		readGongEquipped();
		//***道具的锁状态
		readDaoju();
		//***读取箭矢穿戴的特效
		readDaoju_TexiaoEquipped();
		//***箭矢特效锁
		readArrowEffectLock();
		//***角色皮肤
		readJueSe();
		//***角色的锁
		readJueSeLock();
		//***穿戴角色
		readJueSeEquipped();
		//***显示哪个场景
		readShowWhichScene();
		//***场景锁死状态
		readSceneLocks();
		//***穿戴场景
		readSceneEquipped();

		// readLevel_Locks reads the normal level locks; readLevelPassed is not called here.
		readLevel_Locks();
		readLevel_StarCount();

	
		// readStarCountTotal sums the in-memory star array, so it must follow readLevel_StarCount.
		// Run earlier, it would sum the zeros the array starts with.
		readStarCountTotal();

		readRecord();

	
		
		// Loads the three ad display counters, which are plain stored ints with no clamp.
		readadsCount();
		readadsCountShop();
		readadsCountPause();
		
		//一进游戏后，第一关设为开放
		unlock_levelChallenge(1);
		
		//关卡是否开启,由于第一次进入游戏添加了1,所以正式关卡从第二关开始计算
		readLevelChallenge_Locks();

		// The remaining reads set the rate, language, device, screen and ad-removal flags;
		// readLanguage also makes a platform call.
		readRateApp();

		
		readLanguage();

		IsGoodPhone();
		IsSmallPhone();

		readWhetherRemoveAds();
		
		
	}



	//***读取手机型号，同时进行判断
	public static bool  IsGoodPhone(){
		// goodPhone is false only when deviceModel exactly equals one of the two listed strings.
		// Any other model counts as good.
		string phoneModel = SystemInfo.deviceModel;
		if(phoneModel!=null && 
			(phoneModel.Equals("SCH-I535")||
				phoneModel.Equals("MT25i"))){
				goodPhone = false;
		}else{
			goodPhone = true;
		}
		return goodPhone;
	}

	//***专门判断小屏手机，屏幕高小于500或宽小于330时视为小屏
	public static bool IsSmallPhone(){
		// Uses the screen size at call time: 320 wide by 480 high gives true on both tests, while
		// 720 by 1280 gives false.
		if(Screen.height < 500||Screen.width<330){
			smallPhone = true;
		}else{
			smallPhone = false;
		}
		return smallPhone;
		
	}

	public static bool readLanguage(){
		// Compares the enum's name as a string. The three Chinese names pick the Chinese branch,
		// and every other value, Unknown included, picks English.
		string languageString= Application.systemLanguage.ToString();
		
		if(languageString.CompareTo("ChineseSimplified")==0||
			languageString.CompareTo("ChineseTraditional")==0||
			(languageString.CompareTo("Chinese")==0))
				
		{
			showEnglishVersion=false;
			internalChineseVersion();
		}
		else
		{
			showEnglishVersion=true;
			internalEnglishVersion();
		}
		return showEnglishVersion;
	}



	//***看看是不是今天第一次开启游戏
	public static bool readEveryDayFirstStart(){

		// The key carries the whole date, e.g. "Archery_everyDayFirstStart20261215", so the same
		// day number in a later month reads a key of its own.
		return  everyDayFirstStart = PlayerPrefs.GetInt(EveryDayFirstStart_Name+DateTime.Now.ToString("yyyyMMdd"),EveryDayFirstStart_Default_Value)==1;
	
	}
	//***存储玩家每天是否是第一次开启游戏
	public static bool saveEveryDayFirstStart(bool newValue){
			// Writes only today's dated key. Tomorrow's key is still unwritten, so reading it then
			// returns the default 1, which is true.
			everyDayFirstStart = newValue;
			
			PlayerPrefs.SetInt(EveryDayFirstStart_Name+DateTime.Now.ToString("yyyyMMdd"),
				newValue?1:0);

			return everyDayFirstStart;
	}
	//***今天登陆了的状态下，存储最近的一次登陆日期
	public static bool readLastDayLanding(){
		// Reads the eight-digit yyyyMMdd string written by saveLastDayLanding. When nothing was
		// saved, the default comes back and the day count restarts at 1.
		string lastTime= PlayerPrefs.GetString(LastDayLanding_Name,LastDayLanding_Default_Value);

		if (lastTime.CompareTo(string.Empty)==0 ){
				whetherContinuousLanding = false;
				saveShowWhichDay(1);
		}else{
				// Splits the string by position. Remove(4) keeps the first four digits as the
				// year, Remove(0,4).Remove(2) keeps digits five and six as the month, and
				// Remove(0,6) keeps the last two as the day. A string of another shape makes
				// int.Parse or the DateTime constructor throw.
				int year =int.Parse(lastTime.Remove(4));
				int month =int.Parse(lastTime.Remove(0,4).Remove(2));
				int day =int.Parse(lastTime.Remove(0,6));	
				
				DateTime lastDateTime = new DateTime(year,month,day);
				DateTime currentDateTime = DateTime.Now;
				 
				// lastDateTime is at midnight, while DateTime.Now includes the time of day, so
				// Days counts whole days passed. A save on the previous date gives 1 at any hour
				// today, a save today gives 0, and one from two dates back gives 2.
				TimeSpan interval = currentDateTime-lastDateTime;

				// Only exactly 1 keeps the streak; 0 and 2 or more both reset the count to 1. This
				// method never raises the count, so on a continuous landing showWhichDay keeps its
				// stored value.
				if(interval.Days==1){
					whetherContinuousLanding = true;
				}else{
					whetherContinuousLanding = false;
					saveShowWhichDay(1);
					
				}

		}
		
		return whetherContinuousLanding;
	
	}
	//***存储上次登陆时间
	public static void  saveLastDayLanding(){
		// Formats with dashes, then strips them, giving the same eight-digit layout that
		// readLastDayLanding parses by position. Saving before reading on the same day would make
		// the next read see a gap of 0.
		PlayerPrefs.SetString(LastDayLanding_Name,DateTime.Now.ToString("yyyy-MM-dd").Replace("-",string.Empty));

	}
	
	//读取登陆了的天数——这个天数是截止到这次启动程序为止登陆的天数，无论那一天有没有打开游戏
	public static int readShowWhichDay(){
		 return showWhichDay = PlayerPrefs.GetInt(ShowWhichDay_Name,ShowWhichDay_Default_Value);

	}
	//存储登陆天数
	public static int saveShowWhichDay(int newValue){
		
		// Values up to 7, including 0 and negatives, are stored as given. Larger values wrap with
		// % 7, so 8 stores 1 and 14 stores 0.
		if(newValue<=7){
			showWhichDay=newValue;
			PlayerPrefs.SetInt(ShowWhichDay_Name,newValue);
		}else{
			newValue %=7;
			showWhichDay=newValue;
			PlayerPrefs.SetInt(ShowWhichDay_Name,newValue);
		}
		
		return showWhichDay;
	}

	
	//第一次登陆游戏状态
	public static bool readFirstStart(){

		// True when the stored int is 0, which includes a missing key.
		return firstStart = PlayerPrefs.GetInt(FirstStart_Name,FirstStart_DefaultValue)==0;
	
	}

	public static bool saveFirstStart(bool newValue){

		firstStart = newValue;
		// Writes the inverse of newValue: true stores 0 and false stores 1, to match
		// readFirstStart's == 0 test.
		PlayerPrefs.SetInt(FirstStart_Name,newValue?0:1);
		return firstStart;

	}
	
	public static bool checkOrderSuccess(string orderID){
		// Uses the order ID itself as the key, with no prefix. Any nonzero stored value counts as
		// success, and an ID that was never saved reads 0 and gives false.
		int isOrderSuccess = PlayerPrefs.GetInt(orderID,0);
		if(isOrderSuccess==0 ){
			return false;
		}
		return true;
	}

	public static void saveOrder(string orderID){
		// Marks the order done under its own ID, so a later checkOrderSuccess with the same ID
		// returns true.
		PlayerPrefs.SetInt(orderID,1);

	}

	public static bool readFirstPlay(){

		firstPlay =  PlayerPrefs.GetInt(FirstPlay_Name,FirstPlay_DefaultValue)==0;

		return firstPlay;
	
	
	}
	
	//存储玩家是否不是首次登陆
	public static bool saveFirstPlay(bool newValue){

		firstPlay = newValue;
		// Inverted like saveFirstStart: true stores 0 and false stores 1.
		PlayerPrefs.SetInt(FirstPlay_Name,newValue?0:1);
		return firstPlay;
	
	}
	//是否为玩家去除了广告
	public static bool readWhetherRemoveAds()
	{
		// Only a stored 1 counts as removed, so a missing key keeps ads on.
		whetherRemoveAds = PlayerPrefs.GetInt(WhetherRemoveAds_Name, WhetherRemoveAds_DefaultValue) == 1;
		return whetherRemoveAds;
	}

	//存储玩家是否为游戏去除广告
	public static bool saveWhetherRemoveAds(bool newValue)
	{
		whetherRemoveAds = newValue;
		PlayerPrefs.SetInt(WhetherRemoveAds_Name, newValue ? 1 : 0);
		return whetherRemoveAds;
	}
	//***金币总数
	public static int readGoldCount(){
		
		return goldCount = PlayerPrefs.GetInt(GoldCount_Name,GoldCount_DefaultValue);
	}

	public static int saveGoldCount(int newValue){
		
		// Negative values clamp to 0 (for example, -30 stores 0). There is no upper clamp.
		newValue = newValue<=0?0:newValue;


		goldCount = newValue ;
		PlayerPrefs.SetInt(GoldCount_Name,newValue);

		return goldCount;
	}
	
	//***返回是否是静音即弱视状态
	public static bool readSound(){

		// A stored 0, or a missing key, reads as sound on.
		return soundOn = PlayerPrefs.GetInt(Sound_Name,Sound_DefaultValue)==0;
	
	}
	public static bool saveSound(bool newValue){

		soundOn = newValue;
		PlayerPrefs.SetInt(Sound_Name,newValue?0:1);
		return soundOn;
	
	}
	//********:返回是否是静音即弱视状态
	public static bool readMusic(){

		return musicOn = PlayerPrefs.GetInt(Music_Name,Music_DefaultValue)==0;
	
	}
	public static bool saveMusic(bool newValue){
		musicOn = newValue;

		// Inverted like saveSound: true stores 0.
		PlayerPrefs.SetInt(Music_Name,newValue?0:1);

		return musicOn;
	
	}
	//***一共设置了4个道具
	public static int readShopParts(){
		shopParts = PlayerPrefs.GetInt(ShopParts_Name,ShopParts_DefaultValue);
		return shopParts;
	}
	//*********************:存储道具个数
	public static int saveShopParts(int newValue){
		// Clamps to 0..4, so 6 stores 4 and -1 stores 0.
		newValue = newValue<=0?0:newValue;

		newValue = newValue>=4?4:newValue;

		shopParts = newValue ;
		PlayerPrefs.SetInt(ShopParts_Name,newValue);

		return shopParts ;
	
	}
	//***箭矢穿戴情况
	public static int readArrow(){
		return arrowShowWhich = PlayerPrefs.GetInt(Arrow_Name,Arrow_DefaultValue);

	}
	public static int saveArrow(int newValue){
		// Clamps to 0..7, the eight arrow indices. The clamp does not consult arrowLock.
		newValue = newValue<=0?0:newValue;
		newValue = newValue>=7?7:newValue;
		arrowShowWhich = newValue;

		PlayerPrefs.SetInt(Arrow_Name,newValue);

		return arrowShowWhich;
	
	}
	//箭矢的锁UI，1值代表上着锁，0值代表开锁了
	public static bool[] readArrowLock(){
		for(int i = 0;i<ArrowCount;i++){
					// The key for index 3 is the prefix followed directly by 3. Missing keys
					// default to 1, which means locked.
					arrowLock[i] = PlayerPrefs.GetInt(ArrowLock_Name+i,ArrowLock_DefaultValue)==1;
				}

		return arrowLock;
	
	}


	public static void unLockArrow (int index)
	{
			// The index is not range-checked. Outside 0..ArrowCount-1 the array write throws
			// IndexOutOfRangeException before anything is stored.
			arrowLock[index] =false;
			PlayerPrefs.SetInt(ArrowLock_Name+index,arrowLock[index]?1:0);

	}

	public static void saveArrowLock ()
	{
		// Writes back the whole in-memory array, for use after entries were changed directly;
		// unLockArrow already writes its own key.
		for(int i=0;i<ArrowCount;i++){
			PlayerPrefs.SetInt(ArrowLock_Name+i,arrowLock[i]?1:0);
		}
	}


	//返回玩家是否穿戴了箭矢

	public static int readArrowEquipped(){
		//***游戏第一次进入是，无箭矢
		arrowEquipped = PlayerPrefs.GetInt(ArrowEquipped_Name,ArrowEquipped_DefaultValue);
		return arrowEquipped;

	}
	public static int saveArrowEquipped(int newValue){
		// Same 0..7 clamp as saveArrow, applied to the equipped arrow.
		newValue = newValue<=0?0:newValue;
		newValue = newValue>=7?7:newValue;
		arrowEquipped = newValue;

		PlayerPrefs.SetInt(ArrowEquipped_Name,newValue);
		return arrowEquipped;
	
	}

	//***锣的使用情况
	public static int readGong(){
		return gongShowWhich = PlayerPrefs.GetInt(Gong_Name,Gong_DefaultValue);
	}
	public static int saveGong(int newValue){
			// Clamps to 0..5, one index for each of the six gongs.
			newValue = newValue<=0?0:newValue;
			newValue = newValue>=5?5:newValue;
			gongShowWhich = newValue;
			PlayerPrefs.SetInt(Gong_Name,newValue);

		return gongShowWhich;
	
	}
	//***锣的锁的状态读取
   public static bool[] readGongLock(){
			for(int i = 0;i<GongCount;i++){
					// Same per-index key and locked default as the arrow locks.
					gongLock[i] = PlayerPrefs.GetInt(GongLock_Name+i,GongLock_DefaultValue)==1;
				}
	
		return gongLock;
	}

	public static void unLockGong (int index)
	{
			// The index is not range-checked; outside 0..GongCount-1 the array write throws before
			// anything is saved.
			gongLock[index] = false;
			PlayerPrefs.SetInt(GongLock_Name+index,gongLock[index]?1:0);

	}

	public static void saveGongLock ()
	{
		for(int i=0;i<GongCount;i++){
			PlayerPrefs.SetInt(GongLock_Name+i,gongLock[i]?1:0);
		}
	}

	//***读取玩家穿戴了那个锣
	public static int readGongEquipped(){
		gongEquipped = PlayerPrefs.GetInt(GongEquipped_Name,GongEquipped_DefaultValue);
			return gongEquipped;
	
	}
	public static int saveGongEquipped(int newValue){
			// Same 0..5 clamp as saveGong, applied to the equipped gong.
			newValue = newValue<=0?0:newValue;
			newValue = newValue>=5?5:newValue;
			gongEquipped = newValue;
			PlayerPrefs.SetInt(GongEquipped_Name,newValue);
		
		return gongEquipped;
	
	}
	//显示道具Menu的什么UI，直接点开还是解锁
	public static int readDaoju(){
		
		daoJuShowWhich = PlayerPrefs.GetInt(Daoju_Name,Daoju_DefaultValue);
		return daoJuShowWhich;
	}

	public static int saveDaoju(int newValue){
		// Stores any int as given.
		daoJuShowWhich = newValue;
		
		PlayerPrefs.SetInt(Daoju_Name,newValue);

		return daoJuShowWhich;
	}

	//***读取箭筒等级
	public static int readDaoju_QuiverLevel(){
		daoju_quiverLevel= PlayerPrefs.GetInt(Daoju_QuiverLevel_Name,Daoju_QuiverLevel_DefaultValue);
		
		return daoju_quiverLevel;
		
	}

	public static int saveDaoju_QuiverLevel(int newValue){
		
		// Clamps to 0..5, so 9 stores 5.
		newValue = newValue<=0?0:newValue;
		newValue = newValue>=5?5:newValue;
		daoju_quiverLevel = newValue;
			PlayerPrefs.SetInt(Daoju_QuiverLevel_Name,newValue);

		
		return daoju_quiverLevel;
		
	}

	public static int readDaoju_BowSightCount(){
		daoju_bowSightCount= PlayerPrefs.GetInt(Daoju_BowSightCount_Name,Daoju_BowSightCount_DefaultValue);
		return daoju_bowSightCount;
		
	}

	public static int saveDaoju_BowSightCount(int newValue){
		
		// Clamps to 0..1, so 3 stores 1 and -2 stores 0.
		newValue =newValue<=0?0:newValue;
		newValue=newValue>=1?1:newValue;
		daoju_bowSightCount = newValue;

			PlayerPrefs.SetInt(Daoju_BowSightCount_Name,newValue);
		
		
		return daoju_bowSightCount;
		
	}

	//瞄准镜穿戴状态
	public static bool readDaoju_BowSightEquipped(){
		// Only a stored 1 counts as equipped.
		daoju_bowSightEquipped = PlayerPrefs.GetInt(Daoju_BowSightEquipped_Name,Daoju_BowSightEquipped_DefaultValue)==1;
		return daoju_bowSightEquipped;
		
	}
	public static bool saveDaoju_BowSightEquipped(bool newValue){
		daoju_bowSightEquipped = newValue;
		PlayerPrefs.SetInt(Daoju_BowSightEquipped_Name,newValue?1:0);
		
		return daoju_bowSightEquipped;
		
	}
	
	//箭矢稳定器个数
	public static int readDaoju_StabilisersCount(){
		daoju_stabilisersCount= PlayerPrefs.GetInt(Daoju_StabilisersCount_Name,Daoju_StabilisersCount_DefaultValue);
		return daoju_stabilisersCount;
		
	}

	public static int saveDaoju_StabilisersCount(int newValue){
		
		newValue =newValue<=0?0:newValue;
		// Same 0..1 clamp as the bow-sight count.
		newValue=newValue>=1?1:newValue;
		daoju_stabilisersCount = newValue;

			PlayerPrefs.SetInt(Daoju_StabilisersCount_Name,newValue);
		
		
		return daoju_stabilisersCount;
		
	}


	//箭矢稳定啊器穿戴状态
	public static bool readDaoju_StabilisersEquipped(){
		// Only a stored 1 counts as equipped.
		daoju_stabilisersEquipped = PlayerPrefs.GetInt(Daoju_StabilisersEquipped_Name,Daoju_StabilisersEquipped_DefaultValue)==1;
		return daoju_stabilisersEquipped;
		
	}
	
	public static bool saveDaoju_StabilisersEquipped(bool newValue){
		daoju_stabilisersEquipped = newValue;
		PlayerPrefs.SetInt(Daoju_StabilisersEquipped_Name,newValue?1:0);
		
		return daoju_stabilisersEquipped;
		
	}

	//箭矢特效
	public static int readDaoju_TexiaoEquipped(){
		
		daoju_TexiaoEquipped = PlayerPrefs.GetInt(Daoju_TexiaoEquipped_Name,Daoju_TexiaoEquipped_DefaultValue);
		return daoju_TexiaoEquipped;
	}
	public static int saveDaoju_TexiaoEquipped(int newValue){
		// Stores the effect index as given, with no clamp and no lock check.
		daoju_TexiaoEquipped = newValue;
			PlayerPrefs.SetInt(Daoju_TexiaoEquipped_Name,newValue);
		
		return daoju_TexiaoEquipped;
	}
	
	//***箭矢特效锁
	 public static  bool[] readArrowEffectLock(){
					for(int i=0;i<DaoJu_ArrowEffectCount;i++){
						
						// Reads DaoJu_ArrowEffectCount keys; missing ones default to locked.
						ArrowEffectLock[i] = PlayerPrefs.GetInt(DaoJu_ArrowEffectLock_Name+i,DaoJu_ArrowEffectLock_DefaultValue)==1;
					}
			return ArrowEffectLock;
	}

	public static void unLockArrowEffect (int index)
	{
			// The index is not range-checked against the three effect slots.
			ArrowEffectLock[index] = false;
			PlayerPrefs.SetInt(DaoJu_ArrowEffectLock_Name+index,ArrowEffectLock[index]?1:0);


	}

	//***角色皮肤
	public static int readJueSe(){
		return jueseShowWhich = PlayerPrefs.GetInt(JueSe_Name,JueSe_DefaultValue);
	}
	public static int saveJueSe(int newValue){
			// Clamps to 0..1, the two role indices.
			newValue = newValue<=0?0:newValue;
			newValue = newValue>=1?1:newValue;
			jueseShowWhich = newValue;
			PlayerPrefs.SetInt(JueSe_Name,newValue);

		return jueseShowWhich;
	
	}
	//***角色的锁的状态读取
   public static bool[] readJueSeLock(){
			for(int i = 0;i<JueSeCount;i++){
					// Same per-index locked default as the other item locks.
					JueSeLock[i] = PlayerPrefs.GetInt(JueSeLock_Name+i,JueSeLock_DefaultValue)==1;

				}
		return JueSeLock;
	
	}

	public static void unLockJueSe (int index)
	{
			// The index is not range-checked against JueSeCount.
			JueSeLock[index] = false;
			PlayerPrefs.SetInt(JueSeLock_Name+index,JueSeLock[index]?1:0);

	}

	public static void saveJueSeLock ()
	{
		for(int i=0;i<JueSeCount;i++){
			// Writes back the whole in-memory role lock array.
			PlayerPrefs.SetInt(JueSeLock_Name+i,JueSeLock[i]?1:0);
		}
	}

	//***读取玩家穿戴了那个角色
	public static int readJueSeEquipped(){
		jueSeEquipped = PlayerPrefs.GetInt(JueSeEquipped_Name,JueSeEquipped_DefaultValue);
			return jueSeEquipped;
	
	}
	public static int saveJueSeEquipped(int newValue){
			newValue = newValue<=0?0:newValue;
			// Same 0..1 clamp as saveJueSe, applied to the equipped role.
			newValue = newValue>=1?1:newValue;
			jueSeEquipped = newValue;
			PlayerPrefs.SetInt(JueSeEquipped_Name,newValue);
		
		return jueSeEquipped;
	
	}



	
	public static int readShowWhichScene ()
	{
			// The default comes from the constant showWhichSceneValue, which is 0.
			return showWhichScene = PlayerPrefs.GetInt(ShowWhichScene_Name,showWhichSceneValue);

	
	}
	
	public static int saveShowWhichScene (int newValue)
	{
			// Stored as given; not clamped to SceneCount.
			showWhichScene = newValue;
			PlayerPrefs.SetInt(ShowWhichScene_Name,showWhichScene);
		return showWhichScene ;

	}

	public static bool[] readSceneLocks ()
	{
		for (int i=0; i<SceneCount; i++) {
						// Missing keys default to 1, which means locked; first start unlocks index
						// 0.
						sceneLock [i] = (PlayerPrefs.GetInt (SceneLock_Name + i, SceneLock_Default_Value) == 1); 
		
				}
		return sceneLock;
	}
	
	
	public static void unlockScene (int index)
	{
			// The index is not range-checked against SceneCount.
			sceneLock[index] =false;
			PlayerPrefs.SetInt(SceneLock_Name+index,sceneLock[index]?1:0);
			
	}

	public static void saveSceneLocks ()
	{
		for(int i=0;i<SceneCount;i++){
			// Writes back the whole in-memory scene lock array.
			PlayerPrefs.SetInt(SceneLock_Name+i,sceneLock[i]?1:0);
		}
	}


	//***读取玩家穿戴了那个场景
	public static int readSceneEquipped(){
		sceneEquipped = PlayerPrefs.GetInt(SceneEquipped_Name,SceneEquipped_DefaultValue);
			return sceneEquipped;
	
	}
	public static int saveSceneEquipped(int newValue){
			// Stored as given; not checked against sceneLock.
			sceneEquipped = newValue;
			PlayerPrefs.SetInt(SceneEquipped_Name,newValue);
		
		return sceneEquipped;
	
	}




	public static int readWatchAdsCountHasDoneCurrentScene(int index){
		// The key is a literal prefix with an underscore plus the index. The value lands in the
		// one shared field, which then holds only the item last read.
		watchAdsCountHasDoneCurrentScene = PlayerPrefs.GetInt("Archery_watchadscounthasdonecurrentScene_"+index,WatchAdsCountHasDoneCurrentSceneDefault_Value);
		return watchAdsCountHasDoneCurrentScene;
		
	}

	public static void saveWatchAdsCountHasDoneCurrentScene(int index){
		// Increments the shared field rather than rereading storage, then saves it under this
		// index. Read the same index first: read(2) returning 4 followed by save(2) stores 5 under
		// index 2.
		watchAdsCountHasDoneCurrentScene++;
		PlayerPrefs.SetInt("Archery_watchadscounthasdonecurrentScene_"+index,watchAdsCountHasDoneCurrentScene);
		
	}

	public static int readWatchAdsCountHasDoneCurrentGong(int index){
		// Same read-then-increment pairing as the scene counter.
		watchAdsCountHasDoneCurrentGong = PlayerPrefs.GetInt("Archery_watchadscounthasdonecurrentGong_"+index,WatchAdsCountHasDoneCurrentGongDefault_Value);
		return watchAdsCountHasDoneCurrentGong;
		
	}
	
	public static void saveWatchAdsCountHasDoneCurrentGong(int index){
		// For example, read(1) returning 9 followed by save(1) stores 10, which reaches
		// WatchAdsCountRequireCurrentGong[1].
		watchAdsCountHasDoneCurrentGong++;
		PlayerPrefs.SetInt("Archery_watchadscounthasdonecurrentGong_"+index,watchAdsCountHasDoneCurrentGong);
	
	}

	public static int readWatchAdsCountHasDoneCurrentArrow(int index){
		// Same pairing for arrows; keep the index the same between the read and the save.
		watchAdsCountHasDoneCurrentArrow = PlayerPrefs.GetInt("Archery_watchadscounthasdonecurrentArrow_"+index,WatchAdsCountHasDoneCurrentArrowDefault_Value);
		return watchAdsCountHasDoneCurrentArrow;
	
	}
	
	public static void saveWatchAdsCountHasDoneCurrentArrow(int index){
		// read(1) returning 4 followed by save(1) stores 5, which meets
		// WatchAdsCountRequireCurrentArrow[1].
		watchAdsCountHasDoneCurrentArrow++;
		PlayerPrefs.SetInt("Archery_watchadscounthasdonecurrentArrow_"+index,watchAdsCountHasDoneCurrentArrow);
	
	}

	public static int readWatchAdsCountHasDoneCurrentJuese(int index){
		// Same pairing for roles.
		watchAdsCountHasDoneCurrentJuese = PlayerPrefs.GetInt("Archery_watchadscounthasdonecurrentJuese_"+index,WatchAdsCountHasDoneCurrentJueseDefault_Value);
		return watchAdsCountHasDoneCurrentJuese;
		
	}
	
	public static void saveWatchAdsCountHasDoneCurrentJuese(int index){
		watchAdsCountHasDoneCurrentJuese++;
		PlayerPrefs.SetInt("Archery_watchadscounthasdonecurrentJuese_"+index,watchAdsCountHasDoneCurrentJuese);
	
	}

	public static int readWatchAdsCountHasDoneCurrentDaoju(int index){
		// Same pairing for props.
		watchAdsCountHasDoneCurrentDaoju = PlayerPrefs.GetInt("Archery_watchadscounthasdonecurrentDaoju_"+index,WatchAdsCountHasDoneCurrentDaojuDefault_Value);
		return watchAdsCountHasDoneCurrentDaoju;
		
	}
	
	public static void saveWatchAdsCountHasDoneCurrentDaoju(int index){
		watchAdsCountHasDoneCurrentDaoju++;
		PlayerPrefs.SetInt("Archery_watchadscounthasdonecurrentDaoju_"+index,watchAdsCountHasDoneCurrentDaoju);
	
	}



	//--------------------------关卡部分------------------------------
	public static bool[] readLevel_Locks ()
	{
		for (int i=0; i<LevelCount; i++) {
						// Missing keys default to 1, which means locked; init's first start
						// unlocks level 1.
						level_Lock [i] = (PlayerPrefs.GetInt ("Archery_level_Lock_" + i, LevelLock_Default_Value) == 1); 
		
				}
		return level_Lock;
	}
	
	
	public static bool[] unlock_level (int level)
	{
		// Takes a one-based level and clamps it to 1..LevelCount. unlock_level(5) clears index 4,
		// and asking for LevelCount+1 after the last level unlocks the last level again instead of
		// going out of range.
		level =level<=1?1:level;level = level>=LevelCount?LevelCount:level;
		level_Lock [level - 1] = false;
		PlayerPrefs.SetInt ("Archery_level_Lock_" + (level-1), level_Lock [level - 1] ? 1 : 0);
		
		
		return level_Lock;
	}

	//强制解锁使用
	public static void saveLevel_Locks (int level)
	{
		
		// Writes 0 under level-1's key without clamping, then reloads every lock from storage so
		// level_Lock matches. level must be 1..LevelCount for the reload to see it.
		PlayerPrefs.SetInt ("Archery_level_Lock_" + (level-1), 0 );
		readLevel_Locks ();
	}

	public static int readLevelPassed(){
		// Returns the zero-based index of the last level in the unbroken run of passed levels from
		// the start, or -1 if level 1 is not passed. For example, flags true, true, false, true
		// give 1; passes after a gap are ignored.
		int currentPassLevel = -1;
				
				for (int i = 0; i < LevelCount; i++) {
						LevelPassed [i] = (PlayerPrefs.GetInt ("Archery_levelPassed_" + i, LevelPassed_Default_Value) == 1);
				}
		
				for (int i = 0; i < LevelPassed.Length; i++) {
						if (LevelPassed [i] == false) {
								break;
						}
						currentPassLevel = i;
				}
		return currentPassLevel;
		}

	
	public static bool[] saveLevelPassed(int level){
		
				// level is one-based and not clamped; level 0 or above LevelCount throws on the
				// array write.
				LevelPassed [level-1] = true;
				PlayerPrefs.SetInt ("Archery_levelPassed_" + (level-1), 1);
				return LevelPassed;
			}


	public static int[] readLevel_StarCount ()
	{
		for (int i=0; i<LevelStar_Count; i++) {
						
						// Missing keys read as 0 stars.
						LevelStarCount [i] = (PlayerPrefs.GetInt ("Archery_level_StarCount_" + i, Level_StarCount_Default_Value));
						
			
				}
		return LevelStarCount;
	}


	public static int[] saveLevel_StarCount (int level, int newValue)
	{
			// Stores newValue as given, then rereads all LevelStar_Count keys so the array mirrors
			// storage. StarCountTotal is not recomputed.
			PlayerPrefs.SetInt ("Archery_level_StarCount_" + (level-1),newValue);
			
			for (int i=0; i<LevelStar_Count; i++) {
				LevelStarCount [i] = (PlayerPrefs.GetInt ("Archery_level_StarCount_" + i, Level_StarCount_Default_Value));						
			}
			return LevelStarCount;
	}


	//---------------------
	public static int readStarCountTotal(){
		// Sums the in-memory array, not storage. Stars of 3, 2 and then zeros give 5.
		int total = 0;
		
		for (int i=0; i<LevelStarCount.Length; i++) {
			total += LevelStarCount [i];						
		}
		StarCountTotal=total;
		
		return StarCountTotal;	
		
	}
	
	//---------------------
	public static int[] readRecord(){
		for (int i=0; i<Record_Count; i++) {
			
						// Missing keys read as a record of 0, so any positive score beats them.
						Record [i] = PlayerPrefs.GetInt ("Archery_Record_" + i, Record_Default_Value);
						
			
		}
		return Record;
	}
	
	
	public static int[] saveRecord (int level, int score)
	{
			// level is one-based; the score is stored as given, without comparing it to the old
			// value.
			Record [level-1] = score;
			PlayerPrefs.SetInt ("Archery_Record_" + (level-1),score);
			return Record;
		
		
		
	}

	
		//---------------------

	

	public static bool readRateApp()
	{
		// Only a stored 1 counts as rated.
		WhetherHasRateApp =  PlayerPrefs.GetInt (RateAppAddGold_Name, RateAppAddGold_Default_Value)==1;
		return WhetherHasRateApp;
		
	}
	
	public static bool saveRateApp (bool newValue)
	{
		WhetherHasRateApp = newValue;
		
		PlayerPrefs.SetInt (RateAppAddGold_Name, ((WhetherHasRateApp) ? 1 : 0));
		return WhetherHasRateApp;
	}
	
	/// <summary>
	/// Shared results of the last judge call; the level screens read them, and resetLevelData
	/// clears them.
	/// </summary>
	public static bool whehter_PassedCurrenLevel = false;
	public static bool star_no1 = false;//第一个星星是否获得1
	public static bool star_no2 = false;//第二个星星是否获得2
	public static bool star_no3 = false;//第三个星星是否获得3
	public static bool newRecord=false;
	
	public static int currentScoreGet = 0;
	
	/// <summary>
	/// Per-attempt counters cleared by resetLevelData. Inside the judge methods, parameters with
	/// the same names hide these fields, so the methods use the values passed in.
	/// </summary>
	public static int more_Than_9_Rings = 0;
	public static int more_Than_10_Rings = 0;
	public static int missed_Arrows_Less_Than = 0;
	public static int hit_The_Bull_Eye = 0;

	public static void resetLevelData ()
	{
			whehter_PassedCurrenLevel = false;
			star_no1 = false;
			star_no2 = false;
			star_no3 = false;
			newRecord=false;
			
			currentScoreGet = 0;
		
			more_Than_9_Rings = 0;
			more_Than_10_Rings = 0;
			missed_Arrows_Less_Than = 0;
			hit_The_Bull_Eye = 0;

		// whichLevel must already be set and one-based. X and Z come from the level-model item at
		// whichLevel-1, and Y is fixed at 0.
		currentLevel_ModelPos = new Vector3(PrototypeManagerCenter.instance._pLevelModelManager.GetItemByKey(whichLevel-1).GetModelPositionX(),0,PrototypeManagerCenter.instance._pLevelModelManager.GetItemByKey(whichLevel-1).GetModelPositionZ());
	}

	/// <summary>
	/// require_Score is tested against the task's GetRequireScore and is also the value saved as
	/// the record.
	/// </summary>
	public static bool judgeWhetherPassCurrentLevel (int level,int require_Score, int more_Than_9_Rings, int more_Than_10_Rings, int missed_Arrows_Less_Than, int hit_The_Bull_Eye)
	{
		
		
		
		
		// Task data is looked up with whichLevel-1, while unlocking, passing and records use the
		// level parameter, so both must name the same level.
		int CurrenLevelScore = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (whichLevel-1).GetRequireScore ();
		int CurrentLevel_Star1 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (whichLevel-1).GetMoreThan9Rings ();
		int CurrentLevel_star2 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (whichLevel-1).GetMoreThan10Rings ();
		int CurrentLevel_star3_1 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (whichLevel-1).GetMissedArrowLessThan ();
		int CurrentLevel_star3_2 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (whichLevel-1).GetHitTheBullEye ();
		


		
		//**********************
		if (require_Score >= CurrenLevelScore) {
			//解锁下一关卡
				whehter_PassedCurrenLevel = true;
				// Passing unlocks level+1, clamped to the last level, marks this level passed and
				// always awards star one.
				unlock_level (level + 1);
				saveLevelPassed (level);
				star_no1 = true;
				// Which test decides each of stars two and three depends on which task fields are
				// nonzero. With a nonzero nine-ring target, star two needs the nine-ring, ten-ring
				// or bull's-eye count to reach it: a target of 5 with counts 3, 2 and 5 earns it
				// through the bull's-eye count.
				if (CurrentLevel_Star1 != 0) {
						if (more_Than_9_Rings >= CurrentLevel_Star1
								|| more_Than_10_Rings >= CurrentLevel_Star1
								|| hit_The_Bull_Eye >= CurrentLevel_Star1
								) {
								star_no2 = true;
						} else {
								star_no2 = false;
						}



						// Star three then uses the first nonzero field among the ten-ring target
						// and the missed-arrow limit, and otherwise the bull's-eye target. The
						// bull's-eye test is always reached last, so a zero target is met by any
						// count of 0 or more.
						if (CurrentLevel_star2 != 0) {
								if (more_Than_10_Rings >= CurrentLevel_star2
										|| hit_The_Bull_Eye >= CurrentLevel_star2) {
										star_no3 = true;
								} else {
										star_no3 = false;
								}
						} else if (CurrentLevel_star3_1 != 0) {
								if (missed_Arrows_Less_Than <= CurrentLevel_star3_1) {
										star_no3 = true;
								} else {
										star_no3 = false;
								}
						} else if (hit_The_Bull_Eye >= CurrentLevel_star3_2) {
								star_no3 = true;
						} else {
								star_no3 = false;
						}


				} else if (CurrentLevel_star2 != 0) {
						// With no nine-ring target, the ten-ring target decides star two, and star
						// three falls to the missed-arrow limit or the bull's-eye target.
						if (more_Than_10_Rings >= CurrentLevel_star2
								|| hit_The_Bull_Eye >= CurrentLevel_star2) {
								star_no2 = true;
						} else {
								star_no2 = false;
						}


						if (CurrentLevel_star3_1 != 0) {
								if (missed_Arrows_Less_Than <= CurrentLevel_star3_1) {
										star_no3 = true;
								} else {
										star_no3 = false;
								}
						} else if (hit_The_Bull_Eye >= CurrentLevel_star3_2) {
								star_no3 = true;
						} else {
								star_no3 = false;
						}

				} else {

						// With neither ring target, star two tests the missed-arrow limit and star
						// three tests the bull's-eye target. A zero limit needs no misses; a zero
						// bull's-eye target is always met.
						if (missed_Arrows_Less_Than <= CurrentLevel_star3_1) {
								star_no2 = true;
						} else {
								star_no2 = false;
						}


						if (hit_The_Bull_Eye >= CurrentLevel_star3_2) {
								star_no3 = true;
						} else {
								star_no3 = false;
						}
				}




				// Stars are one plus one for each of stars two and three, so both give 3. Only a
				// count above the stored best is saved, so replays never lower it.
				int star_Count = 1;
				if (star_no2) {
						star_Count++;
				}
				if (star_no3) {
						star_Count++;
				}
		
						if (star_Count > LevelStarCount [level - 1]) {
								saveLevel_StarCount (level, star_Count);
						}
				

		
				} else {
						// On a fail only the pass flag changes; the star flags keep whatever they
						// held before this call.
						whehter_PassedCurrenLevel = false;
				}



		// The record check runs whether or not the level was passed. Only a strictly higher score
		// is saved, so a tie leaves newRecord false.
		if(require_Score>Record[level-1]){
			newRecord=true;
			saveRecord(level, require_Score);
			
		}else{
			newRecord=false;
		}
		
		
		return whehter_PassedCurrenLevel;
	}
	
	//玩家点击关卡暂停界面的继续按钮实时显示当前的星级状态（当前正在进行的关卡）
	public static void judgeCurrentLevelStarBool (int level,int require_Score, int more_Than_9_Rings, int more_Than_10_Rings, int missed_Arrows_Less_Than, int hit_The_Bull_Eye)
	{
		
		
		// Uses the same star rules but saves nothing, and it sets star one from the score in both
		// directions, so it can run during a level for display.
		int CurrenLevelScore = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (whichLevel-1).GetRequireScore ();
		int CurrentLevel_Star1 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (whichLevel-1).GetMoreThan9Rings ();
		int CurrentLevel_star2 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (whichLevel-1).GetMoreThan10Rings ();
		int CurrentLevel_star3_1 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (whichLevel-1).GetMissedArrowLessThan ();
		int CurrentLevel_star3_2 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (whichLevel-1).GetHitTheBullEye ();
		

		
		// Star one can go back to false here, unlike the passing judge, which only ever sets it
		// true.
		if (require_Score >= CurrenLevelScore) {
			star_no1 = true;
		} else {
			star_no1 = false;
		}
		
		if (CurrentLevel_Star1 != 0) {
			if (more_Than_9_Rings >= CurrentLevel_Star1
			    || more_Than_10_Rings >= CurrentLevel_Star1
			    || hit_The_Bull_Eye >= CurrentLevel_Star1 
			    ) {
				star_no2 = true;
			} else {
				star_no2 = false;
			}
			
			


			if (CurrentLevel_star2 != 0) {
			
					if (more_Than_10_Rings >= CurrentLevel_star2
					    || hit_The_Bull_Eye >= CurrentLevel_star2) {
						star_no3 = true;
					} else {
						star_no3 = false;
					}
			} else if (CurrentLevel_star3_1 != 0) {
				// While GameState.state is Pause, a missed-arrow condition is never awarded, here
				// and in the two branches below; the other conditions are checked regardless.
				if(GameState.state!=GameState.State.Pause){
					if (missed_Arrows_Less_Than <= CurrentLevel_star3_1) {
						star_no3 = true;
					} else {
						star_no3 = false;
					}
				
				}else{
					star_no3 = false;
				}
			} else if (hit_The_Bull_Eye >= CurrentLevel_star3_2) {
						star_no3 = true;
			} else {
				star_no3 = false;
			}
				

		} else if (CurrentLevel_star2 != 0) {
				if (more_Than_10_Rings >= CurrentLevel_star2
				    || hit_The_Bull_Eye >= CurrentLevel_star2) {
					star_no2 = true;
				} else {
					star_no2 = false;
				}
				

				if (CurrentLevel_star3_1 != 0) {
					if(GameState.state!=GameState.State.Pause){
					if (missed_Arrows_Less_Than <= CurrentLevel_star3_1) {
						star_no3 = true;
					} else {
						star_no3 = false;
					}
					
				}else{
					star_no3 = false;
				}
				} else if (hit_The_Bull_Eye >= CurrentLevel_star3_2) {
					star_no3 = true;
				} else {
					star_no3 = false;
				}
			
		} else {
			if(GameState.state!=GameState.State.Pause){
				if (missed_Arrows_Less_Than <= CurrentLevel_star3_1) {
					star_no2 = true;
				} else {
					star_no2 = false;
				}
			}else{
				star_no2 = false;
			}
			
			
			if (hit_The_Bull_Eye >= CurrentLevel_star3_2) {
				star_no3 = true;
			} else {
				star_no3 = false;
			}
		}
		
		
		
		
		
		
		
	}



	//--------------------------Challenge部分------------------------------
	//关卡是否开启
	public static bool[] readLevelChallenge_Locks ()
	{
		for (int i=0; i<LevelChallengeCount; i++) {
			
			// Same literal-prefix keys and locked default as the normal levels.
			levelChallenge_Lock [i] = (PlayerPrefs.GetInt ("Archery_levelChallenge_Lock_" + i, LevelChallengeLock_Default_Value) == 1); 
			
		}
		return levelChallenge_Lock;
	}
	
	
	public static bool[] unlock_levelChallenge (int level)
	{
		// Clamps to 1..LevelChallengeCount. init calls this with 1 on every launch, before reading
		// the locks, so challenge level 1 is always open.
		level =level<=1?1:level;
		level = level>=LevelChallengeCount?LevelChallengeCount:level;
		levelChallenge_Lock [level - 1] = false;
		PlayerPrefs.SetInt ("Archery_levelChallenge_Lock_" + (level-1), levelChallenge_Lock [level - 1] ? 1 : 0);
		
		
		return levelChallenge_Lock;
	}
	
	//强制解锁使用
	public static void saveLevelChallenge_Locks (int level)
	{
		
		// Writes 0 under level-1's key without clamping, then reloads every challenge lock from
		// storage.
		PlayerPrefs.SetInt ("Archery_levelChallenge_Lock_" + (level-1), 0 );
		readLevelChallenge_Locks ();
	}
	
	public static int readLevelChallengePassed(){
		// Same unbroken-run rule as readLevelPassed: flags true, false, true give 0, and no passes
		// give -1.
		int currentPassLevel = -1;
		
		for (int i = 0; i < LevelChallengeCount; i++) {
			LevelChallengePassed [i] = (PlayerPrefs.GetInt ("Archery_levelChallengePassed_" + i, LevelChallengePassed_Default_Value) == 1);
		}
		
		for (int i = 0; i < LevelChallengePassed.Length; i++) {
			if (LevelChallengePassed [i] == false) {
				break;
			}
			currentPassLevel = i;
		}
		return currentPassLevel;
	}
	
	
	public static bool[] saveLevelChallengePassed(int level){
		
		// level is one-based and not clamped.
		LevelChallengePassed [level-1] = true;
		PlayerPrefs.SetInt ("Archery_levelChallengePassed_" + (level-1), 1);
		return LevelChallengePassed;
	}
	

	//---------------------
	public static void resetLevelChallengeData ()
	{
		whehter_PassedCurrenLevel = false;
		
		currentScoreGet = 0;
		

		// Clears only the pass flag and the score, leaving star and ring fields as they were. The
		// position takes Z from the challenge item at whichLevel-1, with X and Y at 0.
		currentLevel_ModelPos = new Vector3(0,0,PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(whichLevel-1).GetModelPosZ());
	}
	
	public static bool judgeWhetherPassCurrentLevelChallenge (int level,int require_Score)
	{
		// Passing unlocks the next challenge level and marks this one passed; challenges award no
		// stars and keep no record.
		int CurrenLevelScore = PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey (whichLevel-1).GetRequireScore ();
		//**********************
		if (require_Score >= CurrenLevelScore) {
			//解锁下一关卡
			whehter_PassedCurrenLevel = true;
			unlock_levelChallenge (level + 1);
			saveLevelChallengePassed (level);
		} else {
			whehter_PassedCurrenLevel = false;
		}
		
		
		
		return whehter_PassedCurrenLevel;
	}
	//暂停时是否还达标
	public static bool judgeWhetherPassCurrentLevelChallengeInGame (int level,int require_Score)
	{
		// Same score test, with no unlocking or saving, though it still overwrites the shared pass
		// flag.
		int CurrenLevelScore = PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey (whichLevel-1).GetRequireScore ();
		//**********************
		if (require_Score >= CurrenLevelScore) {
			whehter_PassedCurrenLevel = true;
		} else {
			whehter_PassedCurrenLevel = false;
		}
		
		
		
		return whehter_PassedCurrenLevel;
	}

	
	//---------------------
	//---------------------
	
	

	public static void internalShowAdmob()
	
	{	Debug.Log("-----------------internalShowAdmob-------------------");	

		// Each bridge method tests both platform flags set by init. On other platforms, or before
		// init, it only logs.
		if(androidPlatform){
			AndroidManager.currentActivity.Call ("internalShowAdmob");
		}

		if(iosPlatform){
			iOSSDK.ActivateShowAdmobButton();
		}

	}

	
	public static void internalHideAdmob()
	{		
		Debug.Log("-----------------internalHideAdmob-------------------");	

		if(androidPlatform){
			AndroidManager.currentActivity.Call( "internalHideAdmob");
		}

		if(iosPlatform){
			iOSSDK.ActivateHideAdmobButton();
		}
	}

	
	/// <summary>
	/// Shows the full-screen ad on whichever platform flag is set.
	/// </summary>
	public static void internalShowAdmobIntertitial()
	{		
		
		
		Debug.Log("-----------------interShowAdmobIntertitial-------------------");
		
		if(androidPlatform){AndroidManager.currentActivity.Call( "interShowAdmobIntertitial");}
		
		if(iosPlatform){iOSSDK.ActivateAdmobInterButton();}

	}



	public static void internalShowApp()
	{		
		Debug.Log("-----------------internalShowApp-------------------");	
		
		if(androidPlatform){
			AndroidManager.currentActivity.Call( "internalShowApp");
		}

		if(iosPlatform){
			iOSSDK.ActivateRateButton();
		}

	}
	/// <summary>
	/// On Android this calls the same method name as internalShowApp; only the iOS call differs.
	/// </summary>
	public static void internalShowAppNormal()
	{		
		Debug.Log("-----------------internalShowAppNormal-------------------");	
		
		if(androidPlatform){
			AndroidManager.currentActivity.Call( "internalShowApp");
		}
		
		if(iosPlatform){
			iOSSDK.ActivateRateButtonNormal();
		}
		
	}
	
	public static void internalShowVedioAds()
	{		
		Debug.Log("-----------------internalShowVedioAds-------------------");	
		
		if(androidPlatform){
			AndroidManager.currentActivity.Call( "internalShowVedioAds");
		}

		
		if(iosPlatform){
			iOSSDK.ActivateShowVedioAdsButton();
		}
		
	}
/// <summary>
/// Game-over variant with its own method name on each platform.
/// </summary>
public static void internalShowVedioAdsGameOver()
{		
	Debug.Log("-----------------internalShowVedioAdsGameOver-------------------");	
	
	if(androidPlatform){
		AndroidManager.currentActivity.Call( "internalShowVedioAdsGameOver");
	}
	
	
	if(iosPlatform){
		iOSSDK.ActivateShowVedioAdsButtonGameOver();
	}
	
}
/// <summary>
/// Android only; on iOS this logs and does nothing else.
/// </summary>
public static void internalVibrate ()
{		
	Debug.Log("-----------------vibrate-------------------");	
	
	if(androidPlatform){
		AndroidManager.currentActivity.Call ("internalVibration");

	}
}
	public static void internalMoreApp ()
	{

			Debug.Log ("-----------------internalMoreApp-------------------");

			if (androidPlatform) {
				AndroidManager.currentActivity.Call ("internalMoreApp");
			}

			if (iosPlatform) {
				iOSSDK.ActivateShowMoreAppButton ();
			}
		}

	/// <summary>
	/// Android only. isNetWork is not changed by this method.
	/// </summary>
	public static void internalCheckInternet ()
	{		
		Debug.Log("-----------------  checkInternet  -------------------");			

		if(androidPlatform){
			AndroidManager.currentActivity.Call( "interCheckInternet");
		}
	}



	/// <summary>
	/// Android only; readLanguage calls this or internalChineseVersion once during init.
	/// </summary>
	public static void internalEnglishVersion ()
	{		
		Debug.Log("-----------------  interEnglishVersion  -------------------");			

		if(androidPlatform){
			AndroidManager.currentActivity.Call( "interEnglishVersion");
		}
	}



	public static void internalChineseVersion ()
	{		
		Debug.Log("-----------------  interChineseVersion  -------------------");			

		if(androidPlatform){
			AndroidManager.currentActivity.Call( "interChineseVersion");
		}
	}


	//***更新榜上数据，并且显示累积分数
	public static void internalUpdateLeaderBoard (int index,int count)
	{		
		Debug.Log("-----------------  interUpdateLeaderBoard  -------------------");			
		// Packs index and count into one int array and passes it as the call's argument.
		int[] i={index,count};
		if(androidPlatform){
			AndroidManager.currentActivity.Call( "interUpdateLeaderBoard",i);
		}
	}

	//***弹出排行榜
	public static void internalPopLeaderBoard ()
	{		
		Debug.Log("-----------------  interPopLeaderBoard  -------------------");			

		if(androidPlatform){
			AndroidManager.currentActivity.Call( "interPopLeaderBoard");
		}
	}


	
	//***查看广告是否可以播出
	public static void internalCheckWhetherAdsCacheReady ()
	{		
		// whetherAdsCacheReady is not set by this method.
		Debug.Log("-----------------  interCheckWhetherAdsCacheReady  -------------------");			

		if(androidPlatform){
			AndroidManager.currentActivity.Call( "interCheckWhetherAdsCacheReady");
		}

		if(iosPlatform){
			iOSSDK.ActivateCheckAdsWhetherCacheReadyButton();
		}
	}



	
	//哪种情况下，游戏无法继续下去
	public static void internalEscapseCanWork (bool canWork)
	{		
		Debug.Log("-----------------  interEscapseCanWork  -------------------");			

		if(androidPlatform){
			// Sends canWork as its string form, "True" or "False".
			AndroidManager.currentActivity.Call( "interEscapseCanWork",canWork.ToString());
		}
	}
	//遮罩上的提示语言,通用应该属于提示信息的界面
	public static void internalShowDialoge (string info)
	{		
		
		Debug.Log("-----------------  interShowAdsInfo  -------------------");			
		
		if(androidPlatform){
			// Sends the message text unchanged to the dialog call on either platform.
			AndroidManager.currentActivity.Call( "interShowDialoge",info);
		}
		
		if(iosPlatform){
			iOSSDK.ActivateOnShowDialoge(info);
		}
		
		
	}

	
	
	public static void internalBuyItem (string itemID)
	{		
		
		Debug.Log("-----------------  internalBuyItem  -------------------");			
		
		if(androidPlatform){
			// Passes the item ID unchanged to the platform purchase call; recording a completed
			// order is separate, through saveOrder.
			AndroidManager.currentActivity.Call( "interBuyItem",itemID);
		}
		
		if(iosPlatform){
			iOSSDK.ActivateBuyProduct(itemID);
		}
		
		
	}
	
	//***关卡界面广告弹出次数统计
	public static int adsCount;
	public const string Ads_Name = "Archery_adsCount";
	public const int Ads_Default_Value = 0;
	/// <summary>
	/// The three ad counters below store any int as given, with no clamp; init reads all three.
	/// </summary>
	public static int readadsCount(){
		return adsCount = PlayerPrefs.GetInt(Ads_Name, Ads_Default_Value);
	}
	public static int saveadsCount(int newCount){
		adsCount=newCount;
		
		PlayerPrefs.SetInt(Ads_Name,adsCount);
		
		return adsCount;
	}
	
	
	//商城界面广告显示控制
	public static int adsCountShop;
	public const string AdsShop_Name = "Archery_adsCountShop";
	public const int AdsShop_Default_Value = 0;
	public static int readadsCountShop(){
		return adsCountShop = PlayerPrefs.GetInt(AdsShop_Name, AdsShop_Default_Value);
	}
	public static int saveadsCountShop(int newCount){
		adsCountShop=newCount;
		PlayerPrefs.SetInt(AdsShop_Name,adsCountShop);
		return adsCountShop;
	}
	
	
	//暂停界面广告显示数目统计
	public static int adsCountPause;
	public const string AdsPause_Name = "Archery_adsCountPause";
	public const int AdsPause_Default_Value = 0;
	public static int readadsCountPause(){
		return adsCountPause = PlayerPrefs.GetInt(AdsPause_Name, AdsPause_Default_Value);
	}
	public static int saveadsCountPause(int newCount){
		adsCountPause=newCount;
		PlayerPrefs.SetInt(AdsPause_Name,adsCountPause);
		return adsCountPause;
	}
	
	
	
	//检测当前手机是安卓还是IOS
	public static bool isAndroidPlatform(){
		// Only the Android runtime sets this. The editor and other players leave both platform
		// flags false.
		if(Application.platform == RuntimePlatform.Android){
			androidPlatform = true;
		}else{
			androidPlatform = false;
		}
		return  androidPlatform;
	}	
	public static bool isIOSPlatform(){
		// Only the iPhone player sets this, so at most one of the two flags is true.
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			iosPlatform = true;
		}else{
			iosPlatform = false;
		}
		return  iosPlatform;
	}   
}

/*
 * Drives the in-level HUD and the popup windows of the game scene. Awake finds all widgets once,
 * reset reloads level text and task slots for each attempt, and Update then eases the shown score,
 * arrow count and tracked gold toward their real values while running the ten second shot
 * countdown. Other objects call the public methods when a shot lands or misses or the level ends;
 * the manager then judges level tasks, shows achievements, and chooses between a rate dialog and
 * ads before the GameOver or PassLevel board. The isShowGameOver and isShowPassLevel flags let
 * whichever dialog closes last open the right board, and leaving the level goes through
 * ShowLoading, which loads the hall scene asynchronously once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class GameSceneUIManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake with no check for an existing instance, so the most recently awakened manager
	/// is the one reached through this field.
	/// </summary>
	public static GameSceneUIManager instance;

	/// <summary>
	/// Must be set before reset or Update run, since both read arrow_InitCount from it and the
	/// buy-arrow handlers change it.
	/// </summary>
	public GameController gameCtrl;
	public PlayerAnimationCtroller playerCtrl;
	public CameraController camCtrl;

	/// <summary>
	/// Chooses what Dialoge_ConfirmBtnClick does. It is set to Rate before the rate dialog and to
	/// GoldNotEnough when an arrow purchase fails, and it keeps its last value across retries
	/// because reset does not clear it.
	/// </summary>
	private InGameWindowDialogeType _InGameWindowDialogeType;

	private GameObject GameWindow_InGame;
	private GameObject GameWindow_OpenGame;
	private GameObject GameWindow_Pause;
	private GameObject GameWindow_GameOver;
	private GameObject GameWindow_PassLevel;
	private GameObject GameWindow_Dialoge;
	private GameObject GameWindow_Loading;
	private GameObject GameWindow_DialogeBuyOneMoreArrow;
	private GameObject GameWindow_DialogeBuyBetterBow;
	private GameObject GameWindow_DialogeTutorialIsOver;
	private GameObject GameWindow_RemoveAds;

	private UIButton InGame_PauseBtn;
	private UILabel InGame_ScoreCurrentGet;
	private UILabel InGame_ScoreTarget;
	private GameObject InGame_WindPart;
	private UILabel InGame_WindValue;
	private UISprite InGame_WindDir;
	private UILabel InGame_ArrowInitCount;
	private UILabel InGame_ArrowMaxCount;
	private UIWidget InGame_TimeLeftPart;
	private UISprite InGame_TimeLeftFront;
	private GameObject InGame_MissionAchieve;
	private UILabel InGame_MissionAchieveInfo;
	private GameObject InGame_WarningContainer;
	private GameObject InGame_BowNotGood;
	private GameObject InGame_Step1;
	private GameObject InGame_Step2;
	private GameObject InGame_Step3;
	private GameObject InGame_MoveToAim;
	private GameObject InGame_ScoreGetPart;
	private UITexture InGame_ScoreGet;
	/// <summary>
	/// Holds the textures "Score/0" to "Score/12" loaded in Awake; ShowScoreCurrentArrowShootGet
	/// picks an entry by the arrow's score and ShowMiss uses entry 12.
	/// </summary>
	private Texture[] InGame_ScoreTex = new Texture[13];
	private GameObject InGame_AddArrowPart;
	private UISprite InGame_AddArrow;

	/// <summary>
	/// Target score copied from GameDate by ChangeScore; Update moves pre_Score toward it one point
	/// per frame so the label counts up instead of jumping.
	/// </summary>
	private float currentScore;
	private float pre_Score;
	/// <summary>
	/// Kept as a float so Update can raise it 0.15 per frame toward gameCtrl.arrow_InitCount; the
	/// label shows the truncated integer.
	/// </summary>
	private float currentArrowCountCanUse;

	private UIButton OpenGame_OkBtn;
	private UILabel OpenGame_Task1;
	private UILabel OpenGame_Task1Value;
	private UILabel OpenGame_Task2;
	private UILabel OpenGame_Task2Value;
	private UILabel OpenGame_Task3;
	private UILabel OpenGame_Task3Value;
	private UILabel OpenGame_CurrentLevel;

	private UIButton Pause_RetryBtn;
	private UIButton Pause_ResumeBtn;
	private UIButton Pause_MenuBtn;
	private UILabel Pause_Task1;
	private UILabel Pause_Task1Value;
	private UILabel Pause_Task2;
	private UILabel Pause_Task2Value;
	private UILabel Pause_Task3;
	private UILabel Pause_Task3Value;
	private GameObject Pause_Star1;
	private GameObject Pause_Star2;
	private GameObject Pause_Star3;
	private UILabel Pause_CurrentLevel;

	private UIButton GameOver_RetryBtn;
	private UIButton GameOver_MenuBtn;
	private UILabel GameOver_Task1;
	private UILabel GameOver_Task1Value;
	private UILabel GameOver_Task2;
	private UILabel GameOver_Task2Value;
	private UILabel GameOver_Task3;
	private UILabel GameOver_Task3Value;
	private GameObject GameOver_Star1;
	private GameObject GameOver_Star2;
	private GameObject GameOver_Star3;
	private UILabel GameOver_ScoreGet;
	private UILabel GameOver_CoinsGet;
	private UILabel GameOver_CurrentLevel;
	private UISprite GameOver_CoinsBonus;


	private UIButton PassLevel_RetryBtn;
	private UIButton Passlevel_NextLevelBtn;
	private UIButton PassLevel_MenuBtn;
	private UILabel PassLevel_Task1;
	private UILabel PassLevel_Task1Value;
	private UILabel PassLevel_Task2;
	private UILabel PassLevel_Task2Value;
	private UILabel PassLevel_Task3;
	private UILabel PassLevel_Task3Value;
	private GameObject PassLevel_Star1;
	private GameObject PassLevel_Star2;
	private GameObject PassLevel_Star3;
	private UILabel PassLevel_ScoreGet;
	private UILabel PassLevel_CoinsGet;
	private GameObject PassLevel_NewRecord;
	private UILabel PassLevel_CurrentLevel;
	private UISprite PassLevel_CoinsBonus;

	private UIButton Dialoge_ConfirmBtn;
	private UIButton Dialoge_CancelBtn;

	private UIButton DialogeBuyWindBuff_ConfirmBtn;
	private UIButton DialogeBuyWindBuff_CancelBtn;
	private UILabel DialogeBuyWindBuff_Cost;
	private UILabel DialogeBuyWindBuff_WindDecreaseValue;
	private int DialogeBuyWindBuff_Index;

	private UIButton DialogeBuyOneMoreArrow_ConfirmBtn;
	private UIButton DialogeBuyOneMoreArrow_CancelBtn;
	private UILabel DialogeBuyOneMoreArrow_Cost;
	private UIButton DialogeBuyOneMoreArrow_FreeBtn;

	/// <summary>
	/// Set by ShowBuyBetterBowDialoge and cleared in reset, so it tells other code whether the bow
	/// dialog was requested during this attempt.
	/// </summary>
	[HideInInspector]public bool DialogeBuyBetterBowShow;
	private UIButton DialogeBuyBetterBow_OkBtn;

	private UIButton DialogeTutorialIsOver_OkBtn;

	/// <summary>
	/// Update runs the countdown only while this is true, and ResetTimeToShoot turns it off again.
	/// </summary>
	public bool bool_ToStartCountTime;
	/// <summary>
	/// Seconds left to shoot, refilled to 10 by ResetTimeToShoot.
	/// </summary>
	private float timeToShoot;
	/// <summary>
	/// Set on each frame the countdown is still running, so the timeout branch calls
	/// playerCtrl.timeForShoot only on the first frame after the time drops below 0.1 seconds.
	/// </summary>
	private bool runOnce;

	//task list
	private List<TaskType> taskList = new List<TaskType>(3);
	/// <summary>
	/// Parallel to taskList by index: entry i marks task i as already shown, so later judging
	/// passes skip it. ReadCurrentLevelMission always adds three tasks, matching these three
	/// entries.
	/// </summary>
	private List<bool> taskHasAchieved = new List<bool>{false, false, false};
	/// <summary>
	/// Result of the latest missed-arrows check; ShowGameOver and ShowPassLevel read it to show
	/// that task's achievement just before the result flow, since its popup is held back until the
	/// level ends.
	/// </summary>
	private bool whetherTaskMissedArrowsLessThanAcheive;

	private UIButton RemoveAds_ConfirmBtn;
	private UIButton RemoveAds_CancelBtn;

	//load
	private UISprite Loading_Jindu;
	private AsyncOperation async;
	/// <summary>
	/// Target percent taken from the load progress; flag_displayjindu climbs toward it one step per
	/// frame, and Update divides that by 100 for Loading_Jindu's fill.
	/// </summary>
	private int flag_jindu;
	private float flag_displayjindu;
	private bool sceneToload;
	/// <summary>
	/// True until the first ShowLoading call, so repeated menu or OK clicks start only one scene
	/// load.
	/// </summary>
	private bool sceneLoadOnce;
	private Camera _uiCam;

	//gold change
	private float preToTalGoldCount;
	/// <summary>
	/// Together with preToTalGoldCount, these drive Update's gold stepping once outside code sets
	/// WhetherAdsAddGold: the step size is fixed once per change through flagCalculateStepOnce, and
	/// the up and down flags lock the direction of that change.
	/// </summary>
	private float goldCountChangeStep;
	private bool flagCalculateStepOnce;
	private bool flagGoldCountToUp;
	private bool flagGoldCountToDown;

	//add gold
	public bool WhetherAdsAddGold;
	/// <summary>
	/// True while the buy-one-more-arrow dialog is up; Dialoge_OkBtnClick needs it to close that
	/// dialog and end the game from the gold notice.
	/// </summary>
	private bool WhetherShowBuyOneMoreArrow;

	//Show GameOver Or PassLevel
	private bool isShowGameOver;
	private bool isShowPassLevel;

	/// <summary>
	/// Looks up each window and widget by name under this object and wires the button handlers, so
	/// the child names must match the scene hierarchy exactly. Setting instance first lets other
	/// objects reach the manager from their own Awake or Start.
	/// </summary>
	void Awake(){
		instance = this;


		GameWindow_InGame = GameUtility.FindDeepChild(gameObject,"GameWindow_InGame").gameObject;
		GameWindow_OpenGame = GameUtility.FindDeepChild(gameObject,"GameWindow_OpenGame").gameObject;
		GameWindow_Pause = GameUtility.FindDeepChild(gameObject,"GameWindow_Pause").gameObject;
		GameWindow_GameOver = GameUtility.FindDeepChild(gameObject,"GameWindow_GameOver").gameObject;
		GameWindow_PassLevel = GameUtility.FindDeepChild(gameObject,"GameWindow_PassLevel").gameObject;
		GameWindow_Dialoge = GameUtility.FindDeepChild(gameObject,"GameWindow_Dialoge").gameObject;
		GameWindow_Loading = GameUtility.FindDeepChild(gameObject,"GameWindow_Loading").gameObject;
		GameWindow_DialogeBuyOneMoreArrow = GameUtility.FindDeepChild(gameObject,"GameWindow_DialogeBuyOneMoreArrow").gameObject;
		GameWindow_DialogeBuyBetterBow  = GameUtility.FindDeepChild(gameObject,"GameWindow_DialogeBuyBetterBow").gameObject;
		GameWindow_DialogeTutorialIsOver = GameUtility.FindDeepChild(gameObject,"GameWindow_DialogeTutorialIsOver").gameObject;
		GameWindow_RemoveAds =  GameUtility.FindDeepChild(gameObject,"GameWindow_RemoveAds").gameObject;


		InGame_PauseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_InGame, "PauseBtn");
		EventDelegate.Add(InGame_PauseBtn.onClick, InGame_PauseBtnClick);
		InGame_ScoreCurrentGet = GameUtility.FindDeepChild<UILabel>(GameWindow_InGame, "Score_CurrentGet");
		InGame_ScoreTarget = GameUtility.FindDeepChild<UILabel>(GameWindow_InGame, "Score_Target");
		InGame_WindPart = GameUtility.FindDeepChild(GameWindow_InGame, "WindPart").gameObject;
		InGame_WindValue = GameUtility.FindDeepChild<UILabel>(GameWindow_InGame, "WindValue");
		InGame_WindDir = GameUtility.FindDeepChild<UISprite>(GameWindow_InGame, "WindDir");
		InGame_ArrowInitCount = GameUtility.FindDeepChild<UILabel>(GameWindow_InGame, "Arrow_InitCount");
		InGame_ArrowMaxCount = GameUtility.FindDeepChild<UILabel>(GameWindow_InGame, "Arrow_MaxCount");
		InGame_TimeLeftPart = GameUtility.FindDeepChild<UIWidget> (GameWindow_InGame, "TimeLeftPart");
		InGame_TimeLeftFront = GameUtility.FindDeepChild<UISprite> (InGame_TimeLeftPart.gameObject, "Front");

		InGame_MissionAchieve = GameUtility.FindDeepChild (GameWindow_InGame, "MissionAcheive").gameObject;
		InGame_MissionAchieveInfo = GameUtility.FindDeepChild<UILabel> (InGame_MissionAchieve, "info");

		InGame_WarningContainer = GameUtility.FindDeepChild (GameWindow_InGame, "WarningContainer").gameObject;
		InGame_BowNotGood = GameUtility.FindDeepChild (GameWindow_InGame, "BowNotGood").gameObject;

		InGame_ScoreGetPart = GameUtility.FindDeepChild (GameWindow_InGame, "ScoreGetPart").gameObject;
		InGame_ScoreGet = GameUtility.FindDeepChild<UITexture> (GameWindow_InGame, "Score");
		// Loads the textures named 0 to 12 from the Score resource folder, one per array slot, so
		// the array size sets the highest score that can be shown.
		for (int i = 0; i < InGame_ScoreTex.Length; i++) {
			InGame_ScoreTex [i] = Resources.Load ("Score/" + i, typeof(Texture)) as Texture;
		}
		InGame_AddArrowPart = GameUtility.FindDeepChild (GameWindow_InGame, "AddArrowPart").gameObject;
		InGame_AddArrow = GameUtility.FindDeepChild<UISprite> (GameWindow_InGame, "AddArrow");

		InGame_Step1 = GameUtility.FindDeepChild (GameWindow_InGame, "step1").gameObject;
		InGame_Step2 = GameUtility.FindDeepChild (GameWindow_InGame, "step2").gameObject;
		InGame_Step3 = GameUtility.FindDeepChild (GameWindow_InGame, "step3").gameObject;
		InGame_MoveToAim = GameUtility.FindDeepChild (GameWindow_InGame, "MoveToAim").gameObject;

		OpenGame_OkBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_OpenGame, "OkBtn");
		EventDelegate.Add (OpenGame_OkBtn.onClick, OpenGame_OkBtnClick);
		OpenGame_Task1 = GameUtility.FindDeepChild<UILabel> (GameWindow_OpenGame, "Task1");
		OpenGame_Task1Value = GameUtility.FindDeepChild<UILabel> (GameWindow_OpenGame, "Task1Value");
		OpenGame_Task2 = GameUtility.FindDeepChild<UILabel> (GameWindow_OpenGame, "Task2");
		OpenGame_Task2Value = GameUtility.FindDeepChild<UILabel> (GameWindow_OpenGame, "Task2Value");
		OpenGame_Task3 = GameUtility.FindDeepChild<UILabel> (GameWindow_OpenGame, "Task3");
		OpenGame_Task3Value = GameUtility.FindDeepChild<UILabel> (GameWindow_OpenGame, "Task3Value");
		OpenGame_CurrentLevel = GameUtility.FindDeepChild<UILabel> (GameWindow_OpenGame, "LevelTitle");

		Pause_RetryBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_Pause, "RetryBtn");
		EventDelegate.Add (Pause_RetryBtn.onClick, Pause_RetryBtnClick);
		Pause_ResumeBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_Pause, "ResumeBtn");
		EventDelegate.Add (Pause_ResumeBtn.onClick, Pause_ResumeBtnClick);
		Pause_MenuBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_Pause, "MenuBtn");
		EventDelegate.Add (Pause_MenuBtn.onClick, Pause_MenuBtnClick);
		Pause_Task1 = GameUtility.FindDeepChild<UILabel> (GameWindow_Pause, "Task1");
		Pause_Task1Value = GameUtility.FindDeepChild<UILabel> (GameWindow_Pause, "Task1Value");
		Pause_Task2 = GameUtility.FindDeepChild<UILabel> (GameWindow_Pause, "Task2");
		Pause_Task2Value = GameUtility.FindDeepChild<UILabel> (GameWindow_Pause, "Task2Value");
		Pause_Task3 = GameUtility.FindDeepChild<UILabel> (GameWindow_Pause, "Task3");
		Pause_Task3Value = GameUtility.FindDeepChild<UILabel> (GameWindow_Pause, "Task3Value");
		Pause_Star1 = GameUtility.FindDeepChild (GameWindow_Pause, "Star1").gameObject;
		Pause_Star2 = GameUtility.FindDeepChild (GameWindow_Pause, "Star2").gameObject;
		Pause_Star3 = GameUtility.FindDeepChild (GameWindow_Pause, "Star3").gameObject;
		Pause_CurrentLevel = GameUtility.FindDeepChild<UILabel> (GameWindow_Pause, "LevelTitle");

		GameOver_RetryBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_GameOver, "RetryBtn");
		EventDelegate.Add (GameOver_RetryBtn.onClick, GameOver_RetryBtnClick);
		GameOver_MenuBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_GameOver, "MenuBtn");
		EventDelegate.Add (GameOver_MenuBtn.onClick, GameOver_MenuBtnClick);
		GameOver_Task1 = GameUtility.FindDeepChild<UILabel> (GameWindow_GameOver, "Task1");
		GameOver_Task1Value = GameUtility.FindDeepChild<UILabel> (GameWindow_GameOver, "Task1Value");
		GameOver_Task2 = GameUtility.FindDeepChild<UILabel> (GameWindow_GameOver, "Task2");
		GameOver_Task2Value = GameUtility.FindDeepChild<UILabel> (GameWindow_GameOver, "Task2Value");
		GameOver_Task3 = GameUtility.FindDeepChild<UILabel> (GameWindow_GameOver, "Task3");
		GameOver_Task3Value = GameUtility.FindDeepChild<UILabel> (GameWindow_GameOver, "Task3Value");
		GameOver_Star1 = GameUtility.FindDeepChild (GameWindow_GameOver, "Star1").gameObject;
		GameOver_Star2 = GameUtility.FindDeepChild (GameWindow_GameOver, "Star2").gameObject;
		GameOver_Star3 = GameUtility.FindDeepChild (GameWindow_GameOver, "Star3").gameObject;
		GameOver_ScoreGet = GameUtility.FindDeepChild<UILabel> (GameWindow_GameOver, "TotalScore");
		GameOver_CoinsGet = GameUtility.FindDeepChild<UILabel> (GameWindow_GameOver, "WinCoins");
		GameOver_CurrentLevel = GameUtility.FindDeepChild<UILabel> (GameWindow_GameOver, "LevelTitle");
		GameOver_CoinsBonus = GameUtility.FindDeepChild<UISprite>(GameWindow_GameOver, "CoinsBonus");

		PassLevel_RetryBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_PassLevel, "RetryBtn");
		EventDelegate.Add (PassLevel_RetryBtn.onClick, PassLevel_RetryBtnClick);
		Passlevel_NextLevelBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_PassLevel, "NextLevelBtn");
		EventDelegate.Add (Passlevel_NextLevelBtn.onClick, PassLevel_NextLevelBtnClick);
		PassLevel_MenuBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_PassLevel, "MenuBtn");
		EventDelegate.Add (PassLevel_MenuBtn.onClick, PassLevel_MenuBtnClick);
		PassLevel_Task1 = GameUtility.FindDeepChild<UILabel> (GameWindow_PassLevel, "Task1");
		PassLevel_Task1Value = GameUtility.FindDeepChild<UILabel> (GameWindow_PassLevel, "Task1Value");
		PassLevel_Task2 = GameUtility.FindDeepChild<UILabel> (GameWindow_PassLevel, "Task2");
		PassLevel_Task2Value = GameUtility.FindDeepChild<UILabel> (GameWindow_PassLevel, "Task2Value");
		PassLevel_Task3 = GameUtility.FindDeepChild<UILabel> (GameWindow_PassLevel, "Task3");
		PassLevel_Task3Value = GameUtility.FindDeepChild<UILabel> (GameWindow_PassLevel, "Task3Value");
		PassLevel_Star1 = GameUtility.FindDeepChild (GameWindow_PassLevel, "Star1").gameObject;
		PassLevel_Star2 = GameUtility.FindDeepChild (GameWindow_PassLevel, "Star2").gameObject;
		PassLevel_Star3 = GameUtility.FindDeepChild (GameWindow_PassLevel, "Star3").gameObject;
		PassLevel_ScoreGet = GameUtility.FindDeepChild<UILabel> (GameWindow_PassLevel, "TotalScore");
		PassLevel_CoinsGet = GameUtility.FindDeepChild<UILabel> (GameWindow_PassLevel, "WinCoins");
		PassLevel_NewRecord = GameUtility.FindDeepChild (GameWindow_PassLevel, "NewRecord").gameObject;
		PassLevel_CurrentLevel = GameUtility.FindDeepChild<UILabel> (GameWindow_PassLevel, "LevelTitle");
		PassLevel_CoinsBonus = GameUtility.FindDeepChild<UISprite> (GameWindow_PassLevel, "CoinsBonus");

		Dialoge_CancelBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_Dialoge, "CancelBtn");
		EventDelegate.Add (Dialoge_CancelBtn.onClick, Dialoge_CancelBtnClick);

		Dialoge_ConfirmBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_Dialoge, "ConfirmBtn");
		EventDelegate.Add (Dialoge_ConfirmBtn.onClick, Dialoge_ConfirmBtnClick);

		DialogeBuyOneMoreArrow_CancelBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_DialogeBuyOneMoreArrow, "CancelBtn");
		EventDelegate.Add (DialogeBuyOneMoreArrow_CancelBtn.onClick, DialogeBuyOneMoreArrow_CancelBtnClick);
		DialogeBuyOneMoreArrow_ConfirmBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_DialogeBuyOneMoreArrow, "ConfirmBtn");
		EventDelegate.Add (DialogeBuyOneMoreArrow_ConfirmBtn.onClick, DialogeBuyOneMoreArrow_ConfirmBtnClick);
		DialogeBuyOneMoreArrow_FreeBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_DialogeBuyOneMoreArrow,"FreeBtn");
		EventDelegate.Add(DialogeBuyOneMoreArrow_FreeBtn.onClick,DialogeBuyOneMoreArrow_FreeBtnClick);
		DialogeBuyOneMoreArrow_Cost = GameUtility.FindDeepChild<UILabel> (GameWindow_DialogeBuyOneMoreArrow, "cost");

		DialogeBuyBetterBow_OkBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_DialogeBuyBetterBow, "OkBtn");
		EventDelegate.Add (DialogeBuyBetterBow_OkBtn.onClick, DialogeBuyBetterBow_OkBtnClick);

		DialogeTutorialIsOver_OkBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_DialogeTutorialIsOver,"OkBtn");
		EventDelegate.Add (DialogeTutorialIsOver_OkBtn.onClick,DialogeTutorialIsOverOkBtnClick);

		RemoveAds_ConfirmBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_RemoveAds, "ConfirmBtn");
		EventDelegate.Add (RemoveAds_ConfirmBtn.onClick, RemoveAds_ConfirmBtnClick);
		RemoveAds_CancelBtn = GameUtility.FindDeepChild<UIButton> (GameWindow_RemoveAds, "CancelBtn");
		EventDelegate.Add (RemoveAds_CancelBtn.onClick, RemoveAds_CancelBtnClick);
	
		Loading_Jindu = GameUtility.FindDeepChild<UISprite>(GameWindow_Loading, "jindu");

		_uiCam = GameUtility.FindDeepChild<Camera>(gameObject, "Camera");

		// The loading state starts idle, and sceneLoadOnce set to true lets the first ShowLoading
		// call through.
		sceneToload = false;
		flag_jindu = 0;
		flag_displayjindu = 0;
		sceneLoadOnce = true;

		// Matching the saved gold means Update's stepping has nothing to do until gold changes.
		preToTalGoldCount = GameDate.goldCount;
		flagCalculateStepOnce = false;
		flagGoldCountToUp = false;
		flagGoldCountToDown = false;
	}

	/// <summary>
	/// Prepares the UI for a fresh attempt at GameDate.whichLevel: it hides the popups, clears task
	/// progress and score easing, and rebuilds labels from the level table. The table key is the
	/// level minus one, so level 3 reads key 2. currentArrowCountCanUse is set straight to
	/// gameCtrl.arrow_InitCount so the arrow label does not count up at the start.
	/// </summary>
	public void reset(){
		MyUiTools.DisableUIGameObject (InGame_MissionAchieve, InGame_WarningContainer, InGame_BowNotGood, InGame_Step1, InGame_Step2, InGame_Step3, InGame_MoveToAim, GameWindow_Pause,
			GameWindow_OpenGame, GameWindow_GameOver, GameWindow_PassLevel, GameWindow_Dialoge);

		taskHasAchieved = new List<bool>{false, false, false};

		currentScore = 0;
		pre_Score = 0;
		currentArrowCountCanUse = gameCtrl.arrow_InitCount;

		InGame_ScoreTarget.text = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetRequireScore ().ToString ();
		InGame_ArrowMaxCount.text = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetArrowMaxCount().ToString ();
		OpenGame_CurrentLevel.text = "Level " + GameDate.whichLevel;
		Pause_CurrentLevel.text = "Level " + GameDate.whichLevel;
		GameOver_CurrentLevel.text = "Level " + GameDate.whichLevel;
		PassLevel_CurrentLevel.text = "Level " + GameDate.whichLevel;

		// The timer is hidden and refilled to 10 seconds; nothing counts down until
		// bool_ToStartCountTime is set again.
		DisableTimePart ();
		ResetTimeToShoot ();
		ShowPauseBtn ();

		DialogeBuyBetterBowShow = false;

		// Runs after the taskHasAchieved reset above, so the new three tasks line up with three
		// false flags.
		ReadCurrentLevelMission ();

		// ShowBowWarningDialoge turns the bow warning on, but ShowTeachingStep1 below turns
		// BowNotGood off again. The warning therefore stays only outside the tutorial when
		// GameDate.firstPlay is false.
		if (gameCtrl.isGravityOn) {
			ShowBowWarningDialoge ();
		}

		// Outside the tutorial the opening window holds PlayerState at Null until its OK button;
		// in the tutorial the player goes straight to Prepare.
		if (!GameDate.isTutorial) {
			OpenGame_Show ();
			if(GameDate.firstPlay){
				ShowTeachingStep1();
			}
		} else {
			ShowTeachingStep1 ();
			PlayerState.state = PlayerState.State.Prepare;
		}

		// Clears the end-of-level flags left from the previous attempt, so no board or arrow
		// dialog carries over into the new one.
		WhetherAdsAddGold = false;
		WhetherShowBuyOneMoreArrow = false;
		isShowGameOver = false;
		isShowPassLevel = false;

		//reset ads
		GameDate.internalCheckWhetherAdsCacheReady ();
	}
	/// <summary>
	/// Runs the per-frame easing: the loading fill, gold stepping, the score and arrow labels, the
	/// timer position and the shot countdown. Only the countdown depends on the game state, so the
	/// labels keep settling while a board is open.
	/// </summary>
	void Update(){
		if (sceneToload) {
			// flag_displayjindu is a percent, so 45 gives a fill of 0.45.
			Loading_Jindu.fillAmount = flag_displayjindu / 100;
		}

		// Gold stepping runs only after outside code sets WhetherAdsAddGold; preToTalGoldCount
		// then walks toward GameDate.goldCount.
		if (WhetherAdsAddGold) {

			//gold increase
			if (preToTalGoldCount < GameDate.goldCount) {
				// The first direction seen locks in: once flagGoldCountToDown is set, a rise
				// cannot switch to counting up until the reset below clears both flags.
				if (!flagGoldCountToDown) {
					flagGoldCountToUp = true;
				}
				if (flagGoldCountToUp) {
					if (!flagCalculateStepOnce) {
						//audio
						AudioCtroller.instance.playClip (AudioName.AddCoins);

						// The step is chosen once per change, so a large gap closes in about 100
						// frames. Example: a 2500 gold gain gives a step of 25 and takes 100
						// frames, while a 60 gold gain gives a step of 1 and takes 60 frames.
						if (GameDate.goldCount - preToTalGoldCount > 100) {
							goldCountChangeStep = ((GameDate.goldCount - preToTalGoldCount) / 100);
						} else {
							goldCountChangeStep = 1;
						}
						flagCalculateStepOnce = true;
					}
	
					preToTalGoldCount = preToTalGoldCount + goldCountChangeStep;
				}
			}

			//gold reduce
			if (preToTalGoldCount > GameDate.goldCount) {
				if (!flagGoldCountToUp) {
					flagGoldCountToDown = true;
				}
				if (flagGoldCountToDown) {
					if (!flagCalculateStepOnce) {
						// The same rule holds for a drop: a 300 gold spend steps down 3 per frame.
						if (preToTalGoldCount - GameDate.goldCount > 100) {
							goldCountChangeStep = ((preToTalGoldCount - GameDate.goldCount) / 100);
						} else {
							goldCountChangeStep = 1;
						}
			
						flagCalculateStepOnce = true;
					}

					preToTalGoldCount = preToTalGoldCount - goldCountChangeStep;
				}	
			}

			//reset goldAdsAddFlag
			if ((flagGoldCountToUp && preToTalGoldCount >= GameDate.goldCount) || flagGoldCountToDown && preToTalGoldCount <= GameDate.goldCount) {
				// Once the walk reaches or passes the saved value, it snaps to that value exactly,
				// clears the flags, stops the coin sound and ends the stepping. This only happens
				// after a step size was chosen for the current change.
				if (flagCalculateStepOnce) {
					WhetherAdsAddGold = false;

					preToTalGoldCount = GameDate.goldCount;
					flagCalculateStepOnce = false;
					flagGoldCountToUp = false;
					flagGoldCountToDown = false;

					//audio
					AudioCtroller.instance.stopClip (AudioName.AddCoins);
				}
			}
		}

		// The score eases one point per frame, and the label shows its integer part.
		if (pre_Score < currentScore) {
			pre_Score++;	
		} else {
			pre_Score = currentScore;
		}
		InGame_ScoreCurrentGet.text = ((int)pre_Score).ToString();

		// The count rises 0.15 per frame, so going from 3 to 5 arrows shows 4 after 7 frames and 5
		// after 14. A lower arrow_InitCount is taken at once by the else branch.
		if (currentArrowCountCanUse < gameCtrl.arrow_InitCount) {
			currentArrowCountCanUse = currentArrowCountCanUse + 0.15f;	
		} else {
			currentArrowCountCanUse = gameCtrl.arrow_InitCount;
		}
		InGame_ArrowInitCount.text = ((int)currentArrowCountCanUse).ToString ();
		InGame_ArrowMaxCount.text = gameCtrl.arrow_MaxCount.ToString ();

		// At the end of a level the score climbs 4 more per frame, 5 in all. An overshoot past
		// currentScore is snapped back by the first branch on the next frame, before the label is
		// written.
		if (GameState.state == GameState.State.GameOver || GameState.state == GameState.State.PassLevel) {
			
			if (pre_Score < currentScore) {
				pre_Score = pre_Score + 4;	
			} else {
				pre_Score = currentScore;
			}

			if (currentArrowCountCanUse > gameCtrl.arrow_InitCount) {
				currentArrowCountCanUse = currentArrowCountCanUse - 0.3f;	
			}
		}

		// Keeps the timer widget over playerCtrl.zhunxingObj every frame, even while the widget is
		// hidden.
		UpdateTimeLeftPart ();
		// The countdown only runs in normal or tutorial play, while PlayerState is not Over and
		// after bool_ToStartCountTime is set.
		if (GameState.state == GameState.State.NormalLevel || GameState.state == GameState.State.Tutorial) {
			if (PlayerState.state != PlayerState.State.Over && bool_ToStartCountTime) {
				// When time falls under 0.1 seconds, the first such frame asks playerCtrl to shoot
				// and hides the timer; runOnce keeps the call from repeating while time stays at
				// 0. Example: with 0.05 seconds left after a counting frame, timeForShoot is
				// called once and timeToShoot is pinned to 0.
				if (timeToShoot >= 0.1f) {
					runOnce = true;
					timeToShoot -= Time.deltaTime;
				} else {
					if (runOnce) {
						playerCtrl.timeForShoot ();
						DisableTimePart ();
						runOnce = false;
					}
					timeToShoot = 0;
				}
				// Times 0.1 maps the 10 second countdown onto a 0 to 1 fill. For example, 4 seconds
				// left gives 0.4.
				InGame_TimeLeftFront.fillAmount = timeToShoot * 0.1f;
			}
		}
	}

	/// <summary>
	/// Called after GameDate.currentScoreGet changes. It only sets the target, and Update does the
	/// counting.
	/// </summary>
	public void ChangeScore(){
		currentScore = GameDate.currentScoreGet;
	}

	/// <summary>
	/// Fills the three task slots of all four windows, and taskList, from the level table. Slot one
	/// is always Require Score. Slot two is the first non-zero of 9 rings, then 10 rings, else
	/// missed arrows, and slot three follows the priority of each branch. Example: 9 rings 3, 10
	/// rings 0 and missed 2 give Require Score, More Than 9 Rings, Missed arrows less than. With
	/// both ring values 0, slots two and three are missed arrows and bull's eye, whatever their
	/// values.
	/// </summary>
	private void ReadCurrentLevelMission(){
		// Cleared first because reset calls this on every attempt and taskList is reused.
		taskList.Clear ();

		int require_score = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetRequireScore ();
		int more_than_9 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetMoreThan9Rings ();
		int more_than_10 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetMoreThan10Rings ();
		int missed_arrrows = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetMissedArrowLessThan ();
		int hit_bullEye = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetHitTheBullEye ();

		OpenGame_Task1.text = "Require Score";
		OpenGame_Task1Value.text = require_score.ToString ();
		Pause_Task1.text = "Require Score";
		Pause_Task1Value.text = require_score.ToString ();
		GameOver_Task1.text = "Require Score";
		GameOver_Task1Value.text = require_score.ToString ();
		PassLevel_Task1.text = "Require Score";
		PassLevel_Task1Value.text = require_score.ToString ();
		taskList.Add (TaskType.RequireScore);

		// A zero in the table means the level has no such task.
		if (more_than_9 != 0) {

			OpenGame_Task2.text = "More Than 9 Rings";
			OpenGame_Task2Value.text = more_than_9.ToString ();
			Pause_Task2.text = "More Than 9 Rings";
			Pause_Task2Value.text = more_than_9.ToString ();
			GameOver_Task2.text = "More Than 9 Rings";
			GameOver_Task2Value.text = more_than_9.ToString ();
			PassLevel_Task2.text = "More Than 9 Rings";
			PassLevel_Task2Value.text = more_than_9.ToString ();
			taskList.Add (TaskType.MoreThan9Rings);

			// A level with both ring tasks shows 10 rings in slot three, so neither missed arrows
			// nor bull's eye is judged for it.
			if (more_than_10 != 0) {

				OpenGame_Task3.text = "More Than 10 Rings";
				OpenGame_Task3Value.text = more_than_10.ToString ();
				Pause_Task3.text = "More Than 10 Rings";
				Pause_Task3Value.text = more_than_10.ToString ();
				GameOver_Task3.text = "More Than 10 Rings";
				GameOver_Task3Value.text = more_than_10.ToString ();
				PassLevel_Task3.text = "More Than 10 Rings";
				PassLevel_Task3Value.text = more_than_10.ToString ();
				taskList.Add (TaskType.MoreThan10Ring);

			} 
			else if (missed_arrrows != 0) {
				
				OpenGame_Task3.text = "Missed arrows less than";
				OpenGame_Task3Value.text = missed_arrrows.ToString ();
				Pause_Task3.text = "Missed arrows less than";
				Pause_Task3Value.text = missed_arrrows.ToString ();
				GameOver_Task3.text = "Missed arrows less than";
				GameOver_Task3Value.text = missed_arrrows.ToString ();
				PassLevel_Task3.text = "Missed arrows less than";
				PassLevel_Task3Value.text = missed_arrrows.ToString ();
				taskList.Add (TaskType.MissArrowsLessThan);

			} 
			else  {
				
				OpenGame_Task3.text = "Hit The Bull's Eye";
				OpenGame_Task3Value.text = hit_bullEye.ToString ();
				Pause_Task3.text = "Hit The Bull's Eye";
				Pause_Task3Value.text = hit_bullEye.ToString ();
				GameOver_Task3.text = "Hit The Bull's Eye";
				GameOver_Task3Value.text = hit_bullEye.ToString ();
				PassLevel_Task3.text = "Hit The Bull's Eye";
				PassLevel_Task3Value.text = hit_bullEye.ToString ();
				taskList.Add (TaskType.HitBullEye);

			}


		} else if (more_than_10 != 0) {

			// Without a 9 rings task, 10 rings takes slot two, and slot three is missed arrows if
			// set, otherwise bull's eye.
			OpenGame_Task2.text = "More Than 10 Rings";
			OpenGame_Task2Value.text = more_than_10.ToString ();
			Pause_Task2.text = "More Than 10 Rings";
			Pause_Task2Value.text = more_than_10.ToString ();
			GameOver_Task2.text = "More Than 10 Rings";
			GameOver_Task2Value.text = more_than_10.ToString ();
			PassLevel_Task2.text = "More Than 10 Rings";
			PassLevel_Task2Value.text = more_than_10.ToString ();
			taskList.Add (TaskType.MoreThan10Ring);

			if (missed_arrrows != 0) {

				OpenGame_Task3.text = "Missed arrows less than";
				OpenGame_Task3Value.text = missed_arrrows.ToString ();
				Pause_Task3.text = "Missed arrows less than";
				Pause_Task3Value.text = missed_arrrows.ToString ();
				GameOver_Task3.text = "Missed arrows less than";
				GameOver_Task3Value.text = missed_arrrows.ToString ();
				PassLevel_Task3.text = "Missed arrows less than";
				PassLevel_Task3Value.text = missed_arrrows.ToString ();
				taskList.Add (TaskType.MissArrowsLessThan);


			} else if (more_than_10 != 0) {
				
				OpenGame_Task3.text = "Hit The Bull's Eye";
				OpenGame_Task3Value.text = hit_bullEye.ToString ();
				Pause_Task3.text = "Hit The Bull's Eye";
				Pause_Task3Value.text = hit_bullEye.ToString ();
				GameOver_Task3.text = "Hit The Bull's Eye";
				GameOver_Task3Value.text = hit_bullEye.ToString ();
				PassLevel_Task3.text = "Hit The Bull's Eye";
				PassLevel_Task3Value.text = hit_bullEye.ToString ();
				taskList.Add (TaskType.HitBullEye);

			}
		} else {
			
			// Neither ring task is set, so the level's missed-arrows and bull's eye values are
			// shown even when they are zero.
			OpenGame_Task2.text = "Missed arrows less than";
			OpenGame_Task2Value.text = missed_arrrows.ToString ();
			Pause_Task2.text = "Missed arrows less than";
			Pause_Task2Value.text = missed_arrrows.ToString ();
			GameOver_Task2.text = "Missed arrows less than";
			GameOver_Task2Value.text = missed_arrrows.ToString ();
			PassLevel_Task2.text = "Missed arrows less than";
			PassLevel_Task2Value.text = missed_arrrows.ToString ();
			taskList.Add (TaskType.MissArrowsLessThan);

			OpenGame_Task3.text = "Hit The Bull's Eye";
			OpenGame_Task3Value.text = hit_bullEye.ToString ();
			Pause_Task3.text = "Hit The Bull's Eye";
			Pause_Task3Value.text = hit_bullEye.ToString ();
			GameOver_Task3.text = "Hit The Bull's Eye";
			GameOver_Task3Value.text = hit_bullEye.ToString ();
			PassLevel_Task3.text = "Hit The Bull's Eye";
			PassLevel_Task3Value.text = hit_bullEye.ToString ();
			taskList.Add (TaskType.HitBullEye);
		}
	}

	/// <summary>
	/// Stops the countdown and refills both the time and the widget to a full 10 seconds; a new
	/// countdown needs bool_ToStartCountTime set again.
	/// </summary>
	public void ResetTimeToShoot(){
		bool_ToStartCountTime = false;		
		timeToShoot = 10;
		InGame_TimeLeftFront.fillAmount = 1;
	}

	//TimeLeftPart enable disable control
	public void DisableTimePart(){
		MyUiTools.DisableUIGameObject(InGame_TimeLeftPart.gameObject);
	}
	/// <summary>
	/// Positions the widget before enabling it, so its first visible frame is already at
	/// playerCtrl.zhunxingObj.
	/// </summary>
	public void EnableTimePart(){
		InGame_TimeLeftPart.alpha = 0.01f;//to prevent first frame blink
		UpdateTimeLeftPart ();
		MyUiTools.EnableUIGameObject(InGame_TimeLeftPart.gameObject);
	}
	/// <summary>
	/// Projects playerCtrl.zhunxingObj from the main camera's world into screen space, then back
	/// into world space through the UI camera, so the widget sits over that object on screen.
	/// Nothing moves when the object is absent.
	/// </summary>
	private void UpdateTimeLeftPart(){
		if (playerCtrl.zhunxingObj) {
			Vector3 screenPos = Camera.main.WorldToScreenPoint (playerCtrl.zhunxingObj.transform.position);
			InGame_TimeLeftPart.transform.position = _uiCam.ScreenToWorldPoint (screenPos);
		}
	}

	//wind
	public void ChangeWindForce(bool dir,float value){
		// dir true picks the right-pointing sprite. The label shows the magnitude, and a value of
		// 0 hides the wind part.
		if (dir) {
			InGame_WindDir.spriteName = "InGame_Top_WindToRight";	
		} else {
			InGame_WindDir.spriteName = "InGame_Top_WindToLeft";
		}
		InGame_WindValue.text = Mathf.Abs(value).ToString();
		if (value == 0) {
			MyUiTools.DisableUIGameObject (InGame_WindPart);	
		} else {
			MyUiTools.EnableUIGameObject (InGame_WindPart);
		}
	}

	//ScoreGetPart enable disable control
	public void ShowScoreCurrentArrowShootGet(int scoreGet){
		// scoreGet indexes InGame_ScoreTex, so it must be 0 to 12; a score of 9 shows texture 9.
		// Disabling and then enabling ScoreGetPart re-enables it on every shot, even when it is
		// already on. The cheer plays for 9 or more only when GameDate.sceneEquipped is 0.
		InGame_ScoreGet.mainTexture = InGame_ScoreTex[scoreGet];
		InGame_ScoreGet.MakePixelPerfect ();
		MyUiTools.DisableUIGameObject (InGame_ScoreGetPart);
		MyUiTools.EnableUIGameObject (InGame_ScoreGetPart);

		//play audio
		if (scoreGet >= 9 && GameDate.sceneEquipped == 0) {
			AudioCtroller.instance.playClip (AudioName.Cheer);	
		}
	}

	//AddPart
	public void ShowAddArrow(){
		// A bull's eye wins over ring hits and adds two arrows to gameCtrl.arrow_InitCount, a 10
		// or 9 ring hit adds one, and any other hit adds none and shows nothing. Update then
		// counts the arrow label up.
		if (camCtrl.flag_hitBullEye) {
			InGame_AddArrow.spriteName = "InGame_AddTwoArrow";	
			gameCtrl.arrow_InitCount = gameCtrl.arrow_InitCount + 2;
			MyUiTools.DisableUIGameObject (InGame_AddArrowPart);
			MyUiTools.EnableUIGameObject (InGame_AddArrowPart);
		} else if (camCtrl.flag_hit10Rings || camCtrl.flag_hit9Rings) {
			InGame_AddArrow.spriteName = "InGame_AddOneArrow";
			gameCtrl.arrow_InitCount = gameCtrl.arrow_InitCount + 1;
			MyUiTools.DisableUIGameObject (InGame_AddArrowPart);
			MyUiTools.EnableUIGameObject (InGame_AddArrowPart);
		}
	}

	/// <summary>
	/// Uses the last score texture, slot 12, for a miss. The sorry clip follows the same scene rule
	/// as the cheer.
	/// </summary>
	public void ShowMiss(){
		InGame_ScoreGet.mainTexture = InGame_ScoreTex[12];
		InGame_ScoreGet.MakePixelPerfect ();
		MyUiTools.DisableUIGameObject (InGame_ScoreGetPart);
		MyUiTools.EnableUIGameObject (InGame_ScoreGetPart);

		//play audio
		if (GameDate.sceneEquipped == 0) {
			AudioCtroller.instance.playClip (AudioName.Sorry);	
		}
	}

	/// <summary>
	/// Clears the missed-arrows result before judging, then judges on a coroutine so achievement
	/// popups can be spaced out.
	/// </summary>
	public void JudgeCurrentMissonWhichAcheive(){
		whetherTaskMissedArrowsLessThanAcheive = false;
		StartCoroutine (WaitToJudgeMissionSeperate ());
	}
	/// <summary>
	/// Walks taskList in order and judges each task not yet marked. Each newly met task is marked
	/// and followed by a one second wait, so the single MissionAchieve popup shows tasks one after
	/// another. Example: if score and 9 rings are both met on one shot, the score popup appears and
	/// the rings popup follows a second later. The missed-arrows task is never marked, so it is
	/// judged again on every call.
	/// </summary>
	private IEnumerator WaitToJudgeMissionSeperate(){
		for (int i = 0; i < taskList.Count; i++) {
			if (!taskHasAchieved [i]) {
				if (JudgeMission (taskList [i])) {
					if (taskList [i] != TaskType.MissArrowsLessThan) {
						taskHasAchieved [i] = true;
						yield return new WaitForSeconds (1);
					}
				}	
			}
		}
	}
	/// <summary>
	/// Reads the level's targets again and compares the running GameDate counters against them. A
	/// met task sets the popup text, restarts the popup and returns true. The missed-arrows task
	/// returns false in every case and only records its result, so that result can change with a
	/// later miss.
	/// </summary>
	private bool JudgeMission(TaskType tp){
		bool whetherAchieved = false;
		int require_score = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetRequireScore ();
		int more_than_9 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetMoreThan9Rings ();
		int more_than_10 = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetMoreThan10Rings ();
		int missed_arrrows = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetMissedArrowLessThan ();
		int hit_bullEye = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetHitTheBullEye ();
		switch (tp) {
		case TaskType.RequireScore:
			if (GameDate.currentScoreGet >= require_score) {
				InGame_MissionAchieveInfo.text = "Require Score " + require_score;
				MyUiTools.DisableUIGameObject (InGame_MissionAchieve);
				MyUiTools.EnableUIGameObject (InGame_MissionAchieve);
				whetherAchieved = true;
			}
			break;
		case TaskType.MoreThan9Rings:
			if (GameDate.more_Than_9_Rings >= more_than_9) {
				InGame_MissionAchieveInfo.text = "More Than 9 Rings " + more_than_9;
				MyUiTools.DisableUIGameObject (InGame_MissionAchieve);
				MyUiTools.EnableUIGameObject (InGame_MissionAchieve);
				whetherAchieved = true;
			}
			break;
		case TaskType.MoreThan10Ring:
			if (GameDate.more_Than_10_Rings >= more_than_10) {
				InGame_MissionAchieveInfo.text = "More Than 10 Rings " + more_than_10;
				MyUiTools.DisableUIGameObject (InGame_MissionAchieve);
				MyUiTools.EnableUIGameObject (InGame_MissionAchieve);
				whetherAchieved = true;
			}
			break;
		case TaskType.MissArrowsLessThan:
			// A limit of 2 is met with 0, 1 or 2 misses and lost at 3; the flag follows the latest
			// call.
			if (GameDate.missed_Arrows_Less_Than <= missed_arrrows) {
				whetherTaskMissedArrowsLessThanAcheive = true;
			} else {
				whetherTaskMissedArrowsLessThanAcheive = false;
			}
			Debug.Log ("---------JudgeMission-------------   " + GameDate.missed_Arrows_Less_Than + "   LevelNeedData: " + missed_arrrows + "   Acheive: " + whetherTaskMissedArrowsLessThanAcheive);
			break;
		case TaskType.HitBullEye:
			if (GameDate.hit_The_Bull_Eye >= hit_bullEye) {
				InGame_MissionAchieveInfo.text = "Hit The Bull's Eye " + hit_bullEye;
				MyUiTools.DisableUIGameObject (InGame_MissionAchieve);
				MyUiTools.EnableUIGameObject (InGame_MissionAchieve);
				whetherAchieved = true;
			}
			break;
		default:
			break;
		}
		return whetherAchieved;
	}

	//Teaching Step enable disable control
	protected void ShowTeachingStep1(){
		// Step one also turns on the warning container and hides the bow warning, so it replaces
		// ShowBowWarningDialoge's message.
		MyUiTools.EnableUIGameObject (InGame_WarningContainer,InGame_Step1);
		MyUiTools.DisableUIGameObject (InGame_BowNotGood,InGame_Step2,InGame_Step3,InGame_MoveToAim);
	}
	public void ShowTeachingStep2(){
		// Step two also shows MoveToAim, which step three hides again.
		MyUiTools.EnableUIGameObject (InGame_Step2,InGame_MoveToAim);
		MyUiTools.DisableUIGameObject (InGame_Step1,InGame_Step3);
	}
	public void ShowTeachingStep3(){
		MyUiTools.EnableUIGameObject (InGame_Step3);
		MyUiTools.DisableUIGameObject (InGame_Step2,InGame_MoveToAim);
	}
	/// <summary>
	/// Hides the whole container, including any step or bow warning, and saves firstPlay as false,
	/// which reset checks before showing step one outside the tutorial.
	/// </summary>
	public void HideTeacingUI(){
		MyUiTools.DisableUIGameObject (InGame_WarningContainer);
		if (GameDate.firstPlay) {
			GameDate.saveFirstPlay (false);
		}
	}

	//InGame btn click
	protected void InGame_PauseBtnClick(){
		// Each pause press raises adsCountPause. Unless ads are removed, it shows a banner and,
		// 60% of the time, an interstitial, and the board itself waits half a second.
		AudioCtroller.instance.playClip (AudioName.Click);

		if (!GameDate.whetherRemoveAds) {
			GameDate.internalShowAdmob ();
		}

		GameDate.saveadsCountPause (GameDate.adsCountPause + 1);
		if (MyMathTools.isProbalilityTrue (0.6f) && !GameDate.whetherRemoveAds) {
			GameDate.internalShowAdmobIntertitial ();
		}

		StartCoroutine (WaitToShowPauseBoard ());
	}

	/// <summary>
	/// Stores the state before Pause in preState so Resume can restore it, then sets the star icons
	/// from judgeCurrentLevelStarBool's three flags before opening the window.
	/// </summary>
	IEnumerator WaitToShowPauseBoard(){
		yield return new WaitForSeconds (0.5f);

		//mute bg, stop other
		AudioCtroller.instance.stopAllClip ();
		AudioCtroller.instance.muteBgTrue ();

		GameState.preState = GameState.state;
		GameState.state = GameState.State.Pause;
		gameCtrl.pause ();
		//star
		GameDate.judgeCurrentLevelStarBool(GameDate.whichLevel, GameDate.currentScoreGet, GameDate.more_Than_9_Rings, GameDate.more_Than_10_Rings, GameDate.missed_Arrows_Less_Than, GameDate.hit_The_Bull_Eye);
		if (GameDate.star_no1) {
			MyUiTools.EnableUIGameObject (Pause_Star1);
		} else {
			MyUiTools.DisableUIGameObject (Pause_Star1);
		}
		if (GameDate.star_no2) {
			MyUiTools.EnableUIGameObject (Pause_Star2);
		} else {
			MyUiTools.DisableUIGameObject (Pause_Star2);
		}
		if (GameDate.star_no3) {
			MyUiTools.EnableUIGameObject (Pause_Star3);
		} else {
			MyUiTools.DisableUIGameObject (Pause_Star3);
		}

		MyUiTools.EnableUIGameObject (GameWindow_Pause);
	}

	//PauseBtn enable disable control
	public void ShowPauseBtn(){
		MyUiTools.EnableUIGameObject (InGame_PauseBtn.gameObject);
	}
	public void HidePauseBtn(){
		MyUiTools.DisableUIGameObject (InGame_PauseBtn.gameObject);
	}

	//Ingame dialoge
	protected void ShowDialoge(){
		// One dialog serves both the rate prompt and the not-enough-gold notice, so
		// _InGameWindowDialogeType must be set before this is called.
		MyUiTools.EnableUIGameObject (GameWindow_Dialoge);
	}

	/// <summary>
	/// Reached from the confirm button in the GoldNotEnough case. While the buy-arrow dialog is up
	/// and an arrow may still be bought, it ends the game and closes that dialog as well.
	/// </summary>
	protected void Dialoge_OkBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		MyUiTools.DisableUIGameObject (GameWindow_Dialoge);

		if (WhetherShowBuyOneMoreArrow && gameCtrl.canBuyOneMoreArrow) {
			GameState.state = GameState.State.GameOver;
			HideBuyOneMoreArrowDialoge ();
			WhetherShowBuyOneMoreArrow = false;
		}
	}
	/// <summary>
	/// Closes the dialog and opens whichever result board is waiting. With no board waiting, as
	/// with the gold notice, only the dialog closes.
	/// </summary>
	protected void Dialoge_CancelBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		MyUiTools.DisableUIGameObject (GameWindow_Dialoge);

		if (isShowGameOver) {
			StartCoroutine (WaitToShowGameOverBoard ());
		}
		if (isShowPassLevel) {
			StartCoroutine (WaitToShowPassLevelBoard ());
		}
	}

	protected void Dialoge_ConfirmBtnClick(){
		// The same dialog tells of too little gold for one more arrow; its confirm ends the game.
		if (_InGameWindowDialogeType == InGameWindowDialogeType.GoldNotEnough) {
			Dialoge_OkBtnClick ();
			return;
		}
		AudioCtroller.instance.playClip (AudioName.Click);

		GameDate.internalShowApp ();

		// Saving the rated flag right away means a second confirm cannot start another reward. The
		// wait runs on the kept audio controller, so leaving the scene does not end it.
		if (!GameDate.WhetherHasRateApp) {
			AudioCtroller.instance.StartCoroutine (WaitToAddRateReward ());
			GameDate.saveRateApp (true);
		}
		// Like cancel, confirm then opens the waiting result board.
		MyUiTools.DisableUIGameObject (GameWindow_Dialoge);

		if (isShowGameOver) {
			StartCoroutine (WaitToShowGameOverBoard ());
		}
		if (isShowPassLevel) {
			StartCoroutine (WaitToShowPassLevelBoard ());
		}
	}

	/// <summary>
	/// Adds 2000 gold five seconds after the confirm, using the gold value saved at that moment.
	/// </summary>
	IEnumerator WaitToAddRateReward(){
		yield return new WaitForSeconds (5);
		GameDate.saveGoldCount (GameDate.goldCount + 2000);
	}

	//Ingame dialoge buybuff
	public void ShowBuyOneMoreArrowDialoge(){
		//disable free btn
		MyUiTools.DisableUIGameObject(DialogeBuyOneMoreArrow_FreeBtn.gameObject);
		// The free button is hidden here and comes back only through
		// DialogeBuyOneMoreArrow_AdsCacheReady.
		GameDate.internalCheckWhetherAdsCacheReady ();

		// Marks the dialog as open, so Dialoge_OkBtnClick can end the game from the gold notice.
		WhetherShowBuyOneMoreArrow = true;

		
		// The price comes from shop price entry 0, the same entry the confirm handler charges.
		DialogeBuyOneMoreArrow_Cost.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(0).GetArrowOneMoreCost().ToString();
		MyUiTools.EnableUIGameObject (GameWindow_DialogeBuyOneMoreArrow);
	}
	protected void HideBuyOneMoreArrowDialoge(){
		MyUiTools.DisableUIGameObject (GameWindow_DialogeBuyOneMoreArrow);
	}
	/// <summary>
	/// Declining ends the level by setting GameState to GameOver.
	/// </summary>
	protected void DialogeBuyOneMoreArrow_CancelBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		GameState.state = GameState.State.GameOver;
		HideBuyOneMoreArrowDialoge ();
		WhetherShowBuyOneMoreArrow = false;
	}
	/// <summary>
	/// With enough gold, this grants one arrow, refills the timer, returns the player, camera and
	/// model to the start of a shot, charges the price and blocks a second purchase this round.
	/// Example: 150 gold and a cost of 100 leave 50; with 80 gold the GoldNotEnough notice opens
	/// and the buy dialog stays up.
	/// </summary>
	protected void DialogeBuyOneMoreArrow_ConfirmBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		int costCount = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(0).GetArrowOneMoreCost();
		if (GameDate.goldCount >= costCount) {
			gameCtrl.arrow_InitCount++;
			ResetTimeToShoot ();
			playerCtrl.nextArrow ();
			camCtrl.backToBeginPos ();
			gameCtrl.ChangeCurentModelPos ();
			camCtrl.is_FollowOver = false;
			GameDate.saveGoldCount (GameDate.goldCount - costCount);
			HideBuyOneMoreArrowDialoge ();
			gameCtrl.canBuyOneMoreArrow = false;
		} else {
			_InGameWindowDialogeType = InGameWindowDialogeType.GoldNotEnough;
			ShowDialoge ();
		}
	}
	/// <summary>
	/// Only flags the free arrow and requests a video; the arrow itself comes later through
	/// DialogeBuyOneMoreArrow_FreeBtnClickCallBack.
	/// </summary>
	protected void DialogeBuyOneMoreArrow_FreeBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		GameDate.whetherAddFreeArrow = true;
		GameDate.internalShowVedioAds ();
	}
	/// <summary>
	/// Shows the free button once per ready report by consuming GameDate.whetherAdsCacheReady.
	/// </summary>
	public void DialogeBuyOneMoreArrow_AdsCacheReady(){
		if (GameDate.whetherAdsCacheReady) {
			MyUiTools.EnableUIGameObject (DialogeBuyOneMoreArrow_FreeBtn.gameObject);
			GameDate.whetherAdsCacheReady = false;
		}
	}

	/// <summary>
	/// Makes the same grant as the paid path without charging gold.
	/// </summary>
	public void DialogeBuyOneMoreArrow_FreeBtnClickCallBack(){
		gameCtrl.arrow_InitCount++;
		ResetTimeToShoot ();
		playerCtrl.nextArrow ();
		camCtrl.backToBeginPos ();
		gameCtrl.ChangeCurentModelPos ();
		camCtrl.is_FollowOver = false;
		HideBuyOneMoreArrowDialoge ();
		gameCtrl.canBuyOneMoreArrow = false;
	}

	//tutorial is over
	public void ShowDialogeTutorialIsOver(){
		// Opens the tutorial-over window and, half a second later, an interstitial unless ads are
		// removed; its OK button loads the hall scene.
		MyUiTools.EnableUIGameObject (GameWindow_DialogeTutorialIsOver);
		StartCoroutine (WaitToShowTutorialOverAds ());
	}
	protected void DialogeTutorialIsOverOkBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		ShowLoading ();
	}
	IEnumerator WaitToShowTutorialOverAds(){
		yield return new WaitForSeconds (0.5f);

		if (!GameDate.whetherRemoveAds) {
			GameDate.internalShowAdmobIntertitial ();
		}
	}

	//Bow Warning Dialoge
	protected void ShowBowWarningDialoge(){
		// Shows the bow warning in place of any teaching step; reset calls this when
		// gameCtrl.isGravityOn is true.
		MyUiTools.EnableUIGameObject (InGame_WarningContainer, InGame_BowNotGood);
		MyUiTools.DisableUIGameObject (InGame_Step1, InGame_Step2, InGame_Step3);
	}

	//Bow Buy Dialoge
	public void ShowBuyBetterBowDialoge(){
		// The flag is set at once, while the window opens one second later.
		DialogeBuyBetterBowShow = true;
		StartCoroutine (WaitToShowBuyBowDialoge ());
	}
	IEnumerator WaitToShowBuyBowDialoge(){
		yield return new WaitForSeconds (1);
		MyUiTools.EnableUIGameObject(GameWindow_DialogeBuyBetterBow);
	}
	protected void DialogeBuyBetterBow_OkBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		GameDate.showShop = true;
		// Marks the shop to open on its Bow page in the hall scene, then loads that scene.
		GameDate.saveShopParts (1);
		ShowLoading ();
	}

	//Ingame InterfaceOpen
	protected void OpenGame_Show(){
		// PlayerState Null holds the player until the OK button sets Prepare.
		MyUiTools.EnableUIGameObject (GameWindow_OpenGame);
		PlayerState.state = PlayerState.State.Null;
	}
	protected void OpenGame_OkBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		MyUiTools.DisableUIGameObject (GameWindow_OpenGame);
		PlayerState.state = PlayerState.State.Prepare;
	}

	//Ingame PauseMenu
	protected void Pause_RetryBtnClick(){
		// Restarts through gameCtrl and unmutes the background that the pause muted.
		AudioCtroller.instance.playClip (AudioName.Click);

		gameCtrl.retry ();

		//bg play again
		AudioCtroller.instance.muteBgFalse ();
	}
	/// <summary>
	/// Restores the state saved in preState, resumes gameCtrl, unmutes the background and hides the
	/// banner shown when pausing.
	/// </summary>
	protected void Pause_ResumeBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		GameDate.internalHideAdmob ();

		//bg play again
		AudioCtroller.instance.muteBgFalse ();

		GameState.state = GameState.preState;
		gameCtrl.resume ();
		MyUiTools.DisableUIGameObject (GameWindow_Pause);
	}
	/// <summary>
	/// Unmutes the background before loading the hall scene.
	/// </summary>
	protected void Pause_MenuBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		//bg play again
		AudioCtroller.instance.muteBgFalse ();

		ShowLoading();
	}

	//InGame GameOver
	public void ShowGameOver(){
		Debug.Log ("---------JudgeMission-------------   " + GameDate.missed_Arrows_Less_Than +  "   Acheive: " + whetherTaskMissedArrowsLessThanAcheive);
		// When the missed-arrows task was met, its popup shows first and the result flow starts
		// one second later. The flag is cleared so the popup is not shown twice.
		if (whetherTaskMissedArrowsLessThanAcheive) {
			int missed_arrrows = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (GameDate.whichLevel - 1).GetMissedArrowLessThan ();
			InGame_MissionAchieveInfo.text = "Missed arrows less than " + missed_arrrows;
			MyUiTools.DisableUIGameObject (InGame_MissionAchieve);
			MyUiTools.EnableUIGameObject (InGame_MissionAchieve);
			StartCoroutine (WaitToShowGameOverWindow ());
			whetherTaskMissedArrowsLessThanAcheive = false;
		} else {
			ShowGameOverWindow ();
		}
	}
	IEnumerator WaitToShowGameOverWindow(){
		yield return new WaitForSeconds (1);
		ShowGameOverWindow ();
	}
	/// <summary>
	/// Marks the GameOver board as pending, then lets JudgeWhetherShowRate choose between the rate
	/// dialog and ads before the board opens.
	/// </summary>
	void ShowGameOverWindow(){
		//count ads
		isShowGameOver = true;
		isShowPassLevel = false;

		JudgeWhetherShowRate ();
	}
	protected void GameOver_RetryBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		gameCtrl.retry ();
	}
	protected void GameOver_MenuBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		ShowLoading ();
	}
	/// <summary>
	/// Sets the bonus sprite for the equipped arrow, opens the window, counts stars, pays coins and
	/// saves gold. Coins are GetCoinsLose plus 20 per star, paid only when GameDate.isNetWork is
	/// set, then raised by the equipped arrow's bonus fraction and truncated. Example: 30 coins and
	/// 2 stars give 70, and a bonus of 0.5 adds 35 for 105.
	/// </summary>
	IEnumerator WaitToShowGameOverBoard(){
		yield return new WaitForSeconds (0.2f);

		GameOver_CoinsBonus.spriteName = "Shop_Arrow_GoldBonus_" + GameDate.arrowEquipped;
		MyUiTools.EnableUIGameObject(GameWindow_GameOver);
		AudioCtroller.instance.playClip (AudioName.Lose);

		int starCount = 0;
		//star
		GameDate.judgeCurrentLevelStarBool(GameDate.whichLevel, GameDate.currentScoreGet, GameDate.more_Than_9_Rings, GameDate.more_Than_10_Rings, GameDate.missed_Arrows_Less_Than, GameDate.hit_The_Bull_Eye);
		if (GameDate.star_no1) {
			starCount++;
			MyUiTools.EnableUIGameObject (GameOver_Star1);
		} else {
			MyUiTools.DisableUIGameObject (GameOver_Star1);
		}
		if (GameDate.star_no2) {
			starCount++;
			MyUiTools.EnableUIGameObject (GameOver_Star2);
		} else {
			MyUiTools.DisableUIGameObject (GameOver_Star2);
		}
		if (GameDate.star_no3) {
			starCount++;
			MyUiTools.EnableUIGameObject (GameOver_Star3);
		} else {
			MyUiTools.DisableUIGameObject (GameOver_Star3);
		}

		int coinsWin = 0;
		if (GameDate.isNetWork) {
			coinsWin = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (GameDate.whichLevel - 1).GetCoinsLose () + (starCount * 20);
		} else {
			coinsWin = 0;
		}

		coinsWin = coinsWin + (int)(coinsWin * GameDate.ArrowBonus [GameDate.arrowEquipped]);
		GameOver_CoinsGet.text = coinsWin.ToString ();
		GameDate.saveGoldCount (GameDate.goldCount + coinsWin);

		GameOver_ScoreGet.text = GameDate.currentScoreGet.ToString ();

		//gold change
		preToTalGoldCount = GameDate.goldCount;
		// Syncing the tracked gold after the save means Update's stepping does not replay this
		// payout.
		flagCalculateStepOnce = false;
		flagGoldCountToUp = false;
		flagGoldCountToDown = false;

		// Runs after the payout and uses the ads count already raised for this result.
		JudgeWhetherShowRemoveAds ();
	}

	//ads show count
	private void JudgeWhetherShowRate(){
		Debug.Log ("RateInfo: " + GameDate.adsCount + "   " + GameDate.WhetherHasRateApp);
		// Each nonzero multiple of 4 in adsCount brings the rate dialog instead of ads until the
		// app is rated, and either path raises the count by one. Example: a count of 8 shows the
		// rate dialog and becomes 9, and the next result, at 9, goes to ads.
		if (GameDate.adsCount != 0 && GameDate.adsCount % 4 == 0 && !GameDate.WhetherHasRateApp) {
			GameDate.saveadsCount (GameDate.adsCount + 1);
			StartCoroutine (WaitToShowRateDialoge ());
		} else {
			StartCoroutine (WaitToShowAds ());
		}
	}
	IEnumerator WaitToShowRateDialoge(){
		yield return new WaitForSeconds (0.3f);

		_InGameWindowDialogeType = InGameWindowDialogeType.Rate;
		ShowDialoge ();
		Debug.Log ("-------------- Rate -------------------------");
	}
	/// <summary>
	/// Raises adsCount first, then checks the new value: each fifth count requests a video, and
	/// other counts have a 70% chance of an interstitial, each followed by a one second wait when
	/// ads are on. Example: 9 becomes 10, so a video is requested. The waiting board then opens
	/// after another 0.1 seconds.
	/// </summary>
	IEnumerator WaitToShowAds(){
		
		GameDate.saveadsCount (GameDate.adsCount + 1);
		if (!GameDate.whetherRemoveAds) {
			GameDate.internalShowAdmob ();
		}

		if (GameDate.adsCount % 5 == 0) {
			if (!GameDate.whetherRemoveAds) {
				GameDate.internalShowVedioAdsGameOver ();
				//Wait to show vedio
				yield return new WaitForSeconds (1);
			}
		} else {
			if (MathUtil.isProbalityTrue (0.7f)) {
				if (!GameDate.whetherRemoveAds) {
					GameDate.internalShowAdmobIntertitial ();
					//Wait to show intertitial
					yield return new WaitForSeconds (1);
				}
			}
		}

		yield return new WaitForSeconds (0.1f);
		if (isShowGameOver) {
			StartCoroutine (WaitToShowGameOverBoard ());
		}
		if (isShowPassLevel) {
			StartCoroutine (WaitToShowPassLevelBoard ());
		}
	}

	//InGame PassLevel
	public void ShowPassLevel(){
		// Follows the same missed-arrows popup and one second delay as ShowGameOver.
		if (whetherTaskMissedArrowsLessThanAcheive) {
			int missed_arrrows = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (GameDate.whichLevel - 1).GetMissedArrowLessThan ();
			InGame_MissionAchieveInfo.text = "Missed arrows less than " + missed_arrrows;
			MyUiTools.DisableUIGameObject (InGame_MissionAchieve);
			MyUiTools.EnableUIGameObject (InGame_MissionAchieve);
			StartCoroutine (WaitToShowPassLevelWindow ());
			whetherTaskMissedArrowsLessThanAcheive = false;
		} else {
			ShowPassLevelWindow ();
		}
	}
	IEnumerator WaitToShowPassLevelWindow(){
		yield return new WaitForSeconds (1);
		ShowPassLevelWindow ();
	}
	/// <summary>
	/// Marks the PassLevel board as pending and goes through the same rate-or-ads choice.
	/// </summary>
	void ShowPassLevelWindow(){
		//count ads
		isShowGameOver = false;
		isShowPassLevel = true;

		JudgeWhetherShowRate ();

	}
	protected void PassLevel_RetryBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		gameCtrl.retry ();
	}
	/// <summary>
	/// whichLevel is raised before retry, so reset, when it runs again, reads the next level's
	/// table key.
	/// </summary>
	protected void PassLevel_NextLevelBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		GameDate.whichLevel++;
		gameCtrl.retry ();
	}
	protected void PassLevel_MenuBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		ShowLoading();
	}
	/// <summary>
	/// On the last level the next button is hidden and retry moves to x 177; otherwise retry sits
	/// at x 0. The NewRecord badge follows GameDate.newRecord.
	/// </summary>
	IEnumerator WaitToShowPassLevelBoard(){
		yield return new WaitForSeconds (0.2f);

		PassLevel_CoinsBonus.spriteName = "Shop_Arrow_GoldBonus_" + GameDate.arrowEquipped;
		MyUiTools.EnableUIGameObject(GameWindow_PassLevel);
		AudioCtroller.instance.playClip (AudioName.Win);

		//last level has no next level
		if (GameDate.whichLevel == GameDate.LevelCount) {
			MyUiTools.DisableUIGameObject (Passlevel_NextLevelBtn.gameObject);
			PassLevel_RetryBtn.transform.localPosition = new Vector3(177f,-330f,0);
		} else {
			PassLevel_RetryBtn.transform.localPosition = new Vector3(0f,-330f,0);
		}
			
		PassLevel_ScoreGet.text = GameDate.currentScoreGet.ToString();
		if(!GameDate.newRecord){
			MyUiTools.DisableUIGameObject(PassLevel_NewRecord);
		}else{
			MyUiTools.EnableUIGameObject(PassLevel_NewRecord);
		}

		//star
		int starCount = 0;
		GameDate.judgeCurrentLevelStarBool(GameDate.whichLevel,GameDate.currentScoreGet,GameDate.more_Than_9_Rings,GameDate.more_Than_10_Rings,GameDate.missed_Arrows_Less_Than,GameDate.hit_The_Bull_Eye);

		if (GameDate.star_no1) {
			starCount++;
			MyUiTools.EnableUIGameObject (PassLevel_Star1);
		} else {
			MyUiTools.DisableUIGameObject (PassLevel_Star1);
		}
		if (GameDate.star_no2) {
			starCount++;
			MyUiTools.EnableUIGameObject (PassLevel_Star2);
		} else {
			MyUiTools.DisableUIGameObject (PassLevel_Star2);
		}
		if (GameDate.star_no3) {
			starCount++;
			MyUiTools.EnableUIGameObject (PassLevel_Star3);
		} else {
			MyUiTools.DisableUIGameObject (PassLevel_Star3);
		}
			
		// With GameDate.isNetWork set, coins are the required score, plus 20 per star after the
		// first, plus 5 per point above the requirement, then raised by the arrow bonus. Example:
		// required 50, score 58 and 3 stars give 50 + 40 + 40 = 130, and a 0.5 bonus adds 65 for
		// 195.
		int coinsWin = 0;
		if (GameDate.isNetWork) {
			coinsWin = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (GameDate.whichLevel - 1).GetRequireScore () + ((starCount - 1) * 20) + ((GameDate.currentScoreGet - PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey (GameDate.whichLevel - 1).GetRequireScore ()) * 5);
		} else {
			coinsWin = 0;
		}

		coinsWin = coinsWin + (int)(coinsWin * GameDate.ArrowBonus [GameDate.arrowEquipped]);
		PassLevel_CoinsGet.text = coinsWin.ToString ();
		GameDate.saveGoldCount (GameDate.goldCount + coinsWin);

		//gold change
		preToTalGoldCount = GameDate.goldCount;
		flagCalculateStepOnce = false;
		flagGoldCountToUp = false;
		flagGoldCountToDown = false;
		JudgeWhetherShowRemoveAds ();
	}

	//remove ads
	private void JudgeWhetherShowRemoveAds(){
		// Nothing happens when ads are removed; otherwise the offer shows when adsCount is a
		// multiple of 4, for example at 12 but not at 13.
		if (GameDate.whetherRemoveAds) {
			return;
		}

		if (GameDate.adsCount % 4 == 0) {
			ShowRemoveAds ();
		}
	}
	private void ShowRemoveAds(){
		MyUiTools.EnableUIGameObject (GameWindow_RemoveAds);
	}
	private void HideRemoveAds(){
		MyUiTools.DisableUIGameObject (GameWindow_RemoveAds);
	}

	private void RemoveAds_CancelBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		HideRemoveAds ();
	}
	/// <summary>
	/// Only starts the purchase; the window closes when RemoveAdsCallBack is called.
	/// </summary>
	private void RemoveAds_ConfirmBtnClick(){
		AudioCtroller.instance.playClip (AudioName.Click);

		GameDate.internalBuyItem ("dravino_archery_removeads");

	}
	public void RemoveAdsCallBack(){
		
		HideRemoveAds ();
	}
		
	//Loading hall scene asynchronous
	public void ShowLoading(){
		// The first call stops audio, shows the loading window and starts loadScene. sceneLoadOnce
		// then blocks each later call, and only Awake sets it back to true.
		if (sceneLoadOnce) {
			AudioCtroller.instance.stopAllClip ();
			MyUiTools.EnableUIGameObject (GameWindow_Loading);
			sceneToload = true;
			Loading_Jindu.fillAmount = 0;
			StartCoroutine(loadScene());
			sceneLoadOnce = false;
		}
	}
	/// <summary>
	/// Loads the hall scene with activation held. Unity reports progress only up to 0.9 while
	/// activation is off, so the first stage follows it to 90 and the last stage fills from 90 to
	/// 100 before activating. flag_displayjindu rises one percent per frame, so a full fill takes
	/// at least 100 frames even when loading is instant. Example: progress 0.45 sets a target of
	/// 45.
	/// </summary>
	IEnumerator loadScene(){
		async = SceneManager.LoadSceneAsync ("Scene_Hall");
		async.allowSceneActivation = false;

		//first stage
		while (async.progress < 0.9f) {
			flag_jindu = (int)(async.progress * 100);
			while (flag_displayjindu < flag_jindu) {
				flag_displayjindu=flag_displayjindu+1f;
				yield return new WaitForEndOfFrame();
			}
			yield return null;
		}

		//last stage
		flag_jindu = 100;
		while (flag_displayjindu < flag_jindu) {
			flag_displayjindu=flag_displayjindu+1f;
			yield return new WaitForEndOfFrame();
		}

		async.allowSceneActivation = true;
		yield return async;
	}
}

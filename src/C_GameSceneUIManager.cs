/*
 * Drives the in-battle NGUI screens of a level. Awake looks up every window and widget by child
 * name and wires the button handlers, and reset() fills them from the current level's data before
 * play. Update runs three per-frame jobs on shared fields: it ticks the shown score toward
 * currentScore, eases a gold total toward GameDate.goldCount while WhetherAdsAddGold is set, and
 * runs the ten-second shot countdown that follows the aim object. Pausing and ending a level go
 * through short coroutines. An ending first sets isShowGameOver or isShowPassLevel, then chooses a
 * rate prompt or ads by GameDate.adsCount, and only after that opens the result board that pays
 * out coins.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 战斗场景中的UI管理器
/// </summary>
public class C_GameSceneUIManager : MonoBehaviour
{

	/// <summary>
	/// Static handle to the most recently awakened manager, set in Awake, so other scripts can
	/// reach this UI without holding a reference.
	/// </summary>
	public static C_GameSceneUIManager instance;

	/// <summary>
	/// Public controller references; playerCtrl supplies the aim object that the countdown widget
	/// follows and receives timeForShoot when the countdown runs out.
	/// </summary>
	public C_GameController gameCtrl;
	public C_PlayerAnimationController playerCtrl;
	public C_CameraController camCtrl;

    /// <summary>
    /// Records which kind of prompt the shared dialog window was last opened for;
    /// WaitToShowRateDialoge sets it to Rate before showing the window.
    /// </summary>
    private InGameWindowDialogeType _InGameWindowDialogeType;
    //-- Pop出的提示框类型

	//-- 开始/结束任务选择时界面
	private GameObject GameWindow_InGame;        //- 战斗中
	private GameObject GameWindow_OpenGame;      //- 初始提示框
	private GameObject GameWindow_Pause;         //- 暂停界面
	private GameObject GameWindow_GameOver;       //- 游戏结束界面
	private GameObject GameWindow_PassLevel;
	private GameObject GameWindow_Dialoge;

	private GameObject GameWindow_Loading;              //---------loading界面

	private GameObject GameWindow_DialogeTutorialIsOver; //--------教学关结束提示

	private GameObject GameWindow_RemoveAds;            //--------广告移除提示

	//-- 战斗界面UI控件
	private UIButton InGame_PauseBtn;        //- 暂停按钮
	private UILabel InGame_ScoreCurrentGet;  //- 当前得分
	private UILabel InGame_ScoreTarget;      //- 任务积分
	private UILabel InGame_ArrowMaxCount;    //- 弓箭剩余
	private UIWidget InGame_TimeLeftPart;    //- 倒计时
	private UISprite InGame_TimeLeftFront;   //- 倒计时（前）
	private GameObject InGame_WarningContainer;
	private GameObject InGame_Step1;       //- 教学1
	private GameObject InGame_Step2;       //- 教学2
	private GameObject InGame_Step3;       //- 教学3
	private GameObject InGame_MoveToAim;   //- 文字提示

	private GameObject InGame_ScoreGetPart;   //- 玩家获得积分时播放的动画

	private UITexture InGame_ScoreGet;        //- 当前弓箭得分（射击镜头时显示在镜头上的）
	/// <summary>
	/// Thirteen slots filled in Awake from Resources "Score/0" to "Score/12";
	/// ShowScoreCurrentArrowShootGet indexes it by score and ShowMiss uses slot 12, so a score
	/// outside 0..12 cannot be shown.
	/// </summary>
	private Texture[] InGame_ScoreTex = new Texture[13];      //- 分数texture图

	/// <summary>
	/// currentScore is the target score and pre_Score is the value on screen, which Update moves
	/// toward the target a step per frame.
	/// </summary>
	private float currentScore;    //- 当前总分   
	private float pre_Score;       //-前次分数

	//-- 游戏开始界面控件
	private UIButton OpenGame_OkBtn;
	private UILabel OpenGame_Task1;
	private UILabel OpenGame_Task1Value;
	private UILabel OpenGame_Task2;
	private UILabel OpenGame_Task2Value;
	private UILabel OpenGame_CurrentLevel;       //- 当前关卡

	//-- 暂停界面控件
	private UIButton Pause_RetryBtn;
	private UIButton Pause_ResumeBtn;
	private UIButton Pause_MenuBtn;
	private UILabel Pause_Task1;
	private UILabel Pause_Task1Value;
	private UILabel Pause_Task2;
	private UILabel Pause_Task2Value;
	private UISprite Pause_WhetherAchieveTask;    //--1.是否完成任务
	private UILabel Pause_CurrentLevel;

	//-- 游戏结束界面控件 
	private UIButton GameOver_RetryBtn;
	private UIButton GameOver_MenuBtn;
	private UILabel GameOver_Task1;
	private UILabel GameOver_Task1Value;
	private UILabel GameOver_Task2;
	private UILabel GameOver_Task2Value;
	private UISprite GameOver_WhetherAchieveTask;
	private UILabel GameOver_ScoreGet;        //- 总共获得分数
	private UILabel GameOver_CoinsGet;          //- 金币得分
	private UILabel GameOver_CurrentLevel;
	private UISprite GameOver_CoinsBonus;

	//-- 成功过关界面控件 
	private UIButton PassLevel_RetryBtn;
	private UIButton Passlevel_NextLevelBtn;
	private UIButton PassLevel_MenuBtn;
	private UILabel PassLevel_Task1;
	private UILabel PassLevel_Task1Value;
	private UILabel PassLevel_Task2;
	private UILabel PassLevel_Task2Value;
	private UISprite PassLevel_WhetherAchieveTask;
	private UILabel PassLevel_ScoreGet;
	private UILabel PassLevel_CoinsGet;
	private GameObject PassLevel_NewRecord;        //- 是否破纪录
	private UILabel PassLevel_CurrentLevel;
	private UISprite PassLevel_CoinsBonus;

	//-- 弹出框
	private UIButton Dialoge_ConfirmBtn;
	private UIButton Dialoge_CancelBtn;

	//-- 教学关结束提示框
	private UIButton DialogeTutorialIsOver_OkBtn;

	/// <summary>
	/// Public switch that lets Update run the shot countdown; ResetTimeToShoot turns it off again.
	/// </summary>
	public bool bool_ToStartCountTime;

	/// <summary>
	/// Seconds left to shoot, from 10 down to 0; the countdown sprite's fillAmount is this divided
	/// by 10.
	/// </summary>
	private float timeToShoot;//倒计时

	/// <summary>
	/// Armed on each counting frame and cleared after firing, so timeForShoot is called once when
	/// the countdown reaches zero rather than on every later frame.
	/// </summary>
	private bool runOnce;//检查函数运行状态


	/// <summary>
	/// Rebuilt by ReadCurrentLevelMission, which adds a single RequireScore entry.
	/// </summary>
	private List<TaskType> taskList = new List<TaskType>(3);   //- 当前任务List
	private List<bool> taskHasAchieved = new List<bool>(
		new bool[] {
			false,
			false,
			false
		}
	);//- 任务是否达成List

	private UIButton RemoveAds_ConfirmBtn;  //-- 去广告界面
	private UIButton RemoveAds_CancelBtn;

	private UISprite Loading_Jindu;//载入进度条

	/// <summary>
	/// Handle of the hall scene load started by loadScene; activation stays held until the
	/// displayed progress reaches 100.
	/// </summary>
	private AsyncOperation async; 
	/// <summary>
	/// flag_jindu is the target percent taken from the load progress, and flag_displayjindu is the
	/// percent shown, which climbs by 1 per frame toward it.
	/// </summary>
	private int flag_jindu;
	private float flag_displayjindu;
	
	/// <summary>
	/// sceneToload turns on the progress fill in Update; sceneLoadOnce lets ShowLoading start a
	/// load only once per instance.
	/// </summary>
	private bool sceneToload;//判断是否开始读取场景
	private bool sceneLoadOnce;

	private Camera _uiCam;

	/// <summary>
	/// Gold total used by the gold easing in Update; goldCountChangeStep is the per-frame step,
	/// computed once per run, and the two direction flags latch which way the total moves.
	/// </summary>
	private float preToTalGoldCount;
	private float goldCountChangeStep;
	private bool flagCalculateStepOnce = false;
	private bool flagGoldCountToUp = false;
	private bool flagGoldCountToDown = false;

	/// <summary>
	/// Public trigger for the gold easing in Update; it clears itself once preToTalGoldCount has
	/// reached GameDate.goldCount.
	/// </summary>
	public bool WhetherAdsAddGold = false;

    /// <summary>
    /// Exactly one of these is set by ShowGameOverWindow or ShowPassLevelWindow, so whichever path
    /// continues after the rate prompt or ads opens the matching board.
    /// </summary>
    private bool isShowGameOver;        //-- 是否要显示GameOver
	private bool isShowPassLevel;       //-- 是否要显示PassLevel
	#region UGUI初始化
	/// <summary>
	/// Every lookup by child name must match the scene hierarchy, because the .gameObject and
	/// onClick uses right after a lookup act on its result directly. reset() reads these
	/// references, so it has to run after Awake.
	/// </summary>
	private void Awake()
	{
		instance = this;
		GameWindow_InGame = GameUtility.FindDeepChild(gameObject, "GameWindow_InGame").gameObject;
		GameWindow_OpenGame = GameUtility.FindDeepChild(gameObject, "GameWindow_OpenGame").gameObject;
		GameWindow_Pause = GameUtility.FindDeepChild(gameObject, "GameWindow_Pause").gameObject;
		GameWindow_GameOver = GameUtility.FindDeepChild(gameObject, "GameWindow_GameOver").gameObject;
		GameWindow_PassLevel = GameUtility.FindDeepChild(gameObject, "GameWindow_PassLevel").gameObject;
		GameWindow_Dialoge = GameUtility.FindDeepChild(gameObject, "GameWindow_Dialoge").gameObject;
		GameWindow_Loading = GameUtility.FindDeepChild(gameObject, "GameWindow_Loading").gameObject;
		GameWindow_DialogeTutorialIsOver = GameUtility.FindDeepChild(gameObject, "GameWindow_DialogeTutorialIsOver").gameObject;
		GameWindow_RemoveAds = GameUtility.FindDeepChild(gameObject, "GameWindow_RemoveAds").gameObject;

		InGame_PauseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_InGame, "PauseBtn");
		EventDelegate.Add(InGame_PauseBtn.onClick, InGame_PauseBtnClick);
		InGame_ScoreCurrentGet = GameUtility.FindDeepChild<UILabel>(GameWindow_InGame, "Score_CurrentGet");
		InGame_ScoreTarget = GameUtility.FindDeepChild<UILabel>(GameWindow_InGame, "Score_Target");
		InGame_ArrowMaxCount = GameUtility.FindDeepChild<UILabel>(GameWindow_InGame, "Arrow_MaxCount");
		InGame_TimeLeftPart = GameUtility.FindDeepChild<UIWidget>(GameWindow_InGame, "TimeLeftPart");
		InGame_TimeLeftFront = GameUtility.FindDeepChild<UISprite>(InGame_TimeLeftPart.gameObject, "Front");
		InGame_WarningContainer = GameUtility.FindDeepChild(GameWindow_InGame, "WarningContainer").gameObject;
		InGame_ScoreGetPart = GameUtility.FindDeepChild(GameWindow_InGame, "ScoreGetPart").gameObject;
		InGame_ScoreGet = GameUtility.FindDeepChild<UITexture>(GameWindow_InGame, "Score");
		for (int i = 0; i < InGame_ScoreTex.Length; i++)
		{
			// Loads textures by file index, Score/0 through Score/12, matching the array length of
			// 13.
			InGame_ScoreTex[i] = Resources.Load("Score/" + i, typeof(Texture)) as Texture;
		}
		InGame_Step1 = GameUtility.FindDeepChild(GameWindow_InGame, "step1").gameObject;
		InGame_Step2 = GameUtility.FindDeepChild(GameWindow_InGame, "step2").gameObject;
		InGame_Step3 = GameUtility.FindDeepChild(GameWindow_InGame, "step3").gameObject;
		InGame_MoveToAim = GameUtility.FindDeepChild(GameWindow_InGame, "MoveToAim").gameObject;

		OpenGame_OkBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_OpenGame, "OkBtn");
		EventDelegate.Add(OpenGame_OkBtn.onClick, OpenGame_OkBtnClick);
		OpenGame_Task1 = GameUtility.FindDeepChild<UILabel>(GameWindow_OpenGame, "Task1");
		OpenGame_Task1Value = GameUtility.FindDeepChild<UILabel>(GameWindow_OpenGame, "Task1Value");
		OpenGame_Task2 = GameUtility.FindDeepChild<UILabel>(GameWindow_OpenGame, "Task2");
		OpenGame_Task2Value = GameUtility.FindDeepChild<UILabel>(GameWindow_OpenGame, "Task2Value");
		OpenGame_CurrentLevel = GameUtility.FindDeepChild<UILabel>(GameWindow_OpenGame, "LevelTitle");

		Pause_RetryBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Pause, "RetryBtn");
		EventDelegate.Add(Pause_RetryBtn.onClick, Pause_RetryBtnClick);
		Pause_ResumeBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Pause, "ResumeBtn");
		EventDelegate.Add(Pause_ResumeBtn.onClick, Pause_ResumeBtnClick);
		Pause_MenuBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Pause, "MenuBtn");
		EventDelegate.Add(Pause_MenuBtn.onClick, Pause_MenuBtnClick);
		Pause_Task1 = GameUtility.FindDeepChild<UILabel>(GameWindow_Pause, "Task1");
		Pause_Task1Value = GameUtility.FindDeepChild<UILabel>(GameWindow_Pause, "Task1Value");
		Pause_Task2 = GameUtility.FindDeepChild<UILabel>(GameWindow_Pause, "Task2");
		Pause_Task2Value = GameUtility.FindDeepChild<UILabel>(GameWindow_Pause, "Task2Value");
		Pause_WhetherAchieveTask = GameUtility.FindDeepChild<UISprite>(GameWindow_Pause, "WhetherAchieve");
		Pause_CurrentLevel = GameUtility.FindDeepChild<UILabel>(GameWindow_Pause, "LevelTitle");

		GameOver_RetryBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_GameOver, "RetryBtn");
		EventDelegate.Add(GameOver_RetryBtn.onClick, GameOver_RetryBtnClick);
		GameOver_MenuBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_GameOver, "MenuBtn");
		EventDelegate.Add(GameOver_MenuBtn.onClick, GameOver_MenuBtnClick);
		GameOver_Task1 = GameUtility.FindDeepChild<UILabel>(GameWindow_GameOver, "Task1");
		GameOver_Task1Value = GameUtility.FindDeepChild<UILabel>(GameWindow_GameOver, "Task1Value");
		GameOver_Task2 = GameUtility.FindDeepChild<UILabel>(GameWindow_GameOver, "Task2");
		GameOver_Task2Value = GameUtility.FindDeepChild<UILabel>(GameWindow_GameOver, "Task2Value");
		GameOver_WhetherAchieveTask = GameUtility.FindDeepChild<UISprite>(GameWindow_GameOver, "WhetherAchieve");
		GameOver_ScoreGet = GameUtility.FindDeepChild<UILabel>(GameWindow_GameOver, "TotalScore");
		GameOver_CoinsGet = GameUtility.FindDeepChild<UILabel>(GameWindow_GameOver, "WinCoins");
		GameOver_CurrentLevel = GameUtility.FindDeepChild<UILabel>(GameWindow_GameOver, "LevelTitle");
		GameOver_CoinsBonus = GameUtility.FindDeepChild<UISprite>(GameWindow_GameOver, "CoinsBonus");


		PassLevel_RetryBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_PassLevel, "RetryBtn");
		EventDelegate.Add(PassLevel_RetryBtn.onClick, PassLevel_RetryBtnClick);
		Passlevel_NextLevelBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_PassLevel, "NextLevelBtn");
		EventDelegate.Add(Passlevel_NextLevelBtn.onClick, PassLevel_NextLevelBtnClick);
		PassLevel_MenuBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_PassLevel, "MenuBtn");
		EventDelegate.Add(PassLevel_MenuBtn.onClick, PassLevel_MenuBtnClick);
		PassLevel_Task1 = GameUtility.FindDeepChild<UILabel>(GameWindow_PassLevel, "Task1");
		PassLevel_Task1Value = GameUtility.FindDeepChild<UILabel>(GameWindow_PassLevel, "Task1Value");
		PassLevel_Task2 = GameUtility.FindDeepChild<UILabel>(GameWindow_PassLevel, "Task2");
		PassLevel_Task2Value = GameUtility.FindDeepChild<UILabel>(GameWindow_PassLevel, "Task2Value");
		PassLevel_WhetherAchieveTask = GameUtility.FindDeepChild<UISprite>(GameWindow_PassLevel, "WhetherAchieve");
		PassLevel_ScoreGet = GameUtility.FindDeepChild<UILabel>(GameWindow_PassLevel, "TotalScore");
		PassLevel_CoinsGet = GameUtility.FindDeepChild<UILabel>(GameWindow_PassLevel, "WinCoins");
		PassLevel_NewRecord = GameUtility.FindDeepChild(GameWindow_PassLevel, "NewRecord").gameObject;
		PassLevel_CurrentLevel = GameUtility.FindDeepChild<UILabel>(GameWindow_PassLevel, "LevelTitle");
		PassLevel_CoinsBonus = GameUtility.FindDeepChild<UISprite>(GameWindow_PassLevel, "CoinsBonus");

		Dialoge_CancelBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Dialoge, "CancelBtn");
		EventDelegate.Add(Dialoge_CancelBtn.onClick, Dialoge_CancelBtnClick);
		Dialoge_ConfirmBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Dialoge, "ConfirmBtn");
		EventDelegate.Add(Dialoge_ConfirmBtn.onClick, Dialoge_ConfirmBtnClick);

		DialogeTutorialIsOver_OkBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_DialogeTutorialIsOver, "OkBtn");
		EventDelegate.Add(DialogeTutorialIsOver_OkBtn.onClick, DialogeTutorialIsOverOkBtnClick);

		RemoveAds_ConfirmBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_RemoveAds, "ConfirmBtn");
		EventDelegate.Add(RemoveAds_ConfirmBtn.onClick, RemoveAds_ConfirmBtnClick);
		RemoveAds_CancelBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_RemoveAds, "CancelBtn");
		EventDelegate.Add(RemoveAds_CancelBtn.onClick, RemoveAds_CancelBtnClick);

		Loading_Jindu = GameUtility.FindDeepChild<UISprite>(GameWindow_Loading, "jindu");

		// The UI camera is looked up under this object and is used with Camera.main to place the
		// countdown widget over the aim object.
		_uiCam = GameUtility.FindDeepChild<Camera>(gameObject, "Camera");

		sceneToload = false;
		flag_jindu = 0;
		flag_displayjindu = 0;
		sceneLoadOnce = true;
		// The gold baseline starts at the saved total, so entering the scene starts no gold
		// easing.
		preToTalGoldCount = GameDate.goldCount;

		flagCalculateStepOnce = false;
		flagGoldCountToUp = false;
		flagGoldCountToDown = false;
	}
	/// <summary>
	/// Prepares the UI for a fresh attempt: hides overlays and windows, clears scores, writes the
	/// level's required score and arrow count, and resets the countdown. Level data is read with
	/// key whichLevel - 1, so level 3 reads entry 2.
	/// </summary>
	public void reset()
	{
		MyUiTools.DisableUIGameObject(
			InGame_WarningContainer,
			InGame_Step1,
			InGame_Step2,
			InGame_Step3,
			InGame_MoveToAim,
			GameWindow_Pause,
			GameWindow_OpenGame,
			GameWindow_GameOver,
			GameWindow_PassLevel,
			GameWindow_Dialoge);

		taskHasAchieved = new List<bool>(
			new bool[] {
				false,
				false,
				false
			}
		);//- 任务是否达成List

		//--当前得分
		currentScore = 0;
		pre_Score = 0;
		// The arrow count written here is only a start value; Update overwrites the label every
		// frame from gameCtrl.arrow_MaxCount.
		InGame_ScoreTarget.text = PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(GameDate.whichLevel - 1).GetRequireScore().ToString();
		InGame_ArrowMaxCount.text = PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(GameDate.whichLevel - 1).GetArrowMaxCount().ToString();
		OpenGame_CurrentLevel.text = "Level " + GameDate.whichLevel.ToString();
		Pause_CurrentLevel.text = "Level " + GameDate.whichLevel.ToString();
		GameOver_CurrentLevel.text = "Level " + GameDate.whichLevel.ToString();
		PassLevel_CurrentLevel.text = "Level " + GameDate.whichLevel.ToString();

		DisableTimePart();
		ResetTimeToShoot();

		ShowPauseBtn();

		//-- 任务
		ReadCurrentLevelMission();
		//-- 显示OpenGame
		if (!GameDate.isTutorial)
		{
			// Outside the tutorial the start window puts PlayerState at Null until its OK button
			// sets Prepare; teaching step 1 is shown over it only on a first play.
			OpenGame_Show();
			if (GameDate.firstPlay)
			{
				ShowTeachingStep1();
			}
		}
		else
		{
			// The tutorial skips the start window, so the player is moved to Prepare directly
			// here.
			ShowTeachingStep1();
			PlayerState.state = PlayerState.State.Prepare;
        }



		WhetherAdsAddGold = false;

		//--每次进游戏检查广告缓存情况
		GameDate.internalCheckWhetherAdsCacheReady();
    }
	#endregion

	/// <summary>
	/// Runs the loading fill, the gold easing, the score ticker and the countdown in that order
	/// each frame.
	/// </summary>
	private void Update()
	{

		//-- 场景跳转的进度条
		if (sceneToload)
		{
			Loading_Jindu.fillAmount = flag_displayjindu / 100.0f;
		}

		#region 增加游戏币动画（Ads特殊）
		if (WhetherAdsAddGold)
		{
			// Direction latching: whichever direction is entered first blocks the other flag, so
			// the total only moves one way during a run. Example: from 500 to 2500 the gap of 2000
			// is over 100, so the step is 20 and the climb takes 100 frames; a gap of 60 uses step
			// 1 and takes 60 frames.
			if (preToTalGoldCount < (GameDate.goldCount))
			{
				if (!flagGoldCountToDown)
				{
					flagGoldCountToUp = true;
				}
				if (flagGoldCountToUp)
				{
					if (!flagCalculateStepOnce)
					{
						AudioCtroller.instance.playClip(AudioName.AddCoins);
						if ((GameDate.goldCount - preToTalGoldCount) > 100)
						{
							goldCountChangeStep = (GameDate.goldCount - preToTalGoldCount) / 100;
						}
						else
						{
							goldCountChangeStep = 1;
						}
						flagCalculateStepOnce = true;
					}
					preToTalGoldCount += goldCountChangeStep;
				}
			}
			if (preToTalGoldCount > (GameDate.goldCount))
			{
				if (!flagGoldCountToUp)
				{
					flagGoldCountToDown = true;
				}
				if (flagGoldCountToDown)
				{
					if (!flagCalculateStepOnce)
					{
						if ((preToTalGoldCount - GameDate.goldCount) > 100)
						{
							goldCountChangeStep = (preToTalGoldCount - GameDate.goldCount) / 100;
						}
						else
						{
							goldCountChangeStep = 1;
						}
						flagCalculateStepOnce = true;
					}
					preToTalGoldCount -= goldCountChangeStep;
				}
			}
			// The run ends only after a step has been taken (flagCalculateStepOnce). The total
			// then snaps to the exact saved gold, since the last step can overshoot, and all flags
			// clear for the next run.
			if ((flagGoldCountToUp && preToTalGoldCount >= (GameDate.goldCount)) ||
				(flagGoldCountToDown && preToTalGoldCount <= (GameDate.goldCount)))
			{
				if (flagCalculateStepOnce)
				{
					WhetherAdsAddGold = false;
					preToTalGoldCount = GameDate.goldCount;
					flagCalculateStepOnce = false;
					flagGoldCountToUp = false;
					flagGoldCountToDown = false;
					AudioCtroller.instance.stopClip(AudioName.AddCoins);
				}
			}
		}
		#endregion

		#region 更新分数
		// The shown score rises by 1 per frame, or snaps when it is at or above the target, which
		// also covers a score that drops.
		if (pre_Score < currentScore)
		{
			pre_Score++;
		}
		else
		{
			pre_Score = currentScore;
		}
		InGame_ScoreCurrentGet.text = ((int)pre_Score).ToString();
		InGame_ArrowMaxCount.text = gameCtrl.arrow_MaxCount.ToString();
		// On the result states another 4 are added after the label is written, so the ticker moves
		// 5 per frame; a target of 50 from 0 then takes 10 frames instead of 50.
		if (GameState.state == GameState.State.GameOver || GameState.state == GameState.State.PassLevel)
		{
			if (pre_Score < currentScore)
			{
				pre_Score += 4;
			}
			else
			{
				pre_Score = currentScore;
			}
		}
		#endregion

		#region 倒计时
		UpdateTimeLeftPart();
		if (GameState.state == GameState.State.ChallengeLevel || GameState.state == GameState.State.Tutorial)
		{
			if (PlayerState.state != PlayerState.State.Over)
			{
				if (bool_ToStartCountTime)
				{
					// Counts down while at least 0.1 s is left; the first frame below that fires
					// the shot once through runOnce, hides the widget, and clamps the time to 0,
					// which empties the fill.
					if (timeToShoot >= 0.1f)
					{
						runOnce = true;
						timeToShoot -= Time.deltaTime;
					}
					else
					{
						if (runOnce)
						{
							playerCtrl.timeForShoot();
							DisableTimePart();
							runOnce = false;
						}
						
						timeToShoot = 0;
					}
					InGame_TimeLeftFront.fillAmount = timeToShoot / 10.0f;
				}
			}
		}
		#endregion
    }

    #region 各种刷新函数
    /// <summary>
    /// 更改scoretGet分数
    /// </summary>
    public void ChangeScore()
	{
		// Copies the score already stored in GameDate as the new target, so
		// GameDate.currentScoreGet must be updated before this is called; Update then animates the
		// label toward it.
		this.currentScore = GameDate.currentScoreGet;
	}

	/// <summary>
	/// 读取当前关卡的任务
	/// </summary>
	private void ReadCurrentLevelMission()
	{
		// Writes the same required score and arrow count into the start, pause, game-over and
		// pass-level windows, so all four show matching task text.
		taskList.Clear();
		int missionScore = PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(GameDate.whichLevel - 1).GetRequireScore();
		int missionArrowCount = PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(GameDate.whichLevel - 1).GetArrowMaxCount();
		OpenGame_Task1.text = "Require Score";
		OpenGame_Task1Value.text = missionScore.ToString();
		Pause_Task1.text = "Require Score";
		Pause_Task1Value.text = missionScore.ToString();
		GameOver_Task1.text = "Require Score";
		GameOver_Task1Value.text = missionScore.ToString();
		PassLevel_Task1.text = "Require Score";
		PassLevel_Task1Value.text = missionScore.ToString();
		OpenGame_Task2.text = "Arrow Can Use";
		OpenGame_Task2Value.text = missionArrowCount.ToString();
		Pause_Task2.text = "Arrow Can Use";
		Pause_Task2Value.text = missionArrowCount.ToString();
		GameOver_Task2.text = "Arrow Can Use";
		GameOver_Task2Value.text = missionArrowCount.ToString();
		PassLevel_Task2.text = "Arrow Can Use";
		PassLevel_Task2Value.text = missionArrowCount.ToString();

		taskList.Add(TaskType.RequireScore);
		
	}

	#endregion

	#region 倒计时UI
	// 加定时器
	public void ResetTimeToShoot()
	{
		// Stops the countdown and refills it to 10 seconds; the widget stays in whatever
		// visibility it had.
		bool_ToStartCountTime = false;
		timeToShoot = 10;
		InGame_TimeLeftFront.fillAmount = 1;
	}
	// 关定时器
	public void DisableTimePart()
	{
		MyUiTools.DisableUIGameObject(InGame_TimeLeftPart.gameObject);
	}
	// 开定时器
	public void EnableTimePart()
	{
		// Enables the widget almost transparent and already moved to the aim position.
		InGame_TimeLeftPart.alpha = 0.01f;
		UpdateTimeLeftPart();
		MyUiTools.EnableUIGameObject(InGame_TimeLeftPart.gameObject);
	}
	// 每frame更新倒计时UI的位置，使其跟随准星
	private void UpdateTimeLeftPart()
	{
		// Projects the aim object's world position into screen space with the main camera, then
		// back into world space with the UI camera, so the widget sits over it; nothing moves
		// while there is no aim object.
		if (playerCtrl.zhunxingObj)
        {
			Vector3 screenPos = Camera.main.WorldToScreenPoint(playerCtrl.zhunxingObj.transform.position);
			InGame_TimeLeftPart.transform.position = _uiCam.ScreenToWorldPoint(screenPos);
		}
	}
	#endregion

	#region 弓箭分数渲染
	//-- 显示射箭分数UI
	public void ShowScoreCurrentArrowShootGet(int scoreGet)
	{
        // scoreGet indexes InGame_ScoreTex directly. The score part is toggled off and on so that
        // it is enabled again even if it is already active.
        InGame_ScoreGet.mainTexture = InGame_ScoreTex[scoreGet];
        InGame_ScoreGet.MakePixelPerfect();
        MyUiTools.DisableUIGameObject(InGame_ScoreGetPart);
        MyUiTools.EnableUIGameObject(InGame_ScoreGetPart);

        // 射到红心会有欢呼声
        if (scoreGet >= 9 && GameDate.sceneEquipped == 0)
        {
            AudioCtroller.instance.playClip(AudioName.Cheer);
        }
    }
	//-- 显示射箭失败UI
	public void ShowMiss()
	{
		// Slot 12 of the score textures is used for a miss, and it is shown the same way as a hit.
		InGame_ScoreGet.mainTexture = InGame_ScoreTex[12];
        InGame_ScoreGet.MakePixelPerfect();
        MyUiTools.DisableUIGameObject(InGame_ScoreGetPart);
        MyUiTools.EnableUIGameObject(InGame_ScoreGetPart);
        if (GameDate.sceneEquipped == 0)
        {
            AudioCtroller.instance.playClip(AudioName.Sorry);
        }
    }
	#endregion 

	#region 教学按钮
	/// <summary>
	/// The teaching steps swap in sequence: step 1 shows the container and step 1, step 2 swaps
	/// step 1 for step 2 plus the text hint, and step 3 replaces those with step 3. The container
	/// stays on until HideTeacingUI.
	/// </summary>
	protected void ShowTeachingStep1()
	{
		MyUiTools.EnableUIGameObject(InGame_WarningContainer,
			InGame_Step1);
		MyUiTools.DisableUIGameObject(
			InGame_Step2,
			InGame_Step3,
			InGame_MoveToAim);
	}
	/// <summary>
	/// 教学关的步奏2with文字
	/// </summary>
	public void ShowTeachingStep2()
	{
		MyUiTools.EnableUIGameObject(InGame_Step2,
			InGame_MoveToAim);
		MyUiTools.DisableUIGameObject(
			InGame_Step1,
			InGame_Step3);
	}
	/// <summary>
	/// 教学关步奏3
	/// </summary>
	public void ShowTeachingStep3()
	{	
		MyUiTools.EnableUIGameObject(InGame_Step3);
		MyUiTools.DisableUIGameObject(
			InGame_Step2,
			InGame_MoveToAim);
	}

	/// <summary>
	/// Saving firstPlay as false stops later non-tutorial resets from showing teaching step 1.
	/// </summary>
	public void HideTeacingUI()
	{
		MyUiTools.DisableUIGameObject(InGame_WarningContainer);
		if (GameDate.firstPlay)
		{
			GameDate.saveFirstPlay(false);
		}
	}
	#endregion

	#region 暂停按钮
	//-- 显示暂停按钮
	public void ShowPauseBtn()
	{
		MyUiTools.EnableUIGameObject(InGame_PauseBtn.gameObject);
	}
	//-- 隐藏暂停按钮
	public void HidePauseBtn()
	{
		MyUiTools.DisableUIGameObject(InGame_PauseBtn.gameObject);
	}

	/// <summary>
	/// Counts the pause in adsCountPause, may show ads (a 60% chance of an interstitial when ads
	/// are not removed), and opens the pause board after a 0.5 s delay.
	/// </summary>
	protected void InGame_PauseBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		if (!GameDate.whetherRemoveAds)
		{
			GameDate.internalShowAdmob();
		}
		GameDate.saveadsCountPause(GameDate.adsCountPause + 1);
		if (MyMathTools.isProbalilityTrue(0.6f) && !GameDate.whetherRemoveAds)
		{
			GameDate.internalShowAdmobIntertitial();
		}
		StartCoroutine(WaitToShowPauseBoard());
	}

	/// <summary>
	/// preState must be saved before state becomes Pause, because Pause_ResumeBtnClick restores
	/// GameState.state from it.
	/// </summary>
	IEnumerator WaitToShowPauseBoard()
	{
		yield return new WaitForSeconds(0.5f);
		AudioCtroller.instance.stopAllClip();
		AudioCtroller.instance.muteBgTrue();
		GameState.preState = GameState.state;
		GameState.state = GameState.State.Pause;
		gameCtrl.pause();
		// The task icon shows whether the score so far already meets the level challenge.
		if (GameDate.judgeWhetherPassCurrentLevelChallengeInGame(GameDate.whichLevel, GameDate.currentScoreGet))
		{
			Pause_WhetherAchieveTask.spriteName = "Challenge_AchieveTask";
		}
		else
		{
			Pause_WhetherAchieveTask.spriteName = "Challenge_NotAchieveTask";
		}
		MyUiTools.EnableUIGameObject(GameWindow_Pause);
	}
	#endregion

	#region 评分提示弹出框回调
	protected void ShowDialoge()
	{
		MyUiTools.EnableUIGameObject(GameWindow_Dialoge);
	}
	
	protected void Dialoge_OkBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		MyUiTools.DisableUIGameObject(GameWindow_Dialoge);
	}

	/// <summary>
	/// Closing the rate prompt without rating still continues to the result board chosen earlier by
	/// isShowGameOver or isShowPassLevel.
	/// </summary>
	protected void Dialoge_CancelBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		MyUiTools.DisableUIGameObject(GameWindow_Dialoge);
		if (isShowGameOver)
		{
			StartCoroutine(WaitToShowGameOverBoard());
		}
		if (isShowPassLevel)
		{
			StartCoroutine(WaitToShowPassLevelBoard());
		}
	}

	protected void Dialoge_ConfirmBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.internalShowApp();
		// The rate reward is given only once, because WhetherHasRateApp is saved as true straight
		// away. The coins arrive 5 seconds later, from the kept audio controller, so leaving the
		// scene does not end the wait.
		if (!GameDate.WhetherHasRateApp)
		{
			AudioCtroller.instance.StartCoroutine(WaitToAddRateReward());
			GameDate.saveRateApp(true);
		}
		MyUiTools.DisableUIGameObject(GameWindow_Dialoge);
		if (isShowGameOver)
		{
			StartCoroutine(WaitToShowGameOverBoard());
		}
		if (isShowPassLevel)
		{
			StartCoroutine(WaitToShowPassLevelBoard());
		}
	}

	/// <summary>
	/// Reads goldCount when the wait ends, so gold changes made during the 5 seconds are kept and
	/// 2000 is added on top.
	/// </summary>
	IEnumerator WaitToAddRateReward()
	{
		yield return new WaitForSeconds(5f);
		GameDate.saveGoldCount(GameDate.goldCount + 2000);
	}

	#endregion

	#region 教学关结束弹出框
	/// <summary>
	/// Shows the tutorial end window and, 0.5 s later, an interstitial unless ads are removed; its
	/// OK button goes straight to loading the hall.
	/// </summary>
	public void ShowDialogeTutorialIsOver()
	{
		MyUiTools.EnableUIGameObject(GameWindow_DialogeTutorialIsOver);
		StartCoroutine(WaitToShowTutorialOverAds());
	}
	protected void DialogeTutorialIsOverOkBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		ShowLoading();
	}
	IEnumerator WaitToShowTutorialOverAds()
	{
		yield return new WaitForSeconds(0.5f);
		if (!GameDate.whetherRemoveAds)
		{
			GameDate.internalShowAdmobIntertitial();
		}
	}
	#endregion

	#region 游戏开始弹出框回调
	protected void OpenGame_Show()
	{
		MyUiTools.EnableUIGameObject(GameWindow_OpenGame);
		PlayerState.state = PlayerState.State.Null;
	}
	/// <summary>
	/// Closing the start window is what lets the player leave PlayerState Null and move to Prepare.
	/// </summary>
	protected void OpenGame_OkBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		MyUiTools.DisableUIGameObject(GameWindow_OpenGame);
		PlayerState.state = PlayerState.State.Prepare;
	}
	#endregion 

	#region 游戏暂停弹出框回调
	
	protected void Pause_RetryBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		// Background audio was muted when pausing, so it is unmuted after the retry is started.
		gameCtrl.retry();
		AudioCtroller.instance.muteBgFalse();
	}

	protected void Pause_ResumeBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.internalHideAdmob();
		AudioCtroller.instance.muteBgFalse();
		// Restores the state saved in WaitToShowPauseBoard before the game controller resumes.
		GameState.state = GameState.preState;
		gameCtrl.resume();
		MyUiTools.DisableUIGameObject(GameWindow_Pause);
	}

	protected void Pause_MenuBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		AudioCtroller.instance.muteBgFalse();
		ShowLoading();
	}
	#endregion

	#region 游戏结束弹出框回调
	/// <summary>
	/// 显示游戏结束的UI画面
	/// </summary>
	public void ShowGameOver()
	{
		// Starts the end sequence at once; the board itself opens later, after the rate prompt or
		// the ads step.
		ShowGameOverWindow();
	}

	private IEnumerator WaitToShowGameOverWindow()
	{
		yield return new WaitForSeconds(1f);
		ShowGameOverWindow();
	}

	/// <summary>
	/// Marks the game-over path before JudgeWhetherShowRate, since the later coroutines read these
	/// flags to pick the board.
	/// </summary>
	private void ShowGameOverWindow()
	{
		isShowGameOver = true;
		isShowPassLevel = false;
		JudgeWhetherShowRate();
	}

	protected void GameOver_RetryBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		gameCtrl.retry();
	}

	protected void GameOver_MenuBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		ShowLoading();
	}

	/// <summary>
	/// Pays out and shows the game-over board. Online, coins are the level's GetCoinsLose plus
	/// twice the score; offline, 0. The arrow bonus is then added, truncated: 50 + 30 x 2 = 110,
	/// and with a bonus entry of 0.2 that gives 110 + 22 = 132.
	/// </summary>
	IEnumerator WaitToShowGameOverBoard()
	{
		yield return new WaitForSeconds(0.2f);
		GameOver_CoinsBonus.spriteName = "Shop_Arrow_GoldBonus_" + GameDate.arrowEquipped;
		MyUiTools.EnableUIGameObject(GameWindow_GameOver);
		AudioCtroller.instance.playClip(AudioName.Lose);
		if (GameDate.judgeWhetherPassCurrentLevelChallengeInGame(GameDate.whichLevel, GameDate.currentScoreGet))
		{
			GameOver_WhetherAchieveTask.spriteName = "Challenge_AchieveTask";
		}
		else
		{
			GameOver_WhetherAchieveTask.spriteName = "Challenge_NotAchieveTask";
		}
		int coinsWin = 0;
		if (GameDate.isNetWork)
		{
		   coinsWin = PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(GameDate.whichLevel - 1).GetCoinsLose() + GameDate.currentScoreGet * 2;
		}
		else
		{
		   coinsWin = 0;
		}
		coinsWin = coinsWin + (int)(coinsWin * GameDate.ArrowBonus[GameDate.arrowEquipped]);
		GameOver_CoinsGet.text = coinsWin.ToString();
		GameDate.saveGoldCount(GameDate.goldCount + coinsWin);
		GameOver_ScoreGet.text = GameDate.currentScoreGet.ToString();

		//------ 加动态动画
		preToTalGoldCount = GameDate.goldCount;
		flagCalculateStepOnce = false;
		flagGoldCountToUp = false;
		flagGoldCountToDown = false;
		JudgeWhetherShowRemoveAds();
	}
	#endregion

	#region 成功通关弹出框回调
	/// <summary>
	/// Shows the rate prompt when adsCount is a nonzero multiple of 4 and the app is not yet rated;
	/// otherwise it goes to the ads step. Example: adsCount 8 and not rated gives the prompt with
	/// the count raised to 9; adsCount 7 goes to WaitToShowAds.
	/// </summary>
	private void JudgeWhetherShowRate()
	{
		Debug.Log("RateInfo: " + GameDate.adsCount + "   " + GameDate.WhetherHasRateApp);
		if ((GameDate.adsCount != 0) && (GameDate.adsCount % 4 == 0) && (!GameDate.WhetherHasRateApp))
		{
			GameDate.saveadsCount(GameDate.adsCount + 1);
			StartCoroutine(WaitToShowRateDialoge());
		}
		else
		{
			StartCoroutine(WaitToShowAds());
		}
	}
	IEnumerator WaitToShowRateDialoge()
	{
		yield return new WaitForSeconds(0.3f);
		_InGameWindowDialogeType = InGameWindowDialogeType.Rate;
		ShowDialoge();
		Debug.Log("-------------- Rate -------------------------");
	}
	/// <summary>
	/// The count is raised first, and the raised value decides the ad: a multiple of 5 gives a
	/// video, otherwise there is a 70% chance of an interstitial. For example, 11 becomes 12, which
	/// is not a multiple of 5. Each ad shown adds a 1 s wait before the board.
	/// </summary>
	IEnumerator WaitToShowAds()
	{
		GameDate.saveadsCount(GameDate.adsCount + 1);
		if (!GameDate.whetherRemoveAds)
		{
			GameDate.internalShowAdmob();
		}
		if ((GameDate.adsCount % 5 == 0))
		{
			//-- video
			if (!GameDate.whetherRemoveAds)
			{
				GameDate.internalShowVedioAdsGameOver();
				yield return new WaitForSeconds(1f);
			}
		}
		else if (MathUtil.isProbalityTrue(0.7f))
		{
			//-- poptitial
			 if (!GameDate.whetherRemoveAds)
			 {
			   GameDate.internalShowAdmobIntertitial();
			   yield return new WaitForSeconds(1f);
			 }
		}

		yield return new WaitForSeconds(0.1f);
		if (isShowGameOver)
		{
			StartCoroutine(WaitToShowGameOverBoard());
		}
		if (isShowPassLevel)
		{
			StartCoroutine(WaitToShowPassLevelBoard());
		}
	}
	/// <summary>
	/// 显示成功过关界面
	/// </summary>
	public void ShowPassLevel()
	{
		// Same flow as ShowGameOver but marks the pass-level path.
		ShowPassLevelWindow();
	}

	private IEnumerator WaitToShowPassLevelWindow()
	{
		yield return new WaitForSeconds(1f);
		ShowPassLevelWindow();
	}
	private void ShowPassLevelWindow()
	{
		isShowGameOver = false;
		isShowPassLevel = true;
		JudgeWhetherShowRate();
	}
	protected void PassLevel_RetryBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		gameCtrl.retry();
	}
	/// <summary>
	/// whichLevel is raised before retry, so any later reset() reads level data for the next
	/// number.
	/// </summary>
	protected void PassLevel_NextLevelBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.whichLevel++;
		gameCtrl.retry();
	}
	protected void PassLevel_MenuBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		ShowLoading();
	}
	/// <summary>
	/// On the last level the next-level button is hidden and Retry is shifted to x 177; otherwise
	/// Retry sits at x 0. Online coins are required + (score - required) x 10: required 60 and
	/// score 75 give 60 + 150 = 210, with no arrow bonus applied.
	/// </summary>
	IEnumerator WaitToShowPassLevelBoard()
	{
		yield return new WaitForSeconds(0.2f);
		PassLevel_CoinsBonus.spriteName = "Shop_Arrow_GoldBonus_" + GameDate.arrowEquipped;
		MyUiTools.EnableUIGameObject(GameWindow_PassLevel);
		AudioCtroller.instance.playClip(AudioName.Win);
		if (GameDate.whichLevel == GameDate.LevelChallengeCount)
		{
			MyUiTools.DisableUIGameObject(Passlevel_NextLevelBtn.gameObject);
			PassLevel_RetryBtn.transform.localPosition = new Vector3(177, -330);
		}
		else
		{
			PassLevel_RetryBtn.transform.localPosition = new Vector3(0, -330);
		}
		PassLevel_ScoreGet.text = GameDate.currentScoreGet.ToString();
		if (!GameDate.newRecord)
		{
			MyUiTools.DisableUIGameObject(PassLevel_NewRecord);
		}
		else
		{
			MyUiTools.EnableUIGameObject(PassLevel_NewRecord);
		}
		if (GameDate.judgeWhetherPassCurrentLevelChallengeInGame(GameDate.whichLevel, GameDate.currentScoreGet))
		{
			PassLevel_WhetherAchieveTask.spriteName = "Challenge_AchieveTask";
		}
		else
		{
			PassLevel_WhetherAchieveTask.spriteName = "Challenge_NotAchieveTask";
		}
		int coinsWin = 0;
		if (GameDate.isNetWork)
		{
			coinsWin = PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(GameDate.whichLevel - 1).GetRequireScore() + (GameDate.currentScoreGet - PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(GameDate.whichLevel - 1).GetRequireScore()) * 10;
		}
		else
		{
			coinsWin = 0;
		}
		PassLevel_CoinsGet.text = coinsWin.ToString();
		GameDate.saveGoldCount(GameDate.goldCount + coinsWin);

		//------ 加动态动画
		preToTalGoldCount = GameDate.goldCount;
		flagCalculateStepOnce = false;
		flagGoldCountToUp = false;
		flagGoldCountToDown = false;
		JudgeWhetherShowRemoveAds();
	}
	#endregion

	#region 游戏去广告回调
	//-- 检查是否显示去广告界面
	private void JudgeWhetherShowRemoveAds()
	{
		// Runs after each board payout. The remove-ads window opens when adsCount is a multiple of
		// 4 and ads are not already removed; after the ads step raises 11 to 12, the window opens.
		if (GameDate.whetherRemoveAds)
			return;
		if (GameDate.adsCount % 4 == 0)
		{
			ShowRemoveAds();
		}
    }
	//-- 显示去广告界面
	private void ShowRemoveAds()
	{
		MyUiTools.EnableUIGameObject(GameWindow_RemoveAds);
	}
	//-- 隐藏去广告界面
	private void HideRemoveAds()
	{
		MyUiTools.DisableUIGameObject(GameWindow_RemoveAds);
	}
	private void RemoveAds_CancelBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);
		HideRemoveAds();
	}
	/// <summary>
	/// Starts the purchase and leaves the window open; RemoveAdsCallBack is what hides it.
	/// </summary>
	private void RemoveAds_ConfirmBtnClick()
	{
		AudioCtroller.instance.playClip(AudioName.Click);

		GameDate.internalBuyItem("dravino_archery_removeads");
	}
	public void RemoveAdsCallBack()
	{
		HideRemoveAds();
	}
	#endregion

	#region Loading界面回调
	/// <summary>
	/// 显示Loading界面
	/// </summary>
	public void ShowLoading()
	{
		// Only the first call starts a load; a second menu press while loading is ignored, because
		// sceneLoadOnce stays false.
		if (sceneLoadOnce)
		{
			AudioCtroller.instance.stopAllClip();
			MyUiTools.EnableUIGameObject(GameWindow_Loading);
			sceneToload = true;
			Loading_Jindu.fillAmount = 0;
			StartCoroutine(loadScene());
			sceneLoadOnce = false;
		}
	}

	/// <summary>
	/// Loads the hall scene with activation held, so Unity's progress stops at 0.9. The shown
	/// percent climbs 1 per frame toward the progress and then to 100, and takes at least 100
	/// frames in total. Only then is activation allowed.
	/// </summary>
	IEnumerator loadScene()
	{
		async = SceneManager.LoadSceneAsync("Scene_Hall");
		async.allowSceneActivation = false;
		while (async.progress < 0.9f)
		{
			flag_jindu = (int)(async.progress * 100);
			while (flag_displayjindu < flag_jindu)
			{
				flag_displayjindu += 1;
				yield return new WaitForEndOfFrame();
			}
			yield return null;
		}
		flag_jindu = 100;
		while (flag_displayjindu < flag_jindu)
		{
			flag_displayjindu += 1;
			yield return new WaitForEndOfFrame();
		}
		async.allowSceneActivation = true;
		yield return async;
	}
	#endregion
}

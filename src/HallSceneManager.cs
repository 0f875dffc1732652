/*
 * Drives the menu scene. Awake looks up every window and control under this GameObject by child
 * name and wires each button to a handler. The handlers then switch windows on and off as the
 * player moves between the hall, the normal and challenge level lists, the item shop with its five
 * tabs, the gold shop, the settings panel and several dialogs. Most lasting data lives in static
 * GameDate members: gold, unlocks, equipped items, the open shop tab, the item shown on each tab
 * and the audio switches. Handlers save there first and then redraw from it. Update animates the
 * gold label toward GameDate.goldCount, fills the loading bar and routes the Escape key by
 * _gameWindowState; picking a level starts a single async scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class HallSceneManager : MonoBehaviour {
	/// <summary>
	/// Awake sets this to the most recent instance, which gives outside code a way to reach public
	/// members such as the level item clicks, ShowLoading and the ad callback.
	/// </summary>
	public static HallSceneManager instance = null;
	
	/// <summary>
	/// Window that Escape handling and loadScene switch on. Only Hall, LevelChoose, LevelChallenge,
	/// Shop and Dialoge are ever assigned. The settings panel, gold shop, buy dialog and warning
	/// overlay open without changing it.
	/// </summary>
	private HallGameWindowState _gameWindowState = HallGameWindowState.Hall;
	/// <summary>
	/// State saved when a dialog opens so HideDialoge can return to it. The back buttons set it
	/// equal to the new current state, so a later HideDialoge cannot bring back a stale window.
	/// </summary>
	private HallGameWindowState _gameWindowStatePre = HallGameWindowState.Hall;
	/// <summary>
	/// Records which window the shop was entered from; Shop_BackBtnClick switches on it to set the
	/// returning state. Within this class only HallToShop is assigned.
	/// </summary>
	private WhichGameWindowToShop _whichGameWindowToShop = WhichGameWindowToShop.HallToShop;
	/// <summary>
	/// Set to RateApp by the rate button just before the shared dialog opens.
	/// </summary>
	private DialogeWarningType _dialogeWarningType = DialogeWarningType.GoldNotEnoughtWarning;
	
	private GameObject GameWindow_Hall = null;
	private GameObject GameWindow_LevelChoose = null;
	private GameObject GameWindow_LevelChallenge = null;
	private GameObject GameWindow_GoldPart = null;
	private GameObject GameWindow_Shop = null;
	private GameObject GameWindow_Scene = null;
	private GameObject GameWindow_Bow = null;
	private GameObject GameWindow_Arrow = null;
	private GameObject GameWindow_Prop = null;
	private GameObject GameWindow_Role = null;
	private GameObject GameWindow_Dialoge = null;
	private GameObject GameWindow_BuyDialoge = null;
	private GameObject GameWindow_ShopGold = null;
	private GameObject GameWindow_WarningInfo = null;
	private GameObject GameWindow_Set = null;
	private GameObject GameWindow_Loading = null;
	
	private UIButton Hall_NormalBtn = null;
	private UIButton Hall_ChallengeBtn = null;
	private UIButton Hall_MoreGameBtn = null;
	private UIButton Hall_SetBtn = null;
	private UIButton Hall_ShopBtn = null;
	private UIButton Hall_RateBtn = null;
	private UIButton Hall_RankBtn = null;
	
	private UIButton GoldPart_GoldPlusBtn = null;
	private UILabel GoldPart_GoldCount = null;
	
	private UIButton LevelChoose_BackBtn = null;
	private MultiRowWrapContent LevelChoose_WrapContent = null;
	private UIScrollView LevelChoose_ScrollView = null;
	
	private UIButton LevelChallenge_BackBtn = null;
	private MultiRowWrapContentChallenge LevelChallenge_WrapContent = null;
	private UIScrollView LevelChallenge_ScrollView = null;
	
	private UIButton Shop_BackBtn = null;
	private UIButton Shop_ScenePartChooseBtn = null;
	private GameObject Shop_ScenePartChoose = null;
	private UIButton Shop_BowPartChooseBtn = null;
	private GameObject Shop_BowPartChoose = null;
	private UIButton Shop_ArrowPartChooseBtn = null;
	private GameObject Shop_ArrowPartChoose = null;
	private UIButton Shop_PropPartChooseBtn = null;
	private GameObject Shop_PropPartChoose = null;
	private UIButton Shop_RolePartChooseBtn = null;
	private GameObject Shop_RolePartChoose = null;
	private UIButton Shop_LeftSwitchArrowBtn = null;
	private UIButton Shop_RightSwitchArrowBtn = null;
	private UIButton Shop_BuyBtn = null;
	private UILabel Shop_BuyBtn_Cost = null;
	private UIButton Shop_EquipBtn = null;
	private GameObject Shop_Equipped = null;
	private UITexture Scene_Current = null;
	private UILabel Scene_info = null;
	/// <summary>
	/// These arrays are sized from GameDate counts. For each slot i, Awake searches the matching
	/// window for children named "Index_i" and, for items, "Bow_i", "Arrow_i", "Prop_i" or
	/// "Role_i". Each window must therefore hold one such child per index.
	/// </summary>
	private UISprite[] Scene_Index = new UISprite[GameDate.SceneCount];
	private UISprite Bow_PowerValue = null;
	private UISprite Bow_StabilityValue = null;
	private GameObject[] Bow_bow = new GameObject[GameDate.GongCount];
	private UISprite[] Bow_Index = new UISprite[GameDate.GongCount];
	private UILabel Arrow_DecreaseValue = null;
	private UILabel Arrow_info = null;
	private UISprite Arrow_coinBonus = null;
	private GameObject[] Arrow_arrow = new GameObject[GameDate.ArrowCount];
	private UISprite[] Arrow_Index = new UISprite[GameDate.ArrowCount];
	private UILabel Prop_info = null;
	private GameObject[] Prop_prop = new GameObject[GameDate.DaojuCount];
	private UISprite[] Prop_Index = new UISprite[GameDate.DaojuCount];
	private UILabel Role_info = null;
	private GameObject[] Role_role = new GameObject[GameDate.JueSeCount];
	private UISprite[] Role_Index = new UISprite[GameDate.JueSeCount];
	
	private UIButton Dialoge_CancelBtn = null;
	private UIButton Dialoge_ConfirmBtn = null;
	
	private UIButton BuyDialoge_WatchAdsBtn = null;
	private UILabel BuyDialoge_WatchAdsBtnInfo = null;
	private UIButton BuyDialoge_BuyNormalBtn = null;
	private UILabel BuyDialoge_BuyNormalBtnInfo = null;
	private UIButton BuyDialoge_CloseBtn = null;
	
	private UIButton ShopGold_CloseBtn = null;
	private UIButton ShopGold_HintBtn = null;
	private UIButton ShopGold_BuyBtn01 = null;
	private UIButton ShopGold_BuyBtn02 = null;
	private UIButton ShopGold_BuyBtn03 = null;
	private UIButton ShopGold_BuyBtn04 = null;
	private UIButton ShopGold_BuyBtn05 = null;
	private UIButton ShopGold_BuyBtn06 = null;
	private UIButton ShopGold_FreeBtn = null;
	private UIButton ShopGold_RemoveAdsBtn = null;
	private UILabel ShopGold_price0 = null;
	private UILabel ShopGold_price1 = null;
	private UILabel ShopGold_price2 = null;
	private UILabel ShopGold_price3 = null;
	private UILabel ShopGold_price4 = null;
	private UILabel ShopGold_price5 = null;
	
	private UIButton WarningInfo_CloseBtn = null;
	
	private UIButton Set_CloseBtn = null;
	private UIButton Set_MusicStateBtn = null;
	private GameObject Set_MusicBtnSpriteOn = null;
	private GameObject Set_MusicBtnSpriteOff = null;
	private UIButton Set_SoundStateBtn = null;
	private GameObject Set_SoundBtnSpriteOn = null;
	private GameObject Set_SoundBtnSpriteOff = null;
	private UIButton Set_PrivacyBtn = null;
	
	private UISprite Loading_Jindu = null;
	
	/// <summary>
	/// Pending scene load, assigned in loadScene and read there to drive the progress bar and scene
	/// activation.
	/// </summary>
	AsyncOperation async = null;
	/// <summary>
	/// Real load progress in whole percent, 0 to 100, set from async.progress and forced to 100
	/// once loading reaches its stall point.
	/// </summary>
	int flag_jindu = 0;
	/// <summary>
	/// Displayed percent. It climbs by 1 per frame until it meets flag_jindu, and Update turns it
	/// into the bar fill.
	/// </summary>
	float flag_displayjindu = 0;
	/// <summary>
	/// Turns on the bar update in Update; set once the loading window is shown.
	/// </summary>
	bool sceneToload = false;
	/// <summary>
	/// Gate so only the first ShowLoading call starts a load; only Awake sets it back to true.
	/// </summary>
	bool sceneLoadOnce = true;
	
	/// <summary>
	/// Gold value currently shown on the label. It is a float so fractional steps can add up across
	/// frames before the label truncates them to int.
	/// </summary>
	float preToTalGoldCount = 0;
	/// <summary>
	/// Per-frame amount added to or taken from the shown gold. It is worked out once per animation
	/// and kept until the label reaches the target.
	/// </summary>
	float goldCountChangeStep = 0;
	/// <summary>
	/// True while an animation's step is fixed; cleared only when the animation finishes, which
	/// also lets the finish code run only once.
	/// </summary>
	bool flagCalculateStepOnce = false;
	/// <summary>
	/// Direction flags. Whichever is set first holds until the animation ends, so the opposite
	/// branch in Update cannot take over mid-run.
	/// </summary>
	bool flagGoldCountToUp = false;
	bool flagGoldCountToDown = false;
	
	
	/// <summary>
	/// Runs before Start. It resolves each window by name under this GameObject, then resolves each
	/// control by name inside its window, so the window fields must be filled first. A child
	/// renamed in the scene breaks the line that searches for it.
	/// </summary>
	void Awake() {
		instance = this;

		GameWindow_Hall = GameUtility.FindDeepChild(this.gameObject, "GameWindow_Hall").gameObject;
		GameWindow_LevelChoose = GameUtility.FindDeepChild(this.gameObject, "GameWindow_LevelChoose").gameObject;
		GameWindow_LevelChallenge = GameUtility.FindDeepChild(this.gameObject, "GameWindow_LevelChallenge").gameObject;
		GameWindow_GoldPart = GameUtility.FindDeepChild(this.gameObject, "GameWindow_GoldPart").gameObject;
		GameWindow_Shop = GameUtility.FindDeepChild(this.gameObject, "GameWindow_Shop").gameObject;
		GameWindow_Scene = GameUtility.FindDeepChild(this.gameObject, "GameWindow_Scene").gameObject;
		GameWindow_Bow = GameUtility.FindDeepChild(this.gameObject, "GameWindow_Bow").gameObject;
		GameWindow_Arrow = GameUtility.FindDeepChild(this.gameObject, "GameWindow_Arrow").gameObject;
		GameWindow_Prop = GameUtility.FindDeepChild(this.gameObject, "GameWindow_Prop").gameObject;
		GameWindow_Role = GameUtility.FindDeepChild(this.gameObject, "GameWindow_Role").gameObject;
		GameWindow_Dialoge = GameUtility.FindDeepChild(this.gameObject, "GameWindow_Dialoge").gameObject;
		GameWindow_BuyDialoge = GameUtility.FindDeepChild(this.gameObject, "GameWindow_BuyDialoge").gameObject;
		GameWindow_ShopGold = GameUtility.FindDeepChild(this.gameObject, "GameWindow_ShopGold").gameObject;
		GameWindow_WarningInfo = GameUtility.FindDeepChild(this.gameObject, "GameWindow_WarningInfo").gameObject;
		GameWindow_Set = GameUtility.FindDeepChild(this.gameObject, "GameWindow_Set").gameObject;
		GameWindow_Loading = GameUtility.FindDeepChild(this.gameObject, "GameWindow_Loading").gameObject;
		
		Hall_NormalBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Hall, "NormalBtn");
		// NGUI's EventDelegate.Add appends the handler to the button's onClick list; every button
		// below is wired the same way right after it is found.
		EventDelegate.Add(Hall_NormalBtn.onClick, Hall_NormalBtnClick);
		Hall_ChallengeBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Hall, "ChallengeBtn");
		EventDelegate.Add(Hall_ChallengeBtn.onClick, Hall_ChallengeBtnClick);
		Hall_MoreGameBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Hall, "MoreGameBtn");
		EventDelegate.Add(Hall_MoreGameBtn.onClick, Hall_MoreGameBtnClick);
		Hall_SetBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Hall, "SetBtn");
		EventDelegate.Add(Hall_SetBtn.onClick, Hall_SetBtnClick);
		Hall_ShopBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Hall, "ShopBtn");
		EventDelegate.Add(Hall_ShopBtn.onClick, Hall_ShopBtnClick);
		Hall_RateBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Hall, "RateBtn");
		EventDelegate.Add(Hall_RateBtn.onClick, Hall_RateBtnClick);
		Hall_RankBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Hall, "RankBtn");
		EventDelegate.Add(Hall_RankBtn.onClick, Hall_RankBtnClick);
		// The leaderboard button is hidden when GameDate.iosPlatform is set and shown otherwise.
		if (GameDate.iosPlatform)
		{
			MyUiTools.DisableUIGameObject(Hall_RankBtn.gameObject);
		}
		else
		{
			MyUiTools.EnableUIGameObject(Hall_RankBtn.gameObject);
		}

		GoldPart_GoldPlusBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_GoldPart, "GoldPlusBtn");
		EventDelegate.Add(GoldPart_GoldPlusBtn.onClick, GoldPart_GoldPlusBtnClick);
		// The gold count label is searched under the plus button, not directly under the gold
		// window.
		GoldPart_GoldCount = GameUtility.FindDeepChild<UILabel>(GoldPart_GoldPlusBtn.gameObject, "count");
		
		LevelChoose_BackBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_LevelChoose, "BackBtn");
		EventDelegate.Add(LevelChoose_BackBtn.onClick, LevelChoose_BackBtnClick);
		LevelChoose_WrapContent = GameUtility.FindDeepChild<MultiRowWrapContent>(GameWindow_LevelChoose, "Grid");
		// The wrap content calls this for each row it lays out. realIndex is the data position
		// passed on to the item, not the child slot.
		LevelChoose_WrapContent.onInitializeItem = OnUpdateLevelChooseHardItem;
		LevelChoose_ScrollView = GameUtility.FindDeepChild<UIScrollView>(GameWindow_LevelChoose, "Scroll View");
		
		LevelChallenge_BackBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_LevelChallenge, "BackBtn");
		EventDelegate.Add(LevelChallenge_BackBtn.onClick, LevelChallenge_BackBtnClick);
		LevelChallenge_WrapContent = GameUtility.FindDeepChild<MultiRowWrapContentChallenge>(GameWindow_LevelChallenge, "Grid");
		LevelChallenge_WrapContent.onInitializeItem = OnUpdateLevelChallengeItem;
		LevelChallenge_ScrollView = GameUtility.FindDeepChild<UIScrollView>(GameWindow_LevelChallenge, "Scroll View");
		
		Shop_BackBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Shop, "BackBtn");
		EventDelegate.Add(Shop_BackBtn.onClick, Shop_BackBtnClick);
		Shop_ScenePartChooseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Shop, "Shop_ScenePartChooseBtn");
		EventDelegate.Add(Shop_ScenePartChooseBtn.onClick, Shop_ScenePartChooseBtnClick);
		Shop_ScenePartChoose = GameUtility.FindDeepChild(GameWindow_Shop, "Shop_ScenePartChoose").gameObject;
		Shop_BowPartChooseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Shop, "Shop_BowPartChooseBtn");
		EventDelegate.Add(Shop_BowPartChooseBtn.onClick, Shop_BowPartChooseBtnClick);
		Shop_BowPartChoose = GameUtility.FindDeepChild(GameWindow_Shop, "Shop_BowPartChoose").gameObject;
		Shop_ArrowPartChooseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Shop, "Shop_ArrowPartChooseBtn");
		EventDelegate.Add(Shop_ArrowPartChooseBtn.onClick, Shop_ArrowPartChooseBtnClick);
		Shop_ArrowPartChoose = GameUtility.FindDeepChild(GameWindow_Shop, "Shop_ArrowPartChoose").gameObject;
		Shop_PropPartChooseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Shop, "Shop_PropPartChooseBtn");
		EventDelegate.Add(Shop_PropPartChooseBtn.onClick, Shop_PropPartChooseBtnClick);
		Shop_PropPartChoose = GameUtility.FindDeepChild(GameWindow_Shop, "Shop_PropPartChoose").gameObject;
		Shop_RolePartChooseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Shop, "Shop_RolePartChooseBtn");
		EventDelegate.Add(Shop_RolePartChooseBtn.onClick, Shop_RolePartChooseBtnClick);
		Shop_RolePartChoose = GameUtility.FindDeepChild(GameWindow_Shop, "Shop_RolePartChoose").gameObject;
		Shop_LeftSwitchArrowBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Shop, "Shop_LeftSwitchArrowBtn");
		EventDelegate.Add(Shop_LeftSwitchArrowBtn.onClick, Shop_LeftSwitchArrowBtnClick);
		Shop_RightSwitchArrowBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Shop, "Shop_RightSwitchArrowBtn");
		EventDelegate.Add(Shop_RightSwitchArrowBtn.onClick, Shop_RightSwitchArrowBtnClick);
		Shop_BuyBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Shop, "Shop_BuyBtn");
		EventDelegate.Add(Shop_BuyBtn.onClick, Shop_BuyBtnClick);
		Shop_BuyBtn_Cost = GameUtility.FindDeepChild<UILabel>(Shop_BuyBtn.gameObject, "cost");
		Shop_EquipBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Shop, "Shop_EquipBtn");
		EventDelegate.Add(Shop_EquipBtn.onClick, Shop_EquipBtnClick);
		Shop_Equipped = GameUtility.FindDeepChild(GameWindow_Shop, "Shop_Equipped").gameObject;
		Scene_Current = GameUtility.FindDeepChild<UITexture>(GameWindow_Scene, "currentScene");
		Scene_info = GameUtility.FindDeepChild<UILabel>(GameWindow_Scene, "info");
		// Slot i gets child "Index_i" of the scene window. The same child names repeat across
		// windows, but each search is scoped to its own window.
		for (int i = 0; i < Scene_Index.Length; i ++) {
			Scene_Index[i] = GameUtility.FindDeepChild<UISprite>(GameWindow_Scene, "Index_" + i);
		}
		Bow_PowerValue = GameUtility.FindDeepChild<UISprite>(GameWindow_Bow, "PowerValue");
		Bow_StabilityValue = GameUtility.FindDeepChild<UISprite>(GameWindow_Bow, "StabilityValue");
		for (int i = 0; i < Bow_bow.Length; i ++) {
			Bow_bow[i] = GameUtility.FindDeepChild(GameWindow_Bow, "Bow_" + i).gameObject;
			Bow_Index[i] = GameUtility.FindDeepChild<UISprite>(GameWindow_Bow, "Index_" + i);
		}
		Arrow_DecreaseValue = GameUtility.FindDeepChild<UILabel>(GameWindow_Arrow, "decreaseValue");
		Arrow_info = GameUtility.FindDeepChild<UILabel>(GameWindow_Arrow, "info");
		Arrow_coinBonus = GameUtility.FindDeepChild<UISprite>(GameWindow_Arrow, "CoinBonus");
		for (int i = 0; i < Arrow_arrow.Length; i ++) {
			Arrow_arrow[i] = GameUtility.FindDeepChild(GameWindow_Arrow, "Arrow_" + i).gameObject;
			Arrow_Index[i] = GameUtility.FindDeepChild<UISprite>(GameWindow_Arrow, "Index_" + i);
		}
		Prop_info = GameUtility.FindDeepChild<UILabel>(GameWindow_Prop, "info");
		for (int i = 0; i < Prop_prop.Length; i ++) {
			Prop_prop[i] = GameUtility.FindDeepChild(GameWindow_Prop, "Prop_" + i).gameObject;
			Prop_Index[i] = GameUtility.FindDeepChild<UISprite>(GameWindow_Prop, "Index_" + i);
		}
		Role_info = GameUtility.FindDeepChild<UILabel>(GameWindow_Role, "info");
		for (int i = 0; i < Role_role.Length; i ++) {
			Role_role[i] = GameUtility.FindDeepChild(GameWindow_Role, "Role_" + i).gameObject;
			Role_Index[i] = GameUtility.FindDeepChild<UISprite>(GameWindow_Role, "Index_" + i);
		}
		
		Dialoge_CancelBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Dialoge, "CancelBtn");
		EventDelegate.Add(Dialoge_CancelBtn.onClick, Dialoge_CancelBtnClick);
		Dialoge_ConfirmBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Dialoge, "ConfirmBtn");
		EventDelegate.Add(Dialoge_ConfirmBtn.onClick, Dialoge_ConfirmBtnClick);
		
		BuyDialoge_WatchAdsBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_BuyDialoge, "WatchAdsBtn");
		EventDelegate.Add(BuyDialoge_WatchAdsBtn.onClick, BuyDialoge_WatchAdsBtnClick);
		BuyDialoge_WatchAdsBtnInfo = GameUtility.FindDeepChild<UILabel>(BuyDialoge_WatchAdsBtn.gameObject, "info");
		BuyDialoge_BuyNormalBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_BuyDialoge, "BuyNormalBtn");
		EventDelegate.Add(BuyDialoge_BuyNormalBtn.onClick, BuyDialoge_BuyNormalBtnClick);
		BuyDialoge_BuyNormalBtnInfo = GameUtility.FindDeepChild<UILabel>(BuyDialoge_BuyNormalBtn.gameObject, "info");
		BuyDialoge_CloseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_BuyDialoge, "CloseBtn");
		EventDelegate.Add(BuyDialoge_CloseBtn.onClick, BuyDialoge_CloseBtnClick);
		
		ShopGold_CloseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_ShopGold, "CloseBtn");
		EventDelegate.Add(ShopGold_CloseBtn.onClick, ShopGold_CloseBtnClick);
		ShopGold_HintBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_ShopGold, "HintBtn");
		EventDelegate.Add(ShopGold_HintBtn.onClick, ShopGold_HintBtnClick);
		ShopGold_BuyBtn01 = GameUtility.FindDeepChild<UIButton>(GameWindow_ShopGold, "BuyBtn01");
		EventDelegate.Add(ShopGold_BuyBtn01.onClick, ShopGold_BuyBtn01Click);
		ShopGold_BuyBtn02 = GameUtility.FindDeepChild<UIButton>(GameWindow_ShopGold, "BuyBtn02");
		EventDelegate.Add(ShopGold_BuyBtn02.onClick, ShopGold_BuyBtn02Click);
		ShopGold_BuyBtn03 = GameUtility.FindDeepChild<UIButton>(GameWindow_ShopGold, "BuyBtn03");
		EventDelegate.Add(ShopGold_BuyBtn03.onClick, ShopGold_BuyBtn03Click);
		ShopGold_BuyBtn04 = GameUtility.FindDeepChild<UIButton>(GameWindow_ShopGold, "BuyBtn04");
		EventDelegate.Add(ShopGold_BuyBtn04.onClick, ShopGold_BuyBtn04Click);
		ShopGold_BuyBtn05 = GameUtility.FindDeepChild<UIButton>(GameWindow_ShopGold, "BuyBtn05");
		EventDelegate.Add(ShopGold_BuyBtn05.onClick, ShopGold_BuyBtn05Click);
		ShopGold_BuyBtn06 = GameUtility.FindDeepChild<UIButton>(GameWindow_ShopGold, "BuyBtn06");
		EventDelegate.Add(ShopGold_BuyBtn06.onClick, ShopGold_BuyBtn06Click);
		ShopGold_FreeBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_ShopGold, "FreeBtn");
		EventDelegate.Add(ShopGold_FreeBtn.onClick, ShopGold_FreeBtnClick);
		ShopGold_RemoveAdsBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_ShopGold, "RemoveAdsBtn");
		EventDelegate.Add(ShopGold_RemoveAdsBtn.onClick, ShopGold_RemoveAdsBtnClick);
		ShopGold_price0 = GameUtility.FindDeepChild<UILabel>(GameWindow_ShopGold, "Price_0");
		ShopGold_price1 = GameUtility.FindDeepChild<UILabel>(GameWindow_ShopGold, "Price_1");
		ShopGold_price2 = GameUtility.FindDeepChild<UILabel>(GameWindow_ShopGold, "Price_2");
		ShopGold_price3 = GameUtility.FindDeepChild<UILabel>(GameWindow_ShopGold, "Price_3");
		ShopGold_price4 = GameUtility.FindDeepChild<UILabel>(GameWindow_ShopGold, "Price_4");
		ShopGold_price5 = GameUtility.FindDeepChild<UILabel>(GameWindow_ShopGold, "Price_5");
		
		WarningInfo_CloseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_WarningInfo, "CloseBtn");
		EventDelegate.Add(WarningInfo_CloseBtn.onClick, WarningInfo_CloseBtnClick);
		
		Set_CloseBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Set, "CloseBtn");
		EventDelegate.Add(Set_CloseBtn.onClick, Set_CloseBtnClick);
		Set_MusicStateBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Set, "MusicStateBtn");
		EventDelegate.Add(Set_MusicStateBtn.onClick, Set_MusicStateBtnClick);
		Set_MusicBtnSpriteOn = GameUtility.FindDeepChild(Set_MusicStateBtn.gameObject, "stateOn").gameObject;
		Set_MusicBtnSpriteOff = GameUtility.FindDeepChild(Set_MusicStateBtn.gameObject, "stateOff").gameObject;
		Set_SoundStateBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Set, "SoundStateBtn");
		EventDelegate.Add(Set_SoundStateBtn.onClick, Set_SoundStateBtnClick);
		Set_SoundBtnSpriteOn = GameUtility.FindDeepChild(Set_SoundStateBtn.gameObject, "stateOn").gameObject;
		Set_SoundBtnSpriteOff = GameUtility.FindDeepChild(Set_SoundStateBtn.gameObject, "stateOff").gameObject;
		Set_PrivacyBtn = GameUtility.FindDeepChild<UIButton>(GameWindow_Set, "PrivacyBtn");
		EventDelegate.Add(Set_PrivacyBtn.onClick, Set_PrivacyBtnClick);
		
		Loading_Jindu = GameUtility.FindDeepChild<UISprite>(GameWindow_Loading, "jindu");
		
		// Resets the loading gate and bar, then sets the label to the stored gold so Update starts
		// with no difference to animate.
		sceneToload = false;
		flag_jindu = 0;
		flag_displayjindu = 0;
		sceneLoadOnce = true;
		
		preToTalGoldCount = GameDate.goldCount;
		GoldPart_GoldCount.text = preToTalGoldCount.ToString();
		flagCalculateStepOnce = false;
		flagGoldCountToUp = false;
		flagGoldCountToDown = false;
		
		// Menu always starts on the hall with no saved previous window.
		_gameWindowState = HallGameWindowState.Hall;
		_gameWindowStatePre = _gameWindowState;
		_whichGameWindowToShop = WhichGameWindowToShop.HallToShop;
		_dialogeWarningType = DialogeWarningType.GoldNotEnoughtWarning;
		
		// When GameDate.showShop was set before this scene loaded, the shop opens at once and the
		// flag is cleared so it happens only once.
		if (GameDate.showShop) {
			Hall_ShopBtnClick();
			GameDate.showShop = false;
		}

		GameDate.isTutorial = false;
	}
	
	/// <summary>
	/// Starts menu music when enabled and fills gold-shop prices from the store list already in
	/// GameDate. It then queues the purchase restore and shows or hides the banner ad from the
	/// saved ad-removal flag.
	/// </summary>
	void Start() {
		if (GameDate.musicOn) {
			AudioCtroller.instance.playBgMenu();
		}

		didRefreshGoogleItemInfoData();

		StartCoroutine(didRestorePurchaseDataResult());

		// Passing true re-enables GameDate's own escape handling while the hall shows; each path
		// that leaves the hall passes false and each path back passes true.
		GameDate.internalEscapseCanWork(true);
		if (!GameDate.whetherRemoveAds) {
			GameDate.internalShowAdmob();
		} else {
			GameDate.internalHideAdmob();
		}
	}

	/// <summary>
	/// Copies store prices into the six gold-shop labels by matching each item's ID against the six
	/// coin IDs ending in _0 to _5. Any other ID is ignored, and an empty list leaves the labels as
	/// they were. ShowShopGold calls this again on every open, so prices that arrive later appear
	/// the next time the gold shop opens.
	/// </summary>
	private void didRefreshGoogleItemInfoData()
	{
		if (GameDate.shopItemDataList.Count != 0)
		{
			Debug.Log("---------------------  shopItemDataList   Data   ------------------------ " + GameDate.shopItemDataList.Count);
			for (int i = 0; i < GameDate.shopItemDataList.Count; i++) {
				ShopItemData temp = GameDate.shopItemDataList[i] as ShopItemData;
				Debug.Log("---------------------  shopItemDataList   Data   ------------------------ " + temp.ItemID + "   " + temp.ItemPrice);
				switch (temp.ItemID.ToString()) {
				case "dravino_archery_coinsitem_0":
					ShopGold_price0.text = temp.ItemPrice;
					break;
				case "dravino_archery_coinsitem_1":
					ShopGold_price1.text = temp.ItemPrice;
					break;
				case "dravino_archery_coinsitem_2":
					ShopGold_price2.text = temp.ItemPrice;
					break;
				case "dravino_archery_coinsitem_3":
					ShopGold_price3.text = temp.ItemPrice;
					break;
				case "dravino_archery_coinsitem_4":
					ShopGold_price4.text = temp.ItemPrice;
					break;
				case "dravino_archery_coinsitem_5":
					ShopGold_price5.text = temp.ItemPrice;
					break;
				default:
					break;
				}
			}
		}
	}

	/// <summary>
	/// Walks GameDate.purchaseDataList and credits each order by its item ID, showing a success
	/// dialog per credited order.
	/// </summary>
	private IEnumerator didRestorePurchaseDataResult()
	{
		// Waits 0.2 seconds after Start before the list is read.
		yield return new WaitForSeconds(0.2f);
		
		if (GameDate.purchaseDataList.Count != 0)
		{
			Debug.Log("---------------------  purchaseDataList   Data   ------------------------ " + GameDate.purchaseDataList.Count);
			for (int i = 0; i < GameDate.purchaseDataList.Count; i++) {
				PurchaseDataItem temp = GameDate.purchaseDataList[i] as PurchaseDataItem;
				Debug.Log("---------------------  purchaseDataList   Data   ------------------------ " + temp.OrderID + "   " + temp.ItemID);
				switch (temp.ItemID.ToString()) {
				case "dravino_archery_coinsitem_0":
					// Each order ID is credited once. checkOrderSuccess is tested first, and
					// saveOrder records the ID after the grant, so running this again on a later
					// menu visit adds nothing for the same order. Coins come from the price entry
					// whose key matches the ID's suffix, here key 0.
					if (!GameDate.checkOrderSuccess(temp.OrderID)) {
						GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(0).GetBuyItemCoins());
						GameDate.saveOrder(temp.OrderID);
						GameDate.internalShowDialoge("Order Success!----OrderID:" + temp.OrderID);
					}
					break;
				case "dravino_archery_coinsitem_1":
					if (!GameDate.checkOrderSuccess(temp.OrderID)) {
						GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(1).GetBuyItemCoins());
						// IDs _1 through _5 also save the ad-removal flag and hide the banner at
						// once; _0 grants coins only.
						GameDate.saveWhetherRemoveAds(true);
						GameDate.internalHideAdmob();
						GameDate.saveOrder(temp.OrderID);
						GameDate.internalShowDialoge("Order Success!----OrderID:" + temp.OrderID);
					}
					break;
				case "dravino_archery_coinsitem_2":
					if (!GameDate.checkOrderSuccess(temp.OrderID)) {
						GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(2).GetBuyItemCoins());
						GameDate.saveWhetherRemoveAds(true);
						GameDate.internalHideAdmob();
						GameDate.saveOrder(temp.OrderID);
						GameDate.internalShowDialoge("Order Success!----OrderID:" + temp.OrderID);
					}
					break;
				case "dravino_archery_coinsitem_3":
					if (!GameDate.checkOrderSuccess(temp.OrderID)) {
						GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(3).GetBuyItemCoins());
						GameDate.saveWhetherRemoveAds(true);
						GameDate.internalHideAdmob();
						GameDate.saveOrder(temp.OrderID);
						GameDate.internalShowDialoge("Order Success!----OrderID:" + temp.OrderID);
					}
					break;
				case "dravino_archery_coinsitem_4":
					if (!GameDate.checkOrderSuccess(temp.OrderID)) {
						GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(4).GetBuyItemCoins());
						GameDate.saveWhetherRemoveAds(true);
						GameDate.internalHideAdmob();
						GameDate.saveOrder(temp.OrderID);
						GameDate.internalShowDialoge("Order Success!----OrderID:" + temp.OrderID);
					}
					break;
				case "dravino_archery_coinsitem_5":
					if (!GameDate.checkOrderSuccess(temp.OrderID)) {
						GameDate.saveGoldCount(GameDate.goldCount + PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(5).GetBuyItemCoins());
						GameDate.saveWhetherRemoveAds(true);
						GameDate.internalHideAdmob();
						GameDate.saveOrder(temp.OrderID);
						GameDate.internalShowDialoge("Order Success!----OrderID:" + temp.OrderID);
					}
					break;
				// The ad-removal order grants no coins, only the flag and the hidden banner.
				case "dravino_archery_removeads":
					if (!GameDate.checkOrderSuccess(temp.OrderID)) {
						GameDate.saveWhetherRemoveAds(true);
						GameDate.internalHideAdmob();
						GameDate.saveOrder(temp.OrderID);
						GameDate.internalShowDialoge("Order Success!----OrderID:" + temp.OrderID);
					}
					break;
				default:
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Each frame this refreshes the loading bar, handles Escape, and moves the gold label one step
	/// toward GameDate.goldCount.
	/// </summary>
	void Update() {
		if (sceneToload) {
			// fillAmount runs 0 to 1 while the display value is a percent, hence the divide by
			// 100; a display value of 45 gives 0.45.
			Loading_Jindu.fillAmount = flag_displayjindu / 100;
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape acts on the tracked window only. On the hall it does nothing here, and
			// overlays such as settings or the gold shop are not tracked, so Escape acts on the
			// window beneath them.
			switch (_gameWindowState) {
			case HallGameWindowState.Hall:
				break;
			case HallGameWindowState.LevelChoose:
				LevelChoose_BackBtnClick();
				break;
			case HallGameWindowState.LevelChallenge:
				LevelChallenge_BackBtnClick();
				break;
			case HallGameWindowState.Shop:
				Shop_BackBtnClick();
				break;
			case HallGameWindowState.Dialoge:
				// HideDialoge returns to whatever state ShowDialoge saved.
				HideDialoge();
				break;
			default:
				break;
			}
		}
		
		//Increase
		if (preToTalGoldCount < GameDate.goldCount) {
			if (!flagGoldCountToDown) {
				flagGoldCountToUp = true;
			}
			if (flagGoldCountToUp) {
				if (!flagCalculateStepOnce) {
					AudioCtroller.instance.playClip(AudioName.AddCoins);
					// Differences over 100 are split into 100 steps, one per frame. Going from 500
					// to 2500 gives a step of 20 and takes about 100 frames; going from 500 to 540
					// uses step 1 for 40 frames. The coin sound starts once per animation, here
					// only.
					if (GameDate.goldCount - preToTalGoldCount > 100.0f) {
						goldCountChangeStep = (GameDate.goldCount - preToTalGoldCount) / 100.0f;
					} else {
						goldCountChangeStep = 1;
					}
					flagCalculateStepOnce = true;
				}
				// If gold rises again mid-animation, the step is not recomputed; the label keeps
				// the old step until it reaches the new target.
				preToTalGoldCount += goldCountChangeStep;
				GoldPart_GoldCount.text = ((int)preToTalGoldCount).ToString();
			}
		}
		
		//Decrease
		if (preToTalGoldCount > GameDate.goldCount) {
			if (!flagGoldCountToUp) {
				flagGoldCountToDown = true;
			}
			if (flagGoldCountToDown) {
				if (!flagCalculateStepOnce) {
					// Spending 1000 of 1200 gives a difference of 1000 and a step of 10 per frame.
					if (preToTalGoldCount - GameDate.goldCount > 100.0f) {
						goldCountChangeStep = (preToTalGoldCount - GameDate.goldCount) / 100.0f;
					} else {
						goldCountChangeStep = 1;
					}
					flagCalculateStepOnce = true;
				}
				preToTalGoldCount -= goldCountChangeStep;
				GoldPart_GoldCount.text = ((int)preToTalGoldCount).ToString();
			}
		}
		
		//Over
		if ((flagGoldCountToUp && preToTalGoldCount >= GameDate.goldCount) || (flagGoldCountToDown && preToTalGoldCount <= GameDate.goldCount)) {
			// Guards the finish so it runs once per animation rather than every frame the values
			// sit equal.
			if (flagCalculateStepOnce) {
				preToTalGoldCount = GameDate.goldCount;
				GoldPart_GoldCount.text = ((int)preToTalGoldCount).ToString();
				flagCalculateStepOnce = false;
				flagGoldCountToUp = false;
				flagGoldCountToDown = false;
				AudioCtroller.instance.stopClip(AudioName.AddCoins);
			}
		}
	}
	
	
	/// <summary>
	/// Opens the normal level list. The previous state is recorded, the list is scrolled back to
	/// its start, and the hall is swapped for the list.
	/// </summary>
	protected void Hall_NormalBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		
		_gameWindowStatePre = _gameWindowState;
		_gameWindowState = HallGameWindowState.LevelChoose;
		
		LevelChoose_ScrollView.ResetPosition();
		
		MyUiTools.DisableUIGameObject(GameWindow_Hall);
		MyUiTools.EnableUIGameObject(GameWindow_LevelChoose);
		
		// Turns off GameDate's escape handling while away from the hall; the back button turns it
		// on again.
		GameDate.internalEscapseCanWork(false);
	}
	
	/// <summary>
	/// Same flow as the normal list, but sets LevelChallenge, which later makes loadScene pick the
	/// challenge scenes.
	/// </summary>
	protected void Hall_ChallengeBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		
		_gameWindowStatePre = _gameWindowState;
		_gameWindowState = HallGameWindowState.LevelChallenge;
		
		LevelChallenge_ScrollView.ResetPosition();
		
		MyUiTools.DisableUIGameObject(GameWindow_Hall);
		MyUiTools.EnableUIGameObject(GameWindow_LevelChallenge);
		
		GameDate.internalEscapseCanWork(false);
	}
	
	protected void Hall_MoreGameBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		// Delegates the more-apps action to GameDate.
		GameDate.internalMoreApp();
	}
	
	protected void Hall_SetBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		ShowSet();
	}
	
	/// <summary>
	/// Opens the shop from the hall. Shop_RefreshShopPart runs before the window is shown, so the
	/// shop opens on the tab saved in GameDate.shopParts with its panel already drawn.
	/// </summary>
	protected void Hall_ShopBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		
		_gameWindowStatePre = _gameWindowState;
		_gameWindowState = HallGameWindowState.Shop;
		_whichGameWindowToShop = WhichGameWindowToShop.HallToShop;

		Shop_RefreshShopPart();
		
		MyUiTools.DisableUIGameObject(GameWindow_Hall);
		MyUiTools.EnableUIGameObject(GameWindow_Shop);
		
		GameDate.internalEscapseCanWork(false);
	}
	
	/// <summary>
	/// Marks the dialog as the rate prompt and opens the shared dialog, whose confirm button
	/// handles rating.
	/// </summary>
	protected void Hall_RateBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		_dialogeWarningType = DialogeWarningType.RateApp;
		ShowDialoge();
	}

	protected void Hall_RankBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		// Delegates showing the leaderboard to GameDate.
		GameDate.internalPopLeaderBoard();
	}
	
	//Set
	void ShowSet() {
		GameWindow_Set.GetComponent<Animation>().Play("GameWindowWarningInfo_Show");
		if (GameDate.musicOn)
		{
			MyUiTools.DisableUIGameObject(Set_MusicBtnSpriteOff);
			MyUiTools.EnableUIGameObject(Set_MusicBtnSpriteOn);
		}
		else
		{
			MyUiTools.DisableUIGameObject(Set_MusicBtnSpriteOn);
			MyUiTools.EnableUIGameObject(Set_MusicBtnSpriteOff);
		}
		if (GameDate.soundOn)
		{
			MyUiTools.DisableUIGameObject(Set_SoundBtnSpriteOff);
			MyUiTools.EnableUIGameObject(Set_SoundBtnSpriteOn);
		}
		else
		{
			MyUiTools.DisableUIGameObject(Set_SoundBtnSpriteOn);
			MyUiTools.EnableUIGameObject(Set_SoundBtnSpriteOff);
		}
		MyUiTools.EnableUIGameObject(GameWindow_Set);
	}
	
	/// <summary>
	/// Plays the hide animation and disables the panel only after 0.2 seconds, leaving time for the
	/// animation to run on an active object.
	/// </summary>
	void HideSet() {
		GameWindow_Set.GetComponent<Animation>().Play("GameWindowWarningInfo_Hide");
		StartCoroutine(WaitToHideSetCor());
	}
	
	IEnumerator WaitToHideSetCor() {
		yield return new WaitForSeconds(0.2f);
		MyUiTools.DisableUIGameObject(GameWindow_Set);
	}
	
	/// <summary>
	/// Branches on the old music flag: turning on shows the On sprite and starts menu music,
	/// turning off shows Off and stops it. The inverted value is saved last, so everything above
	/// must read the flag before it changes.
	/// </summary>
	void Set_MusicStateBtnClick() {
		if (!GameDate.musicOn)
		{
			MyUiTools.DisableUIGameObject(Set_MusicBtnSpriteOff);
			MyUiTools.EnableUIGameObject(Set_MusicBtnSpriteOn);
			AudioCtroller.instance.playBgMenu();
		}
		else
		{
			MyUiTools.DisableUIGameObject(Set_MusicBtnSpriteOn);
			MyUiTools.EnableUIGameObject(Set_MusicBtnSpriteOff);
			AudioCtroller.instance.stopBgMenu();
		}
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.saveMusic(!GameDate.musicOn);
	}
	
	/// <summary>
	/// Branches on the old sound flag like the music toggle. The click is played only in the
	/// off-to-on branch, before the flag is saved.
	/// </summary>
	void Set_SoundStateBtnClick() {
		if (!GameDate.soundOn)
		{
			AudioCtroller.instance.playClip(AudioName.Click);
			MyUiTools.DisableUIGameObject(Set_SoundBtnSpriteOff);
			MyUiTools.EnableUIGameObject(Set_SoundBtnSpriteOn);
		}
		else
		{
			MyUiTools.DisableUIGameObject(Set_SoundBtnSpriteOn);
			MyUiTools.EnableUIGameObject(Set_SoundBtnSpriteOff);
		}
		GameDate.saveSound(!GameDate.soundOn);
	}
	
	/// <summary>
	/// Opens the privacy policy page through Application.OpenURL, which hands the address to the
	/// system.
	/// </summary>
	void Set_PrivacyBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		Application.OpenURL("http://privacy-policy.example");
	}
	
	void Set_CloseBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		HideSet();
	}
	
	
	/// <summary>
	/// Returns to the hall, setting both state fields to Hall, disabling the list and re-enabling
	/// GameDate's escape handling.
	/// </summary>
	protected void LevelChoose_BackBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		
		_gameWindowState = HallGameWindowState.Hall;
		_gameWindowStatePre = _gameWindowState;
		
		MyUiTools.DisableUIGameObject(GameWindow_LevelChoose);
		
		GameDate.internalEscapseCanWork(true);
		
		MyUiTools.EnableUIGameObject(GameWindow_Hall);
	}
	
	/// <summary>
	/// Public entry for a level item in the normal list. The chosen index goes into
	/// GameDate.whichLevel before loading starts, and the sceneLoadOnce gate in ShowLoading ignores
	/// any further clicks.
	/// </summary>
	public void LevelChoose_ItemBtnClick(int index) {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.whichLevel = index;
		ShowLoading();
	}
	
	/// <summary>
	/// Hands each laid-out row its data index so the item can redraw itself.
	/// </summary>
	void OnUpdateLevelChooseHardItem(GameObject go, int index, int realIndex) {
		LevelChooseItem curItem = go.GetComponent<LevelChooseItem>();
		curItem.RefreshCurrent(realIndex);
	}
	
	
	protected void LevelChallenge_BackBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		
		_gameWindowState = HallGameWindowState.Hall;
		_gameWindowStatePre = _gameWindowState;
		
		MyUiTools.DisableUIGameObject(GameWindow_LevelChallenge);
		
		GameDate.internalEscapseCanWork(true);
		
		MyUiTools.EnableUIGameObject(GameWindow_Hall);
	}
	
	/// <summary>
	/// Challenge counterpart of LevelChoose_ItemBtnClick; the state is still LevelChallenge, so
	/// loadScene picks a challenge scene.
	/// </summary>
	public void LevelChallenge_ItemBtnClick(int index) {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.whichLevel = index;
		ShowLoading();
	}
	
	void OnUpdateLevelChallengeItem(GameObject go, int index, int realIndex) {
		LevelChallengeItem curItem = go.GetComponent<LevelChallengeItem>();
		curItem.RefreshCurrent(realIndex);
	}
	
	
	/// <summary>
	/// Sets the returning state from where the shop was entered, then disables the shop and all
	/// five part windows. It enables the hall window and turns escape handling back on.
	/// </summary>
	protected void Shop_BackBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		
		switch (_whichGameWindowToShop) {
		case WhichGameWindowToShop.HallToShop:
			_gameWindowState = HallGameWindowState.Hall;
			_gameWindowStatePre = _gameWindowState;
			break;
		case WhichGameWindowToShop.LevelChooseToShop:
			_gameWindowState = HallGameWindowState.LevelChoose;
			_gameWindowStatePre = _gameWindowState;
			break;
		case WhichGameWindowToShop.LevelChallengeToShop:
			_gameWindowState = HallGameWindowState.LevelChallenge;
			_gameWindowStatePre = _gameWindowState;
			break;
		default:
			break;
		}
		
		MyUiTools.DisableUIGameObject(GameWindow_Scene, GameWindow_Bow, GameWindow_Arrow, GameWindow_Prop, GameWindow_Role, GameWindow_Shop);
		
		GameDate.internalEscapseCanWork(true);
		
		MyUiTools.EnableUIGameObject(GameWindow_Hall);
	}
	
	/// <summary>
	/// Reopens the tab saved in GameDate.shopParts, 0 to 4, by calling that tab's click handler;
	/// any other value leaves the shop unchanged. The switch arrows and the gold-buy flow also call
	/// this to redraw.
	/// </summary>
	protected void Shop_RefreshShopPart() {
		switch (GameDate.shopParts) {
		case 0:
			Shop_ScenePartChooseBtnClick();
			break;
		case 1:
			Shop_BowPartChooseBtnClick();
			break;
		case 2:
			Shop_ArrowPartChooseBtnClick();
			break;
		case 3:
			Shop_PropPartChooseBtnClick();
			break;
		case 4:
			Shop_RolePartChooseBtnClick();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Each tab handler follows the same order. It saves the tab index, redraws the tab's item
	/// display and swaps the tab buttons. It then shows only this tab's panel, sets the arrows from
	/// the shown index, and picks buy, equip or equipped for the shown item.
	/// </summary>
	protected void Shop_ScenePartChooseBtnClick() {
		GameDate.saveShopParts(0);
		
		Shop_RefreshGameWindowScene();
		
		// The selected tab shows its highlighted object and hides its button; every other tab
		// shows its button and hides its highlight.
		MyUiTools.EnableUIGameObject(Shop_ScenePartChoose, Shop_BowPartChooseBtn.gameObject, Shop_ArrowPartChooseBtn.gameObject, Shop_PropPartChooseBtn.gameObject, Shop_RolePartChooseBtn.gameObject);
		MyUiTools.DisableUIGameObject(Shop_ScenePartChooseBtn.gameObject, Shop_BowPartChoose, Shop_ArrowPartChoose, Shop_PropPartChoose, Shop_RolePartChoose);
		
		MyUiTools.EnableUIGameObject(GameWindow_Scene);
		MyUiTools.DisableUIGameObject(GameWindow_Bow, GameWindow_Arrow, GameWindow_Role, GameWindow_Prop);
		
		// The left arrow is disabled at index 0 by turning off its collider and drawing it
		// disabled. The right arrow is disabled at scene index 2. These states are what keep the
		// switch buttons from stepping outside the item arrays.
		if (GameDate.showWhichScene == 0) {
			Shop_LeftSwitchArrowBtn.GetComponent<BoxCollider>().enabled = false;
			Shop_LeftSwitchArrowBtn.SetState(UIButtonColor.State.Disabled, true);
		} else {
			Shop_LeftSwitchArrowBtn.GetComponent<BoxCollider>().enabled = true;
			Shop_LeftSwitchArrowBtn.SetState(UIButtonColor.State.Normal, true);
		}
		
		if (GameDate.showWhichScene == 2) {
			Shop_RightSwitchArrowBtn.GetComponent<BoxCollider>().enabled = false;
			Shop_RightSwitchArrowBtn.SetState(UIButtonColor.State.Disabled, true);
		} else {
			Shop_RightSwitchArrowBtn.GetComponent<BoxCollider>().enabled = true;
			Shop_RightSwitchArrowBtn.SetState(UIButtonColor.State.Normal, true);
		}
		
		// A locked item shows Buy with its gold price from the price entry keyed by the shown
		// index. An unlocked item shows Equipped if it is the equipped one, otherwise Equip.
		// Exactly one of the three is visible.
		if (GameDate.sceneLock[GameDate.showWhichScene]) {
			MyUiTools.EnableUIGameObject(Shop_BuyBtn.gameObject);
			Shop_BuyBtn_Cost.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.showWhichScene).GetScene().ToString();
			MyUiTools.DisableUIGameObject(Shop_EquipBtn.gameObject, Shop_Equipped);
		} else {
			if (GameDate.sceneEquipped == GameDate.showWhichScene) {
				MyUiTools.EnableUIGameObject(Shop_Equipped);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject, Shop_EquipBtn.gameObject);
			} else {
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject, Shop_Equipped);
			}
		}
		
		Scene_info.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.showWhichScene).GetSceneInfo();
	}
	
	/// <summary>
	/// Bow tab. Same flow as the scene tab, but the right arrow is disabled at GameDate.GongCount -
	/// 1 and the panel also shows power and stability bars.
	/// </summary>
	protected void Shop_BowPartChooseBtnClick() {
		GameDate.saveShopParts(1);
		
		Shop_RefreshGameWindowBow();
		
		MyUiTools.EnableUIGameObject(Shop_ScenePartChooseBtn.gameObject, Shop_BowPartChoose, Shop_ArrowPartChooseBtn.gameObject, Shop_PropPartChooseBtn.gameObject, Shop_RolePartChooseBtn.gameObject);
		MyUiTools.DisableUIGameObject(Shop_ScenePartChoose, Shop_BowPartChooseBtn.gameObject, Shop_ArrowPartChoose, Shop_PropPartChoose, Shop_RolePartChoose);
		
		MyUiTools.EnableUIGameObject(GameWindow_Bow);
		MyUiTools.DisableUIGameObject(GameWindow_Scene, GameWindow_Arrow, GameWindow_Role, GameWindow_Prop);
		
		if (GameDate.gongShowWhich == 0) {
			Shop_LeftSwitchArrowBtn.GetComponent<BoxCollider>().enabled = false;
			Shop_LeftSwitchArrowBtn.SetState(UIButtonColor.State.Disabled, true);
		} else {
			Shop_LeftSwitchArrowBtn.GetComponent<BoxCollider>().enabled = true;
			Shop_LeftSwitchArrowBtn.SetState(UIButtonColor.State.Normal, true);
		}
		
		if (GameDate.gongShowWhich == GameDate.GongCount - 1) {
			Shop_RightSwitchArrowBtn.GetComponent<BoxCollider>().enabled = false;
			Shop_RightSwitchArrowBtn.SetState(UIButtonColor.State.Disabled, true);
		} else {
			Shop_RightSwitchArrowBtn.GetComponent<BoxCollider>().enabled = true;
			Shop_RightSwitchArrowBtn.SetState(UIButtonColor.State.Normal, true);
		}
		
		
		if (GameDate.gongLock[GameDate.gongShowWhich]) {
			MyUiTools.EnableUIGameObject(Shop_BuyBtn.gameObject);
			Shop_BuyBtn_Cost.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.gongShowWhich).GetBow().ToString();
			MyUiTools.DisableUIGameObject(Shop_EquipBtn.gameObject, Shop_Equipped);
		} else {
			if (GameDate.gongEquipped == GameDate.gongShowWhich) {
				MyUiTools.EnableUIGameObject(Shop_Equipped);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject, Shop_EquipBtn.gameObject);
			} else {
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject, Shop_Equipped);
			}
		}
		
		// Both bars take fill amounts straight from the price entry for the shown bow.
		Bow_PowerValue.fillAmount = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.gongShowWhich).GetBowPower();
		Bow_StabilityValue.fillAmount = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.gongShowWhich).GetBowStability();
	}
	
	/// <summary>
	/// Arrow tab, with the right-arrow limit at GameDate.ArrowCount - 1 and a stats panel of wind
	/// value, info text and a bonus sprite.
	/// </summary>
	protected void Shop_ArrowPartChooseBtnClick() {
		GameDate.saveShopParts(2);
		
		Shop_RefreshGameWindowArrow();
		
		MyUiTools.EnableUIGameObject(Shop_ScenePartChooseBtn.gameObject, Shop_BowPartChooseBtn.gameObject, Shop_ArrowPartChoose, Shop_PropPartChooseBtn.gameObject, Shop_RolePartChooseBtn.gameObject);
		MyUiTools.DisableUIGameObject(Shop_ScenePartChoose, Shop_BowPartChoose, Shop_ArrowPartChooseBtn.gameObject, Shop_PropPartChoose, Shop_RolePartChoose);
		
		MyUiTools.EnableUIGameObject(GameWindow_Arrow);
		MyUiTools.DisableUIGameObject(GameWindow_Scene, GameWindow_Bow, GameWindow_Role, GameWindow_Prop);
		
		if (GameDate.arrowShowWhich == 0) {
			Shop_LeftSwitchArrowBtn.GetComponent<BoxCollider>().enabled = false;
			Shop_LeftSwitchArrowBtn.SetState(UIButtonColor.State.Disabled, true);
		} else {
			Shop_LeftSwitchArrowBtn.GetComponent<BoxCollider>().enabled = true;
			Shop_LeftSwitchArrowBtn.SetState(UIButtonColor.State.Normal, true);
		}
		
		if (GameDate.arrowShowWhich == GameDate.ArrowCount - 1) {
			Shop_RightSwitchArrowBtn.GetComponent<BoxCollider>().enabled = false;
			Shop_RightSwitchArrowBtn.SetState(UIButtonColor.State.Disabled, true);
		} else {
			Shop_RightSwitchArrowBtn.GetComponent<BoxCollider>().enabled = true;
			Shop_RightSwitchArrowBtn.SetState(UIButtonColor.State.Normal, true);
		}
		
		if (GameDate.arrowLock[GameDate.arrowShowWhich]) {
			MyUiTools.EnableUIGameObject(Shop_BuyBtn.gameObject);
			Shop_BuyBtn_Cost.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.arrowShowWhich).GetArrow().ToString();
			MyUiTools.DisableUIGameObject(Shop_EquipBtn.gameObject, Shop_Equipped);
		} else {
			if (GameDate.arrowEquipped == GameDate.arrowShowWhich) {
				MyUiTools.EnableUIGameObject(Shop_Equipped);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject, Shop_EquipBtn.gameObject);
			} else {
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject, Shop_Equipped);
			}
		}
		
		Arrow_DecreaseValue.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.arrowShowWhich).GetWindDecreaseValue().ToString();
		Arrow_info.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.arrowShowWhich).GetArrowInfo();
		// Picks the bonus sprite by name from the shown index, so sprite "Shop_Arrow_GoldBonus_i"
		// must exist for every arrow i.
		Arrow_coinBonus.spriteName = "Shop_Arrow_GoldBonus_" + GameDate.arrowShowWhich;
	}
	
	/// <summary>
	/// Prop tab. Lock state comes from GameDate.ArrowEffectLock and equip state from
	/// daoju_TexiaoEquipped, both indexed by daoJuShowWhich.
	/// </summary>
	protected void Shop_PropPartChooseBtnClick() {
		GameDate.saveShopParts(3);
		
		Shop_RefreshGameWindowProp();
		
		MyUiTools.EnableUIGameObject(Shop_ScenePartChooseBtn.gameObject, Shop_BowPartChooseBtn.gameObject, Shop_ArrowPartChooseBtn.gameObject, Shop_PropPartChoose, Shop_RolePartChooseBtn.gameObject);
		MyUiTools.DisableUIGameObject(Shop_ScenePartChoose, Shop_BowPartChoose, Shop_ArrowPartChoose, Shop_PropPartChooseBtn.gameObject, Shop_RolePartChoose);
		
		MyUiTools.EnableUIGameObject(GameWindow_Prop);
		MyUiTools.DisableUIGameObject(GameWindow_Arrow, GameWindow_Role, GameWindow_Bow, GameWindow_Scene);
		
		if (GameDate.daoJuShowWhich == 0) {
			Shop_LeftSwitchArrowBtn.GetComponent<BoxCollider>().enabled = false;
			Shop_LeftSwitchArrowBtn.SetState(UIButtonColor.State.Disabled, true);
		} else {
			Shop_LeftSwitchArrowBtn.GetComponent<BoxCollider>().enabled = true;
			Shop_LeftSwitchArrowBtn.SetState(UIButtonColor.State.Normal, true);
		}
		
		if (GameDate.daoJuShowWhich == GameDate.DaojuCount - 1) {
			Shop_RightSwitchArrowBtn.GetComponent<BoxCollider>().enabled = false;
			Shop_RightSwitchArrowBtn.SetState(UIButtonColor.State.Disabled, true);
		} else {
			Shop_RightSwitchArrowBtn.GetComponent<BoxCollider>().enabled = true;
			Shop_RightSwitchArrowBtn.SetState(UIButtonColor.State.Normal, true);
		}
		
		if (GameDate.ArrowEffectLock[GameDate.daoJuShowWhich]) {
			MyUiTools.EnableUIGameObject(Shop_BuyBtn.gameObject);
			Shop_BuyBtn_Cost.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.daoJuShowWhich).GetProp().ToString();
			MyUiTools.DisableUIGameObject(Shop_EquipBtn.gameObject, Shop_Equipped);
		} else {
			if (GameDate.daoju_TexiaoEquipped == GameDate.daoJuShowWhich) {
				MyUiTools.EnableUIGameObject(Shop_Equipped);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject, Shop_EquipBtn.gameObject);
			} else {
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject, Shop_Equipped);
			}
		}
		
		Prop_info.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.daoJuShowWhich).GetPropInfo();
	}
	
	/// <summary>
	/// Role tab, limited at GameDate.JueSeCount - 1 and reading JueSeLock and jueSeEquipped.
	/// </summary>
	protected void Shop_RolePartChooseBtnClick() {
		GameDate.saveShopParts(4);
		
		Shop_RefreshGameWindowRole();
		
		MyUiTools.EnableUIGameObject(Shop_ScenePartChooseBtn.gameObject, Shop_BowPartChooseBtn.gameObject, Shop_ArrowPartChooseBtn.gameObject, Shop_PropPartChooseBtn.gameObject, Shop_RolePartChoose);
		MyUiTools.DisableUIGameObject(Shop_ScenePartChoose, Shop_BowPartChoose, Shop_ArrowPartChoose, Shop_PropPartChoose, Shop_RolePartChooseBtn.gameObject);
		
		MyUiTools.EnableUIGameObject(GameWindow_Role);
		MyUiTools.DisableUIGameObject(GameWindow_Arrow, GameWindow_Bow, GameWindow_Prop, GameWindow_Scene);
		
		if (GameDate.jueseShowWhich == 0) {
			Shop_LeftSwitchArrowBtn.GetComponent<BoxCollider>().enabled = false;
			Shop_LeftSwitchArrowBtn.SetState(UIButtonColor.State.Disabled, true);
		} else {
			Shop_LeftSwitchArrowBtn.GetComponent<BoxCollider>().enabled = true;
			Shop_LeftSwitchArrowBtn.SetState(UIButtonColor.State.Normal, true);
		}
		
		if (GameDate.jueseShowWhich == GameDate.JueSeCount - 1) {
			Shop_RightSwitchArrowBtn.GetComponent<BoxCollider>().enabled = false;
			Shop_RightSwitchArrowBtn.SetState(UIButtonColor.State.Disabled, true);
		} else {
			Shop_RightSwitchArrowBtn.GetComponent<BoxCollider>().enabled = true;
			Shop_RightSwitchArrowBtn.SetState(UIButtonColor.State.Normal, true);
		}
		
		if (GameDate.JueSeLock[GameDate.jueseShowWhich]) {
			MyUiTools.EnableUIGameObject(Shop_BuyBtn.gameObject);
			Shop_BuyBtn_Cost.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.jueseShowWhich).GetRole().ToString();
			MyUiTools.DisableUIGameObject(Shop_EquipBtn.gameObject, Shop_Equipped);
		} else {
			if (GameDate.jueSeEquipped == GameDate.jueseShowWhich) {
				MyUiTools.EnableUIGameObject(Shop_Equipped);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject, Shop_EquipBtn.gameObject);
			} else {
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject, Shop_Equipped);
			}
		}
		
		Role_info.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.jueseShowWhich).GetRoleInfo();
	}
	
	
	/// <summary>
	/// Saves the shown index of the current tab minus one, then redraws the whole tab, including
	/// the new arrow states. Nothing here checks the bound; the disabled arrow at index 0 keeps the
	/// index from going below it.
	/// </summary>
	protected void Shop_LeftSwitchArrowBtnClick() {
		AudioCtroller.instance.playClip(AudioName.SwitchItem);
		
		switch (GameDate.shopParts) {
		case 0:
			GameDate.saveShowWhichScene(GameDate.showWhichScene - 1);
			break;
		case 1:
			GameDate.saveGong(GameDate.gongShowWhich - 1);
			break;
		case 2:
			GameDate.saveArrow(GameDate.arrowShowWhich - 1);
			break;
		case 3:
			GameDate.saveDaoju(GameDate.daoJuShowWhich - 1);
			break;
		case 4:
			GameDate.saveJueSe(GameDate.jueseShowWhich - 1);
			break;
		default:
			break;
		}
		Shop_RefreshShopPart();
	}
	
	/// <summary>
	/// Saves the shown index plus one and redraws. The upper bound is held only by the right arrow
	/// being disabled at each tab's last index.
	/// </summary>
	protected void Shop_RightSwitchArrowBtnClick() {
		AudioCtroller.instance.playClip(AudioName.SwitchItem);
		
		switch (GameDate.shopParts) {
		case 0:
			GameDate.saveShowWhichScene(GameDate.showWhichScene + 1);
			break;
		case 1:
			GameDate.saveGong(GameDate.gongShowWhich + 1);
			break;
		case 2:
			GameDate.saveArrow(GameDate.arrowShowWhich + 1);
			break;
		case 3:
			GameDate.saveDaoju(GameDate.daoJuShowWhich + 1);
			break;
		case 4:
			GameDate.saveJueSe(GameDate.jueseShowWhich + 1);
			break;
		default:
			break;
		}
		Shop_RefreshShopPart();
	}
	
	/// <summary>
	/// Loads the preview texture "UI/Shop_Scene_i" from Resources for the shown scene and marks its
	/// dot as current, with every other dot drawn plain.
	/// </summary>
	protected void Shop_RefreshGameWindowScene() {
		Scene_Current.mainTexture = Resources.Load("UI/Shop_Scene_" + GameDate.showWhichScene , typeof(Texture)) as Texture;
		for (int i = 0; i < Scene_Index.Length; i ++) {
			if (i != GameDate.showWhichScene) {
				Scene_Index[i].spriteName = "Shop_IndexElse";
			} else {
				Scene_Index[i].spriteName = "Shop_IndexCurrent";
			}
		}
	}
	
	/// <summary>
	/// Shows only the model of the shown bow and marks its dot, hiding all others; the arrow, prop
	/// and role versions below work the same way.
	/// </summary>
	protected void Shop_RefreshGameWindowBow() {
		for (int i = 0; i < Bow_bow.Length; i ++) {
			if (i != GameDate.gongShowWhich) {
				MyUiTools.DisableUIGameObject(Bow_bow[i]);
				Bow_Index[i].spriteName = "Shop_IndexElse";
			} else {
				MyUiTools.EnableUIGameObject(Bow_bow[i]);
				Bow_Index[i].spriteName = "Shop_IndexCurrent";
			}
		}
	}
	protected void Shop_RefreshGameWindowArrow() {
		for (int i = 0; i < Arrow_arrow.Length; i ++) {
			if (i != GameDate.arrowShowWhich) {
				MyUiTools.DisableUIGameObject(Arrow_arrow[i]);
				Arrow_Index[i].spriteName = "Shop_IndexElse";
			} else {
				MyUiTools.EnableUIGameObject(Arrow_arrow[i]);
				Arrow_Index[i].spriteName = "Shop_IndexCurrent";
			}
		}
	}
	protected void Shop_RefreshGameWindowProp() {
		for (int i = 0; i < Prop_prop.Length; i ++) {
			if (i != GameDate.daoJuShowWhich) {
				MyUiTools.DisableUIGameObject(Prop_prop[i]);
				Prop_Index[i].spriteName = "Shop_IndexElse";
			} else {
				MyUiTools.EnableUIGameObject(Prop_prop[i]);
				Prop_Index[i].spriteName = "Shop_IndexCurrent";
			}
		}
	}
	protected void Shop_RefreshGameWindowRole() {
		for (int i = 0; i < Role_role.Length; i ++) {
			if (i != GameDate.jueseShowWhich) {
				MyUiTools.DisableUIGameObject(Role_role[i]);
				Role_Index[i].spriteName = "Shop_IndexElse";
			} else {
				MyUiTools.EnableUIGameObject(Role_role[i]);
				Role_Index[i].spriteName = "Shop_IndexCurrent";
			}
		}
	}
	
	/// <summary>
	/// Hides the shop and the current tab's panel so the buy dialog stands alone.
	/// WaitToHideBuyDialoge brings both back later by re-running the tab handler.
	/// </summary>
	protected void Shop_BuyBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		
		switch (GameDate.shopParts) {
		case 0:
			MyUiTools.DisableUIGameObject(GameWindow_Shop, GameWindow_Scene);
			break;
		case 1:
			MyUiTools.DisableUIGameObject(GameWindow_Shop, GameWindow_Bow);
			break;
		case 2:
			MyUiTools.DisableUIGameObject(GameWindow_Shop, GameWindow_Arrow);
			break;
		case 3:
			MyUiTools.DisableUIGameObject(GameWindow_Shop, GameWindow_Prop);
			break;
		case 4:
			MyUiTools.DisableUIGameObject(GameWindow_Shop, GameWindow_Role);
			break;
		default:
			break;
		}
		
		ShowBuyDialoge();
	}
	
	/// <summary>
	/// Swaps Equip for Equipped at once, then saves the shown index as the equipped item for the
	/// current tab. The menu's scene load later reads GameDate.sceneEquipped.
	/// </summary>
	protected void Shop_EquipBtnClick() {
		MyUiTools.DisableUIGameObject(Shop_EquipBtn.gameObject);
		MyUiTools.EnableUIGameObject(Shop_Equipped);
		AudioCtroller.instance.playClip(AudioName.Equip);
		
		switch (GameDate.shopParts) {
		case 0:
			GameDate.saveSceneEquipped(GameDate.showWhichScene);
			break;
		case 1:
			GameDate.saveGongEquipped(GameDate.gongShowWhich);
			break;
		case 2:
			GameDate.saveArrowEquipped(GameDate.arrowShowWhich);
			break;
		case 3:
			GameDate.saveDaoju_TexiaoEquipped(GameDate.daoJuShowWhich);
			break;
		case 4:
			GameDate.saveJueSeEquipped(GameDate.jueseShowWhich);
			break;
		default:
			break;
		}
	}
	
	
	/// <summary>
	/// Saves the current state before switching to Dialoge, so Escape or Cancel can return to it.
	/// </summary>
	protected void ShowDialoge() {
		_gameWindowStatePre = _gameWindowState;
		_gameWindowState = HallGameWindowState.Dialoge;
		
		MyUiTools.EnableUIGameObject(GameWindow_Dialoge);
	}
	
	/// <summary>
	/// Restores the saved state and hides the dialog. Calling it twice restores the same saved
	/// state, since nothing else changes it in between.
	/// </summary>
	protected void HideDialoge() {
		_gameWindowState = _gameWindowStatePre;
		
		MyUiTools.DisableUIGameObject(GameWindow_Dialoge);
	}
	
	protected void Dialoge_CancelBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		HideDialoge();
	}
	
	/// <summary>
	/// Calls GameDate.internalShowApp on Android and internalShowAppNormal elsewhere. The first
	/// confirm also schedules the rate reward and saves the rated flag at once, so later confirms
	/// grant nothing more.
	/// </summary>
	protected void Dialoge_ConfirmBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);

		if(GameDate.androidPlatform)
		{
			GameDate.internalShowApp();
		}
		else
		{
			GameDate.internalShowAppNormal();
		}
		// The wait runs on the kept audio controller, so loading a level does not end it.
		if (!GameDate.WhetherHasRateApp) {
			AudioCtroller.instance.StartCoroutine(WaitToAddRateReward());
			GameDate.saveRateApp(true);
		}
		HideDialoge();
	}
	
	/// <summary>
	/// Adds 2000 gold five seconds after confirming. Update then animates the label up in 100 steps
	/// of 20.
	/// </summary>
	IEnumerator WaitToAddRateReward() {
		yield return new WaitForSeconds(5.0f);
		GameDate.saveGoldCount(GameDate.goldCount + 2000);
	}
	
	/// <summary>
	/// Fills the buy dialog for the shown item on the current tab, then shows it. The ad label
	/// reads "done/required": two views done of three required shows "2/3". The normal button shows
	/// the gold price.
	/// </summary>
	void ShowBuyDialoge() {
		GameDate.internalCheckWhetherAdsCacheReady();
		switch (GameDate.shopParts) {
		case 0:
			// Loads the done count for this item into GameDate.watchAdsCountHasDoneCurrentScene;
			// the label on the next line reads that field.
			GameDate.readWatchAdsCountHasDoneCurrentScene(GameDate.showWhichScene);
			BuyDialoge_WatchAdsBtnInfo.text = (GameDate.watchAdsCountHasDoneCurrentScene.ToString() + "/" + GameDate.WatchAdsCountRequireCurrentScene[GameDate.showWhichScene].ToString());
			BuyDialoge_BuyNormalBtnInfo.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.showWhichScene).GetScene().ToString();
			break;
		case 1:
			GameDate.readWatchAdsCountHasDoneCurrentGong(GameDate.gongShowWhich);
			BuyDialoge_WatchAdsBtnInfo.text = (GameDate.watchAdsCountHasDoneCurrentGong.ToString() + "/" + GameDate.WatchAdsCountRequireCurrentGong[GameDate.gongShowWhich].ToString());
			BuyDialoge_BuyNormalBtnInfo.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.gongShowWhich).GetBow().ToString();
			break;
		case 2:
			GameDate.readWatchAdsCountHasDoneCurrentArrow(GameDate.arrowShowWhich);
			BuyDialoge_WatchAdsBtnInfo.text = (GameDate.watchAdsCountHasDoneCurrentArrow.ToString() + "/" + GameDate.WatchAdsCountRequireCurrentArrow[GameDate.arrowShowWhich].ToString());
			BuyDialoge_BuyNormalBtnInfo.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.arrowShowWhich).GetArrow().ToString();
			break;
		case 3:
			GameDate.readWatchAdsCountHasDoneCurrentDaoju(GameDate.daoJuShowWhich);
			BuyDialoge_WatchAdsBtnInfo.text = (GameDate.watchAdsCountHasDoneCurrentDaoju.ToString() + "/" + GameDate.WatchAdsCountRequireCurrentDaoju[GameDate.daoJuShowWhich].ToString());
			BuyDialoge_BuyNormalBtnInfo.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.daoJuShowWhich).GetProp().ToString();
			break;
		case 4:
			GameDate.readWatchAdsCountHasDoneCurrentJuese(GameDate.jueseShowWhich);
			BuyDialoge_WatchAdsBtnInfo.text = (GameDate.watchAdsCountHasDoneCurrentJuese.ToString() + "/" + GameDate.WatchAdsCountRequireCurrentJuese[GameDate.jueseShowWhich].ToString());
			BuyDialoge_BuyNormalBtnInfo.text = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.jueseShowWhich).GetRole().ToString();
			break;
		default:
			break;
		}
		
		MyUiTools.EnableUIGameObject(GameWindow_BuyDialoge);
	}
	
	/// <summary>
	/// Hides the buy dialog after a short delay instead of at once.
	/// </summary>
	void HideBuyDialoge() {
		StartCoroutine(WaitToHideBuyDialoge());
	}
	
	/// <summary>
	/// After 0.15 seconds it disables the dialog and re-runs the current tab's handler, which
	/// redraws buy and equip from the saved lock state. It then shows the shop that
	/// Shop_BuyBtnClick hid.
	/// </summary>
	IEnumerator WaitToHideBuyDialoge() {
		yield return new WaitForSeconds(0.15f);
		MyUiTools.DisableUIGameObject(GameWindow_BuyDialoge);
		
		switch (GameDate.shopParts) {
		case 0:
			Shop_ScenePartChooseBtnClick();
			break;
		case 1:
			Shop_BowPartChooseBtnClick();
			break;
		case 2:
			Shop_ArrowPartChooseBtnClick();
			break;
		case 3:
			Shop_PropPartChooseBtnClick();
			break;
		case 4:
			Shop_RolePartChooseBtnClick();
			break;
		}
		
		MyUiTools.EnableUIGameObject(GameWindow_Shop);
	}
	
	/// <summary>
	/// Requests a rewarded video and sets the GameDate flags for this request. Progress is not
	/// counted here but in BuyDialoge_WatchAdsBtnClickCallBack.
	/// </summary>
	void BuyDialoge_WatchAdsBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);

		GameDate.internalShowVedioAds();

		GameDate.whetherAddFreeUnlockCount = true;
		GameDate.whetherShowDialogeIfLoadFailed = true;
	}

	/// <summary>
	/// Public callback for a finished ad view on the current tab. It saves progress for the shown
	/// item, then refreshes the "done/required" label from the updated GameDate field. Once done
	/// reaches required, the item is unlocked, the buttons are swapped, the dialog is hidden and a
	/// success message appears; below that it only updates the count.
	/// </summary>
	public void BuyDialoge_WatchAdsBtnClickCallBack()
	{
		switch (GameDate.shopParts) {
		case 0:
			GameDate.saveWatchAdsCountHasDoneCurrentScene(GameDate.showWhichScene);
			BuyDialoge_WatchAdsBtnInfo.text = (GameDate.watchAdsCountHasDoneCurrentScene.ToString() + "/" + GameDate.WatchAdsCountRequireCurrentScene[GameDate.showWhichScene].ToString());
			// Uses >=, so a count that is already at or past the requirement still unlocks on the
			// next view.
			if (GameDate.watchAdsCountHasDoneCurrentScene >= GameDate.WatchAdsCountRequireCurrentScene[GameDate.showWhichScene]) {
				GameDate.unlockScene(GameDate.showWhichScene);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject);
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				HideBuyDialoge();
				GameDate.internalShowDialoge("You have unlocked the scene successfully!");
			}
			break;
		case 1:
			GameDate.saveWatchAdsCountHasDoneCurrentGong(GameDate.gongShowWhich);
			BuyDialoge_WatchAdsBtnInfo.text = (GameDate.watchAdsCountHasDoneCurrentGong.ToString() + "/" + GameDate.WatchAdsCountRequireCurrentGong[GameDate.gongShowWhich].ToString());
			if (GameDate.watchAdsCountHasDoneCurrentGong >= GameDate.WatchAdsCountRequireCurrentGong[GameDate.gongShowWhich]) {
				GameDate.unLockGong(GameDate.gongShowWhich);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject);
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				HideBuyDialoge();
				GameDate.internalShowDialoge("You have unlocked the bow successfully!");
			}
			break;
		case 2:
			GameDate.saveWatchAdsCountHasDoneCurrentArrow(GameDate.arrowShowWhich);
			BuyDialoge_WatchAdsBtnInfo.text = (GameDate.watchAdsCountHasDoneCurrentArrow.ToString() + "/" + GameDate.WatchAdsCountRequireCurrentArrow[GameDate.arrowShowWhich].ToString());
			if (GameDate.watchAdsCountHasDoneCurrentArrow >= GameDate.WatchAdsCountRequireCurrentArrow[GameDate.arrowShowWhich]) {
				GameDate.unLockArrow(GameDate.arrowShowWhich);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject);
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				HideBuyDialoge();
				GameDate.internalShowDialoge("You have unlocked the arrow successfully!");
			}
			break;
		case 3:
			GameDate.saveWatchAdsCountHasDoneCurrentDaoju(GameDate.daoJuShowWhich);
			BuyDialoge_WatchAdsBtnInfo.text = (GameDate.watchAdsCountHasDoneCurrentDaoju.ToString() + "/" + GameDate.WatchAdsCountRequireCurrentDaoju[GameDate.daoJuShowWhich].ToString());
			if (GameDate.watchAdsCountHasDoneCurrentDaoju >= GameDate.WatchAdsCountRequireCurrentDaoju[GameDate.daoJuShowWhich]) {
				GameDate.unLockArrowEffect(GameDate.daoJuShowWhich);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject);
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				HideBuyDialoge();
				GameDate.internalShowDialoge("You have unlocked the prop successfully!");
			}
			break;
		case 4:
			GameDate.saveWatchAdsCountHasDoneCurrentJuese(GameDate.jueseShowWhich);
			BuyDialoge_WatchAdsBtnInfo.text = (GameDate.watchAdsCountHasDoneCurrentJuese.ToString() + "/" + GameDate.WatchAdsCountRequireCurrentJuese[GameDate.jueseShowWhich].ToString());
			if (GameDate.watchAdsCountHasDoneCurrentJuese >= GameDate.WatchAdsCountRequireCurrentJuese[GameDate.jueseShowWhich]) {
				GameDate.unLockJueSe(GameDate.jueseShowWhich);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject);
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				HideBuyDialoge();
				GameDate.internalShowDialoge("You have unlocked the role successfully!");
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Buys the shown item with gold at its price from the entry keyed by the shown index. With
	/// enough gold it unlocks first, then saves the reduced gold, which Update animates down.
	/// Otherwise the gold shop opens over the buy dialog, which stays open.
	/// </summary>
	void BuyDialoge_BuyNormalBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		
		switch (GameDate.shopParts) {
		case 0:
			int require0 = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.showWhichScene).GetScene();
			// Equal gold is enough: with 1000 gold and a price of 1000, the scene unlocks and gold
			// becomes 0.
			if (GameDate.goldCount >= require0) {
				//解锁
				GameDate.unlockScene(GameDate.showWhichScene);
				GameDate.saveGoldCount(GameDate.goldCount - require0);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject);
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				HideBuyDialoge();
				GameDate.internalShowDialoge("You have unlocked the scene successfully!");
			} else {
				// Asks GameDate to check the ad cache before the gold shop opens, the same as the
				// plus button does.
				GameDate.internalCheckWhetherAdsCacheReady();
				ShowShopGold();
			}
			break;
		case 1:
			int require1 = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.gongShowWhich).GetBow();
			if (GameDate.goldCount >= require1) {
				//解锁
				GameDate.unLockGong(GameDate.gongShowWhich);
				GameDate.saveGoldCount(GameDate.goldCount - require1);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject);
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				HideBuyDialoge();
				GameDate.internalShowDialoge("You have unlocked the bow successfully!");
			} else {
				GameDate.internalCheckWhetherAdsCacheReady();
				ShowShopGold();
			}
			break;
		case 2:
			int require2 = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.arrowShowWhich).GetArrow();
			if (GameDate.goldCount >= require2) {
				//解锁
				GameDate.unLockArrow(GameDate.arrowShowWhich);
				GameDate.saveGoldCount(GameDate.goldCount - require2);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject);
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				HideBuyDialoge();
				GameDate.internalShowDialoge("You have unlocked the arrow successfully!");
			} else {
				GameDate.internalCheckWhetherAdsCacheReady();
				ShowShopGold();
			}
			break;
		case 3:
			int require3 = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.daoJuShowWhich).GetProp();
			if (GameDate.goldCount >= require3) {
				//解锁
				GameDate.unLockArrowEffect(GameDate.daoJuShowWhich);
				GameDate.saveGoldCount(GameDate.goldCount - require3);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject);
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				HideBuyDialoge();
				GameDate.internalShowDialoge("You have unlocked the prop successfully!");
			} else {
				GameDate.internalCheckWhetherAdsCacheReady();
				ShowShopGold();
			}
			break;
		case 4:
			int require4 = PrototypeManagerCenter.instance._pShopItemPriceManager.GetItemByKey(GameDate.jueseShowWhich).GetRole();
			if (GameDate.goldCount >= require4) {
				//解锁
				GameDate.unLockJueSe(GameDate.jueseShowWhich);
				GameDate.saveGoldCount(GameDate.goldCount - require4);
				MyUiTools.DisableUIGameObject(Shop_BuyBtn.gameObject);
				MyUiTools.EnableUIGameObject(Shop_EquipBtn.gameObject);
				HideBuyDialoge();
				GameDate.internalShowDialoge("You have unlocked the role successfully!");
			} else {
				GameDate.internalCheckWhetherAdsCacheReady();
				ShowShopGold();
			}
			break;
		default:
			break;
		}
	}
	
	void BuyDialoge_CloseBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		// Closing also goes through the delayed hide, so the shop returns with its tab redrawn.
		HideBuyDialoge();
	}
	
	/// <summary>
	/// The plus button next to the gold label opens the gold shop from any window.
	/// </summary>
	void GoldPart_GoldPlusBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.internalCheckWhetherAdsCacheReady();
		ShowShopGold();
	}

	IEnumerator WaitCacheAds() {
		yield return new WaitForSeconds(1);

		ShopGold_FreeBtnClick();
	}
	
	/// <summary>
	/// Refreshes store prices on every open, enables the window, and then plays the show animation
	/// on the now active object.
	/// </summary>
	void ShowShopGold() {
		didRefreshGoogleItemInfoData();
		
		MyUiTools.EnableUIGameObject(GameWindow_ShopGold);
		GameWindow_ShopGold.GetComponent<Animation>().Play("GameWindowShopGold_Show");
	}
	
	/// <summary>
	/// Disables the gold shop at once with no hide animation; the buy dialog or window beneath
	/// stays as it was.
	/// </summary>
	void HideShopGold() {
		MyUiTools.DisableUIGameObject(GameWindow_ShopGold);
	}
	
	IEnumerator HideShopGoldCor() {
		yield return new WaitForSeconds(0.2f);
	}
	
	void ShopGold_CloseBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		HideShopGold();
	}
	
	/// <summary>
	/// Shows the warning overlay with its show animation; WarningInfo_CloseBtnClick removes it.
	/// </summary>
	void ShopGold_HintBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		MyUiTools.EnableUIGameObject(GameWindow_WarningInfo);
		GameWindow_WarningInfo.GetComponent<Animation>().Play("GameWindowWarningInfo_Show");
	}
	
	IEnumerator ShopGold_HintBtnClickCor() {
		yield return new WaitForSeconds(0.2f);
		MyUiTools.EnableUIGameObject(GameWindow_WarningInfo);
		GameWindow_WarningInfo.GetComponent<Animation>().Play("GameWindowWarningInfo_Show");
	}
	
	/// <summary>
	/// The six buy buttons map in order to the coin items ending _0 through _5;
	/// GameDate.internalBuyItem handles each request.
	/// </summary>
	void ShopGold_BuyBtn01Click() {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.internalBuyItem("dravino_archery_coinsitem_0");
	}
	
	void ShopGold_BuyBtn02Click() {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.internalBuyItem("dravino_archery_coinsitem_1");
	}
	
	void ShopGold_BuyBtn03Click() {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.internalBuyItem("dravino_archery_coinsitem_2");
	}
	
	void ShopGold_BuyBtn04Click() {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.internalBuyItem("dravino_archery_coinsitem_3");
	}
	
	void ShopGold_BuyBtn05Click() {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.internalBuyItem("dravino_archery_coinsitem_4");
	}
	
	void ShopGold_BuyBtn06Click() {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.internalBuyItem("dravino_archery_coinsitem_5");
	}
	
	/// <summary>
	/// Marks the next video as a shop reward and to report a load failure. It bumps and saves the
	/// shop ad counter, then requests the video.
	/// </summary>
	void ShopGold_FreeBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameDate.whetherShowDialogeIfLoadFailed = true;
		GameDate.whetherAddAdsReward = true;
		GameDate.saveadsCountShop(GameDate.adsCountShop + 1);
		GameDate.internalShowVedioAds();
	}
	
	void ShopGold_RemoveAdsBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		// Requests the ad-removal item; didRestorePurchaseDataResult credits its order as the flag
		// only, with no coins.
		GameDate.internalBuyItem("dravino_archery_removeads");
	}
	
	/// <summary>
	/// Plays the hide animation, then disables the overlay 0.2 seconds later in the coroutine
	/// below.
	/// </summary>
	void WarningInfo_CloseBtnClick() {
		AudioCtroller.instance.playClip(AudioName.Click);
		GameWindow_WarningInfo.GetComponent<Animation>().Play("GameWindowWarningInfo_Hide");
		StartCoroutine(WarningInfo_CloseBtnClickCor());
	}
	
	IEnumerator WarningInfo_CloseBtnClickCor() {
		yield return new WaitForSeconds(0.2f);
		MyUiTools.DisableUIGameObject(GameWindow_WarningInfo);
	}
	
	/** loading */
	public void ShowLoading () {
		if (sceneLoadOnce) {
			MyUiTools.EnableUIGameObject(GameWindow_Loading);
			
			sceneToload = true;
			Loading_Jindu.fillAmount = 0;
			StartCoroutine(loadScene());

			sceneLoadOnce = false;
		}
	}
	
	/// <summary>
	/// Picks the game scene by tracked window and equipped scene. Hall and LevelChoose load the
	/// normal scenes; LevelChallenge loads the challenge ones. Equipped index 0, 1 or 2 picks the
	/// variant, and any other value falls back to the Sport variant.
	/// </summary>
	IEnumerator loadScene() {
		switch (_gameWindowState) {
			case HallGameWindowState.Hall:
			switch (GameDate.sceneEquipped) {
				case 0:
				async = SceneManager.LoadSceneAsync("Scene_Game_Sport");
				break;
				case 1:
				async = SceneManager.LoadSceneAsync("Scene_Game_Autumn");
				break;
				case 2:
				async = SceneManager.LoadSceneAsync("Scene_Game_Snow");
				break;
				default:
				async = SceneManager.LoadSceneAsync("Scene_Game_Sport");
				break;
			}
			break;
			case HallGameWindowState.LevelChoose:
			switch (GameDate.sceneEquipped) {
				case 0:
				async = SceneManager.LoadSceneAsync("Scene_Game_Sport");
				break;
				case 1:
				async = SceneManager.LoadSceneAsync("Scene_Game_Autumn");
				break;
				case 2:
				async = SceneManager.LoadSceneAsync("Scene_Game_Snow");
				break;
				default:
				async = SceneManager.LoadSceneAsync("Scene_Game_Sport");
				break;
			}
			break;
			case HallGameWindowState.LevelChallenge:
			switch (GameDate.sceneEquipped) {
				case 0:
				async = SceneManager.LoadSceneAsync("Scene_Game_Challenge_Sport");
				break;
				case 1:
				async = SceneManager.LoadSceneAsync("Scene_Game_Challenge_Autumn");
				break;
				case 2:
				async = SceneManager.LoadSceneAsync("Scene_Game_Challenge_Snow");
				break;
				default:
				async = SceneManager.LoadSceneAsync("Scene_Game_Challenge_Sport");
				break;
			}
			break;
			case HallGameWindowState.Shop:
			break;
			case HallGameWindowState.Dialoge:
			break;
		}
		// With activation held off, Unity stops reporting progress at 0.9 until activation is
		// allowed, which is why the loop below waits for 0.9 rather than 1.
		async.allowSceneActivation = false;
		// Converts real progress to a percent and lets the display catch up one point per frame.
		// Progress 0.45 sets flag_jindu to 45, and the display climbs to 45 over 45 frames before
		// the next read.
		while (async.progress < 0.9f) {
			flag_jindu = (int)(async.progress * 100);
			
			//这里是慢慢的加载
			while (flag_displayjindu < flag_jindu) {
				flag_displayjindu += 1;
				yield return new WaitForEndOfFrame();
			}
			yield return null;
		}
		// Real loading has stalled at 0.9, so the target is forced to 100 and the bar finishes the
		// climb. The bar therefore always takes at least about 100 frames from zero.
		flag_jindu = 100;

		//这里是慢慢的加载
		while (flag_displayjindu < flag_jindu) {
			flag_displayjindu += 1;
			yield return new WaitForEndOfFrame();
		}
		// Activation is allowed only after the bar shows 100 percent, so the new scene replaces
		// the menu right after the bar fills.
		async.allowSceneActivation = true;
		yield return async;
	}
}

using UnityEngine;

/// <summary>
/// One normal level button; the twin of LevelChallengeItem, with the locks of GameDate.level_Lock.
/// </summary>
public class LevelChooseItem : MonoBehaviour
{
	void Awake () {
		LevelBtn = GameUtility.FindDeepChild<UIButton>(gameObject, "LevelBtn");
		EventDelegate.Add(LevelBtn.onClick, LevelBtnClick);
		currentLevel = GameUtility.FindDeepChild<UILabel>(gameObject, "level");
		_boxC = GameUtility.FindDeepChild<BoxCollider>(gameObject, "LevelBtn");
		_us = GameUtility.FindDeepChild<UISprite>(gameObject, "LevelBtn");
	}

	private void LevelBtnClick()
	{
		HallSceneManager.instance.LevelChoose_ItemBtnClick(currentIndex);
	}

	private UIButton LevelBtn;
	private UILabel currentLevel;
	private BoxCollider _boxC;
	private UISprite _us;
	private int currentIndex;

	/// <summary>
	/// The index is the 1-based level number; a locked level turns off its collider.
	/// </summary>
	public void RefreshCurrent(int index)
	{
		currentIndex = index;
		currentLevel.text = currentIndex.ToString();
		bool locked = GameDate.level_Lock[index - 1];
		_boxC.enabled = !locked;
		_us.spriteName = locked ? "Normal_LevelBtn_Disable" : "Normal_LevelBtn_Normal";
		LevelBtn.normalSprite = _us.spriteName;
		LevelBtn.pressedSprite = locked ? "Normal_LevelBtn_Disable" : "Normal_LevelBtn_Click";
	}
}

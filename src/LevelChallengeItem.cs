/*
 * A challenge-mode level button finds its button, label, collider and sprite under its own
 * GameObject. RefreshCurrent binds it to a level number and shows a disabled sprite with clicks
 * off when GameDate marks that level locked. Clicks pass the bound number to the hall scene
 * manager.
 */
using UnityEngine;

public class LevelChallengeItem : MonoBehaviour
{
	// Use this for initialization
	void Awake () {
	    LevelBtn=GameUtility.FindDeepChild<UIButton>(gameObject,"LevelBtn");
		EventDelegate.Add(LevelBtn.onClick,LevelBtnClick);
		currentLevel=GameUtility.FindDeepChild<UILabel>(gameObject,"level");
		_boxC = GameUtility.FindDeepChild<BoxCollider>(this.gameObject, "LevelBtn");
	    _us = GameUtility.FindDeepChild<UISprite>(this.gameObject, "LevelBtn");
	    // Keeps the first 24 characters of the sprite name as a base, and "Normal" or "Click" is
	    // appended to it later; a shorter name makes Remove throw.
	    _usName = _us.spriteName.Remove(24);

	}

    private void LevelBtnClick()
    {
        HallSceneManager.instance.LevelChallenge_ItemBtnClick(currentIndex);
       
    }

    //--------------------------------------------------------------------
    private UIButton LevelBtn;
	private UILabel currentLevel;
	private BoxCollider _boxC;
	private UISprite _us;
	private string _usName;
	private int currentIndex;
	
	public void RefreshCurrent(int index)
	{
	    currentIndex = index;
		currentLevel.text=currentIndex.ToString();
		// index is 1-based: level 1 reads lock entry 0.
		if(GameDate.levelChallenge_Lock[index - 1])
		{
			// With the collider off, the button gets no clicks.
			_boxC.enabled = false;
            _us.spriteName = "Challenge_LevelBtnType0_Disable";
			LevelBtn.normalSprite = "Challenge_LevelBtnType0_Disable";
			LevelBtn.pressedSprite = "Challenge_LevelBtnType0_Disable";
		    
		} else {
		    _boxC.enabled = true;
            _us.spriteName = _usName + "Normal";
            LevelBtn.normalSprite = _usName+"Normal";
			LevelBtn.pressedSprite = _usName + "Click";
		}


	}
	
	

}

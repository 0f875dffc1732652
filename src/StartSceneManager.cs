using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the startup scene beside AudioCtroller, AndroidManager and ResourceManagerCenter: reads the
/// saves, then opens the hall, or the tutorial level on the first play.
/// </summary>
public class StartSceneManager : MonoBehaviour {

	void Start () {
		GameDate.init();
		if (GameDate.firstPlay) {
			GameDate.isTutorial = true;
			GameDate.whichLevel = 1;
			SceneManager.LoadScene("Scene_Game_Sport");
		} else {
			SceneManager.LoadScene("Scene_Hall");
		}
	}
}

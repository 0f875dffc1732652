/*
 * Static helpers that switch NGUI game objects on or off, singly or as a params list, through
 * NGUITools.SetActive.
 */
using UnityEngine;

public class MyUiTools
{
	//禁用ui 
	public static void DisableUIGameObject(params GameObject[] ui){
		// A call with a single GameObject binds to the one-argument overload instead.
		for (int i = 0; i < ui.Length; i++) {
			NGUITools.SetActive(ui[i],false);
		}
	}

	//禁用UI 
	public static void DisableUIGameObject(GameObject ui){
		NGUITools.SetActive(ui,false);

	}

	//启用UI
	public static void EnableUIGameObject(params GameObject[] ui){
		for (int i = 0; i < ui.Length; i++) {
			NGUITools.SetActive(ui[i],true);
		}
	}

	//启用UI
	public static void EnableUIGameObject(GameObject ui){
		NGUITools.SetActive(ui,true);
	}
}

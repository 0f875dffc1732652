using UnityEngine;

/// <summary>
/// The level grid: hands each item child to onInitializeItem with its child index and its
/// 1-based level number.
/// </summary>
public class MultiRowWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public OnInitializeItem onInitializeItem;

	void Start () {
		WrapContent();
	}

	public void WrapContent()
	{
		if (onInitializeItem == null) {
			return;
		}
		for (int i = 0; i < transform.childCount; i++) {
			onInitializeItem(transform.GetChild(i).gameObject, i, i + 1);
		}
	}
}

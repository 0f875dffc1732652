using UnityEngine;

/// <summary>
/// Also callable as an extension, root.FindDeepChild&lt;T&gt;(name), as C_PlayerAnimationController does.
/// </summary>
public static class GameUtility
{
	/// <summary>
	/// Depth-first search by name through all descendants of root, inactive ones included; null
	/// when none has the name.
	/// </summary>
	public static Transform FindDeepChild(this GameObject root, string name)
	{
		foreach (Transform child in root.transform) {
			if (child.name == name) {
				return child;
			}
			Transform found = FindDeepChild(child.gameObject, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	public static T FindDeepChild<T>(this GameObject root, string name) where T : Component
	{
		Transform child = FindDeepChild(root, name);
		return child == null ? null : child.GetComponent<T>();
	}
}

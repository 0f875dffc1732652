/*
 * Turns this object about its local up axis at 0.5 degrees per second.
 */
using UnityEngine;

public class skyRotate : MonoBehaviour {
	private float speed = 0.5f;
	void Update () {
		transform.Rotate(Vector3.up * speed * Time.deltaTime);
	}
}

/*
 * Makes the object drift gently around its starting local position while the game is not paused,
 * easing toward a random offset that is re-picked every 100 frames.
 */
using System;
using UnityEngine;

public class FuDongEffect : MonoBehaviour
{
    // Use this for initialization
	void Start () {
		myTransform = transform;
	    initPos = transform.localPosition;
		MultipleX = 3;
		MultipleY = 3;
	}
	
	void FixedUpdate ()
	{
	    if (GameState.state != GameState.State.Pause)
	    {
	        // Time.frameCount counts rendered frames, so on a matching frame FixedUpdate may pick
	        // a new target several times, or not at all if no physics step runs then.
	        if (Time.frameCount % 100 == 0)
	        {
	            fudong_X = UnityEngine.Random.Range(-0.2f, 0.2f);
	            fudong_Y = UnityEngine.Random.Range(-0.2f, 0.2f);
	        }
	        // In FixedUpdate, Time.deltaTime is the fixed step (e.g. 0.02), so each step closes
	        // about 2% of the gap to a target at most 0.2*3 = 0.6 units away per axis; z stays
	        // pinned.
	        myTransform.localPosition = new Vector3(
	            Mathf.Lerp(myTransform.localPosition.x,
	                initPos.x + fudong_X*MultipleX, Time.deltaTime),
	            Mathf.Lerp(myTransform.localPosition.y,
	                initPos.y + fudong_Y*MultipleY, Time.deltaTime),
	            initPos.z);
	    }
	}

    //----------------------------------------------------------------------
    private Transform myTransform;
	private float fudong_X;
	private float fudong_Y;
	private Vector3 initPos;
	private float MultipleX;
	private float MultipleY;
}

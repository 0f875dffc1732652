/*
 * Floats a scoring balloon around its start position and pops it when an arrow enters its trigger.
 * While the game is not paused, it drifts toward random offsets scaled by MultipleX and MultipleY.
 * A hit adds 30, 20 or 10 points for red, yellow or blue, refreshes the score, destroys the
 * balloon and marks the arrow.
 */
using UnityEngine;

public class Balloon : MonoBehaviour {

    /// <summary>
    /// 附加XY数据
    /// </summary>
    private float fudong_X;
    private float fudong_Y;

    /// <summary>
    /// 初始化位置
    /// </summary>
    Vector3 initPos;

    /// <summary>
    /// 气球类型
    /// </summary>
    public BallType ballType;

    /// <summary>
    /// 摆动倍数X,Y
    /// </summary>
    public float MultipleX;
    public float MultipleY;

    private Transform myTransform;

    // Use this for initialization
    void Start() {
        initPos = transform.localPosition;
        myTransform = transform;
    }

    void FixedUpdate() {
        if(GameState.state == GameState.State.Pause) {
            return;
        }
        // Time.frameCount counts rendered frames, so the offsets may be redrawn several times
        // within one qualifying frame, or not at all. Until the first draw both offsets are 0, and
        // the balloon rests at initPos.
        if(Time.frameCount % 70 == 0) {
            fudong_X = UnityEngine.Random.Range(-0.2f , 0.2f);
            fudong_Y = UnityEngine.Random.Range(-0.2f , 0.2f);
        }

        // Each step closes only a deltaTime × 0.2 fraction of the remaining gap. With a 0.02 s
        // step that is 0.4%, which gives a slow drift.
        myTransform.localPosition = new Vector3(Mathf.Lerp(myTransform.localPosition.x , initPos.x + fudong_X * MultipleX , Time.deltaTime * 0.2f) , Mathf.Lerp(myTransform.localPosition.y , initPos.y + fudong_Y * MultipleY , Time.deltaTime * 0.2f) , initPos.z);
    }

    void OnTriggerEnter(Collider other) {
        if(other.transform.tag.CompareTo("Arrow") == 0) {
            AudioCtroller.instance.playClip(AudioName.ArrowHitBalloon);
            int goldCountGet = randomGoldCount();
            GameDate.currentScoreGet += goldCountGet;
            //刷新分数
            GameSceneUIManager.instance.ChangeScore();
            //销毁自己
            Destroy(gameObject);
            //标记箭头射中了气球
            other.transform.GetComponent<Arrow>().flag_enterBalloon = true;
        }
    }

    private int randomGoldCount() {
        int countGet = 0;
        switch(ballType) {
            case BallType.Red:
                countGet = 30;
                break;
            case BallType.Yellow:
                countGet = 20;
                break;
            case BallType.Blue:
                countGet = 10;
                break;
            default: break;
        }
        return countGet;
    }
}

/*
 * Treats whatever collides as an arrow: freezes its rotation, calls its hide and parents it under
 * the board so it moves with it. It then triggers camera position memory, a shake and a hit effect
 * at the first contact point.
 */
using UnityEngine;

public class BahuanTriggerJudge : MonoBehaviour {


    private float distance;

    void OnCollisionEnter(Collision collision)
    {
        collision.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        collision.gameObject.GetComponent<Arrow>().hide();
        collision.transform.parent = GameController.instance._modelController.GetBaHuanBan();
        CameraController.instance.remberPos();
        CameraController.instance.shakeCameraNormalLevel();
        HitEffectSpawnPoolManager.instance.InitEffect(GameController.instance._modelController.GetBaHuanBan(),collision.contacts[0].point);          //播放命中目标的表现特效
    }

		

}

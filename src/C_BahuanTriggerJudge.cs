/*
 * Sticks a hitting arrow to the board: it freezes the arrow's rotation, hides it and parents it to
 * the board, then sets the camera and spawns an effect at the first contact.
 */
using UnityEngine;
public class C_BahuanTriggerJudge : MonoBehaviour {
    private float distance;
    void OnCollisionEnter(Collision collision) {
        collision.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        collision.transform.GetComponent<C_Arrow>().hide();
        collision.transform.parent = C_GameController.instance._modelController.GetBaHuanBan();
        
        C_CameraController.instance.remberPos();
        C_CameraController.instance.shakeCameraNormalLevel();

        HitEffectSpawnPoolManager.instance.InitEffect(C_GameController.instance._modelController.GetBaHuanBan(),collision.contacts[0].point);
    }

}

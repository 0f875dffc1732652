/*
 * Drives a fired arrow in challenge and tutorial play, pushing it forward and spinning it on each
 * physics step. It stops when the arrow passes behind the target board or touches the ground.
 * Either ending marks it dead, hides its effect, turns the camera back to the board and counts a
 * miss.
 */
using UnityEngine;

public class C_Arrow : ArrowModelShow {

    private C_GameController gameCtrl;
    public bool isAlive;
    private Rigidbody rig;
    private MeshCollider boxC;
    public bool flag_enterBalloon;


    private int flySpeed = 14;


    private float timeToMakeCameraFollow;

    private void Awake() {
        this.isAlive = true;
        flag_enterBalloon = false;
        rig = transform.GetComponent<Rigidbody>();
        boxC = transform.GetComponent<MeshCollider>();

        timeToMakeCameraFollow = 0;
        // Base speed grows with the scene index; for example, showWhichScene = 2 makes it 16.
        flySpeed += GameDate.showWhichScene;

    }
    // Use this for initialization
    void Start() {
        if (ArrowEffectControl.instance) {
            ArrowEffectControl.instance.ChangeMat();
        }
        gameCtrl = C_GameController.instance;
    }

    void FixedUpdate() {
        if (!(isAlive)) return;
        if (GameState.state == GameState.State.ChallengeLevel
            || GameState.state == GameState.State.Tutorial) {
            if (!C_CameraController.instance.bool_smoothFollow) {
                // Velocity is overwritten on every step, so gravity never bends the path. With
                // scene 2, the speed is 16 + 4 = 20, times the camera's time scale.
                rig.velocity =
            transform.TransformDirection(Vector3.forward) * (flySpeed + GameDate.showWhichScene * 2) * C_CameraController.instance.smoothFollow_TimeScale;
            } else {
                rig.velocity =
                transform.TransformDirection(Vector3.forward) * (14) * C_CameraController.instance.smoothFollow_TimeScale;
            }
            
            //判断箭是否出残局了
            checkPosition();
            // Spin per step is 20° when the scale is exactly 0.2, 40 × scale for other scales
            // under 0.3 (0.25 gives 10°), and 30° otherwise.
            if (C_CameraController.instance.smoothFollow_TimeScale == .2f) {
                this.transform.localEulerAngles += new Vector3(0, 0, 20f);
            } else if (C_CameraController.instance.smoothFollow_TimeScale < .3f) {
                this.transform.localEulerAngles += new Vector3(0, 0, 40f * C_CameraController.instance.smoothFollow_TimeScale);
            } else {
                this.transform.localEulerAngles += new Vector3(0, 0, 30);
            }
        }
        
    }
    //判断是否为出残局
    public override void checkPosition() {
        // Being 3.5 units past the board's z means the arrow flew by; with isAlive false,
        // FixedUpdate no longer moves it.
        if (transform.position.z >= C_GameController.instance._modelController.GetBaHuanBan().position.z + 3.5f) {
            this.isAlive = false;

            this.gameObject.SetActive(false);//如果没有PO气球  那么这个箭头也不要了    代码：：：拔掉残局的时候相机后退                           
            C_PlayerAnimationController.instance.hideTeXiao();
            C_CameraController.instance.bool_LookbahuanModel = true;
            GameDate.missed_Arrows_Less_Than++;
            C_GameSceneUIManager.instance.ShowMiss();

        }
    }
    public override void hide() {
        isAlive = false;
        // Removing the Rigidbody and collider ends physics and trigger events for this arrow.
        Destroy(rig);
        Destroy(boxC);
        C_PlayerAnimationController.instance.hideTeXiao();
        C_CameraController.instance.bool_LookbahuanModel = true;
    }

    void OnTriggerEnter(Collider other) {
        if (isAlive) {
            if (other.transform.name.CompareTo("Ground") == 0)//如果没有PO气球  那么这个箭头也不要了    代码：：：拔掉残局的时候相机后退                           
            {
                hide();
                GameDate.missed_Arrows_Less_Than++;
                C_GameSceneUIManager.instance.ShowMiss();

            }
        }
        
    }

}

/*
 * Drives a fired arrow on each physics step while it is alive. With gravity on, finalController
 * runs once on the first step. It works out the launch speed and the impact angle from launch
 * height, pitch and the target distance. Later steps keep a constant forward speed and swing the
 * pitch from the launch angle toward that impact angle as the arrow gains z. With gravity off, the
 * arrow flies straight at a speed set by the scene and the camera time scale. Passing the board or
 * touching "Ground" counts a miss and ends the arrow through isAlive.
 */
using System;
using UnityEngine;

public class Arrow : ArrowModelShow {

    private GameController gameCtrl;

    public bool isAlive;
    private Rigidbody rig;
    private MeshCollider boxC;
    public bool flag_enterBalloon;
    //重力特殊属性
    private float moveDistance;
    private bool hasAnimEnter;
    private float deltaYCache;
    private float deltaZpos;
    private float angelX;
    private bool remberOnce;
    private float g;
    private float angle;
    
    private float temVelocity;
    private float currentTime;
    private float temVelocityX;
    private float temVelocityY;
    private float c;
    private float z;
    private float s;
    private float time_Move;
    private float t1;
    private float t2;
    private int flySpeed = 14;
    private float h_pasheng;
    private float lastFrameAngle;
    private float Vy_lastFrame;
    private bool flag_once;
    private float timeToMakeCameraFollow;
 
    void Awake()
    {
        isAlive = true;
        flag_enterBalloon = false;
        rig = GetComponent<Rigidbody>();
        boxC = GetComponent<MeshCollider>();
        moveDistance = GameController.instance.gravityValueDistance;
        timeToMakeCameraFollow = 0f;
        flag_once = true;
        // The scene index is added here and again, doubled, when straight-flight speed is applied.
        // If the index is unchanged, speed is 14 plus three times it: scene 2 gives 20 before the
        // time scale.
        flySpeed += GameDate.showWhichScene;
    }

    void Start()
    {
        if(ArrowEffectControl.instance){
            
            ArrowEffectControl.instance.ChangeMat();
        }
        gameCtrl = GameController.instance;
    }

    void FixedUpdate()
    {
      // hide sets isAlive false and destroys the rigidbody, so this guard keeps later steps from
      // touching it.
      if(!isAlive)
        return ;


        //受到重力影响的抛射物体
        if (GameState.state == GameState.State.NormalLevel||GameState.state == GameState.State.Tutorial)
        {
            
            if (gameCtrl.isGravityOn)
            {
                //calculate y of arrow--the extraY
                if(flag_once){

                        finalController();
                        flag_once = false;

                }

                //calculate z of arrow--velocity z

                this.transform.localEulerAngles += new Vector3(0, 0, 30f);
  
                        // Physics does not shape the arc: speed stays fixed, and the path bends
                        // only because the pitch set below turns the forward direction.
                        rig.velocity = transform.TransformDirection(Vector3.forward) * 14f *  CameraController.instance.smoothFollow_TimeScale;
                        timeToMakeCameraFollow += Time.deltaTime;
                        // Camera following starts after 0.05 s of accumulated step time and then
                        // repeats on every step.
                        if(timeToMakeCameraFollow >= 0.05f ){
                            GravityCamerafollow();
                        }
                     
                     


                    
                        if (temVelocity != 0)
                        {
                            // The fraction of moveDistance covered in z since launch scales the
                            // total swing from -angle to lastFrameAngle. With angle 20 and impact
                            // 40, halfway gives -20 + 60 × 0.5 = 10 degrees.
                            float lerpNum = (lastFrameAngle + angle) * ((this.transform.position.z - z) / moveDistance);
                             this.transform.eulerAngles = new Vector3(-angle + lerpNum, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
                        }
                        else
                        {

                            // For a level or downward launch, pitch grows by a fixed amount per
                            // step, picked by exact distance; any other distance leaves the pitch
                            // as launched.
                            if (moveDistance == 15f)
                            {
                                this.transform.eulerAngles += new Vector3(0.5f, 0, 0);

                            }
                            else if (moveDistance == 30f)
                            {
                                this.transform.eulerAngles += new Vector3(0.4f, 0, 0);
                            }
                            else if (moveDistance == 33f)
                            {
                                this.transform.eulerAngles += new Vector3(0.3f, 0, 0);
                            }
                            else if (moveDistance == 35f)
                            {
                                this.transform.eulerAngles += new Vector3(0.2f, 0, 0);
                            }
                            else if (moveDistance == 38f)
                            {
                                this.transform.eulerAngles += new Vector3(0.1f, 0, 0);
                            }
                        }
                    
               


            }
            else
            {

                if (!CameraController.instance.bool_smoothFollow)
                {
                    rig.velocity = transform.TransformDirection(Vector3.forward) * (flySpeed + GameDate.showWhichScene * 2 )* CameraController.instance.smoothFollow_TimeScale;
                }
                else
                {
                    rig.velocity = transform.TransformDirection(Vector3.forward) * 14f * CameraController.instance.smoothFollow_TimeScale;
                }


                checkPosition();

                // An exact 0.2 rolls 20° per step. Other scales below 0.3 roll 40° times the
                // scale, so 0.25 gives 10°. Anything else rolls 30°.
                if (CameraController.instance.smoothFollow_TimeScale == 0.2f)
                {
                    this.transform.localEulerAngles += new Vector3(0, 0, 20f);
                }
                else if(CameraController.instance.smoothFollow_TimeScale < 0.3f)
                {
                    this.transform.localEulerAngles += new Vector3(0, 0, 40f * CameraController.instance.smoothFollow_TimeScale);
                }
                else
                {
                    this.transform.localEulerAngles += new Vector3(0, 0, 30f);
                }

            }
        }
                
                 
    }

    public override void checkPosition()
    {
        // The arrow has run 3.5 units past the board in z without hitting it, so it is counted as
        // a miss and deactivated.
        if (this.transform.position.z >= GameController.instance._modelController.GetBaHuanBan().position.z+3.5f)
        {
            isAlive = false;
            this.gameObject.SetActive(false);
            PlayerAnimationCtroller.instance.hideTeXiao();
            CameraController.instance.bool_LookbahuanModel = true;
            GameDate.missed_Arrows_Less_Than++;
            GameSceneUIManager.instance.ShowMiss();
            GameSceneUIManager.instance.JudgeCurrentMissonWhichAcheive();


        }
    }

    /// <summary>
    /// Removing the rigidbody and collider leaves the arrow frozen where it is, which is also how a
    /// board hit keeps it stuck in place.
    /// </summary>
    public override void hide()
    {
        isAlive = false;
        Destroy(this.rig);
        Destroy(this.boxC);
        PlayerAnimationCtroller.instance.hideTeXiao();
        CameraController.instance.bool_LookbahuanModel = true;

    }


    void OnTriggerEnter(Collider other)
    {
         // The isAlive check stops an arrow that is already stuck or hidden from counting a second
         // miss.
         if (isAlive && other.transform.name.CompareTo("Ground") == 0)
         {
             hide();
             GameDate.missed_Arrows_Less_Than++;
             GameSceneUIManager.instance.ShowMiss();
             GameSceneUIManager.instance.JudgeCurrentMissonWhichAcheive();
             if (GameController.instance.isGravityOn)
             {
                 GameSceneUIManager.instance.ShowBuyBetterBowDialoge();
             }
             
         }
    }


    public void finalController()
    {
        // Unity reports an upward pitch as 360 minus the angle, so a value above 300 means a
        // nose-up launch: 340 gives angle 20.
        if (transform.eulerAngles.x > 300f)
        {
            g = 9.81f;

            //initial  y
            angle = 360f - transform.eulerAngles.x;
            z = transform.position.z;

            float h = transform.position.y ;
            s = moveDistance;

            // This is the launch speed that lands at horizontal distance s and height 0 from
            // height h, s·sqrt(g / (2cos²θ(h + s·tanθ))). With h 0, θ 45° and s 15, it gives
            // sqrt(15 × 9.81) ≈ 12.1.
            float v = s * g * Mathf.Sqrt(1f / (2f * (h * g * Mathf.Cos(angle*Mathf.PI / 180f) * Mathf.Cos(angle*Mathf.PI / 180) + Mathf.Sin(angle*Mathf.PI / 180) * Mathf.Cos(angle*Mathf.PI / 180) * s * g)));
            temVelocity = v;
            
            //行走时间
            t1 = (v * Mathf.Sin(angle * Mathf.PI / 180)) / g;
            //行走高度
            h_pasheng = t1 * t1 * g / 2;

            // t1 is the time to the apex and h_pasheng the rise above launch, so t2 is the fall
            // from the apex to height 0, and Vy_lastFrame is the vertical speed on arrival.
            t2 = Mathf.Sqrt(2 * (h + h_pasheng) / g);
            Vy_lastFrame = g * t2;
          
            // Gives the impact angle below horizontal, in degrees, from vertical over horizontal
            // speed.
            lastFrameAngle = Mathf.Atan(Vy_lastFrame / (v * Mathf.Cos(angle * Mathf.PI / 180)));
            lastFrameAngle *= (180 / Mathf.PI);
        }
        else
        {
            angle = transform.eulerAngles.x; //模型和发射出的炮弹初始化方向

            // A zero velocity selects the fixed-step pitch branch in FixedUpdate.
            temVelocity = 0;
        }

    }

    public void GravityCamerafollow()
    {
        
        CameraController.instance.gravityFollowArrow();
    }






}

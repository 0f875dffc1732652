/*
 * Moves the game camera through each shot: a prepare pose, a begin pose, a chase of the flying
 * arrow with slow motion, a turn toward the bahuan model, and a shake on hit. Callers set it up
 * with reset and start a chase with smoothLookPosChangeNew, normalFollowPosChange or
 * gravityFollowArrow. These methods place the arrow and camera and raise flags that FixedUpdate
 * reads on each physics step to move the camera and change Time.timeScale. Update copies cam's
 * pose onto cam_fuzhu, plays the return-to-begin lerp and the bahuan look, and sets is_FollowOver
 * when its timer runs out. shakeCameraNormalLevel ends a shot: it restores time, clears the follow
 * flags and passes the shot's counters to GameDate and the UI.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the controller; if several instances wake, the last
    /// one to run Awake is kept.
    /// </summary>
    public static CameraController instance;

    public PlayerAnimationCtroller playerCtrl;
    public GameController gameCtrl;
    public GameSceneUIManager uiCtrl;

    /// <summary>
    /// Set by smoothLookPosChangeNew when the bahuan position has x exactly 0; when it is true,
    /// hideTeXiao is called once the chase starts.
    /// </summary>
    private bool flag_WhetherModelCenterIsZero;

	/// <summary>
	/// Chosen in reset from GameDate.jueSeEquipped; it is the target of the Update lerp and of
	/// changePosition.
	/// </summary>
	private Vector3 beginPos;
    private bool bool_backToBeginPos = false;
    [HideInInspector]
    public bool bool_CanFollow = false;
    [HideInInspector]
    public bool bool_LookbahuanModel = false;
    public bool bool_smoothFollow = false;
 
	public GameObject cam;
	/// <summary>
	/// Gets cam's position and rotation on every unpaused frame; only the culling mask of its
	/// Camera is switched for effects.
	/// </summary>
	public GameObject cam_fuzhu;
    private Camera cam_fuzhuCam;

    /// <summary>
    /// End point of the arrow's path. Every slow-motion and chase threshold compares the arrow's
    /// distance to this point against targetCamPos's distance to it.
    /// </summary>
    private Vector3 flag_EndPos = Vector3.zero;
    /// <summary>
    /// Reset to 0 when a follow starts; followArrow grows it over time, which moves the camera back
    /// and up.
    /// </summary>
    private float flag_followDistanceChange = 0;
    /// <summary>
    /// True from smoothLookPosChangeNew until FixedUpdate's second slowdown step to 0.1 clears it.
    /// </summary>
    private bool flag_smoothFollowRunOnce = false;
    /// <summary>
    /// False while the camera only turns to track the arrow; true once the arrow comes within the
    /// camera's distance minus 0.3, after which the camera moves with the arrow.
    /// </summary>
    private bool flag_StartFollow = false;
    private Vector3 flag_StartPos = Vector3.zero;
	private float follow_height;

    [HideInInspector]
    public bool is_FollowOver = false;

    private Vector3 preparePos;
    /// <summary>
    /// Copied into Time.timeScale while bool_smoothFollow is set and the value is at most 1;
    /// fixedDeltaTime is scaled with it as 0.02 times the scale.
    /// </summary>
    public float smoothFollow_TimeScale;
	/// <summary>
	/// Seconds counted by judge_FollowOver; zeroed whenever a follow starts.
	/// </summary>
	private float time_TurnTobahuanModel;

	private float currentArrowLength;
	public GameObject currentArrowPos;

	/// <summary>
	/// Picks one of three offset sets, 0, 1 or 2, for the camera start and look target of a smooth
	/// follow.
	/// </summary>
	private int    whichSmoothFollowEffect = 0;
	/// <summary>
	/// Extra distance beyond the camera's distance to the end point at which the first slowdown
	/// fires; set per shot from the end x.
	/// </summary>
	private float   disValueFirstSpeedDownStep;

    /// <summary> 数据记录 </summary> 
    [HideInInspector]
    public int currentScore = 0;
    [HideInInspector]
    public int currentArrowScore = 0;
    [HideInInspector]
    public int moreThan_10RingsCount = 0;
    [HideInInspector]
    public int moreThan_9RingsCount = 0;
    [HideInInspector]
    public int hit_TheBullEyeCount = 0;
    [HideInInspector]
    public bool flag_hit10Rings;
    [HideInInspector]
    public bool flag_hit9Rings;
    [HideInInspector]
    public bool flag_hitBullEye;

    /// <summary> 抖动相机 </summary> 
    private Vector3 originPosition;
    private Vector3 dir = Vector3.zero;
    /// <summary>
    /// Camera start for a smooth follow. Its distance to flag_EndPos is the reference used by every
    /// slowdown and chase threshold.
    /// </summary>
    private Vector3 targetCamPos = Vector3.zero;
    /// <summary>
    /// Offset added to originPosition while shake_cam plays: in full to y and 0.4 times to x.
    /// </summary>
    public float shake_Range;
    private Animation _animation;
    /// <summary>
    /// Lets the first slowdown fire only once per shot; set to true again in reset and in
    /// smoothLookPosChangeNew.
    /// </summary>
    private bool smoothFollowFirstSpeedDownStep = true;

    /// <summary> 动作模糊 </summary> 
    private UnityStandardAssets.ImageEffects.MotionBlur motionBlur_01;

    void Awake()
    {
        instance = this;
    }

    private Vector3 camposStep2 = Vector3.zero;         // smoothFollow中记住箭首次改变的pos
    /// <summary>
    /// Arrow position saved on each step together with camposStep2 before the chase. The last saved
    /// pair is where smoothFollowArrowNew starts its interpolation.
    /// </summary>
    private Vector3 arrowposStep2 = Vector3.zero;

    /// <summary> 初始化数据 </summary> 
	public void reset()
    {
        preparePos = new Vector3(2, 1.5f, -13);

        // The begin z depends on the equipped value: 0 gives -9.9, anything else gives -9.7.
        if (GameDate.jueSeEquipped == 0)
        {
            beginPos = new Vector3(0f, 1.62f, -9.9f);      
        }
        else
        {
            beginPos = new Vector3(0f, 1.62f, -9.7f);      
        }

		// This call needs preparePos, so it must come after preparePos is assigned.
		backToPreparePosition ();

        follow_height = 0.07f;

		bool_LookbahuanModel = false;
		bool_CanFollow = false;
		is_FollowOver = false;

		time_TurnTobahuanModel = 0;

		bool_backToBeginPos = false;
		bool_smoothFollow = false;

		flag_StartFollow = false;
		flag_smoothFollowRunOnce = false;
		smoothFollow_TimeScale = 1;

        currentScore = 0;
        moreThan_9RingsCount = 0;
        moreThan_10RingsCount = 0;
        hit_TheBullEyeCount = 0;
        
        flag_hitBullEye = false;
        flag_hit10Rings = false;
        flag_hit9Rings = false;

        if (motionBlur_01 == null)
        {
            motionBlur_01 = cam.transform.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>();
        }

        cam_fuzhuCam = cam_fuzhu.GetComponent<Camera>();
		// resetExcludeLayers writes to both motionBlur_01 and cam_fuzhuCam, so both must be
		// fetched before this call.
		resetExcludeLayers ();
        if (_animation == null)
        {
            _animation = transform.GetComponent<Animation>();
        }
        smoothFollowFirstSpeedDownStep = true;
        motionBlur_01.enabled = false;
    }

    public void resume()
    {
    }

    public void retry()
    {
    }
	
	void Update()
	{
		// While paused, nothing is mirrored, lerped or timed.
		if (GameState.state != GameState.State.Pause)
		{			
			cam_fuzhu.transform.position = cam.transform.position;
			cam_fuzhu.transform.eulerAngles = cam.transform.eulerAngles;

			// Each frame closes part of the gap with t = deltaTime*10. At 60 fps t is about 0.17,
			// so about a sixth of the remaining gap. Within 0.01 the game controller is notified
			// once and the flag is cleared.
			if (bool_backToBeginPos) 
            {
                cam.transform.position = new Vector3(Mathf.Lerp(cam.transform.position.x, beginPos.x, Time.deltaTime * 10),
			                                     Mathf.Lerp(cam.transform.position.y, beginPos.y, Time.deltaTime * 10),
			                                 Mathf.Lerp(cam.transform.position.z, beginPos.z, Time.deltaTime * 10));       
                cam.transform.rotation = Quaternion.Euler(0, 0, 0);
				
				if (Vector3.Distance(cam.transform.position,beginPos) <= 0.01f)
				{
					gameCtrl.CameraResetToBeginPos();
					bool_backToBeginPos = false;
				}
			}

			// The shake takes precedence over the bahuan look and gives both cameras the same
			// offset from originPosition.
			if (_animation.IsPlaying("shake_cam"))
			{
                cam.transform.position = new Vector3(originPosition.x + shake_Range * 0.4f,
                                         originPosition.y + shake_Range,
                                     originPosition.z);
                cam_fuzhu.transform.position = new Vector3(originPosition.x + shake_Range * 0.4f,
                                             originPosition.y + shake_Range,
                                         originPosition.z);
			}
			else if (bool_LookbahuanModel)
			{			
				// Without gravity, the camera keeps easing toward the bahuan model for 3 seconds,
				// and the follow flags are cleared on each frame.
				if (! gameCtrl.isGravityOn)
				{
					resetExcludeLayers ();
					
					if (judge_FollowOver (3.0f)) {
						is_FollowOver = true;
						bool_LookbahuanModel = false;
						return;
					}
					lookAtToBahuanModel ();
					
					bool_CanFollow = false;
					bool_smoothFollow = false;
					
					flag_StartFollow = false;
				}
				else 
                {
					resetExcludeLayers ();

                    // The && short-circuits, so the 1-second timer does not advance while the buy
                    // dialog is shown.
                    if (!uiCtrl.DialogeBuyBetterBowShow && judge_FollowOver (1.0f))
					{						
						is_FollowOver = true;
						bool_LookbahuanModel = false;
						return;
					}
				}
		
			}
		}	
	}

    void FixedUpdate()
    {
        if (GameState.state != GameState.State.Pause)
        {
            if (playerCtrl.currentArrow != null)
            {
                // The roll is dropped, so the forward, up and right vectors used for the look
                // targets below ignore the arrow's spin.
                currentArrowPos.transform.position = playerCtrl.currentArrow.transform.position;
                currentArrowPos.transform.eulerAngles = new Vector3(playerCtrl.currentArrow.transform.eulerAngles.x, playerCtrl.currentArrow.transform.eulerAngles.y, 0);
            }

            if (bool_smoothFollow && smoothFollow_TimeScale <= 1)
            {
                Time.timeScale = smoothFollow_TimeScale;
                // Scaling fixedDeltaTime with time keeps physics steps per real second the same;
                // at 0.2 each step covers 0.004 s of game time.
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
            }


            // Slowdown happens in two steps, and only after the arrow-hidden flag is set. An
            // example: if the camera sits d from the end and the end x is 3, the margin is 2.1.
            // Time drops to 0.2 when the arrow is within d + 2.1 and to 0.1 when it is within d +
            // 1.3.
            if (flag_smoothFollowRunOnce && bool_smoothFollow && playerCtrl.flag_arrowHasHide)
            {
                if (smoothFollowFirstSpeedDownStep && Vector3.Distance(flag_EndPos, playerCtrl.currentArrow.transform.position) 
                    <= Vector3.Distance(flag_EndPos, targetCamPos) + disValueFirstSpeedDownStep)
                {				
					smoothFollow_TimeScale = 0.2f;
					Time.timeScale = smoothFollow_TimeScale;
					Time.fixedDeltaTime = 0.02f * Time.timeScale;
					    cam_fuzhuCam.cullingMask = 4608;
                        AudioCtroller.instance.playClip(AudioName.ArrowShootSlow);

                        smoothFollowFirstSpeedDownStep = false;
                }
                    
                // The margin for the first step is at least 1.7, so when this test passes the
                // first step has already fired or fires in the same step, and 0.1 is the rate that
                // remains.
                if (Vector3.Distance(flag_EndPos, playerCtrl.currentArrow.transform.position) <= Vector3.Distance(flag_EndPos, targetCamPos) + 1.3f)
                {
                    smoothFollow_TimeScale = 0.1f;
                    Time.timeScale = smoothFollow_TimeScale;
                    Time.fixedDeltaTime = 0.02f * Time.timeScale;
                        flag_smoothFollowRunOnce = false;
                }                
            }

            // The animation is started again on each physics step for as long as the arrow stays
            // within d + 1.0 at the 0.1 rate.
            if (bool_smoothFollow && Time.timeScale == 0.1f && Vector3.Distance(flag_EndPos, playerCtrl.currentArrow.transform.position) <= Vector3.Distance(flag_EndPos, targetCamPos) + 1.0f)
            {
                _animation.Play("timeScaleToHigh");                   
            }

            if (GameState.state == GameState.State.NormalLevel || GameState.state == GameState.State.Tutorial)
            {
                if (bool_CanFollow)
                {
                    // The plain follow runs only while the arrow is at least 1.3 short of the
                    // model in z.
                    if (playerCtrl.currentArrow.transform.position.z <= gameCtrl._model.transform.position.z - 1.3f)
                    {
                        is_FollowOver = false;
                        time_TurnTobahuanModel = 0;

                        followArrow();
                    }                
                }

                if (bool_CanFollow)
                {
                    if (playerCtrl.currentArrow.transform.position.z >= gameCtrl._model.transform.position.z - 1)
                    { 
                        resetExcludeLayers();
                    }
                }

                if (bool_smoothFollow)
                {
                    if (!flag_StartFollow)
                    {
                        // Before the chase the camera stays still and only turns toward a point
                        // near the arrow tip, 0.94 or 0.97 of its length ahead, with small
                        // per-effect offsets. Each step also saves the camera and arrow positions.
                        if (Vector3.Distance(flag_EndPos, playerCtrl.currentArrow.transform.position) > 
                        (Vector3.Distance(flag_EndPos,targetCamPos) - 0.3f))
                        {
                            if (whichSmoothFollowEffect == 0)
                            {
                                cam.transform.rotation = Quaternion.LookRotation((currentArrowPos.transform.position + 
                                    currentArrowPos.transform.forward * currentArrowLength * 0.94f + 
                                    currentArrowPos.transform.right * 0 * Mathf.Sin(flag_EndPos.x)) - cam.transform.position);
                            }
                            else if (whichSmoothFollowEffect == 1)
                            {
                                cam.transform.rotation = Quaternion.LookRotation((currentArrowPos.transform.position +
                                    currentArrowPos.transform.forward * currentArrowLength * 0.97f +
                                    currentArrowPos.transform.up * 0.05f + 
                                    currentArrowPos.transform.right * 0.01f * Mathf.Sin(flag_EndPos.x)) - cam.transform.position);
                            }
                            else if (whichSmoothFollowEffect == 2)
                            {
                                cam.transform.rotation = Quaternion.LookRotation((currentArrowPos.transform.position +
                                    currentArrowPos.transform.forward * currentArrowLength * 0.97f +
                                    currentArrowPos.transform.up * -0.02f +
                                    currentArrowPos.transform.right * 0.05f * Mathf.Sin(flag_EndPos.x)) - cam.transform.position);
                            }
                            camposStep2 = cam.transform.position;
                            arrowposStep2 = playerCtrl.currentArrow.transform.position;
                        }
                        else if (Vector3.Distance(flag_EndPos, playerCtrl.currentArrow.transform.position) <= 
                            (Vector3.Distance(flag_EndPos,targetCamPos) - 0.3f))
                        {
                            // Reached once; setting flag_StartFollow routes later steps to the
                            // chase branch.
                            AudioCtroller.instance.stopClip(AudioName.ArrowShootSlow);

                            // 防止多次开始 
                            flag_StartFollow = true;
                            if (flag_WhetherModelCenterIsZero)
                            {
                                playerCtrl.hideTeXiao();                            
                            }                     
                        }
                    }
                    else
                    {
                        // Chase movement stops once the arrow passes the model's z; the layers
                        // reset when the arrow is within 1.3 of the end z.
                        if (playerCtrl.currentArrow.transform.position.z <= gameCtrl._model.transform.position.z)
                        {
                            smoothFollowArrowNew();
                        }

                        if (playerCtrl.currentArrow.transform.position.z >= flag_EndPos.z - 1.3f)
                        {
                            resetExcludeLayers();
                        }
                    }
                }
            }
        }
    }

	/// <summary>
	/// Adds Time.deltaTime while the total is at most the limit and returns false. It returns true
	/// on the first call after the total passes the limit. With a limit of 1 at 60 fps, that is
	/// after about 61 false calls.
	/// </summary>
	private bool judge_FollowOver(float time)
	{
		if (time_TurnTobahuanModel <= time) {
			time_TurnTobahuanModel += Time.deltaTime;
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// The shake offsets are relative to this saved position, so call it before shake_cam plays.
	/// </summary>
	public void remberPos()
	{
		originPosition = cam.transform.position;
	}
	
	/// <summary>
	/// Only raises the flag; Update then does the lerp and the callback.
	/// </summary>
	public void backToBeginPos()
	{
		bool_backToBeginPos = true;
	}

	/// <summary>
	/// Snaps at once, with no lerp, to preparePos and a yaw of 335.
	/// </summary>
	public void backToPreparePosition()
	{
		cam.transform.localPosition = preparePos;
		cam.transform.rotation = Quaternion.Euler(0,335,0);
	}

	public void changePosition()
	{		
		cam.transform.localPosition = beginPos;
		cam.transform.rotation = Quaternion.Euler(0,0,0);		
	}

	/// <summary>
	/// While bool_smoothFollow is set, cam_fuzhu's mask is left as it is.
	/// </summary>
	public void changeExcludeLayers()
	{
        Camera.main.cullingMask = 2049;
        if (!bool_smoothFollow)
        {
            cam_fuzhuCam.cullingMask = 512;
        }
    }

    /// <summary>
    /// Turns on the blur only when the GameDate device flags allow it.
    /// </summary>
    public void enableMotionBlur()
    {
        if (!GameDate.smallPhone && GameDate.goodPhone)
        {
            motionBlur_01.enabled = true;
            motionBlur_01.blurAmount = 0.7f;
        }
    }

	public void resetExcludeLayers()
	{
        motionBlur_01.blurAmount = 0;
        motionBlur_01.enabled = false;
		Camera.main.cullingMask = 2561;

        cam_fuzhuCam.cullingMask = 4096;  // 屏蔽 trail层 为的是不在物体远离相机时 由于相机太靠近而effect过大
        // Invoke runs on scaled time, so at a time scale of 0.1 this 0.2 s delay lasts 2 real
        // seconds. Each call schedules its own invoke.
        Invoke("IgnoreTrailLayer", 0.2f);
        
	}

    private void IgnoreTrailLayer()
    {
        cam_fuzhuCam.cullingMask = (1 << 31); // ignore All
    }

    /// <summary>
    /// Eases each frame, with no end condition, toward a point 2 units short of the bahuan position
    /// in z; z moves at 0.7 of the x and y rate. Update's timer ends it.
    /// </summary>
    private void lookAtToBahuanModel()
    {
        cam.transform.position = new Vector3(Mathf.Lerp(cam.transform.position.x, gameCtrl._modelController.GetBaHuanBan().position.x, Time.deltaTime),
                             Mathf.Lerp(cam.transform.position.y, gameCtrl._modelController.GetBaHuanBan().position.y, Time.deltaTime),
                             Mathf.Lerp(cam.transform.position.z, gameCtrl._modelController.GetBaHuanBan().position.z - 2, Time.deltaTime * 0.7f));

        cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, Quaternion.LookRotation(gameCtrl._modelController.GetBaHuanBan().position - cam.transform.position), Time.deltaTime);                      
    }

    /// <summary>
    /// Time is restored to normal first so that the shake and the UI run at full speed, and the
    /// follow flags are cleared so FixedUpdate stops moving the camera.
    /// </summary>
    public void shakeCameraNormalLevel()
    {
        smoothFollow_TimeScale = 1;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        bool_CanFollow = false;
        bool_smoothFollow = false;

        if (flag_hitBullEye)
        {
            AudioCtroller.instance.playClip(AudioName.ArrowHitBullEye);
        } else
        {
            AudioCtroller.instance.playClip(AudioName.ArrowHitBull);
        }

        _animation.Play("shake_cam"); 
        // 记住数据到总数据中心
        GameDate.currentScoreGet = currentScore;
        GameDate.hit_The_Bull_Eye = hit_TheBullEyeCount;
        GameDate.more_Than_10_Rings = moreThan_10RingsCount;
        GameDate.more_Than_9_Rings = moreThan_9RingsCount;

        resetExcludeLayers();

        uiCtrl.ShowScoreCurrentArrowShootGet(currentArrowScore);
        uiCtrl.ShowAddArrow();
        uiCtrl.ChangeScore();

        // 判断任务是否完成一个
        uiCtrl.JudgeCurrentMissonWhichAcheive();
    }

    /// <summary>
    /// percent is the arrow's progress in z from arrowposStep2 to the end minus one arrow length.
    /// Example: start z 10 and target z 19 with the arrow at 14.5 give 0.5, so the camera is
    /// halfway from camposStep2 to the end, with z stopping 1.7 short along dir. percent is not
    /// clamped; the caller stops once the arrow passes the model z.
    /// </summary>
    private void smoothFollowArrowNew()
    {
        if (flag_followDistanceChange <= 0.1f)
        {
            flag_followDistanceChange += Time.deltaTime * 0.2f;
        }
        float percent = (playerCtrl.currentArrow.transform.position.z - arrowposStep2.z) / ((flag_EndPos - dir * currentArrowLength).z - arrowposStep2.z);

        cam.transform.position = new Vector3((flag_EndPos.x - camposStep2.x) * percent + camposStep2.x,
                                             (flag_EndPos.y - camposStep2.y) * percent + camposStep2.y,
                                             ((flag_EndPos - dir * 1.7f).z - camposStep2.z) * percent + camposStep2.z);
    }

	/// <summary>
	/// Sets up a smooth follow. It measures the arrow length from its renderer bounds, sets the
	/// first slowdown margin, puts the arrow 8 units back along dir from the end, picks an effect,
	/// and then places and aims the camera.
	/// </summary>
	public void smoothLookPosChangeNew(Vector3 endPos, Vector3 lastAimTargetDir)
	{       
        smoothFollowFirstSpeedDownStep = true;

		currentArrowLength = playerCtrl.currentArrow.GetComponent<Renderer>().bounds.size.z;

		changeExcludeLayers ();

		flag_StartPos = lastAimTargetDir;
		flag_EndPos = endPos;

		if (gameCtrl._modelController.GetBaHuanBan().position.x == 0)
		{
			flag_WhetherModelCenterIsZero = true;
		} else 
		{
			flag_WhetherModelCenterIsZero = false;
		}

		// The margin is 1.7 up to |x| 1 and then grows by 0.2 per unit; for example, x = -3 gives
		// 1.7 + 2*0.2 = 2.1.
		if (Mathf.Abs (flag_EndPos.x) <= 1.0f) {
			disValueFirstSpeedDownStep = 1.7f;
		} else {
            disValueFirstSpeedDownStep = 1.7f + (Mathf.Abs(flag_EndPos.x) - 1.0f) * 0.2f / 1.0f;
		}

        // smooth follow arrow
        dir = (flag_EndPos - flag_StartPos).normalized;
        playerCtrl.currentArrow.transform.position = flag_EndPos - dir * 8;

        // Effect 0 is tried first, then 2, and 1 is the fallback.
        if (MathUtil.isProbalityTrue(0.7f))
        {
            whichSmoothFollowEffect = 0;
        }else if (MathUtil.isProbalityTrue(0.5f))
        {
            whichSmoothFollowEffect = 2;
        }else {
            whichSmoothFollowEffect = 1;
        }
		
        
        if (whichSmoothFollowEffect == 0)
        {
            // The camera starts 5 back from the end along dir and 1 along the arrow's forward. Its
            // right offset takes the sign of the end x, and Mathf.Sign(0) gives 1.
            targetCamPos = flag_EndPos - dir * 5 +playerCtrl.currentArrow.transform.forward * 1 + playerCtrl.currentArrow.transform.up * -0.045f + playerCtrl.currentArrow.transform.right * 0.080f * Mathf.Sign(flag_EndPos.x);
        }else if (whichSmoothFollowEffect == 1)
        {
            targetCamPos = flag_EndPos - dir * 5 +playerCtrl.currentArrow.transform.forward * 1 + playerCtrl.currentArrow.transform.up * -0.1f;
        }else if (whichSmoothFollowEffect == 2)
        {
            targetCamPos = flag_EndPos - dir * 5 +playerCtrl.currentArrow.transform.forward * 1 + playerCtrl.currentArrow.transform.up * 0.04f + playerCtrl.currentArrow.transform.right * 0.20f * Mathf.Sign(flag_EndPos.x);
        }

		cam.transform.position = targetCamPos;
		cam.transform.LookAt(lastAimTargetDir); 

		// Resetting these lets FixedUpdate's slowdown steps fire for this shot.
		time_TurnTobahuanModel = 0f;
		flag_smoothFollowRunOnce = true;
		flag_followDistanceChange = 0;
	}

    public void gravityFollowChangeLayer()
    {
        Camera.main.cullingMask =  1;
    }

	/// <summary>
	/// Puts the camera 0.1 above and 0.5 behind the arrow in world z and aims it 1.5 ahead.
	/// cam_fuzhu's mask is switched again after 0.05 s of scaled time.
	/// </summary>
	public void gravityFollowArrow()
	{
		cam.transform.position = new Vector3(playerCtrl.currentArrow.transform.position.x,
		                                     playerCtrl.currentArrow.transform.position.y + 0.1f,
		                                     playerCtrl.currentArrow.transform.position.z - 0.5f);
		cam.transform.LookAt(new Vector3(playerCtrl.currentArrow.transform.position.x,
		                                 playerCtrl.currentArrow.transform.position.y + 0.05f,
		                                 playerCtrl.currentArrow.transform.position.z + 1.5f));

		changeExcludeLayers ();
        cam_fuzhuCam.cullingMask = 512;
        time_TurnTobahuanModel = 0f;
        Invoke ("normalFollowShowTeXiao",0.05f);
	}

    public void normalFollowPosChange(Vector3 endPos, Vector3 lastAimTargetDir)
    {
		// base on dir
        playerCtrl.currentArrow.transform.position = endPos - (endPos - lastAimTargetDir).normalized * 8;

        flag_followDistanceChange = 0;

		// With the distance reset to 0, the camera starts on the arrow, raised only by forward.y;
		// followArrow then pulls it back.
		cam.transform.position = playerCtrl.currentArrow.transform.position + new Vector3(0, playerCtrl.currentArrow.transform.forward.y + flag_followDistanceChange * 0.3f, -flag_followDistanceChange);
		cam.transform.LookAt(playerCtrl.currentArrow.transform.position + new Vector3(0, playerCtrl.currentArrow.transform.forward.y - 0.05f, playerCtrl.currentArrow.transform.forward.z + 0.1f));

    	changeExcludeLayers ();
        cam_fuzhuCam.cullingMask = 512;

		
        Invoke("normalFollowShowTeXiao", 0.05f);
    }

    private void normalFollowShowTeXiao()
    {
        cam_fuzhuCam.cullingMask = 4608;
    }

	private void followArrow()
	{
	    // Inside FixedUpdate, Time.deltaTime is the fixed step, so after 1 s of follow the camera
	    // is 1 unit back and 0.3 higher.
	    flag_followDistanceChange += Time.deltaTime;
			
		cam.transform.position = playerCtrl.currentArrow.transform.position + new Vector3(0, playerCtrl.currentArrow.transform.forward.y + flag_followDistanceChange * 0.3f, -flag_followDistanceChange);
		cam.transform.LookAt(playerCtrl.currentArrow.transform.position + new Vector3(0, playerCtrl.currentArrow.transform.forward.y - 0.05f, playerCtrl.currentArrow.transform.forward.z + 0.1f));
	}

	/// <summary>
	/// Lerps toward 1.1 by fixedDeltaTime*2. From 0.1 with a step of 0.002, t is 0.004, so the
	/// first call moves 0.1 to 0.104. FixedUpdate copies the value into Time.timeScale only while
	/// it is at most 1.
	/// </summary>
	private void IncreaseTimeScale()
	{
		if (smoothFollow_TimeScale <= 1.1f) {
			smoothFollow_TimeScale = Mathf.Lerp (smoothFollow_TimeScale, 1.1f, Time.fixedDeltaTime * 2);
		}
	}
}

/*
 * Drives the main camera through one shot: it parks at a prepare or begin pose, follows the flying
 * arrow, then drifts toward the target board and reports when it is done. The follow is either
 * direct or a slowed-down cinematic pass. C_GameController calls reset first. Other code starts a
 * shot through normalFollowPosChange, smoothLookPosChangeNew or gravityFollowArrow, and sets
 * bool_CanFollow or bool_smoothFollow. FixedUpdate moves the camera and changes Time.timeScale
 * while the arrow flies. Update handles the return to beginPos, the hit shake and the look at the
 * board, then raises is_FollowOver for C_GameController.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class C_CameraController : MonoBehaviour
{
    public static C_CameraController instance;
    public C_PlayerAnimationController playerCtrl;
    public C_GameController gameCtrl;
    public C_GameSceneUIManager uiCtrl;

    /// <summary>
    /// Set by smoothLookPosChangeNew when the board's x is exactly 0; FixedUpdate then calls
    /// playerCtrl.hideTeXiao as the smooth follow phase starts.
    /// </summary>
    private bool flag_WhetherModelCenterIsZero = false;

    /// <summary>
    /// Unit direction from the aim point to the end point, computed in smoothLookPosChangeNew and
    /// used to place both the arrow and the camera along the flight line.
    /// </summary>
    private Vector3 dir = Vector3.zero;

    private Vector3 beginPos;

    private bool bool_backToBeginPos = false;
    public bool bool_CanFollow;
    public bool bool_LookbahuanModel;
    public bool bool_smoothFollow;
    public GameObject cam;
    public GameObject cam_fuzhu;
    private Camera cam_fuzhuCam;

    private Vector3 flag_EndPos;
    /// <summary>
    /// Grows by deltaTime each fixed step in followArrow; the camera sits this far behind the arrow
    /// and 0.3 times this far above it.
    /// </summary>
    private float flag_followDistanceChange = 0f;
    private bool flag_smoothFollowRunOnce = false;
    private bool flag_StartFollow;
    private Vector3 flag_StartPos;

    private float follow_height;
    public bool is_FollowOver;
    private Vector3 preparePos;
    /// <summary>
    /// Game speed for the smooth follow; FixedUpdate copies it into Time.timeScale only while
    /// bool_smoothFollow is set and the value is at most 1.
    /// </summary>
    public float smoothFollow_TimeScale;
    /// <summary>
    /// Seconds accumulated by judge_FollowOver; set back to 0 whenever a follow starts, so the
    /// board look always counts from zero.
    /// </summary>
    private float time_TurnTobahuanModel;

    private float currentArrowLength;
    /// <summary>
    /// Mirrors the arrow's position and its x and y rotation every fixed step, with z rotation held
    /// at 0, so the look offsets in FixedUpdate use an unrolled frame.
    /// </summary>
    public GameObject currentArrowPos;
    private Vector3 targetCamPos = Vector3.zero;

    /// <summary>
    /// 0, 1 or 2, drawn at random per smooth shot; it picks matching camera offsets in
    /// smoothLookPosChangeNew and look offsets in FixedUpdate.
    /// </summary>
    private int whichSmoothFollowEffect = 0;

    private bool smoothFollowFirstSpeedDownStep = true;
    /// <summary>
    /// Camera and arrow positions recorded every fixed step before flag_StartFollow turns on, so
    /// they hold the start point of smoothFollowArrowNew's interpolation.
    /// </summary>
    private Vector3 camposStep2 = Vector3.zero;
    private Vector3 arrowposStep2 = Vector3.zero;
    private float disValueFirstSpeedDownStep;


    public int currentScore;
    public int currentArrowScore;
    public int moreThan_10RingsCount;
    public int moreThan_9RingsCount;
    public int hit_TheBullEyeCount;
    public bool flag_hit10Rings;
    public bool flag_hit9Rings;
    public bool flag_hitBullEye;

    /// <summary>
    /// Captured only by remberPos; the shake offsets are added to it.
    /// </summary>
    private Vector3 originPosition;
    public float shake_Range;
    private Animation _animation;

    private MotionBlur motionBlur_01;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Puts the camera in its prepare pose and clears all follow state and score counters. Order
    /// matters: preparePos must be set before backToPreparePosition. cam_fuzhuCam and motionBlur_01
    /// must also be fetched before resetExcludeLayers and the final blur disable use them.
    /// </summary>
    public void reset()
    {
        preparePos = new Vector3(2f, 1.5f, -13f);
        // beginPos z is -9.9 when GameDate.jueSeEquipped is 0, and -9.7 for any other value.
        if (GameDate.jueSeEquipped == 0)
        {
            beginPos = new Vector3(0, 1.62f, -9.9f);
        }
        else
        {
            beginPos = new Vector3(0, 1.62f, -9.7f);
        }
        backToPreparePosition ();
        follow_height = 0.07f;

        bool_LookbahuanModel = false;
        bool_CanFollow = false;
        is_FollowOver = false;
        time_TurnTobahuanModel = 0f;
        bool_backToBeginPos = false;
        bool_smoothFollow = false;
        flag_StartFollow = false;
        flag_smoothFollowRunOnce = false;
        smoothFollow_TimeScale = 1f;

        currentScore = 0;
        moreThan_9RingsCount = 0;
        moreThan_10RingsCount = 0;
        hit_TheBullEyeCount = 0;
        flag_hitBullEye = false;
        flag_hit10Rings = false;
        flag_hit9Rings = false;

        if (motionBlur_01 == null) {
            motionBlur_01 =  cam.transform.GetComponent<MotionBlur> ();
        }

        cam_fuzhuCam = cam_fuzhu.GetComponent<Camera> ();

        resetExcludeLayers ();

        if (_animation == null) {
            _animation = this.transform.GetComponent<Animation> ();
        }

        smoothFollowFirstSpeedDownStep = true;

        motionBlur_01.enabled = false;
    }

    public void resume()
    { }

    public void retry()
    { }

    // используется для анимации, должен запускаться каждый кадр 
    void Update()
    {
        if (GameState.state != GameState.State.Pause)
        {
            // Keeps cam_fuzhu on cam's pose before any branch below moves cam; the shake branch
            // then sets both positions itself.
            cam_fuzhu.transform.position = cam.transform.position;
            cam_fuzhu.transform.eulerAngles = cam.transform.eulerAngles;

            if ( bool_backToBeginPos)
            {
                // Each frame closes a deltaTime*10 fraction of the remaining gap, about a sixth at
                // 60 frames per second, so the approach slows near the end. The 0.01 check ends it
                // and hands back to gameCtrl.CameraResetToBeginPos, which resumes the board and
                // the UI time part.
                cam.transform.position = new Vector3(
                    Mathf.Lerp(cam.transform.position.x,beginPos.x , Time.deltaTime * 10),
                    Mathf.Lerp(cam.transform.position.y, beginPos.y, Time.deltaTime * 10),
                    Mathf.Lerp(cam.transform.position.z, beginPos.z, Time.deltaTime * 10));
                cam.transform.rotation = Quaternion.Euler(0, 0, 0);

                if (Vector3.Distance(cam.transform.position, beginPos) <= 0.01f)
                {
                    gameCtrl.CameraResetToBeginPos();
                    bool_backToBeginPos = false;
                }
            }

            // While the "shake_cam" clip plays, both cameras sit at originPosition, raised by
            // shake_Range and shifted sideways by 0.4 times that; remberPos must run before the
            // shake so originPosition is current.
            if (_animation.IsPlaying("shake_cam"))
            {
                cam.transform.position = new Vector3(originPosition.x + shake_Range*0.4f, originPosition.y + shake_Range, originPosition.z);
                cam_fuzhu.transform.position = new Vector3(originPosition.x + shake_Range*0.4f, originPosition.y + shake_Range, originPosition.z);
            }
            
            else if (bool_LookbahuanModel)
            {
                // The board look lasts until more than 3 seconds of deltaTime have accumulated;
                // then is_FollowOver is raised for C_GameController.Update and this branch stops.
                // Until then the follow flags are cleared every frame so FixedUpdate stops moving
                // the camera.
                resetExcludeLayers ();
                if (judge_FollowOver(3f))
                {
                    is_FollowOver = true;
                    bool_LookbahuanModel = false;
                    return;
                }
                
                lookAtToBahuanModel();
                bool_CanFollow = false;               
                bool_smoothFollow = false;
                flag_StartFollow = false;
            }
        }
    }

    //used for move;and control the speed
    void FixedUpdate()
    {
        if (GameState.state != GameState.State.Pause)
        {
            if (playerCtrl.currentArrow != null)
            {
                currentArrowPos.transform.position = playerCtrl.currentArrow.transform.position;
                currentArrowPos.transform.eulerAngles =
                    new Vector3(playerCtrl.currentArrow.transform.eulerAngles.x, playerCtrl.currentArrow.transform.eulerAngles.y, 0f);
            }
            // fixedDeltaTime is scaled with timeScale so physics keeps 50 steps per real second;
            // at 0.2 each step advances 0.004 s of game time.
            if (bool_smoothFollow && smoothFollow_TimeScale <= 1)
            {
                Time.timeScale = smoothFollow_TimeScale;
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
            }

            // Two slow-down stages, taken once per smooth shot, compare the arrow's distance to
            // flag_EndPos with the camera's. The first stage gives 0.2 speed, the slow clip and
            // the auxiliary mask, and fires within the camera distance plus
            // disValueFirstSpeedDownStep. The second gives 0.1 speed within plus 1.3, and clears
            // flag_smoothFollowRunOnce.
            if (flag_smoothFollowRunOnce && bool_smoothFollow && playerCtrl.flag_arrowHasHide)
            {
                if (smoothFollowFirstSpeedDownStep && Vector3.Distance(flag_EndPos, playerCtrl.currentArrow.transform.position) <= Vector3.Distance(flag_EndPos, targetCamPos) + disValueFirstSpeedDownStep )
                {
                    smoothFollow_TimeScale = 0.2f;
                    Time.timeScale = smoothFollow_TimeScale;
                    Time.fixedDeltaTime = 0.02f * Time.timeScale;
                    cam_fuzhuCam.cullingMask = 0X1200;
                    AudioCtroller.instance.playClip(AudioName.ArrowShootSlow);
                    smoothFollowFirstSpeedDownStep = false;
                }
                if (Vector3.Distance(flag_EndPos, playerCtrl.currentArrow.transform.position) <= Vector3.Distance(flag_EndPos, targetCamPos) +1.3f)
                {
                    smoothFollow_TimeScale = 0.1f;
                    Time.timeScale = smoothFollow_TimeScale;
                    Time.fixedDeltaTime = 0.02f * Time.timeScale;
                    flag_smoothFollowRunOnce = false;
                }
            }

            // Once the 0.1 stage is set and the arrow is within 1 unit beyond the camera's
            // distance to the end, the "timeScaleToHigh" clip is played; this check repeats every
            // fixed step while it holds.
            if (bool_smoothFollow && Time.timeScale == 0.1f && Vector3.Distance(flag_EndPos, playerCtrl.currentArrow.transform.position) <= Vector3.Distance(flag_EndPos, targetCamPos) + 1f)
            {
                _animation.Play("timeScaleToHigh"); 					
            }

        if (GameState.state == GameState.State.ChallengeLevel || GameState.state == GameState.State.Tutorial)
        {
            // Direct follow: the camera trails the arrow while the arrow is at least 1.3 units
            // short of the board in z, and from 1 unit short the layers are reset.
            if (bool_CanFollow)
            {
                if (playerCtrl.currentArrow.transform.position.z <= gameCtrl._model.transform.position.z - 1.3f)
                {
                    is_FollowOver = false;
                    time_TurnTobahuanModel = 0f;
                    followArrow();
                }

            }
            if (bool_CanFollow)
            {
                if (playerCtrl.currentArrow.transform.position.z >= gameCtrl._model.transform.position.z - 1f)
                {
                    resetExcludeLayers(); 					
                }
            }

            if (bool_smoothFollow)
            {
                // Until the arrow passes the camera, the camera stays put and only turns toward a
                // point 0.94 or 0.97 arrow lengths along the arrow's forward axis, with small
                // per-effect offsets. When the arrow is 0.3 closer to the end than the camera, the
                // follow phase starts.
                if (!flag_StartFollow)
                {
                        if (Vector3.Distance(flag_EndPos, playerCtrl.currentArrow.transform.position) > Vector3.Distance(flag_EndPos, targetCamPos) - 0.3f)
                        {
                            if (whichSmoothFollowEffect == 0)
                            {
                                cam.transform.rotation = Quaternion.LookRotation(currentArrowPos.transform.position + currentArrowPos.transform.forward * currentArrowLength * 0.94f + currentArrowPos.transform.right * -0 * Mathf.Sin(flag_EndPos.x) - cam.transform.position);
                            }else if (whichSmoothFollowEffect == 1)
                            {
                                cam.transform.rotation = Quaternion.LookRotation(currentArrowPos.transform.position + currentArrowPos.transform.forward * currentArrowLength* 0.97f + currentArrowPos.transform.up * 0.05f + currentArrowPos.transform.right * 0.01f *  Mathf.Sin(flag_EndPos.x) - cam.transform.position);
                            }else if (whichSmoothFollowEffect == 2)
                            {
                                cam.transform.rotation = Quaternion.LookRotation(currentArrowPos.transform.position + currentArrowPos.transform.forward * currentArrowLength* 0.97f + currentArrowPos.transform.up * -0.02f + currentArrowPos.transform.right * 0.05f * Mathf.Sin(flag_EndPos.x) - cam.transform.position);
                            }
                            camposStep2 = cam.transform.position;
                            arrowposStep2 = playerCtrl.currentArrow.transform.position;
                        }
                    else if (Vector3.Distance(flag_EndPos, playerCtrl.currentArrow.transform.position) <=
                             Vector3.Distance(flag_EndPos, targetCamPos) - 0.3f)
                        {
                            AudioCtroller.instance.stopClip(AudioName.ArrowShootSlow);

                            flag_StartFollow = true;
                            if (flag_WhetherModelCenterIsZero)
                            {
                                playerCtrl.hideTeXiao();
                            }
                        }
                }
                else
                {
                    // After the switch, the camera moves with the arrow until the arrow's z passes
                    // the board's z, and layers are reset from 1.3 short of the end point.
                    if (playerCtrl.currentArrow.transform.position.z <= gameCtrl._model.transform.position.z )
                    {
                      
                        smoothFollowArrowNew();

                    }
                    if (playerCtrl.currentArrow.transform.position.z >= flag_EndPos.z - 1.3f) {

                        resetExcludeLayers ();

                    }
                }

            }

        }
        }
    }


    /// <summary>
    /// Adds deltaTime and returns false while the total is at most time; with time 3 it first
    /// returns true on the frame after the total exceeds 3.
    /// </summary>
    private bool judge_FollowOver( float time ) {
		 if(time_TurnTobahuanModel <= time ) {
			 time_TurnTobahuanModel += Time.deltaTime;
			 return false;
		 }
		 return true;
	}

    public void remberPos()
    {
        originPosition = cam.transform.position;
    }

    public void backToBeginPos()
    {
        bool_backToBeginPos = true;
    }

    /// <summary>
    /// Depends on preparePos, which reset sets.
    /// </summary>
    public void backToPreparePosition()
    {
        cam.transform.localPosition = preparePos;
        cam.transform.rotation = Quaternion.Euler(0, 335, 0);
    }

    /// <summary>
    /// Snaps straight to beginPos, while backToBeginPos eases there over several frames.
    /// </summary>
    public void changePosition()
    {
        cam.transform.localPosition = beginPos;
        cam.transform.rotation = Quaternion.Euler(0,0 , 0);
    }

    /// <summary>
    /// Blur turns on only when GameDate flags the device as not small and good; resetExcludeLayers
    /// turns it off again.
    /// </summary>
    public void enableMotionBlur()
    {
        if (GameDate.smallPhone == false && GameDate.goodPhone == true) {
            motionBlur_01.enabled = true;
            motionBlur_01.blurAmount = 0.7f;
        }
    }

    /// <summary>
    /// The auxiliary mask is left alone during a smooth follow because FixedUpdate sets it at the
    /// first slow-down stage.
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
    /// Called from several places, some of them every fixed step, and each call queues another
    /// IgnoreTrailLayer. Invoke runs on scaled time, so at 0.1 speed the 0.2 s delay lasts 2 real
    /// seconds.
    /// </summary>
    public void resetExcludeLayers()
    {
        motionBlur_01.blurAmount = 0;
        motionBlur_01.enabled = false;
        Camera.main.cullingMask = 2561;
        cam_fuzhuCam.cullingMask = 4096;
        Invoke("IgnoreTrailLayer", 0.2f);
    }

    /// <summary>
    /// int.MinValue leaves only the highest bit set in the auxiliary camera's mask.
    /// </summary>
    void IgnoreTrailLayer()
    {
        cam_fuzhuCam.cullingMask = int.MinValue;
    }

    /// <summary>
    /// Eases toward a point 2 units in front of the board in z. It moves more slowly in z (rate
    /// 0.7) than in x and y, and turns gradually to face the board.
    /// </summary>
    private void lookAtToBahuanModel()
    {
        cam.transform.position = new Vector3(
            Mathf.Lerp(cam.transform.position.x, gameCtrl._modelController.GetBaHuanBan().position.x, Time.deltaTime *1f) ,
            Mathf.Lerp(cam.transform.position.y, gameCtrl._modelController.GetBaHuanBan().position.y, Time.deltaTime *1f) ,
            Mathf.Lerp(cam.transform.position.z, gameCtrl._modelController.GetBaHuanBan().position.z - 2,                 Time.deltaTime * 0.7f));
        cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation,
            Quaternion.LookRotation(gameCtrl._modelController. GetBaHuanBan().position - cam.transform.position),
            Time.deltaTime);
    }

    /// <summary>
    /// Ends a shot: restores normal speed, stops both follow modes, and plays the hit sound and
    /// shake. It copies the score counters into GameDate, where
    /// C_GameController.judgeWhetherPassCurrentLevel reads currentScoreGet.
    /// </summary>
    public void shakeCameraNormalLevel() {
      
        smoothFollow_TimeScale = 1f;
        Time.timeScale = smoothFollow_TimeScale;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        bool_CanFollow = false;
        bool_smoothFollow = false;

        if (flag_hitBullEye) {
            AudioCtroller.instance.playClip (AudioName.ArrowHitBullEye);
        } else {
            AudioCtroller.instance.playClip (AudioName.ArrowHitBull);
        }
        _animation.Play("shake_cam");
        GameDate.currentScoreGet = currentScore;
        GameDate.hit_The_Bull_Eye = hit_TheBullEyeCount;
        GameDate.more_Than_10_Rings = moreThan_10RingsCount;
        GameDate.more_Than_9_Rings = moreThan_9RingsCount;
        resetExcludeLayers();
        uiCtrl.ShowScoreCurrentArrowShootGet(currentArrowScore);
        uiCtrl.ChangeScore();
    }

    /// <summary>
    /// percent is the arrow's progress in z from arrowposStep2 to one arrow length short of
    /// flag_EndPos. The camera moves the same fraction from camposStep2 toward flag_EndPos in x and
    /// y, and toward 1.7 units short of it in z. For example, a start z of 0, a goal z of 10 and an
    /// arrow at 5 give 0.5, halfway.
    /// </summary>
    void smoothFollowArrowNew() {
        if (flag_followDistanceChange <= 0.1f)
        {
            flag_followDistanceChange += Time.deltaTime * 0.2f;
        }

        float percent = (playerCtrl.currentArrow.transform.position.z - arrowposStep2.z) /
                        ((flag_EndPos - dir * currentArrowLength).z - arrowposStep2.z);
                    cam.transform.position = new Vector3(
                        (flag_EndPos.x - camposStep2.x) * percent + camposStep2.x,
                        (flag_EndPos.y - camposStep2.y) * percent + camposStep2.y,
                        ((flag_EndPos - dir * 1.7f).z - camposStep2.z) * percent + camposStep2.z
                    );
    }

    /// <summary>
    /// Sets up a smooth shot, but does not set bool_smoothFollow, which the FixedUpdate branches
    /// also need.
    /// </summary>
    public void smoothLookPosChangeNew(Vector3 endPos, Vector3 lastAimTargetDir) {

        smoothFollowFirstSpeedDownStep = true;
        // The arrow length is the z size of its renderer's world-space bounds.
        currentArrowLength = playerCtrl.currentArrow.GetComponent<Renderer>().bounds.size.z;

        changeExcludeLayers();

        flag_StartPos = lastAimTargetDir;
        flag_EndPos = endPos;

        if (gameCtrl._modelController.GetBaHuanBan().position.x == 0)
        {
            flag_WhetherModelCenterIsZero = true;
        }
        else {
            flag_WhetherModelCenterIsZero = false;
        }

        // An end x of 3 gives 1.7 + (3 - 1) * 0.2 = 2.1; any x between -1 and 1 gives 1.7.
        if (Mathf.Abs(flag_EndPos.x) <= 1)
        {
            disValueFirstSpeedDownStep = 1.7f;
        }
        else {
            disValueFirstSpeedDownStep = 1.7f + (Mathf.Abs(flag_EndPos.x) - 1)*0.2f/1f;
        }

        dir = (flag_EndPos - flag_StartPos).normalized;

        // Moves the arrow 8 units back from the end point along dir, so every smooth shot starts
        // from the same distance.
        playerCtrl.currentArrow.transform.position = flag_EndPos - dir * 8;

        // Effect 0 has a 70% chance; otherwise effects 2 and 1 take 15% each.
        if (MathUtil.isProbalityTrue(0.7f))
        {
            whichSmoothFollowEffect = 0;
        }
        else {
            if (MathUtil.isProbalityTrue(0.5f))
            {
                whichSmoothFollowEffect = 2;
            }
            else {
                whichSmoothFollowEffect = 1;
            }
        }

        // The camera starts 5 units back from the end along dir, shifted 1 along the arrow's
        // forward axis and slightly up or down. For effects 0 and 2, the sideways shift follows
        // the sign of the end x.
        if (whichSmoothFollowEffect == 0) {
            targetCamPos = flag_EndPos - dir * 5f + playerCtrl.currentArrow.transform.forward *1f + playerCtrl.currentArrow.transform.up * -0.045f + playerCtrl.currentArrow.transform.right * 0.08f * Mathf.Sign(flag_EndPos.x);
        }
        if (whichSmoothFollowEffect == 1) {
            targetCamPos = flag_EndPos - dir * 5f + playerCtrl.currentArrow.transform.forward * 1f + playerCtrl.currentArrow.transform.up * -0.1f;
        }
        if (whichSmoothFollowEffect == 2) {
            targetCamPos = flag_EndPos - dir * 5f + playerCtrl.currentArrow.transform.forward * 1f + playerCtrl.currentArrow.transform.up * 0.04f+ playerCtrl.currentArrow.transform.right * 0.2f * Mathf.Sign(flag_EndPos.x);
        }
        cam.transform.position = targetCamPos;
        cam.transform.LookAt(lastAimTargetDir);
  
        time_TurnTobahuanModel = 0f;

        // Arms the one-time slow-down stages in FixedUpdate.
        flag_smoothFollowRunOnce = true;
        flag_followDistanceChange = 0;

    }

	public void gravityFollowChangeLayer() {
		Camera.main.cullingMask = 1;
	}

	/// <summary>
	/// Places the camera once, 0.5 behind and 0.1 above the arrow, looking 1.5 ahead;
	/// normalFollowShowTeXiao changes the auxiliary mask again 0.05 s later.
	/// </summary>
	public void gravityFollowArrow() {
		cam.transform.position = new Vector3 (playerCtrl.currentArrow.transform.position.x, playerCtrl.currentArrow.transform.position.y + 0.1f,
			                    playerCtrl.currentArrow.transform.position.z - 0.5f);
		cam.transform.LookAt (new Vector3 (playerCtrl.currentArrow.transform.position.x, playerCtrl.currentArrow.transform.position.y + 0.05f,
			              playerCtrl.currentArrow.transform.position.z + 1.5f));
		changeExcludeLayers();
        cam_fuzhuCam.cullingMask = 512;
        time_TurnTobahuanModel = 0f;
        Invoke ("normalFollowShowTeXiao", 0.05f);
	}

    /// <summary>
    /// Moves the arrow 8 units back from endPos. With the distance at 0, the camera starts offset
    /// from the arrow only by its forward y, and followArrow then pulls it back.
    /// </summary>
    public void normalFollowPosChange(Vector3 endPos, Vector3 lastAimTargetDir) {

          playerCtrl.currentArrow.transform.position = endPos - (endPos - lastAimTargetDir).normalized * 8;
          flag_followDistanceChange = 0;
          cam.transform.position = playerCtrl.currentArrow.transform.position + new Vector3(0, playerCtrl.currentArrow.transform.forward.y + flag_followDistanceChange * 0.3f, -flag_followDistanceChange);
          cam.transform.LookAt( playerCtrl.currentArrow.transform.position + new Vector3(0, playerCtrl.currentArrow.transform.forward.y  -0.05f,
              playerCtrl.currentArrow.transform.forward.z + 0.1f));

          changeExcludeLayers();
          cam_fuzhuCam.cullingMask = 512;
          Invoke ("normalFollowShowTeXiao", 0.05f);

    }

    void normalFollowShowTeXiao()
    {
           cam_fuzhuCam.cullingMask = 0X1200;
    }

    /// <summary>
    /// After one second of game time, the camera is 1 unit farther back and 0.3 higher than at the
    /// start. The look point adds the arrow's forward components as world offsets.
    /// </summary>
    void followArrow()
    {
        flag_followDistanceChange += Time.deltaTime;
        cam.transform.position = playerCtrl.currentArrow.transform.position + new Vector3(0, playerCtrl.currentArrow.transform.forward.y + flag_followDistanceChange * 0.3f, -flag_followDistanceChange);
        cam.transform.LookAt(playerCtrl.currentArrow.transform.position + new Vector3(0, playerCtrl.currentArrow.transform.forward.y  -0.05f,
               playerCtrl.currentArrow.transform.forward.z + 0.1f));
    }

    /// <summary>
    /// Eases smoothFollow_TimeScale toward 1.1 while it is at most 1.1; FixedUpdate no longer
    /// applies it once it exceeds 1.
    /// </summary>
    void IncreaseTimeScale()
    {
        if (smoothFollow_TimeScale <= 1.1f)
        {
            smoothFollow_TimeScale = Mathf.Lerp(smoothFollow_TimeScale, 1.1f, Time.fixedDeltaTime * 2);
        }
    }
}                                

/*
 * A MonoBehaviour singleton drives one player model through a shot: an opening pose, aiming by
 * moving a tagged "Target" object that the player faces, the "lagong" and "shejian" clips, and
 * scoring the release by raycasting from the camera through the bow's "sign" child. reset() builds
 * the model, finds the "gong" and "jian" children, rolls the wind and arms every per-shot flag.
 * Update() then moves PlayerState from Prepare to Play to Over, and nextArrow() re-arms for the
 * next shot. These steps share many flags, so call reset() before the first Update() that reaches
 * Prepare, because _animation, gongObj and arrowModeShowObj are filled there.
 */
using UnityEngine;
using System;

/// <summary>
/// Other scripts reach this object through the static instance. Its state is spread over the flags
/// declared at the bottom, which Update(), the judge methods and hideArrow() read and write in
/// turn.
/// </summary>
public class PlayerAnimationCtroller : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so if several copies exist, the last one to wake is the one other scripts see.
    /// </summary>
    public static PlayerAnimationCtroller instance;
    public CameraController         camCtrl;

    public GameController           gameCtrl;
    public GameSceneUIManager       uiCtrl;
    /// <summary>
    /// Indexed by GameDate.jueSeEquipped, but only when reset() first creates the player.
    /// </summary>
    public GameObject[]             playerPrefab;
    /// <summary>
    /// Created once in reset() and reused afterwards, so changing jueSeEquipped later does not swap
    /// the model.
    /// </summary>
    public GameObject               player;
    /// <summary>
    /// Parent for the arrow clones that hideArrow() spawns, so they survive the per-shot model
    /// being hidden.
    /// </summary>
    public Transform                arrowStorage;
    /// <summary>
    /// Cached from the player in reset(). playClip() drives every clip through it.
    /// </summary>
    private Animation               _animation;

    /// <summary>
    /// Only one of the two wind objects is active at a time. ShowWindEffect(0) shows this one, for
    /// negative wind.
    /// </summary>
    public GameObject               windToLeft;
    public GameObject               windToRight;

    void Awake()
    {
        instance = this;
        // With multi-touch off, only one touch is reported, so every Input.GetTouch(0) and
        // Input.touches[0] read below refers to the same finger.
        Input.multiTouchEnabled = false;
        // The "Target" object must exist when the scene loads. reset(), randomPostion() and
        // UpdateArrowDirection() all move it without a null check.
        targetCube = GameObject.FindGameObjectWithTag("Target");
    }

    /// <summary>
    /// Fills gongObj with GameDate.GongCount children found at "Root_M/gong/gong1", "gong2" and so
    /// on, using a 1-based suffix. A missing child makes Find return null, and reading .gameObject
    /// then throws.
    /// </summary>
    private void findGong()
    {
        gongObj = new GameObject[GameDate.GongCount];
       
        for (int i = 0; i < GameDate.GongCount;i++ )
        {
            gongObj[i] = player.transform.Find("Root_M/gong/" + "gong" + (i + 1)).gameObject;
        }
    }

    /// <summary>
    /// Same lookup as findGong, for "Root_M/jian/jianN". Index i in arrowModeShowObj must line up
    /// with GameDate.arrowEquipped and with arrowObj.
    /// </summary>
    private void findArrow()
    {
        arrowModeShowObj = new GameObject[GameDate.ArrowCount];
        for (int i = 0; i < GameDate.ArrowCount; i++)
        {
            arrowModeShowObj[i] = player.transform.Find("Root_M/jian/" + "jian" + (i + 1)).gameObject;
        }
    }

    /// <summary>
    /// Puts the player, the animation, the aim target and all per-shot flags back to the start of a
    /// round. It rolls new wind and shows the equipped bow, then holds either the opening pose
    /// (first scene) or the idle loop until Update() starts it.
    /// </summary>
    public void reset()
    {
        // Looked up once. Update() casts from this camera to set buttonFocus.
        if(ui_cam == null)
        {
            ui_cam = GameUtility.FindDeepChild<Camera>(uiCtrl.gameObject, "Camera");
        }
		// Only the first call creates the model. The child lookups run with it, so gongObj and
		// arrowModeShowObj exist from then on.
		if(player == null) {
			player = Instantiate (playerPrefab [GameDate.jueSeEquipped]);
			player.transform.parent			= transform;
			// The x of -0.17 matches the x the aim target is reset to and the centre
			// randomPostion() sways around, so the player starts facing straight at it.
			player.transform.localPosition	= new Vector3 (-0.17f, 0f, -10f);
			player.transform.eulerAngles	= Vector3.zero;

			findGong();
			findArrow();
		}
        else if (GameDate.jueSeEquipped == 0)
        {
            player.transform.Find("shengzi").gameObject.SetActive(true);
        }

        if (_animation == null)
        {
            _animation = player.GetComponent<Animation>();
        }
        // Speed 0 is the signal Update()'s Prepare branch uses to restart the current clip at
        // speed 1.
        animationSpeed = 0f;
        _animation.Stop();

        shejianpossPlayOver = false;

        lagongPlayOver = false;
        during_lagong = false;
        during_shejian = false;
        shejianPlayOver = false;
        lagongEventPlayOver = false;

        // The arrow must travel this far in local z past the player before Update() swaps in the
        // flying clone through hideArrow().
        distanceCanChangeArrow = 5f;

        // 0 means the first release has not happened. Update() raises it to 1 on release and
        // starts the "lagong" stage.
        touchCount = 0;
        gongShowWhich = GameDate.gongEquipped;

        // Wind must be rolled before changeArrow() runs, because changeArrow() turns
        // wind_forceRange into wind_WorkForce.
        changeWindRange();
        changeGong();

        // On the first scene the "shejianposs" clip is loaded at speed 0 with every arrow model
        // hidden. Update() later plays it and shows the arrow when it ends or when the player
        // taps.
        if (flag_firstStartScene)
        {
            PlayerAnimationClip.name = PlayerAnimationClip.Name.shejianposs;
            playClip();
            animationSpeed = 0f;
            hideAllArrows();
        }
        else
        {
            // On later rounds the equipped arrow is shown at once and "huxi" is queued at speed 0.
            // Update()'s Prepare branch restarts it at speed 1.
            changeArrow();
            PlayerAnimationClip.name = PlayerAnimationClip.Name.huxi;
            playClip();
        }

        flag_SmoothFollowState = false;

        // These are the sway centre randomPostion() lerps toward until its next random pick.
        fudong_AngleX = -0.17f;
        fudong_AngleY = 0f;

        targetCube.transform.position = new Vector3(-0.17f, 0f, -8f);
        timeToZero = false;
        // Allows exactly one judgeRings() scoring for the coming shot.
        flag_scoreJudgeAddOnce = true;
        player.transform.eulerAngles = new Vector3(0f,0f,0f);
        player_FingerMoveRot = player.transform.eulerAngles;
        // Stays true unless judgeRings() scores a ring. In hideArrow() it decides whether the
        // clone's collider becomes a trigger.
        flag_hideCollider = true;

        flag_arrowHasHide = false;
        // Re-opens the per-frame raycast judgment block in Update().
        flag_JudgeOnce = false;
    }

    /// <summary>
    /// Only a round idling on "huxi" is restarted, looping at speed 1. Any other clip is left as it
    /// is.
    /// </summary>
    public void resume()
    {
        // CompareTo on the enum returns 0 only when the stored clip equals huxi.
        if(PlayerAnimationClip.name.CompareTo(PlayerAnimationClip.Name.huxi) == 0)
        {
            _animation.wrapMode = WrapMode.Loop;
            _animation["huxi"].speed = 1f;
            _animation.Play("huxi");
        }

    }

    public void pause()
    {
    }

    /// <summary>
    /// A retry is a full reset(). Wind, bow and arrow are re-read from GameDate.
    /// </summary>
    public void retry()
    {
        reset();
    }

    /// <summary>
    /// Re-arms for another shot without the opening pose. touchCount starts at 1, so the next touch
    /// goes straight to the "lagong" stage in Update().
    /// </summary>
    public void nextArrow()
    {
        // Restores normal time in case it was changed while the previous arrow was flying.
        Time.timeScale = 1f;
        animationSpeed = 0f;

        lagongPlayOver = false;
        during_lagong = false;
        during_shejian = false;
        shejianPlayOver = false;
        lagongEventPlayOver = false;

        // Skipping the 0 stage means no extra tap is needed before pulling.
        touchCount = 1;

        changeWindRange();
        changeArrow();
       
        // "lagong" is loaded at speed 0 so it holds its first frame. Update()'s "!lagongPlayOver
        // && animationSpeed <= 0" test then starts it on the next touch.
        PlayerAnimationClip.name = PlayerAnimationClip.Name.lagong;
        playClip();

        flag_SmoothFollowState = false;

        fudong_AngleX = -0.17f;
        fudong_AngleY = 0f;
        targetCube.transform.position = new Vector3(-0.17f, 0f, -8f);
        timeToZero = false;
        flag_scoreJudgeAddOnce = true;

        uiCtrl.ShowPauseBtn();

        player.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        player_FingerMoveRot = player.transform.eulerAngles;

        // The camera's ring-hit flags carry over from the previous arrow unless cleared here,
        // before judgeRings() may set them again.
        camCtrl.flag_hitBullEye = false;
        camCtrl.flag_hit10Rings = false;
        camCtrl.flag_hit9Rings = false;

        // Going straight to Play bypasses Update()'s Prepare branch, which would spawn a new
        // model.
        PlayerState.state = PlayerState.State.Play;
        flag_hideCollider = true;
        flag_arrowHasHide = false;
        flag_JudgeOnce = false;
    }

    /// <summary>
    /// Shows only the model at GameDate.arrowEquipped and caches its ArrowModelShow. It then turns
    /// the signed wind into the x offset applied to the hit point. The result is sign(wind) times
    /// max(|wind| minus the arrow's reduction, 0), divided by 20. For example, wind -3.5 with arrow
    /// 2 (reduction 2) gives -(3.5 - 2) / 20 = -0.075.
    /// </summary>
    public void changeArrow()
    {
        // arrowEquipped must be a valid index into arrowModeShowObj, or the element access below
        // throws.
        arrowShowWhich = GameDate.arrowEquipped;
        for (int i = 0; i < arrowModeShowObj.Length; i++)
        {
            if (i != arrowShowWhich)
            {
                arrowModeShowObj[i].SetActive(false);
            }
            else
            {
                arrowModeShowObj[i].SetActive(true);
            }
        }
        currentArrow = (arrowModeShowObj[arrowShowWhich].GetComponent<ArrowModelShow>());

        // The reduction grows with the arrow index: 0, 1, 2, 3, then 3.5, 4, 4.5 and 5 for indices
        // 4 to 7. Any other index keeps the previous value.
        switch (arrowShowWhich)
        {
            case 0:
                arrow_ReduceWindForce = 0;
                break;
            case 1:
                arrow_ReduceWindForce = 1f;
                break;
            case 2:
                arrow_ReduceWindForce = 2f;
                break;
            case 3:
                arrow_ReduceWindForce = 3f;
                break;
            case 4:
                arrow_ReduceWindForce = 1f + 2.5f;
                break;
            case 5:
                arrow_ReduceWindForce = 2f + 2.0f;
                break;
            case 6:
                arrow_ReduceWindForce = 2.5f + 2;
                break;
            case 7:
                arrow_ReduceWindForce = 3f + 2.0f;
                break;
            default:
                break;
        }

        // The sign of the wind is kept, only its size is cut. A reduction at least as large as the
        // wind, such as arrow 7 (5) against wind 4.9, gives exactly 0.
        if (wind_forceRange > 0)
        {
            if ((Mathf.Abs(wind_forceRange) - arrow_ReduceWindForce) > 0)
            {
                wind_WorkForce = (Mathf.Abs(wind_forceRange) - arrow_ReduceWindForce) / 20f;
            }
            else
            {
                wind_WorkForce = 0;
            }
        }
        else if (wind_forceRange < 0)
        {
            if ((Mathf.Abs(wind_forceRange) - arrow_ReduceWindForce) > 0)
            {
                wind_WorkForce = -(Mathf.Abs(wind_forceRange) - arrow_ReduceWindForce) / 20f;
            }
            else
            {
                wind_WorkForce = 0;
            }
        }
        else
        {
            wind_WorkForce = 0;
        }
    }

    /// <summary>
    /// Used only for the opening pose, when no arrow should show until the pose ends.
    /// </summary>
    private void hideAllArrows()
    {
        for (int i = 0; i < arrowModeShowObj.Length; i++)
        {
            arrowModeShowObj[i].SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the visible arrow model for a free clone of arrowObj[arrowShowWhich]. The clone is
    /// placed where the sign was at release and rotated by the angles the judge methods stored,
    /// then currentArrow points at the clone. Update() calls this once per shot, when the arrow has
    /// travelled far enough, and the state then becomes Over.
    /// </summary>
    public void hideArrow()
    {
        if (currentArrow != null)
        {
            currentArrow.hide();
        }

        GameObject zhunxingClone = Instantiate(arrowObj[arrowShowWhich], rem_ZhunXingPos, Quaternion.Euler(aim_AngleX, aim_AngleY, 0));

        zhunxingClone.transform.parent = arrowStorage;
        currentArrow = zhunxingClone.GetComponent<Arrow>();
        flag_arrowHasHide = true;
        // Both counters stop at zero and never go negative.
        if (gameCtrl.arrow_InitCount != 0) gameCtrl.arrow_InitCount--;
        if (gameCtrl.arrow_MaxCount != 0) gameCtrl.arrow_MaxCount--;

        // On the last arrow, a shot that scored a ring (flag_hideCollider already false) switches
        // to the smooth follow camera in Update().
        if (gameCtrl.arrow_InitCount == 0 || gameCtrl.arrow_MaxCount == 0)
        {
            if (!flag_hideCollider)
            {
                flag_SmoothFollowState = true;
            }
        }
        // A shot that scored no ring leaves flag_hideCollider true, so the clone's MeshCollider is
        // made a trigger.
        if (flag_hideCollider)
        {
            zhunxingClone.GetComponent<MeshCollider>().isTrigger = true;
        }

        // The first shot in tutorial or first-play mode ends the teaching overlay. The first-play
        // flag is saved false, so this runs for first play only once.
        if (GameDate.isTutorial || GameDate.firstPlay)
        {
            if (GameDate.firstPlay)
            {
                GameDate.saveFirstPlay(false);
            }
            uiCtrl.HideTeacingUI();
        }
    }

    /// <summary>
    /// Activates gongObj[gongShowWhich] and hides the rest. Its "sign" child becomes zhunxingObj,
    /// the point the scoring ray passes through and where the released arrow spawns. Each bow model
    /// therefore needs a "sign" child.
    /// </summary>
    public void changeGong()
    {
        for (int i = 0; i < gongObj.Length; i++)
        {
            if (i != gongShowWhich)
            {
                gongObj[i].SetActive(false);
            }
            else
            {
                gongObj[i].SetActive(true);
                zhunxingObj = gongObj[i].transform.Find("sign").gameObject;
            }
        }
        // Stability depends on the bow, so it is refreshed whenever the bow changes.
        changeGongStability();
    }

    /// <summary>
    /// aimTargetSpeed is 1.0 plus 0.1 per bow index for indices 0 to 5, and other indices keep the
    /// old value. UpdateArrowDirection() multiplies it into its lerp rate, so a higher value makes
    /// the aim follow the drag faster.
    /// </summary>
    public void changeGongStability()
    {
        switch (gongShowWhich)
        {
            case 0:
                aimTargetSpeed = 1f;
                break;
            case 1:
                aimTargetSpeed = 1.1f;
                break;
            case 2:
                aimTargetSpeed = 1.2f;
                break;
            case 3:
                aimTargetSpeed = 1.3f;
                break;
            case 4:
                aimTargetSpeed = 1.4f;
                break;
            case 5:
                aimTargetSpeed = 1.5f;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Forces the highest value any bow gets, 1.5, until changeGongStability() next runs.
    /// </summary>
    public void daoju_stabilityUse()
    {
        aimTargetSpeed = 1.5f;
    }


    public void hideTeXiao()
    {
        ArrowEffectControl.instance.hide();
    }
    /// <summary>
    /// Rolls a signed wind for the current level, reports it to the UI and shows the matching wind
    /// object. Levels up to 10 have no wind. Above that, each band picks a side with probability
    /// 0.5 and a size from a fixed range. The ranges cycle upward: 11 to 15 use 1.1 to 1.9, 16 to
    /// 20 use 2.1 to 3.1, 26 to 33 use 4.1 to 4.9, and 34 to 43 drop back to 0.1 to 0.9. Level 50,
    /// for example, falls in the 2.1 to 2.9 band.
    /// </summary>
    private void changeWindRange()
    {
        // Zero wind hides both wind objects, and changeArrow() then yields a wind_WorkForce of 0.
        if (GameDate.whichLevel <= 10)
        {
            wind_forceRange = 0;
            uiCtrl.ChangeWindForce(true, 0);
            ShowWindEffect(-1);
        }
        else if (GameDate.whichLevel <= 15)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {
                // A positive wind is reported with true and shows windToRight. A negative wind is
                // reported with false and shows windToLeft.
                wind_forceRange = MathUtil.getRandomNum(1.1f, 1.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-1.9f, -1.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 20)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {
                wind_forceRange = MathUtil.getRandomNum(2.1f, 3.1f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-3.1f, -2.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 25)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {
                wind_forceRange = MathUtil.getRandomNum(3.1f, 3.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-3.9f, -3.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 33)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {
                wind_forceRange = MathUtil.getRandomNum(4.1f, 4.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-4.9f, -4.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 43)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {
                wind_forceRange = MathUtil.getRandomNum(0.1f, 0.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-0.9f, -0.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 48)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {
                wind_forceRange = MathUtil.getRandomNum(1.1f, 1.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-1.9f, -1.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 53)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {
                wind_forceRange = MathUtil.getRandomNum(2.1f, 2.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-2.9f, -2.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 58)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {
                wind_forceRange = MathUtil.getRandomNum(3.1f, 3.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-3.9f, -3.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 66)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {
                wind_forceRange = MathUtil.getRandomNum(4.1f, 4.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-4.9f, -4.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 76)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {

                wind_forceRange = MathUtil.getRandomNum(0.1f, 0.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-0.9f, -0.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 81)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {

                wind_forceRange = MathUtil.getRandomNum(1.1f, 1.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-1.9f, -1.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 86)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {

                wind_forceRange = MathUtil.getRandomNum(2.1f, 2.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-2.9f, -2.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 91)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {

                wind_forceRange = MathUtil.getRandomNum(3.1f, 3.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-3.9f, -3.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 99)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {

                wind_forceRange = MathUtil.getRandomNum(4.1f, 4.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-4.9f, -4.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 109)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {

                wind_forceRange = MathUtil.getRandomNum(0.1f, 0.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-0.9f, -0.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 114)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {

                wind_forceRange = MathUtil.getRandomNum(1.1f, 1.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-1.9f, -1.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 119)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {

                wind_forceRange = MathUtil.getRandomNum(2.1f, 2.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-2.9f, -2.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else if (GameDate.whichLevel <= 124)
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {

                wind_forceRange = MathUtil.getRandomNum(3.1f, 3.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-3.9f, -3.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
        else
        {
            if (MathUtil.isProbalityTrue(0.5f))
            {

                wind_forceRange = MathUtil.getRandomNum(4.1f, 4.9f);
                uiCtrl.ChangeWindForce(true, wind_forceRange);
                ShowWindEffect(1);
            }
            else
            {
                wind_forceRange = MathUtil.getRandomNum(-4.9f, -4.1f);
                uiCtrl.ChangeWindForce(false, wind_forceRange);
                ShowWindEffect(0);
            }
        }
    }

    /// <summary>
    /// -1 hides both wind objects and 0 shows only windToLeft. Any other value, including the 1
    /// passed for positive wind, shows only windToRight.
    /// </summary>
    private void ShowWindEffect(int index)
    {
        if(index == -1)
        {
            windToLeft.SetActive(false);
            windToRight.SetActive(false);
        }
        else if(index == 0)
        {
            windToLeft.SetActive(true);
            windToRight.SetActive(false);
        }
        else 
        {
            windToLeft.SetActive(false);
            windToRight.SetActive(true);
        }
    }

    /// <summary>
    /// Idle sway of the aim. Every 20th frame a new point is picked near (-0.17, 0). Each frame the
    /// target object moves the fraction Time.deltaTime of the remaining gap toward it, about 1.7%
    /// at 60 fps, and the player turns to face it.
    /// </summary>
    private void randomPostion()
    {
        if (Time.frameCount % 20 == 0)
        {
            fudong_AngleX = UnityEngine.Random.Range(-0.18f, -0.16f);
            fudong_AngleY = UnityEngine.Random.Range(-0.01f, 0.01f);
        }
        targetCube.transform.position = new Vector3(Mathf.Lerp(targetCube.transform.position.x, fudong_AngleX, Time.deltaTime), Mathf.Lerp(targetCube.transform.position.y, fudong_AngleY, Time.deltaTime), targetCube.transform.position.z);
        player.transform.LookAt(targetCube.transform);
    }

    /// <summary>
    /// Each frame: record whether the touch started on something the UI camera can hit, then run
    /// the Prepare branch, then the Play branch. The Play branch handles aiming, the pull and
    /// release stages, the hand-off to the flying arrow, and the one-time raycast scoring.
    /// </summary>
    void Update()
    {
        // On devices, buttonFocus is decided once per touch, at Began, by whether a ray from the
        // UI camera hits any collider within 256 units. The draw and release logic below ignores
        // touches that started on such a hit.
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if(Input.touchCount != 0 )
            {
               if(Input.GetTouch(0).phase == TouchPhase.Began)
               {
                   Ray ray = ui_cam.ScreenPointToRay(Input.GetTouch(0).position);
                   RaycastHit hit;
                   if (Physics.Raycast(ray, out hit, 256))
                   {
                       buttonFocus = true;
                   }
                   else
                   {
                       buttonFocus = false;
                   }
               }
            }
        }

        // In the editor, buttonFocus is re-evaluated every frame while the left button is held,
        // not just on press.
        if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            if(Input.GetMouseButton(0))
            {
                Ray ray = ui_cam.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                if(Physics.Raycast(ray,out hit,256))
                {
                    buttonFocus = true;
                }
                else
                {
                    buttonFocus = false;
                }
            }
        }

        // Prepare is entered after reset() with the clip loaded at speed 0. The first frame here
        // starts that clip at speed 1.
        if (PlayerState.state == PlayerState.State.Prepare)
        {
            if (animationSpeed == 0)
            {
                animationSpeed = 1f;
                playClip();
            }
            // The opening pose ends in one of two ways, and both spawn a model and move to Play.
            // Letting "shejianposs" reach 97% leads to the "huxi" loop. Tapping first skips
            // straight to a held "lagong" frame and moves the camera.
            if (flag_firstStartScene)
            {
                if (_animation["shejianposs"].normalizedTime >= 0.97f && touchCount == 0)
                {
                    changeArrow();
                    shejianpossPlayOver = true;
                    PlayerAnimationClip.name = PlayerAnimationClip.Name.huxi;
                    animationSpeed = 1f;
                    playClip();

                    gameCtrl.PutANewModelInCurrentScene();
                    PlayerState.state = PlayerState.State.Play;
                    flag_firstStartScene = false;
                }

                // The early skip counts only a touch that did not start on a UI hit. In the
                // editor, a mouse press or release also counts.
                if(_animation["shejianposs"].normalizedTime < 0.97f && touchCount == 0 && !buttonFocus)
                {
                    if(Input.touchCount != 0)
                    {
                        if(Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            changeArrow();
                            shejianpossPlayOver = true;
                            PlayerAnimationClip.name = PlayerAnimationClip.Name.lagong;
                            animationSpeed = 0f;
                            playClip();

                            CameraController.instance.changePosition();

                            gameCtrl.PutANewModelInCurrentScene();
                            PlayerState.state = PlayerState.State.Play;
                            flag_firstStartScene = false;
                        }
                    }

                    if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
                    {
                        changeArrow();
                        shejianpossPlayOver = true;
                        PlayerAnimationClip.name = PlayerAnimationClip.Name.lagong;
                        animationSpeed = 0f;
                        playClip();

                        CameraController.instance.changePosition();

                        gameCtrl.PutANewModelInCurrentScene();
                        PlayerState.state = PlayerState.State.Play;
                        flag_firstStartScene = false;
                    }
                }
            }
            else
            {
                // Later rounds skip the pose and enter Play at once, with the clip Prepare already
                // restarted.
                gameCtrl.PutANewModelInCurrentScene();
                shejianpossPlayOver = true;
                PlayerState.state = PlayerState.State.Play;
            }
        }

        // Outside NormalLevel and Tutorial, the else branch below freezes the current clip at
        // speed 0 every frame.
        if (GameState.state == GameState.State.NormalLevel || GameState.state == GameState.State.Tutorial)
        {
            if (PlayerState.state == PlayerState.State.Play)
            {
                // Once the first release has happened, the aim sways on its own while nothing is
                // held. While a finger or the mouse is held, it follows the drag instead.
                if (touchCount >= 1)
                {
                    if (Input.touchCount == 0 && !Input.GetMouseButton(0))
                    {
                        randomPostion();
                    }
               
                }

                if (touchCount >= 1)
                {
                    if (Input.touchCount != 0 || Input.GetMouseButton(0))
                    {
                        ChangeRotationNewControl();
                    }
                }

                //计时开始
                if (lagongPlayOver && (Input.touchCount != 0 || Input.GetMouseButton(0)))
                {
                    uiCtrl.bool_ToStartCountTime = true;
                }
                else
                {
                    uiCtrl.bool_ToStartCountTime = false;
                }
                
                // This gate stays closed during the opening pose on the first scene.
                if (shejianpossPlayOver)
                {
                    if (Input.touchCount != 0)
                    {
                        if (!buttonFocus)
                        {
                            // Stage 0: holding the finger only sways the aim. The release moves to
                            // stage 1, loads "lagong" at speed 0, moves the camera, and enables
                            // the timer UI.
                            if (touchCount == 0 && Input.touchCount != 0)
                            {
                                randomPostion ();
                            }
                            if (touchCount == 0)
                            {
                                if (Input.touches[0].phase == TouchPhase.Ended ||
                                    Input.touches[0].phase == TouchPhase.Canceled)
                                {
                                    touchCount++;
                                    if (touchCount == 1)
                                    {
                                        PlayerAnimationClip.name	= PlayerAnimationClip.Name.lagong;
                                        animationSpeed				= 0f;
                                        playClip ();

                                        CameraController.instance.changePosition ();
                                        if (GameDate.isTutorial || GameDate.firstPlay)
                                        {
                                            uiCtrl.ShowTeachingStep2();
                                        }
                                        uiCtrl.EnableTimePart();
                                    }
                                }
                            }

                            //拉弓
                            if (touchCount == 1 )
                            {
                                if (!lagongPlayOver && animationSpeed <=0)
                                {
                                    PlayerAnimationClip.name	= PlayerAnimationClip.Name.lagong;
                                    animationSpeed				= 2f + (GameDate.gongEquipped * 0.3f);

                                    playClip ();
                                    AudioCtroller.instance.playClip(AudioName.LaGong);

                                    during_lagong				= true;
                                    uiCtrl.HidePauseBtn();

                                    if (GameDate.isTutorial || GameDate.firstPlay)
                                    {
                                        uiCtrl.ShowTeachingStep3();
                                    }
                                }
                                // The pull counts as finished once the clip stops playing while
                                // still flagged as pulling.
                                if (during_lagong && !_animation.IsPlaying("lagong") )
                                {
                                    lagongPlayOver				= true;
                                    during_lagong				= false;
                                }

                            }
                            //取消拉弓
                            if (during_lagong)
                            {
                                if (Input.touches[0].phase == TouchPhase.Ended ||
                                    Input.touches[0].phase == TouchPhase.Canceled)
                                {
                                    animationSpeed = -2f - (GameDate.gongEquipped * 0.3f);
                                    playClip();
                                    AudioCtroller.instance.stopClip(AudioName.LaGong);
                                    uiCtrl.ShowPauseBtn();

                                    if (GameDate.isTutorial || GameDate.firstPlay)
                                    {
                                        uiCtrl.ShowTeachingStep2();
                                    }
                                }
                            }
                        }

                        //射箭
                        if (lagongPlayOver)
                        {
                            if (Input.touches[0].phase == TouchPhase.Ended ||
                                Input.touches[0].phase == TouchPhase.Canceled)
                            {
                                rem_ZhunXingPos					= zhunxingObj.transform.position;
                                PlayerAnimationClip.name		= PlayerAnimationClip.Name.shejian;
                                animationSpeed				= 1f + (GameDate.gongEquipped * 0.1f);
                                playClip ();
                            }
                        }
                    }

                    // Past 40% of "shejian", the arrow is treated as loosed.
                    if (_animation["shejian"].normalizedTime >= 0.4f) {
                        shejianPlayOver = true;
                    }

                    // When the arrow's local z is at least distanceCanChangeArrow past the
                    // player's, hideArrow() spawns the flying clone and the camera starts
                    // following. Without gravity, the camera heads from the release point toward
                    // lastArrowHitpos, smoothly when flag_SmoothFollowState is set and normally
                    // otherwise. Setting Over stops this block from firing again for the same
                    // shot.
                    if (shejianPlayOver) {
                        if (currentArrow.transform.localPosition.z - player.transform.localPosition.z >= distanceCanChangeArrow) {
                            hideArrow ();
                            camCtrl.enableMotionBlur ();
                            uiCtrl.DisableTimePart ();

                            if (!gameCtrl.isGravityOn) {
                                if (flag_SmoothFollowState) {
                                    if(GameDate.jueSeEquipped == 0)
                                    {
                                        player.transform.Find("shengzi").gameObject.SetActive(true);
                                    }
                                    camCtrl.bool_smoothFollow	= true;
                                    camCtrl.smoothLookPosChangeNew (lastArrowHitpos, rem_ZhunXingPos);
                                } else {
                                    camCtrl.bool_CanFollow			= true;
                                    camCtrl.normalFollowPosChange (lastArrowHitpos, rem_ZhunXingPos);
                                }
                            } else {
                                camCtrl.gravityFollowChangeLayer ();
                            }

                            PlayerState.state = PlayerState.State.Over;
                        }
                    }
                }

                // Judgment runs every frame until flag_JudgeOnce is set, so it catches a release
                // or a forced shot (timeToZero) on the frame it happens.
                if (zhunxingObj != null)
                {
                    if (!flag_JudgeOnce)
                    {
                            // The ray goes from the camera through the bow's sign, so the hit is
                            // where the sign appears to point on screen.
                            ray = new Ray(camCtrl.cam.transform.position, zhunxingObj.transform.position - camCtrl.cam.transform.position);
                    
                            Debug.DrawLine(ray.origin, hit.point, Color.green);
                  
                            if (!gameCtrl.isGravityOn)
						    {
                                // A hit on an object named "Trigger" is scored by rings. A hit
                                // tagged "BalloonTrigger" only sets the arrow's angle and landing
                                // point. Anything else, or no hit within 1000 units, falls back to
                                // the camera-to-sign angle with no score.
                                if (Physics.Raycast(ray, out hit, 1000f))
                                {
                                    if (hit.transform.name.CompareTo("Trigger") == 0)
                                    {
                                        judgeScorePoint = hit.point;

                                        Debug.DrawLine(ray.origin, hit.point, Color.green);

                                        // Without a centre ball no ring can be measured, so a
                                        // "Trigger" hit does nothing.
                                        if (gameCtrl._modelController.GetCenterBall() != null)
                                        {

                                            Vector3 CenterBall_Pos = gameCtrl._modelController.GetCenterBall().GetComponent<Renderer>().bounds.center;

                                            if (Input.touchCount != 0 && lagongPlayOver == true)
                                            {
                                                if (Input.touches[0].phase == TouchPhase.Ended ||
                                                    Input.touches[0].phase == TouchPhase.Canceled)
                                                {
                                                    AudioCtroller.instance.playClip(AudioName.ArrowShoot);

                                                    gameCtrl.StopMoveBaHuan();
                                                    // Distance is measured in the x/y plane only, after
                                                    // the wind shifts the hit sideways. For example,
                                                    // centre (0, 0.1) and hit (0.02, 0.1) with wind 0.03
                                                    // give x 0.05 and distance 0.05, which is the 10
                                                    // ring.
                                                    CenterBall_Pos = new Vector3(CenterBall_Pos.x, CenterBall_Pos.y, 0);
                                                    judgeScorePoint.x += wind_WorkForce;
                                                    Vector3 pointScore = new Vector3(judgeScorePoint.x, judgeScorePoint.y, 0);
                                                    float distance = (Vector3.Distance(CenterBall_Pos, pointScore));
                                                    judgeRings(distance, judgeScorePoint);
                                                    judgeAngle_RayHit();

                                                    timeToZero = false;
                                                    lastArrowHitpos = judgeScorePoint;
                                                    flag_JudgeOnce = true;
                                                }
                                            }

						                    // timeForShoot() sets timeToZero. Scoring then happens
						                    // even without a finished pull or a release.
						                    if (timeToZero == true)
						                    {
                                                AudioCtroller.instance.playClip(AudioName.ArrowShoot);

                                                gameCtrl.StopMoveBaHuan();
							                    CenterBall_Pos					= new Vector3 (CenterBall_Pos.x, CenterBall_Pos.y, 0);
							                    judgeScorePoint.x				+= wind_WorkForce;
							                    Vector3 pointScore				= new Vector3 (judgeScorePoint.x, judgeScorePoint.y, 0);
							                    float distance					= (Vector3.Distance (CenterBall_Pos, pointScore));
							                    judgeRings (distance, judgeScorePoint);
							                    judgeAngle_RayHit ();

							                    lastArrowHitpos					= judgeScorePoint;
                                                flag_JudgeOnce					= true;
                                                timeToZero						= false;
						                    }
					                    }
				                    }
                                    else if (hit.transform.tag.CompareTo("BalloonTrigger") == 0)
                                    {
                                        judgeScorePoint = hit.point;

                                        Debug.DrawLine(ray.origin, hit.point, Color.green);


                                        if (Input.touchCount != 0 && lagongPlayOver == true)
                                        {
                                            if (Input.touches[0].phase == TouchPhase.Ended ||
                                                Input.touches[0].phase == TouchPhase.Canceled)
                                            {
                                                AudioCtroller.instance.playClip(AudioName.ArrowShoot);

                                                judgeScorePoint.x += wind_WorkForce;
                                                judgeAngle_RayHit();
                                                timeToZero = false;
                            
                                                lastArrowHitpos = judgeScorePoint;
                                                flag_JudgeOnce = true;
                                            }
                                        }

                                        if (timeToZero == true)
                                        {
                                            AudioCtroller.instance.playClip(AudioName.ArrowShoot);

                                            judgeScorePoint.x += wind_WorkForce;
                                            judgeAngle_RayHit();
                                            lastArrowHitpos = judgeScorePoint;
                                            flag_JudgeOnce = true;
                                            timeToZero = false;
                                        }
                                    }
                                    else
                                    {
                                        judgeRingsNoRayHit();
                                    }

                                }
                                else
                                {
                                    judgeRingsNoRayHit();
                                }
						    }
						    else
						    {
						        // With gravity on, no ray is cast and no rings are scored. Only
						        // the angle from camera to sign is taken.
						        judegRingsNoRayHitGoldLevel();
						    }
                    }
			    }
            }
        }
        else
        {
			// Outside the playing states the clip named in PlayerAnimationClip.name is re-applied
			// at speed 0, which freezes the model in place.
			animationSpeed = 0f;
			playClip ();
        }
   
    }

    /// <summary>
    /// Plays the clip named by PlayerAnimationClip.name at animationSpeed, so every caller sets
    /// both first. A speed of 0 holds the clip and a negative speed plays it backwards. "huxi"
    /// loops and the other three clips play once. The wrap mode is set on the whole Animation
    /// component before each Play.
    /// </summary>
    public void playClip()
    {
        switch (PlayerAnimationClip.name)
        {
            case PlayerAnimationClip.Name.huxi:
                _animation.wrapMode = WrapMode.Loop;
                _animation["huxi"].speed = animationSpeed;
                _animation.Play("huxi");
                break;
            case PlayerAnimationClip.Name.lagong:
                _animation.wrapMode = WrapMode.Once;
                _animation["lagong"].speed = animationSpeed;
                _animation.Play("lagong");
                // Model 0's "shengzi" is hidden once pulling starts. reset() and the follow-camera
                // branch in Update() show it again.
                if(GameDate.jueSeEquipped == 0)
                {
                    player.transform.Find("shengzi").gameObject.SetActive(false);
                }
                break;
            case PlayerAnimationClip.Name.shejianposs:
                _animation.wrapMode = WrapMode.Once;
                _animation["shejianposs"].speed = animationSpeed;
                _animation.Play("shejianposs");
                break;
            case PlayerAnimationClip.Name.shejian:
                _animation.wrapMode = WrapMode.Once;
                _animation["shejian"].speed = animationSpeed;
                _animation.Play("shejian");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Forces a shot without a release. The sign position is stored and "shejian" plays now. The
    /// next Update() judgment sees timeToZero and scores or angles the shot, even if the pull never
    /// finished.
    /// </summary>
    public void timeForShoot()
    {
        timeToZero = true;
        rem_ZhunXingPos = zhunxingObj.transform.position;
        PlayerAnimationClip.name = PlayerAnimationClip.Name.shejian;
        animationSpeed = 1f + (GameDate.gongEquipped * 0.1f);
        playClip();
    }

    /// <summary>
    /// Release or forced shot when the ray missed the target: the arrow's angle is taken from the
    /// camera-to-sign line, nothing is scored, and the pending forced shot is cleared.
    /// </summary>
    public void judgeRingsNoRayHit()
    {
        if (Input.touchCount != 0 && lagongPlayOver) { 
            if (Input.touches[0].phase == TouchPhase.Ended ||
                Input.touches[0].phase == TouchPhase.Canceled)
            {
                AudioCtroller.instance.playClip(AudioName.ArrowShoot);
                gameCtrl.StopMoveBaHuan();
                judgeAngle_NoRayHit();
                timeToZero = false;    
            }
        }
        if (timeToZero)
        {
            AudioCtroller.instance.playClip(AudioName.ArrowShoot);
            gameCtrl.StopMoveBaHuan();
            judgeAngle_NoRayHit();
            timeToZero = false;
        }
    }

	/// <summary>
	/// Same as judgeRingsNoRayHit() but without StopMoveBaHuan().
	/// </summary>
	public void judegRingsNoRayHitGoldLevel()
	{
		if (Input.touchCount != 0 && lagongPlayOver) 
		{
            if (Input.touches[0].phase == TouchPhase.Ended ||
                Input.touches[0].phase == TouchPhase.Canceled)
            {
                AudioCtroller.instance.playClip(AudioName.ArrowShoot);
                judgeAngle_NoRayHit();
                timeToZero = false;
            }
		}

		if (timeToZero == true)
		{
            AudioCtroller.instance.playClip(AudioName.ArrowShoot);
			judgeAngle_NoRayHit ();

			timeToZero = false;
		}
	}

    /// <summary>
    /// Gives pitch and yaw in degrees (57.29578 is 180/π) of the camera-to-sign line. The y term is
    /// negated because a positive x rotation pitches the clone down. For example, a sign 0.1 above
    /// the camera and 2 ahead gives atan(-0.05), about -2.86°. during_shejian makes only the first
    /// call per shot count.
    /// </summary>
    public void judgeAngle_NoRayHit()
    {
        if (!during_shejian)
        {
            aim_AngleX = 57.29578f * Mathf.Atan(-(zhunxingObj.transform.position.y - camCtrl.cam.transform.position.y) / (zhunxingObj.transform.position.z - camCtrl.cam.transform.position.z));
            aim_AngleY = 57.29578f * Mathf.Atan((zhunxingObj.transform.position.x - camCtrl.cam.transform.position.x) / (zhunxingObj.transform.position.z - camCtrl.cam.transform.position.z));
        }
        during_shejian = true;
    }

    /// <summary>
    /// Same angle calculation, but from the sign to the wind-shifted hit point, so the clone flies
    /// toward where the shot was scored.
    /// </summary>
    public void judgeAngle_RayHit()
    {
        if (!during_shejian)
        {
            aim_AngleX = 57.29578f * Mathf.Atan(-(judgeScorePoint.y - zhunxingObj.transform.position.y) / (judgeScorePoint.z - zhunxingObj.transform.position.z));
            aim_AngleY = 57.29578f * Mathf.Atan((judgeScorePoint.x - zhunxingObj.transform.position.x) / (judgeScorePoint.z - zhunxingObj.transform.position.z));
        }
        during_shejian = true;
    }


    /// <summary>
    /// Maps the planar distance from the centre ball to a ring score, once per shot. The limits
    /// are: up to 0.03 gives 11 (bullseye), 0.06 gives 10, 0.12 gives 9, 0.18 gives 8, then steps
    /// of 0.06 down to 4 at 0.42. After that 3 at 0.495, 2 at 0.545 and 1 at 0.6. Beyond 0.6
    /// nothing is scored and flag_hideCollider stays true.
    /// </summary>
    void judgeRings(float value, Vector3 lastFrame)
    {
        if (flag_scoreJudgeAddOnce)
        {
            // Only a bullseye turns on the smooth follow camera. It also adds to every "more than"
            // counter, just as a 10 adds to both the 10 and 9 counters.
            if (value <= 0.03f)
            {
                camCtrl.flag_hitBullEye = true;
                camCtrl.currentArrowScore = 11;
                camCtrl.currentScore += 11;
                camCtrl.hit_TheBullEyeCount += 1;
                camCtrl.moreThan_10RingsCount += 1;
                camCtrl.moreThan_9RingsCount += 1;
                flag_SmoothFollowState = true;
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;
            }
            else if (value <= 0.06f)
            {
                camCtrl.flag_hit10Rings = true;
                camCtrl.currentArrowScore = 10;
                camCtrl.currentScore += 10;
                camCtrl.moreThan_10RingsCount += 1;
                camCtrl.moreThan_9RingsCount += 1;
                flag_SmoothFollowState = false;
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;

            }
            else if (value <= 0.12f)
            {
                camCtrl.flag_hit9Rings = true; 
                camCtrl.currentArrowScore = 9;
                camCtrl.currentScore += 9;
                camCtrl.moreThan_9RingsCount += 1;
                flag_SmoothFollowState = false;
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;

            }
            else if (value <= 0.18f)
            {
                camCtrl.currentArrowScore = 8;
                camCtrl.currentScore += 8;
                flag_SmoothFollowState = false;
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;

            }
            else if (value <= 0.24f)
            {
                camCtrl.currentArrowScore = 7;
                camCtrl.currentScore += 7;
                flag_SmoothFollowState = false;
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;

            }
            else if (value <= 0.30f)
            {
                camCtrl.currentArrowScore = 6;
                camCtrl.currentScore += 6;
                flag_SmoothFollowState = false; 
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;

            }
            else if (value <= 0.36f)
            {
                camCtrl.currentArrowScore = 5;
                camCtrl.currentScore += 5;
                flag_SmoothFollowState = false; 
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;

            }
            else if (value <= 0.42f)
            {
                camCtrl.currentArrowScore = 4;
                camCtrl.currentScore += 4;
                flag_SmoothFollowState = false;
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;

            }
            else if (value <= 0.495f)
            {
                camCtrl.currentArrowScore = 3;
                camCtrl.currentScore += 3;
                flag_SmoothFollowState = false;
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;

            }
            else if (value <= 0.545f)
            {
                camCtrl.currentArrowScore = 2;
                camCtrl.currentScore += 2;
                flag_SmoothFollowState = false;
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;

            }
            else if (value <= 0.600f)
            {
                camCtrl.currentArrowScore = 1;
                camCtrl.currentScore += 1;
                flag_SmoothFollowState = false;
                flag_hideCollider = false;
                flag_scoreJudgeAddOnce = false;

            }
            else
            {         
                flag_scoreJudgeAddOnce = false;
            }

        }
    }

    /// <summary>
    /// Drag aiming through touch 0. Began anchors the drag and zeroes both velocities. Moved steers
    /// and also adds a small random tremor once the aim has settled. Any other phase steers without
    /// the tremor.
    /// </summary>
    private void ChangeRotationNewControl()
    {
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            Vector2 touch = Input.GetTouch(0).position;
            touchInitPos.Set(touch.x, touch.y);
            aimTargetVelocity.Set(0f, 0f, 0f);
            aimVelocity.Set(0f, 0f, 0f);
        }
        else if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            UpdateAimVelocity(Input.GetTouch(0).position);
            UpdateArrowDirection(0.000019f);
            IdleAimVelocity(0.5f);
        }
        else
        {
            UpdateAimVelocity(Input.GetTouch(0).position);
            UpdateArrowDirection(0.000019f);
        }
    }

    /// <summary>
    /// Turns the drag from the anchor into a target velocity of at most aimVelocityLength. The drag
    /// is scaled by 20 / 250 per pixel and capped at length 20. For example, 125 px to the right
    /// gives (10, 0), and 500 px gives 40, capped to (20, 0). The blend step keeps the vector's
    /// size as scaled, up to that cap.
    /// </summary>
    private void UpdateAimVelocity(Vector2 touchNowPos)
    {

        Vector2 touchDelta = touchNowPos - touchInitPos;

        aimTargetVelocity = aimVelocityLength * (touchDelta / aimTouchScale);

        float blend = 0f;
        if (aimTargetVelocity.magnitude > aimVelocityLength)
        {
            aimTargetVelocity = aimTargetVelocity.normalized * aimVelocityLength;
            blend = 1f;
        }
        else
        {
            blend = aimTargetVelocity.magnitude / aimVelocityLength;
        }

        blend = Mathf.Clamp(blend, 0f, 1f);

        aimTargetVelocity = aimTargetVelocity.normalized * aimVelocityLength * blend;
    }

    /// <summary>
    /// The aim moves by velocity, not by position: holding a drag keeps the target moving.
    /// aimVelocity eases toward the target at rate Time.deltaTime × aimTargetSpeed × 10, which is
    /// 0.25 at 60 fps with speed 1.5. Each unit of velocity shifts the target by 40 × 0.00001 =
    /// 0.0004, so full speed 20 moves it 0.008 per frame.
    /// </summary>
    private void UpdateArrowDirection(float ratio)
    {
        Vector3 updateAimTargetPos = targetCube.transform.position;
        aimVelocity = Vector3.Lerp(aimVelocity, aimTargetVelocity, Time.deltaTime * aimTargetSpeed * 10f);

        updateAimTargetPos.x += velocityMax * 0.00001f * aimVelocity.x;
        updateAimTargetPos.y += velocityMax * 0.00001f * aimVelocity.y;

        // Keeps the aim target inside a fixed window, x in [-0.5, 0.2] and y in [-0.2, 0.3],
        // whatever the drag.
        updateAimTargetPos.x = Mathf.Clamp(updateAimTargetPos.x, -0.5f, 0.2f);
        updateAimTargetPos.y = Mathf.Clamp(updateAimTargetPos.y, -0.2f, 0.3f);

        targetCube.transform.position = updateAimTargetPos;
        player.transform.LookAt(updateAimTargetPos);
    }

    /// <summary>
    /// Once the actual velocity is within 0.01 of the target, a new random target is picked in ±(20
    /// × ratio / 20). That is ±0.5 for the 0.5 passed in, so a held, settled aim keeps drifting
    /// slightly.
    /// </summary>
    private void IdleAimVelocity(float ratio)
    {
        if (Vector3.Distance(aimTargetVelocity, aimVelocity) < 0.01f)
        {
            float max = aimVelocityLength * ratio / 20f;
            aimTargetVelocity = new Vector3(UnityEngine.Random.Range(-max, max), UnityEngine.Random.Range(-max, max), 0f);
        }
    }


    /// <summary>
    /// Signed wind from changeWindRange(): positive for windToRight, negative for windToLeft, 0 on
    /// early levels.
    /// </summary>
    public float wind_forceRange;
    public float arrow_ReduceWindForce;
    /// <summary>
    /// Added to the hit point's x before scoring and before the clone's angle is taken.
    /// </summary>
    public float wind_WorkForce;
    /// <summary>
    /// Set by hideArrow() once the flying clone exists, and cleared by reset() and nextArrow().
    /// </summary>
    public bool flag_arrowHasHide = false;
	//是否是第一次打开游戏场景
	private bool flag_firstStartScene = true;

    /// <summary>
    /// Copied into the clip speed by playClip(). 0 holds the clip and a negative value plays it
    /// backwards. Update() tests it to decide when to start the Prepare clip and the pull.
    /// </summary>
    private float animationSpeed;
	
    /// <summary>
    /// Opens the Play-stage input handling in Update(). It is false only during the opening pose.
    /// </summary>
    private bool shejianpossPlayOver;
    private bool shejianPlayOver;

    private bool lagongPlayOver;

    /// <summary>
    /// True from the start of a pull until the clip stops. It lets a release during the pull play
    /// it backwards.
    /// </summary>
    private bool during_lagong;
    /// <summary>
    /// Set by the first judgeAngle_* call of a shot, so later calls cannot overwrite the clone's
    /// angles.
    /// </summary>
    private bool during_shejian;

    private float distanceCanChangeArrow;

    /// <summary>
    /// The sign's position at release or forced shot. hideArrow() spawns the clone there and the
    /// follow camera starts from it.
    /// </summary>
    private Vector3 rem_ZhunXingPos;

    public bool lagongEventPlayOver;

    /// <summary>
    /// Index of the shown arrow model. hideArrow() uses it to pick the matching prefab in arrowObj.
    /// </summary>
    private int arrowShowWhich;
    public GameObject[] arrowModeShowObj;
    /// <summary>
    /// Prefabs for the flying clone, indexed like arrowModeShowObj.
    /// </summary>
    public GameObject[] arrowObj;

    /// <summary>
    /// Starts as the shown arrow model. After hideArrow() it is the flying clone, whose local z
    /// Update() checks against the player.
    /// </summary>
    public ArrowModelShow currentArrow;

    //弓的种类
    private int gongShowWhich;
    public GameObject[] gongObj;

    /// <summary>
    /// The bow's "sign" child, set by changeGong(). The scoring ray passes through it and shots are
    /// spawned at its position.
    /// </summary>
    [HideInInspector]
    public GameObject zhunxingObj;

	/// <summary>
	/// Current sway goal that randomPostion() eases the aim target toward.
	/// </summary>
	private float fudong_AngleX;
	private float fudong_AngleY;

    /// <summary>
    /// Shot stage: 0 before the first release of a round, 1 once pulling is allowed. Only the first
    /// release moves it.
    /// </summary>
    private int touchCount;
    /// <summary>
    /// Screen position where the current drag began. UpdateAimVelocity() measures the drag from it.
    /// </summary>
    private Vector2 touchInitPos = new Vector2();
    private Vector3 aimTargetVelocity = new Vector3();
    /// <summary>
    /// Scales how fast aimVelocity catches up with aimTargetVelocity. Set per bow and by
    /// daoju_stabilityUse().
    /// </summary>
    public float aimTargetSpeed = 1f;
    /// <summary>
    /// Converts aim velocity into target movement, together with the 0.00001 factor in
    /// UpdateArrowDirection().
    /// </summary>
    public float velocityMax = 40f;
    /// <summary>
    /// Pixels of drag that give full aim velocity (250 px reaches length 20).
    /// </summary>
    public float aimTouchScale = 250f;
    private Vector3 aimVelocity = new Vector3();
    /// <summary>
    /// Cap on the size of both aim velocities.
    /// </summary>
    private float aimVelocityLength = 20f;
    private Vector3 player_FingerMoveRot;

    private float rhChange;
    private float rvChange;
    private float rh;
    private float rv;

    /// <summary>
    /// The object tagged "Target", which the player always looks at. Moving it is how aiming turns
    /// the model.
    /// </summary>
    private GameObject targetCube;

    /// <summary>
    /// The judgment ray is stored on the object, so the hit from one frame stays available on the
    /// next.
    /// </summary>
    private Ray ray;
    private RaycastHit hit;

    /// <summary>
    /// Landing point from the last judgment, where the follow camera heads.
    /// </summary>
    private Vector3 lastArrowHitpos = Vector3.zero;
    /// <summary>
    /// Raycast hit point, shifted by wind_WorkForce before scoring and angling.
    /// </summary>
    private Vector3 judgeScorePoint;

    /// <summary>
    /// Starts each shot true. Only a ring score in judgeRings() clears it.
    /// </summary>
    private bool flag_hideCollider = false;

    /// <summary>
    /// Degrees stored by the judge methods and used as the clone's rotation in hideArrow().
    /// </summary>
    private float aim_AngleX;
    private float aim_AngleY;

    /// <summary>
    /// Closes the judgment block for the rest of the shot once a release or forced shot has been
    /// judged.
    /// </summary>
    private bool    flag_JudgeOnce = false;
    /// <summary>
    /// Set by timeForShoot(). Any judgment path fires on it and then clears it.
    /// </summary>
    private bool    timeToZero = false;

    /// <summary>
    /// Makes the camera follow smoothly instead of normally. Set by a bullseye, or by the last
    /// arrow after any ring score.
    /// </summary>
    private bool flag_SmoothFollowState = false;

    /// <summary>
    /// Allows a single judgeRings() score per shot, even if judgment runs again.
    /// </summary>
    private bool flag_scoreJudgeAddOnce = false;

    private Camera ui_cam;

    /// <summary>
    /// True when the current touch or held click began on a collider seen by the UI camera. Such
    /// touches skip the pull and release logic.
    /// </summary>
    private bool buttonFocus = false;
}

/*
 * Drives one archer's animations, aiming and shot scoring from touch or mouse input. reset (or
 * retry) and nextArrow prepare the shared shot state. Update then walks that state through the
 * clips shejianposs, huxi, lagong and shejian, with playClip as the single place that starts a
 * clip. Update also steers the aim by moving targetCube and raycasts from the camera through
 * zhunxingObj to score rings. On release, hideArrow swaps the held arrow for a flying one and
 * hands the camera its follow mode. PlayerAnimationClip.name and animationSpeed must both be set
 * before each playClip call, and PlayerState.state and GameState.state gate what Update does.
 */
using UnityEngine;

public class C_PlayerAnimationController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it holds the most recently awakened controller; other code reaches
	/// this component through it.
	/// </summary>
	public   static  C_PlayerAnimationController instance;

	public   C_CameraController camCtrl;
	public   C_GameController gameCtrl;
	public   C_GameSceneUIManager uiCtrl;

	/// <summary>
	/// Indexed by GameDate.jueSeEquipped in reset; the spawned model is kept and reused by later
	/// resets.
	/// </summary>
	public   GameObject[] playerPrefab;
	GameObject player;

	public   Transform arrowStorage;

	Animation _animation;
	/// <summary>
	/// Releases counted in the current round: 0 before the first tap, 1 once lagong is loaded.
	/// nextArrow sets it straight to 1, so later arrows skip the first-tap stage.
	/// </summary>
	int touchCount;

	/// <summary>
	/// Speed that playClip gives the chosen clip: 0 freezes it, 1 is normal, 2 draws lagong forward
	/// and -2 plays lagong backward after an early release.
	/// </summary>
	int animationSpeed;

	bool shejianpossPlayOver;
	bool shejianPlayOver;
	bool lagongPlayOver;
	bool during_lagong;
	bool during_shejian;

	/// <summary>
	/// Local z gap between the held arrow and the player beyond which the flying arrow is spawned;
	/// reset sets it to 5.
	/// </summary>
	float distanceCanChangeArrow;
	/// <summary>
	/// World position of zhunxingObj captured at release; it is the flying arrow's spawn point and
	/// is passed to the camera follow calls.
	/// </summary>
	Vector3 rem_ZhunXingPos;

	public   bool lagongEventPlayOver;

	int arrowShowWhich;
	GameObject[] arrowModeShowObj;

	public  GameObject[] arrowObj;
	public  ArrowModelShow currentArrow;

	int gongShowWhich;
	GameObject[] gongObj;

	[HideInInspector]
	public  GameObject zhunxingObj;

	/// <summary>
	/// x and y coordinates that randomPostion eases targetCube toward; they are re-rolled every 20
	/// frames.
	/// </summary>
	float fudong_AngleX;
	float fudong_AngleY;

	//Aim Circle Rot
	Vector3 player_FingerMoveRot;
	float rhChange;
	float rvChange;
	float rh;
	float rv;

	//RayHit
	GameObject targetCube;
	Ray ray;
	RaycastHit hit;

	/// <summary>
	/// Point where the aim ray hit a Trigger or BalloonTrigger object; used for ring distance and
	/// for the arrow angles.
	/// </summary>
	Vector3 judgeScorePoint;

	/// <summary>
	/// Stays true until judgeRings scores a ring; while true, hideArrow makes the spawned arrow's
	/// MeshCollider a trigger.
	/// </summary>
	bool flag_hideCollider;

	/// <summary>
	/// Rotation in degrees for the spawned arrow, set once per shot by judgeAngle_RayHit or
	/// judgeAngle_NoRayHit.
	/// </summary>
	float aim_AngleX;
	float aim_AngleY;

	/// <summary>
	/// Stops the scoring raycast once a Trigger or BalloonTrigger shot is judged; cleared by reset
	/// and nextArrow.
	/// </summary>
	bool flag_JudgeOnce;
	/// <summary>
	/// Set by timeForShoot to fire without a touch release; each scoring branch that acts on it
	/// clears it.
	/// </summary>
	bool timeToZero;
	/// <summary>
	/// Chooses the smooth camera follow over the normal follow in Update; set by a bullseye, or by
	/// the last arrow when that arrow scored.
	/// </summary>
	bool flag_SmoothFollowState;

	/// <summary>
	/// Lets judgeRings add to the score only once per shot.
	/// </summary>
	bool flag_scoreJudgeAddOnce;

	/// <summary>
	/// True only until the first Prepare phase finishes; it picks the intro path in reset and
	/// Update.
	/// </summary>
	bool flag_firstStartScene = true;

	Camera ui_cam;

	/// <summary>
	/// True when the ray from ui_cam at the latest touch begin (or, in the editor, at any frame
	/// with the mouse held) hit any collider within 256 units; this blocks the touch shot flow.
	/// </summary>
	bool buttonFocus;

	public bool flag_arrowHasHide;

	/// <summary>
	/// Screen position where the current touch began; drag offsets are measured from it.
	/// </summary>
	Vector2 touchInitPos = new Vector2();
	Vector3 aimTargetVelocity = new Vector3();

	/// <summary>
	/// Replaced per bow by changeGongStability; it scales how fast aimVelocity eases toward
	/// aimTargetVelocity.
	/// </summary>
	public float aimTargetSpeed = 1.0f;
	public float velocityMax = 40.0f;
	/// <summary>
	/// Drag in pixels that equals aimVelocityLength; for example, 125 px gives a target speed of
	/// 10.
	/// </summary>
	public float aimTouchScale = 250;

	Vector3 aimVelocity = new Vector3();
	/// <summary>
	/// Upper bound on aimTargetVelocity's magnitude.
	/// </summary>
	float aimVelocityLength = 20f;

	/// <summary>
	/// Ray hit point of the last scored shot, handed to the camera follow; a shot without a scoring
	/// hit leaves the previous value.
	/// </summary>
	private Vector3 lastArrowHitpos = Vector3.zero;

	void Awake () 
	{
		instance = this;
		// Turning multitouch off leaves Input.GetTouch(0) as the only touch the aim and shot code
		// reads.
		Input.multiTouchEnabled = false;
		targetCube = GameObject.FindGameObjectWithTag("Target");
	}
		
	/// <summary>
	/// Puts the player back at the start of a round. It creates ui_cam, the player and the bow and
	/// arrow arrays only when they are missing, then clears all per-shot state.
	/// </summary>
	public void reset () 
	{

		if (ui_cam == null)
		{
			ui_cam = uiCtrl.gameObject.FindDeepChild<Camera>("Camera");
		}

		if (player == null) 
		{
            // The player is instantiated only once, so a later change of GameDate.jueSeEquipped
            // does not swap the model here.
            player = GameObject.Instantiate (playerPrefab[GameDate.jueSeEquipped]);
			player.transform.parent = transform;
			player.transform.localPosition = new Vector3 (-0.17f,0,-10);
			player.transform.eulerAngles = Vector3.zero;
			
			// These search the new player's hierarchy, so they must run after the instantiation
			// above.
			findGong ();
			findArrow ();
			
		} 
        else
        {
            // Character 0 has a "shengzi" child that playClip hides during lagong; it is shown
            // again here.
            if (GameDate.jueSeEquipped == 0)
            {
                player.transform.Find("shengzi").gameObject.SetActive(true);
            }
        }
		
		if (_animation == null) 
		{
			_animation = player.GetComponent<Animation> ();
		}
		
		// The clip is stopped at speed 0 so nothing advances until Update's Prepare branch sets
		// the speed to 1.
		animationSpeed = 0;
		_animation.Stop ();
		
		shejianpossPlayOver = false;
		
		lagongPlayOver = false;
		during_lagong = false;
		during_shejian = false;
		
		shejianPlayOver = false;
		
		lagongEventPlayOver = false;
		
		distanceCanChangeArrow = 5;
		
		touchCount = 0;
		
		// The saved bow index drives changeGong, which also sets zhunxingObj and aimTargetSpeed.
		gongShowWhich = GameDate.gongEquipped;
		
		changeGong ();
		
		// On a first start, shejianposs is loaded frozen with every arrow hidden. Otherwise the
		// equipped arrow is shown and huxi is loaded still at speed 0, which resume or the Prepare
		// branch later raises.
		if (flag_firstStartScene) 
		{
			//first Prepare
			PlayerAnimationClip.name = PlayerAnimationClip.Name.shejianposs;
			playClip ();

			animationSpeed = 0;

			hideAllArrows();
		} 
		else
        {
			//chengSceneAnimationStop
			changeArrow ();
			PlayerAnimationClip.name = PlayerAnimationClip.Name.huxi;
			playClip ();
		}

		flag_SmoothFollowState = false;
		
		fudong_AngleX = -0.17f;
		fudong_AngleY = 0f;
		
		// Rest aim point; its x of -0.17 matches fudong_AngleX, so the idle sway starts centred.
		targetCube.transform.position = new Vector3(-0.17f,0,-8);
		
		timeToZero = false;

		flag_scoreJudgeAddOnce = true;
		
		player.transform.eulerAngles = new Vector3(0,0,0);
		
		player_FingerMoveRot = player.transform.eulerAngles;
		
		flag_hideCollider = true;

		flag_arrowHasHide = false;

		flag_JudgeOnce = false;
	}
	
	/// <summary>
	/// Restarts only a current huxi clip, looping at speed 1; any other clip is left as it is.
	/// </summary>
	public void resume()
	{
		//chengSceneAnimationPlay
		if (PlayerAnimationClip.name.CompareTo(PlayerAnimationClip.Name.huxi) == 0)
		{
			_animation.wrapMode = WrapMode.Loop;
			_animation["huxi"].speed = 1.0f;
			_animation.Play("huxi");
		}
	}

	public void pause()
	{
	}

	public void retry()
	{
		reset ();
	}

	/// <summary>
	/// Expects children Root_M/gong/gong1 up to gongN with N = GameDate.GongCount; a missing child
	/// makes .gameObject throw a NullReferenceException.
	/// </summary>
	void findGong()
	{
		gongObj = new GameObject[GameDate.GongCount];
		for (int i = 0; i < GameDate.GongCount; i++)
        {
			gongObj[i] = player.transform.Find("Root_M/gong/" + "gong" +(i+1)).gameObject;
		}
	}

	/// <summary>
	/// Same lookup for Root_M/jian/jian1 up to jianN with N = GameDate.ArrowCount.
	/// </summary>
	void findArrow()
	{
		arrowModeShowObj = new GameObject[GameDate.ArrowCount];
		for (int i = 0; i < GameDate.ArrowCount; i++)
        {
			arrowModeShowObj[i] = player.transform.Find("Root_M/jian/" + "jian" +(i+1)).gameObject;
		}
	}

	/// <summary>
	/// Sets up the following shot. It restores normal time scale and sets touchCount to 1, so no
	/// first tap is needed. It loads lagong frozen so the next hold draws the bow, clears the
	/// camera's ring flags, and returns PlayerState to Play.
	/// </summary>
	public void nextArrow()
	{
		Time.timeScale = 1;
		animationSpeed = 0;
		lagongPlayOver = false;
		
		during_lagong = false;
		during_shejian = false;
		shejianPlayOver = false;
		
		lagongEventPlayOver = false;
		
		touchCount = 1;
		
		changeArrow ();

		PlayerAnimationClip.name = PlayerAnimationClip.Name.lagong;

		playClip ();

		flag_SmoothFollowState = false;
		
		fudong_AngleX = -0.17f;
		fudong_AngleY = 0f;
		
		targetCube.transform.position = new Vector3(-0.17f,0,-8);
		
		timeToZero = false;
		
		flag_scoreJudgeAddOnce = true;

		uiCtrl.ShowPauseBtn ();
		
		player.transform.eulerAngles = new Vector3(0,0,0);
		
		player_FingerMoveRot = player.transform.eulerAngles;
		
		camCtrl.flag_hitBullEye = false;
		camCtrl.flag_hit10Rings = false;
		camCtrl.flag_hit9Rings = false;

		PlayerState.state = PlayerState.State.Play;

		flag_hideCollider = true;

		flag_arrowHasHide = false;

		flag_JudgeOnce = false;
	}

	/// <summary>
	/// Activates only the model at GameDate.arrowEquipped and makes its ArrowModelShow the held
	/// arrow.
	/// </summary>
	public void changeArrow()
	{
		arrowShowWhich  = GameDate.arrowEquipped;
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
		
		currentArrow = arrowModeShowObj[arrowShowWhich].GetComponent<ArrowModelShow>();
	}

	/// <summary>
	/// Used on a first start, so no arrow is visible during shejianposs.
	/// </summary>
	void hideAllArrows()
	{
		for (int i = 0; i < arrowModeShowObj.Length; i++)
		{
			arrowModeShowObj[i].SetActive(false);
		}
	}

	/// <summary>
	/// Hides the held arrow, then spawns a flying one at rem_ZhunXingPos rotated by the aim angles
	/// and parents it to arrowStorage. The C_Arrow read from it is stored in an ArrowModelShow
	/// field, so C_Arrow must be that type or derive from it.
	/// </summary>
	public void hideArrow()
	{

		if (currentArrow != null)
        {
			currentArrow.hide();
		}

		GameObject newArrowPiece = GameObject.Instantiate(arrowObj[arrowShowWhich],rem_ZhunXingPos,Quaternion.Euler(aim_AngleX,aim_AngleY, 0f));
		newArrowPiece.transform.parent = arrowStorage;
		
		currentArrow = newArrowPiece.GetComponent<C_Arrow>();
		
		flag_arrowHasHide = true;

		// The arrow count stops at 0. If this shot took it to 0 and judgeRings scored it, smooth
		// follow is chosen; for example, a count of 1 with an 8-ring hit does this.
		if (gameCtrl.arrow_MaxCount != 0)
		{
			gameCtrl.arrow_MaxCount--;
		}

		if (gameCtrl.arrow_MaxCount == 0 && !flag_hideCollider)
		{
			flag_SmoothFollowState = true;
		}
		
		// A shot that scored no ring spawns its arrow with a trigger collider.
		if (flag_hideCollider)
		{
			currentArrow.GetComponent<MeshCollider>().isTrigger = true;
		}

		// In the tutorial or on a first play, the first-play save flag is cleared and the teaching
		// UI is hidden.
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
	/// Activates the bow at gongShowWhich and takes its "sign" child as zhunxingObj. An index with
	/// no bow leaves every bow inactive and zhunxingObj unchanged.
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

		changeGongStability ();

	}

	/// <summary>
	/// Maps bow index 0 to 5 onto aimTargetSpeed 1.0 to 1.5 in steps of 0.1; any other index keeps
	/// the previous value. Higher values make the aim respond faster in UpdateArrowDirection.
	/// </summary>
	public void changeGongStability()
	{
		switch (gongShowWhich)
		{
			case 0:

				aimTargetSpeed = 1.0f;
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

	public void hideTeXiao()
	{
		ArrowEffectControl.instance.hide();
	}

	/// <summary>
	/// Idle sway. Every 20th frame a new goal is picked (x in -0.18..-0.16, y in -0.01..0.01). Each
	/// frame targetCube closes a deltaTime share of the gap, about 1/60 at 60 fps, and the player
	/// turns to face it.
	/// </summary>
	void randomPostion()
	{
		if (Time.frameCount % 20 == 0)
		{
			fudong_AngleX = Random.Range(-0.18f, -0.16f);
			fudong_AngleY = Random.Range(-0.01f,0.01f);
		}

		targetCube.transform.position = new Vector3(Mathf.Lerp(targetCube.transform.position.x,fudong_AngleX,Time.deltaTime),Mathf.Lerp(targetCube.transform.position.y,fudong_AngleY,Time.deltaTime),targetCube.transform.position.z);

		player.transform.LookAt(targetCube.transform);
	}

	/// <summary>
	/// Each frame it first notes whether a press landed on the UI. It then runs the Prepare intro.
	/// In ChallengeLevel or Tutorial with PlayerState Play it runs aim, draw, release and the
	/// scoring raycast; in any other game state it freezes the clip.
	/// </summary>
	void Update () 
	{
		// Mobile builds check only the touch's Began phase; editor builds check every frame the
		// mouse is held; any other platform leaves buttonFocus unchanged.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount != 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					Ray ray = ui_cam.ScreenPointToRay(Input.GetTouch(0).position);
					RaycastHit hitButton = new RaycastHit();
					
					if (Physics.Raycast(ray, out hitButton, 256))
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
		else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) 
		{
			if (Input.GetMouseButton(0))
			{
				Ray ray = ui_cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hitButton = new RaycastHit();
				
				if (Physics.Raycast(ray, out hitButton, 256))
				{
					buttonFocus = true;
				}
				else
				{
					buttonFocus = false;
				}
			}
		}

		if (PlayerState.state == PlayerState.State.Prepare)
		{
				// The first Prepare frame finds speed 0 and restarts the current clip at speed 1.
				if (animationSpeed == 0)
				{
					animationSpeed = 1;
					playClip();
				}
				
				if (flag_firstStartScene)
				{
					// If shejianposs plays to 97% untouched, huxi starts and play begins.
					if (_animation["shejianposs"].normalizedTime >= 0.97f && touchCount == 0)
					{
						changeArrow();
						shejianpossPlayOver = true;
						PlayerAnimationClip.name = PlayerAnimationClip.Name.huxi;
						animationSpeed = 1;
						playClip();

						gameCtrl.PutANewModelInCurrentScene();
						
						PlayerState.state = PlayerState.State.Play;
						
						flag_firstStartScene = false;
					}

					// A tap or click before then skips ahead to lagong loaded frozen. touchCount
					// stays 0, so the release of this same touch is what later raises it to 1.
					if (_animation["shejianposs"].normalizedTime < 0.97f && touchCount == 0 && !buttonFocus)
					{
						if (Input.touchCount != 0)
						{
							if (Input.GetTouch(0).phase == TouchPhase.Began)
							{
								changeArrow();
								
								shejianpossPlayOver = true;
								PlayerAnimationClip.name = PlayerAnimationClip.Name.lagong;
								animationSpeed = 0;
								playClip();

								camCtrl.changePosition();

								gameCtrl.PutANewModelInCurrentScene();
								PlayerState.state = PlayerState.State.Play;
								
								flag_firstStartScene = false;
							}
						}

						if (Input.GetMouseButtonDown(0))
						{
							changeArrow();
							
							shejianpossPlayOver = true;
							PlayerAnimationClip.name = PlayerAnimationClip.Name.lagong;
							animationSpeed = 0;
							playClip();

							camCtrl.changePosition();

							gameCtrl.PutANewModelInCurrentScene();
							PlayerState.state = PlayerState.State.Play;
							
							flag_firstStartScene = false;
						}
					}
				}
				else
				{
						// Later rounds skip the intro: a new model is placed and play starts at
						// once.
						gameCtrl.PutANewModelInCurrentScene();
						shejianpossPlayOver = true;
						PlayerState.state = PlayerState.State.Play;
				}
		}

		if (GameState.state == GameState.State.ChallengeLevel || GameState.state == GameState.State.Tutorial)
		{
			if (PlayerState.state == PlayerState.State.Play)
			{
				
				// After the first tap, the aim sways whenever nothing is pressed, and is steered
				// by ChangeRotationNewControl while something is.
				if (touchCount >= 1 && Input.touchCount == 0 && Input.GetMouseButton(0) == false)
				{
					randomPostion();
				}
				
				if (touchCount >= 1)
				{
					if (Input.touchCount != 0 || Input.GetMouseButton(0))
					{
						ChangeRotationNewControl ();
					}
				}
				
				// The UI timer runs only while the bow is fully drawn and still held.
				if (lagongPlayOver)
				{
					if (Input.touchCount != 0 || Input.GetMouseButton(0))
					{
						uiCtrl.bool_ToStartCountTime = true;
						
					}
					else
					{
						uiCtrl.bool_ToStartCountTime = false;
					}
				}
				else
				{
					uiCtrl.bool_ToStartCountTime = false;
				}
				
				if (shejianpossPlayOver)
				{
					
					
					// From here the shot flow reads touches only.
					if (Input.touchCount != 0)
					{
						
						if (buttonFocus == false)
						{
							if (touchCount == 0 && Input.touchCount != 0)
							{
								randomPostion();
							}
							
							// The first release of a touch not on the UI sets touchCount to 1,
							// loads lagong frozen, moves the camera and shows teaching step 2.
							if (touchCount == 0)
							{
								if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
								{
									touchCount ++;
									
									if (touchCount == 1)
									{
										PlayerAnimationClip.name = PlayerAnimationClip.Name.lagong;
										animationSpeed = 0;
										playClip();

										camCtrl.changePosition();

										if (GameDate.isTutorial || GameDate.firstPlay)
										{
											uiCtrl.ShowTeachingStep2();
										}
									}
								}
							}
							
							if (touchCount == 1)
							{
								// A press while lagong is frozen or playing backward draws forward
								// at speed 2, starts the draw sound, hides the pause button and
								// shows teaching step 3.
								if (lagongPlayOver == false && animationSpeed <= 0)
								{
									PlayerAnimationClip.name = PlayerAnimationClip.Name.lagong;
									animationSpeed = 2;
									playClip();

										AudioCtroller.instance.playClip(AudioName.LaGong);
									
									during_lagong = true;
									
									uiCtrl.HidePauseBtn();

									if (GameDate.isTutorial || GameDate.firstPlay)
									{
										uiCtrl.ShowTeachingStep3();
									}
								}
								
								// The clip plays once, so when it stops while drawing the bow
								// counts as fully drawn.
								if (during_lagong && _animation.IsPlaying("lagong") == false)
								{
									lagongPlayOver = true;
									during_lagong = false;
								}
								
							}
							
							if (during_lagong)
							{
								// A release before the full draw plays lagong backward at -2,
								// stops the sound and shows the pause button again.
								if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
								{
									animationSpeed = -2;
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
						
						// A release at full draw, even over the UI, records the sign position and
						// plays shejian.
						if (lagongPlayOver)
						{
							if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
							{
								rem_ZhunXingPos = zhunxingObj.transform.position;
								
								PlayerAnimationClip.name = PlayerAnimationClip.Name.shejian;
								animationSpeed = 1;
								playClip();
							}
						}
						
					}
					
					// Once shejian passes 40% the flying arrow may be spawned.
					if (_animation["shejian"].normalizedTime >= 0.4f)
					{
						shejianPlayOver = true;
					}
					
					if (shejianPlayOver)
					{
						// When the held arrow is more than distanceCanChangeArrow (5) along local
						// z from the player, it is swapped and the camera follows. Setting
						// PlayerState Over ends this branch.
						if (currentArrow.transform.localPosition.z - player.transform.localPosition.z >= distanceCanChangeArrow)
						{
							
							hideArrow();

							camCtrl.enableMotionBlur();

							uiCtrl.DisableTimePart();
							
							if (flag_SmoothFollowState)
							{
                                if (GameDate.jueSeEquipped == 0)
                                {
                                    player.transform.Find("shengzi").gameObject.SetActive(true);
                                }

								camCtrl.bool_smoothFollow = true;
								
								camCtrl.smoothLookPosChangeNew(lastArrowHitpos,rem_ZhunXingPos);
							}
							else
							{
								camCtrl.bool_CanFollow = true;
								camCtrl.normalFollowPosChange(lastArrowHitpos,rem_ZhunXingPos);
							}

							PlayerState.state = PlayerState.State.Over;
						}
					}
				}
				
				if (zhunxingObj != null && flag_JudgeOnce == false)
				{
					// The ray runs from the camera through the bow's sign up to 1000 units and is
					// re-cast every Play frame until flag_JudgeOnce is set.
					ray = new Ray(camCtrl.cam.transform.position, zhunxingObj.transform.position - camCtrl.cam.transform.position);

					Debug.DrawLine(ray.origin, hit.point, Color.green);

					if (Physics.Raycast(ray, out hit, 1000))
					{

                        // An object named "Trigger" is scored against the centre ball, either on a
                        // release at full draw or when timeToZero is set.
                        if (hit.transform.name.CompareTo("Trigger") == 0)
                        {
                            judgeScorePoint = hit.point;

                            Debug.DrawLine(ray.origin, hit.point, Color.green);

                            if (gameCtrl._modelController.GetCenterBall() != null)
                            {
                                Vector3 CenterBall_Pos = gameCtrl._modelController.GetCenterBall().GetComponent<Renderer>().bounds.center;

                                if (Input.touchCount != 0)
                                {

                                    if (lagongPlayOver)
                                    {
                                        if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                                        {
                                            AudioCtroller.instance.playClip(AudioName.ArrowShoot);
                                            gameCtrl.StopMoveBaHuan();

                                            // z is dropped so only the offset in the target plane
                                            // counts. For example, centre (0.1, 0.2) and hit
                                            // (0.14, 0.23) give 0.05, which scores 10.
                                            CenterBall_Pos = new Vector3(CenterBall_Pos.x, CenterBall_Pos.y, 0);
                                            Vector3 pointScore = new Vector3(judgeScorePoint.x, judgeScorePoint.y, 0);
                                            float distance = Vector3.Distance(CenterBall_Pos, pointScore);

                                            judgeRings(distance, judgeScorePoint);

                                            judgeAngle_RayHit();

                                            timeToZero = false;

                                            lastArrowHitpos = judgeScorePoint;

                                            flag_JudgeOnce = true;
                                        }
                                    }
                                }

                                if (timeToZero)
                                {
                                    AudioCtroller.instance.playClip(AudioName.ArrowShoot);
                                    gameCtrl.StopMoveBaHuan();

                                    CenterBall_Pos = new Vector3(CenterBall_Pos.x, CenterBall_Pos.y, 0);
                                    Vector3 pointScore = new Vector3(judgeScorePoint.x, judgeScorePoint.y, 0);
                                    float distance = Vector3.Distance(CenterBall_Pos, pointScore);

                                    judgeRings(distance, judgeScorePoint);

                                    judgeAngle_RayHit();

                                    lastArrowHitpos = judgeScorePoint;

                                    flag_JudgeOnce = true;

                                    timeToZero = false;
                                }
                            }
                        }
                        else if (hit.transform.tag.CompareTo("BalloonTrigger") == 0)
                        {
                            // A BalloonTrigger is matched by tag; it plays the sound and sets
                            // angles but scores no rings and does not call StopMoveBaHuan.
                            judgeScorePoint = hit.point;

                            Debug.DrawLine(ray.origin, hit.point, Color.green);

                            if (Input.touchCount != 0)
                            {

                                if (lagongPlayOver)
                                {
                                    if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                                    {
                                        AudioCtroller.instance.playClip(AudioName.ArrowShoot);

                                        judgeAngle_RayHit();

                                        timeToZero = false;

                                        flag_JudgeOnce = true;
                                    }
                                }
                            }

                            if (timeToZero)
                            {
                                AudioCtroller.instance.playClip(AudioName.ArrowShoot);
                                judgeAngle_RayHit();

                                flag_JudgeOnce = true;

                                timeToZero = false;
                            }
                        }
                        else
                        {
                            // Any other hit, and a miss, go through judgeRingsNoRayHit, which
                            // leaves flag_JudgeOnce false.
                            judgeRingsNoRayHit();
                        }
					 
					}
					else
					{
                        judgeRingsNoRayHit();
					}
				}
				
			}
		}
		else
		{
			// Outside ChallengeLevel and Tutorial the current clip is held at speed 0 every frame.
			animationSpeed = 0;
			playClip ();
		}

	}

	/// <summary>
	/// Plays the clip named by PlayerAnimationClip.name at animationSpeed; callers set both
	/// beforehand. huxi loops and the other clips play once.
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

            if (GameDate.jueSeEquipped == 0)
            {
                // Character 0's "shengzi" child is hidden whenever lagong starts; reset and the
                // smooth-follow path show it again.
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
	/// Fires without a release. It records the sign position and plays shejian, and the next
	/// Update's scoring branch acts on timeToZero.
	/// </summary>
	public void timeForShoot()
	{
		timeToZero = true;
		rem_ZhunXingPos = zhunxingObj.transform.position;

		PlayerAnimationClip.name = PlayerAnimationClip.Name.shejian;
		animationSpeed = 1;
		playClip();
	}

    /// <summary>
    /// Judges a shot with no scoring hit, on a release at full draw or on timeToZero. It sets the
    /// angles from camera to sign and adds no score.
    /// </summary>
    public void judgeRingsNoRayHit()
    {
        if (Input.touchCount != 0)
        {

            if (lagongPlayOver)
            {
                if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                {
                    AudioCtroller.instance.playClip(AudioName.ArrowShoot);
                    gameCtrl.StopMoveBaHuan();

                    judgeAngle_NoRayHit();
                    timeToZero = false;
                }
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
    /// Same as judgeRingsNoRayHit but without calling StopMoveBaHuan.
    /// </summary>
    public void judegRingsNoRayHitGoldLevel()
    {
        if (Input.touchCount != 0)
        {

            if (lagongPlayOver)
            {
                if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                {
                    AudioCtroller.instance.playClip(AudioName.ArrowShoot);

                    judgeAngle_NoRayHit();
                    timeToZero = false;
                }
            }
        }   

        if (timeToZero)
        {
            AudioCtroller.instance.playClip(AudioName.ArrowShoot);

            judgeAngle_NoRayHit();
            timeToZero = false;
        }
    }

	/// <summary>
	/// Angles from the camera-to-sign vector: X = atan(-dy/dz) and Y = atan(dx/dz), with 57.29578
	/// turning radians into degrees. For example, dy 0.1 and dz 5 give about -1.15. Only the first
	/// call of a shot sets them.
	/// </summary>
	public void judgeAngle_NoRayHit()
	{
		if (during_shejian == false)
		{
			aim_AngleX = 57.29578f * Mathf.Atan(-(zhunxingObj.transform.position.y - camCtrl.cam.transform.position.y)/(zhunxingObj.transform.position.z - camCtrl.cam.transform.position.z));
			aim_AngleY = 57.29578f * Mathf.Atan((zhunxingObj.transform.position.x - camCtrl.cam.transform.position.x)/(zhunxingObj.transform.position.z - camCtrl.cam.transform.position.z));
		}
		
		during_shejian = true;
	}

	/// <summary>
	/// Same formula, applied to the vector from the sign to the ray hit point.
	/// </summary>
	public void judgeAngle_RayHit()
	{
		if (during_shejian == false)
		{
			aim_AngleX = 57.29578f * Mathf.Atan(-(judgeScorePoint.y - zhunxingObj.transform.position.y)/(judgeScorePoint.z - zhunxingObj.transform.position.z));
			aim_AngleY = 57.29578f * Mathf.Atan((judgeScorePoint.x - zhunxingObj.transform.position.x)/(judgeScorePoint.z - zhunxingObj.transform.position.z));
		}
		
		during_shejian = true;
	}

	/// <summary>
	/// Scores by plane distance to the centre: up to 0.03 gives 11, up to 0.06 gives 10, up to 0.12
	/// gives 9, and so on down to 1 at 0.6, with bounds inclusive. For example, 0.1 gives 9 and
	/// adds 1 to moreThan_9RingsCount. Only a bullseye sets smooth follow.
	/// </summary>
	void judgeRings(float value,Vector3 lastFrame)
	{

		if (flag_scoreJudgeAddOnce)
		{
			if (value <= 0.03f)
			{
				camCtrl.flag_hitBullEye = true;
				camCtrl.currentArrowScore = 11;
				camCtrl.currentScore+=11;
				
				camCtrl.hit_TheBullEyeCount++;
				
				camCtrl.moreThan_10RingsCount++;
				camCtrl.moreThan_9RingsCount++;

				flag_SmoothFollowState = true;
				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else if (value <= 0.06f)
			{
				camCtrl.flag_hit10Rings = true;
				camCtrl.currentArrowScore = 10;
				camCtrl.currentScore+=10;
				
				camCtrl.moreThan_10RingsCount++;
				camCtrl.moreThan_9RingsCount+=1;

				flag_SmoothFollowState = false;
				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else if (value <= 0.12f) 
			{
				camCtrl.flag_hit9Rings = true;
				camCtrl.currentArrowScore = 9;
				camCtrl.currentScore+=9;
				
				camCtrl.moreThan_9RingsCount+=1;

				flag_SmoothFollowState = false;
				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else if (value <= 0.18f)
			{
				camCtrl.currentArrowScore = 8;
				camCtrl.currentScore+=8;

				flag_SmoothFollowState = false;
				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else if (value <= 0.24f)
			{
				camCtrl.currentArrowScore = 7;
				camCtrl.currentScore+=7;

				flag_SmoothFollowState = false;
				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else if (value <= 0.3f)
			{
				camCtrl.currentArrowScore = 6;
				camCtrl.currentScore+=6;

				flag_SmoothFollowState = false;
				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else if (value <= 0.36f) 
			{
				camCtrl.currentArrowScore = 5;
				camCtrl.currentScore+=5;

				flag_SmoothFollowState = false;

				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else if (value <= 0.42f)
			{
				camCtrl.currentArrowScore = 4;
				camCtrl.currentScore+=4;

				flag_SmoothFollowState = false;
				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else if (value <= 0.495f)
			{
				camCtrl.currentArrowScore = 3;
				camCtrl.currentScore+=3;

				flag_SmoothFollowState = false;
				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else if (value <= 0.545f)
			{
				camCtrl.currentArrowScore = 2;
				camCtrl.currentScore+=2;

				flag_SmoothFollowState = false;
				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else if (value <= 0.6f)
			{
				camCtrl.currentArrowScore = 1;
				camCtrl.currentScore++;

				flag_SmoothFollowState = false;
				
				flag_hideCollider = false;
				flag_scoreJudgeAddOnce = false;
			}
			else
			{
				// Beyond 0.6 nothing is scored, and flag_hideCollider stays true, so the spawned
				// arrow gets a trigger collider.
				flag_scoreJudgeAddOnce = false;
			}
		}
		
	}

	void ChangeRotationNewControl()
	{
		// A new touch resets the drag origin and both velocities, so the aim starts from rest.
		if (Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Vector2 touchNowPos = Input.GetTouch(0).position;
			touchInitPos.Set(touchNowPos.x,touchNowPos.y);
			aimTargetVelocity.Set(0,0,0);
			aimVelocity.Set(0,0,0);
		}
		else if (Input.GetTouch(0).phase == TouchPhase.Moved) 
		{
			// While dragging, the target velocity follows the drag, and IdleAimVelocity adds
			// jitter once the aim has caught up; other phases update without jitter.
			UpdateAimVelocity(Input.GetTouch (0).position);
			UpdateArrowDirection(0.000019f);
			IdleAimVelocity(0.5f);
		}
		else
		{
			UpdateAimVelocity(Input.GetTouch (0).position);
			UpdateArrowDirection(0.000019f);
		}

	
	}

	void UpdateAimVelocity(Vector2 touchNowPos)
	{
		//计算出目标点速度
		Vector2 touchOffset = touchNowPos - touchInitPos;
		// The target is proportional to drag distance. With scale 250 and length 20, a 100 px drag
		// gives 8, and a 500 px drag gives 40, which is capped to 20. A zero offset normalizes to
		// a zero vector.
		aimTargetVelocity = aimVelocityLength * (touchOffset/aimTouchScale);
		float ratio = 0.0f;
		if (aimTargetVelocity.magnitude > aimVelocityLength)
		{
			aimTargetVelocity = aimTargetVelocity.normalized * aimVelocityLength;
			ratio = 1.0f;
		}
		else
		{
			ratio = aimTargetVelocity.magnitude/aimVelocityLength;
		}
		ratio = Mathf.Clamp(ratio,0.0f,1.0f);
		aimTargetVelocity = aimTargetVelocity.normalized * aimVelocityLength * ratio;
	}

	void UpdateArrowDirection (float ratio)
	{
		Vector3 aimPos = targetCube.transform.position;
		// The easing rate is deltaTime × aimTargetSpeed × 10; for example, 0.2 of the gap per
		// frame at 60 fps with speed 1.2.
		aimVelocity = Vector3.Lerp(aimVelocity,aimTargetVelocity,Time.deltaTime * aimTargetSpeed * 10.0f );
		// At full speed 20 and velocityMax 40, the aim point moves 0.008 per frame before
		// clamping.
		aimPos.x +=velocityMax * 0.00001f * aimVelocity.x;
		aimPos.y +=velocityMax * 0.00001f * aimVelocity.y;
		
		// These limits keep the aim point within x -0.5..0.2 and y -0.2..0.3.
		aimPos.x = Mathf.Clamp(aimPos.x,-0.5f,0.2f);
		aimPos.y = Mathf.Clamp(aimPos.y,-0.2f,0.3f);
		targetCube.transform.position = aimPos;
		player.transform.LookAt(aimPos);

	}
						                                    
				    
	void IdleAimVelocity(float ratio)
	{
		// When the eased velocity is within 0.01 of its target, a random target within
		// ±length×ratio/20 per axis replaces it; with ratio 0.5 and length 20 that is ±0.5.
		if (Vector3.Distance(aimTargetVelocity,aimVelocity)< 0.01f)
		{
			float randomRatio = aimVelocityLength * ratio/20;
			aimTargetVelocity = new Vector3(Random.Range(-randomRatio, randomRatio),Random.Range(-randomRatio, randomRatio),0);
		}
	}
}

/*
 * Runs a challenge level or the tutorial: it resets the level and each sub-controller, spawns the
 * target board, and advances the state machine held in GameState. Each shot ends when
 * C_CameraController raises is_FollowOver. Update then either readies the next arrow, sends the
 * camera back and moves the board, or decides pass or fail from GameDate. GameOver and PassLevel
 * show their screen once and drop to Null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_GameController : MonoBehaviour
{
    public static C_GameController instance;
    public C_CameraController camCtrl;
    public C_PlayerAnimationController playerCtrl;

    public ArrowStorageController arrowStorageCtrl;
    public C_GameSceneUIManager uiCtrl;

    public HitEffectSpawnPoolManager hitEffectCtrl;


    /// <summary>
    /// Read from the level data in reset; Update only compares it with 0.
    /// </summary>
    public int arrow_MaxCount;

    public GameObject[] bahuan_Model;

    Vector3 currentLevel_ModelPos;

    [HideInInspector]
    public BaHuanCenterMoveController _modelController;
    [HideInInspector]
    public GameObject _model;


    private bool flag_MoveModel = false;


    private Animation _ModelAnimation;

    private GameObject FuDong;
    private Animation _FuDongAnimation;


    private MoveType _moveType;
    private  float bahuan_AnimationSpeed;

    private  float bahuan_AnimationSpeedPre;

    private bool flagWhetherChangeVelocity;
    private float flagChangeVelocityTimeStep = 2f;

    /// <summary>
    /// reset runs here, so camCtrl.reset fetches the components that C_CameraController's Update
    /// and FixedUpdate use.
    /// </summary>
    void Awake()
    {
        instance = this;

        AudioCtroller.instance.playBgMusic();

        reset();
    }

    /// <summary>
    /// Tutorial mode sets only GameState.state, while challenge mode also records it in preState.
    /// Level data is reset before the arrow count is read.
    /// </summary>
    void reset()
    {
        GameDate.internalHideAdmob();
        
        if (GameDate.isTutorial)
        {
            GameState.state = GameState.State.Tutorial;
        }
        else {
            GameState.state = GameState.State.ChallengeLevel;
            GameState.preState = GameState.state;
        }

        GameDate.resetLevelChallengeData();

        readArrowCountInformation();

        hitEffectCtrl.reset();
        arrowStorageCtrl.reset();
        camCtrl.reset();
        playerCtrl.reset();
        uiCtrl.reset();
    }
    public void resume()
    {
        playerCtrl.resume();

        ContinueMoveBahuan();

    }

    public void pause()
    {
        playerCtrl.pause();

        StopMoveBaHuan();
    }

    public void retry()
    {
        reset();
    }

    /// <summary>
    /// This and ContinueMoveBahuan do nothing until a board has been spawned.
    /// </summary>
    public void StopMoveBaHuan()
    {
        if (_modelController)
        {
            _modelController.PauseMove();   
        }
    }

    public void ContinueMoveBahuan()
    {
        if (_modelController)
        {
            _modelController.ContinueMove();  
        }
    }

    /// <summary>
    /// Called by the camera once it is back at beginPos, restarting board movement and the UI time
    /// part.
    /// </summary>
    public void CameraResetToBeginPos () {
        ContinueMoveBahuan ();
        uiCtrl.EnableTimePart();
    }

    void Update()
    {
        if (GameState.state != GameState.State.Pause)
        {
            switch (GameState.state)
            {
                case GameState.State.Null:
                    break;
                case GameState.State.Prepare:
                    break;
                case GameState.State.Tutorial:
                    // In the tutorial, a finished follow opens the end dialog.
                    if (camCtrl.is_FollowOver)
                    {
                        uiCtrl.ShowDialogeTutorialIsOver();
                        camCtrl.is_FollowOver = false;
                    }
                    break;
                case GameState.State.ChallengeLevel:
                    // is_FollowOver is cleared on both paths, so each finished shot is handled
                    // once.
                    if (camCtrl.is_FollowOver)
                    {
                        // With arrows left, the next arrow is readied, the camera eases back and
                        // the board moves. With none left, the outcome comes from GameDate's score
                        // check.
                        if (arrow_MaxCount != 0)
                        {
                            uiCtrl.ResetTimeToShoot();
                            playerCtrl.nextArrow();
                            camCtrl.backToBeginPos();
                            ChangeCurentModelPos();
                            camCtrl.is_FollowOver = false;
                        }
                        else
                        {
                            if (judgeWhetherPassCurrentLevel())
                            {
                                GameState.state = GameState.State.PassLevel;
                            }
                            else {
                                GameState.state = GameState.State.GameOver;
                            }
                            camCtrl.is_FollowOver = false;
                        }
                    }
                    break;
                case GameState.State.Pause:
                    break;
                // Switching to Null right after showing the screen keeps it from being shown again
                // every frame.
                case GameState.State.GameOver:
                    uiCtrl.ShowGameOver();
                    GameState.state = GameState.State.Null;
                    break;
                case GameState.State.PassLevel:
                    uiCtrl.ShowPassLevel();
                    GameState.state = GameState.State.Null;
                    break;
                default: break;
            }
        }
    }

    void readArrowCountInformation()
    {
        // Level numbers start at 1 and keys at 0, so level 1 reads key 0.
        arrow_MaxCount = PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(GameDate.whichLevel - 1).GetArrowMaxCount();
    }
 
    public void PutANewModelInCurrentScene()
    {
        StartCoroutine (WaitToInitAnotherOne ());
    }
	
    /// <summary>
    /// An existing board plays its fall clip and is destroyed 0.15 s later. A moving level picks
    /// prefab 3 or 4, half each, since Range(0, 20) gives 0 to 19. A still level picks 0, 1 or 2, a
    /// third each, so bahuan_Model needs at least five entries.
    /// </summary>
    IEnumerator WaitToInitAnotherOne() {

        Debug.Log("----------   init  a   model   ----------------");

        if (_model != null)
        {
             _model.GetComponent<Animation>().Play("BaHuan_FallDown");

            yield return new WaitForSeconds(0.15f);

            Destroy(_model);

            Debug.Log("----------   destroy  a   model   ----------------");
        }

        flag_MoveModel = false;
        bahuan_AnimationSpeed = 1;
        int indexModel = 0;
       
        if (PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(GameDate.whichLevel - 1).GetWhetherMove() == 1)
        {
            flag_MoveModel = true;
            bahuan_AnimationSpeed = PrototypeManagerCenter.instance._pLevelChallengeManager.GetItemByKey(GameDate.whichLevel - 1).GetMoveSpeed();
        }
        else {

            flag_MoveModel = false;
        }

        if (flag_MoveModel)
        {
            indexModel = UnityEngine.Random.Range(0, 20);
            if (indexModel <= 9)
            {
                indexModel = 3;
            }
            else
            {
                indexModel = 4;
            }
        }
        else
        {
            indexModel = UnityEngine.Random.Range(0, 30);

            if (indexModel <= 9)
            {
                indexModel = 0;
            }
            else if (indexModel <= 19)
            {
                indexModel = 1;
            }
            else
            {
                indexModel = 2;
            }
        }

        _model =  Instantiate(bahuan_Model[indexModel]);
        _modelController = _model.GetComponent<BaHuanCenterMoveController>();

        // Prefab 3 moves horizontally or in a circle at random, prefab 4 vertically, and still
        // prefabs get RotateStyle.Null.
        if (flag_MoveModel)
        {
            if (indexModel == 3)
            {
                if (MyMathTools.isProbalilityTrue(0.5f))
                {
                    _modelController.Init(RotateStyle.Horizontal, bahuan_AnimationSpeed);
                }
                else {
                    _modelController.Init(RotateStyle.Circle, bahuan_AnimationSpeed);
                }
               
            }
            else {
                _modelController.Init(RotateStyle.Virtical, bahuan_AnimationSpeed);
            }

        }
        else {
            _modelController.Init(RotateStyle.Null, bahuan_AnimationSpeed);
        }

        currentLevel_ModelPos = GameDate.currentLevel_ModelPos;

        _model.transform.position = currentLevel_ModelPos;

    }

    public void ChangeCurentModelPos()
    {
        StartCoroutine (WaitToChangePos());
    }

    /// <summary>
    /// Needs an existing _model. After the fall clip and 0.3 s, only x changes: within ±1.6 for a
    /// still board and ±1.2 for a moving one.
    /// </summary>
    IEnumerator WaitToChangePos() {
        _model.GetComponent<Animation>().Play("BaHuan_FallDown");

        yield return new WaitForSeconds(0.3f);

        if (!flag_MoveModel)
        {
            _model.transform.position = new Vector3(UnityEngine.Random.Range(-1.6f, 1.6f), _model.transform.position.y, _model.transform.position.z);
        }
        else {
            _model.transform.position = new Vector3(UnityEngine.Random.Range(-1.2f, 1.2f), _model.transform.position.y, _model.transform.position.z);
        }

        _model.GetComponent<Animation>().Play("BaHuan_StandUp");
    }

    /// <summary>
    /// Reads GameDate.currentScoreGet, which C_CameraController.shakeCameraNormalLevel fills at
    /// each hit.
    /// </summary>
    public bool judgeWhetherPassCurrentLevel()
    {
        bool passOrNot = GameDate.judgeWhetherPassCurrentLevelChallenge(GameDate.whichLevel, GameDate.currentScoreGet);

        return passOrNot;

    }
}

/*
 * Runs one archery level as a single scene-wide controller: it sets up level state, gravity and
 * arrow counts, creates and moves the target model, and decides when a level is passed or lost.
 * Awake publishes the static instance and calls reset, which sets GameState, reloads level data
 * and then resets the camera, player, arrow storage, hit-effect and UI controllers; retry runs the
 * same reset. Update polls GameState every frame and reacts when the camera reports that following
 * a shot is over. The target model is handled in coroutines that play its fall-down animation
 * before replacing or moving it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {
    /// <summary>
    /// Static handle to the live controller, overwritten by each Awake.
    /// </summary>
    public static GameController instance;
    public CameraController camCtrl;
    public PlayerAnimationCtroller playerCtrl;
    public ArrowStorageController arrowStorageCtrl;
    public GameSceneUIManager uiCtrl;
    public HitEffectSpawnPoolManager hitEffectCtrl;

    /// <summary>
    /// Loaded from the level task table by readArrowCountInformation; Update and clearArrowCount
    /// read it to decide the end of the level.
    /// </summary>
    public int arrow_InitCount;
    public int arrow_MaxCount;
    [HideInInspector]
    public bool canBuyOneMoreArrow;

    public GameObject[] bahuan_Model;
    private Vector3 currentLevel_ModelPos;
    [HideInInspector]
    public BaHuanCenterMoveController _modelController;
    [HideInInspector]
    public GameObject _model;
    /// <summary>
    /// True when the level's model table entry marks the target as moving; it chooses the model
    /// prefab and the sideways range used when the target is moved.
    /// </summary>
    private bool flag_MoveModel;
    /// <summary>
    /// Guards clearArrowCount so the leftover-arrow bonus is added once per reset.
    /// </summary>
    private bool flag_clearArrowCount;

    public bool isGravityOn;
    public float gravityValueDistance;

    private void Awake()
    {
        // Assigned before reset so that code reached from reset can find this controller through
        // the static field.
        instance = this;
        AudioCtroller.instance.playBgMusic();
        reset();
    }

    private void reset()
    {
        GameDate.internalHideAdmob();
        flag_clearArrowCount = false;
        canBuyOneMoreArrow = true;
        // In tutorial mode preState is left unchanged; only a normal level records it.
        if(GameDate.isTutorial)
        {
            GameState.state = GameState.State.Tutorial;
        }
        else
        {
            GameState.state = GameState.State.NormalLevel;
            GameState.preState = GameState.state;
        }

        GameDate.resetLevelData();

        // Arrow counts and gravity are loaded after resetLevelData, and before the child
        // controllers reset.
        readArrowCountInformation();
        gravityValueReset();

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

    public void StopMoveBaHuan()
    {
        if (_modelController)
        {
            _modelController.PauseMove();
        }
    }

    private void ContinueMoveBahuan()
    {
        if (_modelController)
        {
            _modelController.ContinueMove();
        }
    }

    public void CameraResetToBeginPos()
    {
        ContinueMoveBahuan();
        uiCtrl.EnableTimePart();
    }

    private void Update()
    {
        // While paused nothing below runs, so a camera follow that finishes during a pause is
        // handled only after the state changes back.
        if (GameState.state == GameState.State.Pause)
            return;
        switch (GameState.state)
        {
            case GameState.State.Null:
                break;
            case GameState.State.Prepare:
                break;
            case GameState.State.Tutorial:
                // Clearing is_FollowOver after handling makes each branch act once per finished
                // camera follow instead of every frame.
                if (camCtrl.is_FollowOver)
                {
                    uiCtrl.ShowDialogeTutorialIsOver();
                    camCtrl.is_FollowOver = false;
                }
                break;
            case GameState.State.NormalLevel:
                if (camCtrl.is_FollowOver)
                {
                    // Three outcomes: both counts non-zero prepares the next shot; a non-zero init
                    // count with zero max count settles the level after adding the leftover bonus;
                    // a zero init count settles the level, or offers one more arrow if buying is
                    // still allowed.
                    if (arrow_InitCount != 0)
                    {
                        if (arrow_MaxCount != 0)
                        {
                            // Resets the shot timer, readies the next arrow, sends the camera back
                            // to its start and moves the target.
                            uiCtrl.ResetTimeToShoot();
                            playerCtrl.nextArrow();
                            camCtrl.backToBeginPos();
                            ChangeCurentModelPos();
                            camCtrl.is_FollowOver = false;
                        }
                        else
                        {
                            clearArrowCount();
                            if (judgeWhetherPassCurrentLevel())
                            {
                                GameState.state = GameState.State.PassLevel;
                            }
                            else
                            {
                                GameState.state = GameState.State.GameOver;
                            }
                            camCtrl.is_FollowOver = false;
                        }
                    }
                    else
                    {
                        if (judgeWhetherPassCurrentLevel())
                        {
                            GameState.state = GameState.State.PassLevel;
                        }
                        else
                        {
                            if (canBuyOneMoreArrow)
                            {
                                uiCtrl.ShowBuyOneMoreArrowDialoge();
                            }
                            else
                            {
                                GameState.state = GameState.State.GameOver;
                            }
                        }

                        camCtrl.is_FollowOver = false;
                    }
                }
                break;
            case GameState.State.Pause:
                break;
            case GameState.State.GameOver:
                uiCtrl.ShowGameOver();
                // The Null state stops ShowGameOver from being called again on the following
                // frames.
                GameState.state = GameState.State.Null;//防止uiCtrl.ShowGameOver()多次被调用
                break;
            case GameState.State.PassLevel://在此处执行通关操作，显示奖杯界面等
                uiCtrl.ShowPassLevel();

                GameState.state = GameState.State.Null;//防止uiCtrl.ShowPassLevel()多次被调用
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 重力设置函数：根据不同的关卡和装备设置不同的重力值
    /// </summary>
    public void gravityValueReset()
    {
        if (GameDate.whichLevel <= 33)
        {
            isGravityOn = false;
        }
        else if (GameDate.whichLevel <= 66)
        {
            if (GameDate.gongEquipped == 0)
            {
                gravityValueDistance = 30;
                GongChangeGravity();
            }
            else
            {
                isGravityOn = false;
            }
        }
        else if (GameDate.whichLevel <= 84)
        {
            if (GameDate.gongEquipped <= 1)
            {
                gravityValueDistance = 31;
                GongChangeGravity();
            }
            else
            {
                isGravityOn = false;
            }
        }
        else if (GameDate.whichLevel <= 99)
        {
            if (GameDate.gongEquipped <= 2)
            {
                gravityValueDistance = 35;
                GongChangeGravity();
            }
            else
            {
                isGravityOn = false;
            }
        }
        else if (GameDate.whichLevel <= 117)
        {
            if (GameDate.gongEquipped <= 3)
            {
                gravityValueDistance = 36;
                GongChangeGravity();
            }
            else
            {
                isGravityOn = false;
            }
        }
        else
        {
            if (GameDate.gongEquipped <= 4)
            {
                gravityValueDistance = 40;
                GongChangeGravity();
            }
            else
            {
                isGravityOn = false;
            }
        }
    }

    public void GongChangeGravity()
    {
        switch (GameDate.gongEquipped)
        {
            case 0:
                gravityValueChange(15);
                break;
            case 1:
                gravityValueChange(30);
                break;
            case 2:
                gravityValueChange(33);
                break;
            case 3:
                gravityValueChange(35);
                break;
            case 4:
                gravityValueChange(38);
                break;
            case 5:
                gravityValueChange(40);
                break;
            default:
                break;
        }
    }

    public void gravityValueChange(float valueDecrease)
    {
        // With distance 31 and value 30 the difference is 1, so gravity is on and the distance
        // becomes 30; a value of 40 against distance 35 gives -5 and turns gravity off.
        if (gravityValueDistance - valueDecrease <= 0)
        {
            isGravityOn = false;
        }
        else
        {
            isGravityOn = true;
            gravityValueDistance = valueDecrease;
        }
    }

    private void readArrowCountInformation()
    {
        // Level numbers count from 1 while the table keys count from 0, so level 1 reads key 0.
        arrow_InitCount = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetArrowInitCount();
        arrow_MaxCount = PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetArrowMaxCount();
    }

    public void PutANewModelInCurrentScene()
    {
        StartCoroutine(WaitToInitAnotherOne());
    }

    IEnumerator WaitToInitAnotherOne()
    {
        Debug.Log("----------   init  a   model   ----------------");
        // An existing target first plays its fall-down animation for 0.15 seconds before it is
        // destroyed and replaced.
        if (_model != null)
        {
            _model.GetComponent<Animation>().Play("BaHuan_FallDown");
            yield return new WaitForSeconds(0.15f);
            Destroy(_model);
            Debug.Log("----------   destroy  a   model   ----------------");
        }
        flag_MoveModel = false;
        float bahuan_AnimationSpeed = 1;
        int indexModel = 0;
        if (PrototypeManagerCenter.instance._pLevelModelManager.GetItemByKey(GameDate.whichLevel - 1).GetMoveBaHuan() == 1)
        {
            flag_MoveModel = true;
            bahuan_AnimationSpeed = PrototypeManagerCenter.instance._pLevelModelManager.GetItemByKey(GameDate.whichLevel - 1).GetMoveSpeed();
        }
        else
        {
            flag_MoveModel = false;
        }
        if (flag_MoveModel)
        {
            // Random.Range with ints excludes the upper bound, so 0 to 19 gives prefab 3 or 4 with
            // equal odds; for static targets 0 to 29 splits evenly across prefabs 0, 1 and 2, so
            // bahuan_Model needs at least five entries.
            indexModel = Random.Range(0, 20);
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
            indexModel = Random.Range(0, 30);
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
        _model = Instantiate(bahuan_Model[indexModel]);
        _modelController = _model.GetComponent<BaHuanCenterMoveController>();
        if (flag_MoveModel)//指是否有移动的style
        {
            if (indexModel == 3)//只有后三个数据中的第二个，模型才进行特殊的transform变换
            {
                if (MyMathTools.isProbalilityTrue(0.5f))//水平或圆心有50%的概率
                {
                    _modelController.Init(RotateStyle.Horizontal, bahuan_AnimationSpeed);
                }
                else
                {
                    _modelController.Init(RotateStyle.Circle, bahuan_AnimationSpeed);
                }
            }
            else
            {
                _modelController.Init(RotateStyle.Virtical, bahuan_AnimationSpeed);
            }
        }
        else
        {
            _modelController.Init(RotateStyle.Null, bahuan_AnimationSpeed);
        }
        // The new target is placed at the level's stored position after its movement style is set.
        currentLevel_ModelPos = GameDate.currentLevel_ModelPos;
        _model.transform.position = currentLevel_ModelPos;
    }

    public void ChangeCurentModelPos()
    {
        StartCoroutine(WaitToChangePos());
    }

    IEnumerator WaitToChangePos()
    {
        // Requires a target created earlier by WaitToInitAnotherOne; it falls, waits 0.3 seconds,
        // moves, then stands up.
        _model.GetComponent<Animation>().Play("BaHuan_FallDown");
        yield return new WaitForSeconds(0.3f);
        if (!flag_MoveModel)
        {
            // Only x is randomized, within -1.6 to 1.6 for static targets and -1.2 to 1.2 for
            // moving ones, and y and z are kept.
            _model.transform.position = new Vector3(Random.Range(-1.6f, 1.6f), _model.transform.position.y, _model.transform.position.z);
        }
        else
        {
            _model.transform.position = new Vector3(Random.Range(-1.2f, 1.2f), _model.transform.position.y, _model.transform.position.z);
        }
        _model.GetComponent<Animation>().Play("BaHuan_StandUp");
    }

    public void clearArrowCount()
    {
        if (!flag_clearArrowCount)
        {
            int leftArrowCount = arrow_InitCount;
            // The bonus applies only if the score already meets the level requirement: 3 remaining
            // arrows add 30 points. Below the requirement no points are added, but the count is
            // still set to 0.
            if (GameDate.currentScoreGet >= PrototypeManagerCenter.instance._pLevelTaskManager.GetItemByKey(GameDate.whichLevel - 1).GetRequireScore())
            {
                //一支剩余箭10分
                GameDate.currentScoreGet += 10 * leftArrowCount;
                uiCtrl.ChangeScore();
            }
            arrow_InitCount = 0;
            flag_clearArrowCount = true;
        }
    }

    public bool judgeWhetherPassCurrentLevel()
    {
        // Passes the level number, score and the per-level shot statistics kept in GameDate to the
        // pass check there.
        bool isPass = GameDate.judgeWhetherPassCurrentLevel(GameDate.whichLevel, GameDate.currentScoreGet, GameDate.more_Than_9_Rings
            , GameDate.more_Than_10_Rings, GameDate.missed_Arrows_Less_Than, GameDate.hit_The_Bull_Eye);
        return isPass;
    }
}

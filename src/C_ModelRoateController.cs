using UnityEngine;

public class C_ModelRoateController : MonoBehaviour {

    /// <summary>
    /// 设置是否改变速度
    /// </summary>
    private bool flagWhetherChangeVelocity = false; 
    /// <summary>
    /// Countdown in seconds to the next speed toggle; reset to 2 after each toggle and by Init.
    /// </summary>
    private float flagChangeVelocityTimeStep = 2f;
    /// <summary>
    /// 旋转速度
    /// </summary>
    private float rotateSpeedInit = 0f;
    /// <summary>
    /// Alternates between rotateSpeedInit and 70% of it, e.g. an initial 10 gives 10, 7, 10.
    /// </summary>
    private float rotateSpeed = 0f;
    private MoveType _moveType;

    void Update () {
        if(!flagWhetherChangeVelocity) return;
        if(flagWhetherChangeVelocity)
        {
            // Frame time keeps the toggle period near 2 seconds at any frame rate; overshoot below
            // zero is dropped by the reset.
            flagChangeVelocityTimeStep -= Time.deltaTime;
            if(flagChangeVelocityTimeStep <= 0)
            {
                // Exact float equality holds because only the two values are assigned; an initial
                // speed of 0 stays 0.
                if(rotateSpeed == rotateSpeedInit)
                {
                    rotateSpeed = rotateSpeedInit * 0.7f;
                }
                else
                {
                    rotateSpeed = rotateSpeedInit;
                }
                switch (_moveType)
                {
                    case MoveType.Move:
                        break;
                    case MoveType.Rotate:
                        break;
                    case MoveType.MoveAndRotate:
                        break;
                    default:
                        break;
                }
                flagChangeVelocityTimeStep = 2f;
            }
        }
    }
    
    /// <summary>
    /// Init
    /// </summary>
    public void Init(bool whetherRotate,float speed,MoveType type)
    {
        // Calling Init again restarts the cycle at full speed, with the first toggle 2 seconds
        // later.
        flagWhetherChangeVelocity = whetherRotate;
        rotateSpeedInit = speed;
        rotateSpeed = speed;
        flagChangeVelocityTimeStep = 2f;
        _moveType = type;
    }
}

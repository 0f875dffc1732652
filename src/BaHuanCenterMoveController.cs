/*
 * Moves a target ring on every fixed step in one of three patterns: a sideways sweep between x -1
 * and 1, a vertical sweep between y -0.78 and 1.45, or a steady rotation of a parent transform.
 * Init sets the pattern and speed, places the target at a random start for that pattern and
 * randomises the directions. FixedUpdate then advances it until PauseMove sets the pause flag, and
 * ContinueMove clears the flag again. ShootDown plays a fall animation, and the two getters return
 * the ring board and centre ball transforms.
 */
using UnityEngine;

public class BaHuanCenterMoveController : MonoBehaviour {


    /// <summary>
    /// 是否暂停移动
    /// </summary>
    private bool _isPause;

    /// <summary>
    /// 移动的类型
    /// </summary>
    private RotateStyle _style;

    /// <summary>
    /// 转座级别
    /// </summary>
    public Transform _rotateParent;

    /// <summary>
    /// 移动级别
    /// </summary>
    public Transform _moveTarget;
    private Animation _animationCom;
    //是否横向往右移动
    private bool _isMoveToRight = true;
    //是否竖向往上移动
    private bool _isMoveToTop = true;

    /// <summary>
    /// 靶环的引用
    /// </summary>
    public Transform _baHuanBan;
    public Transform _centerBall;

    /// <summary>
    /// 靶环的移动速度
    /// </summary>
    private float _moveSpeed;

    void Awake() {
        _animationCom = GetComponent<Animation>();
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate returns the fixed timestep, so the motion follows physics
    /// steps rather than the frame rate.
    /// </summary>
    void FixedUpdate() {
        if(_isPause) {
            return;
        }
        switch(_style) {
            case RotateStyle.Null: break;
            case RotateStyle.Horizontal:
                if(_isMoveToRight) {
                    // Linear speed is 0.2 × _moveSpeed units per second. With speed 5, the target
                    // crosses the full 2-unit range in 2 seconds.
                    _moveTarget.localPosition += new Vector3(Time.deltaTime * 0.2f * _moveSpeed , 0 , 0);
                    // An overshoot is clamped back to the edge and the direction flips, which
                    // keeps x within [-1, 1].
                    if(_moveTarget.localPosition.x >= 1) {
                        _moveTarget.localPosition = new Vector3(1.0f , _moveTarget.localPosition.y , _moveTarget.localPosition.z);
                        _isMoveToRight = false;
                    }
                } else {
                    _moveTarget.localPosition -= new Vector3(Time.deltaTime * 0.2f * _moveSpeed , 0 , 0);
                    if(_moveTarget.localPosition.x <= -1) {
                        _moveTarget.localPosition = new Vector3(-1.0f , _moveTarget.localPosition.y , _moveTarget.localPosition.z);
                        _isMoveToRight = true;
                    }
                }
                break;
            case RotateStyle.Circle:
                if(_isMoveToRight) {
                    // Circle mode only rotates the parent and never reverses. The _isMoveToRight
                    // value drawn in Init fixes the turning sense, at 5 × _moveSpeed degrees per
                    // second.
                    _rotateParent.Rotate(Vector3.back , 5 * Time.deltaTime * _moveSpeed);
                } else {
                    _rotateParent.Rotate(Vector3.forward , 5 * Time.deltaTime * _moveSpeed);
                }
                break;
            case RotateStyle.Virtical:
                if(_isMoveToTop) {
                    _moveTarget.localPosition += new Vector3(0 , Time.deltaTime * 0.2f * _moveSpeed , 0);
                    // The vertical limits are asymmetric, 1.45 above and -0.78 below, and an
                    // overshoot is clamped as in horizontal mode.
                    if(_moveTarget.localPosition.y >= 1.45f) {
                        _moveTarget.localPosition = new Vector3(_moveTarget.localPosition.x , 1.45f , _moveTarget.localPosition.z);
                        _isMoveToTop = false;
                    }
                } else {
                    _moveTarget.localPosition -= new Vector3(0 , Time.deltaTime * 0.2f * _moveSpeed , 0);
                    if(_moveTarget.localPosition.y <= -0.78f) {
                        _moveTarget.localPosition = new Vector3(_moveTarget.localPosition.x , -0.78f , _moveTarget.localPosition.z);
                        _isMoveToTop = true;
                    }
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// Plays on this object's Animation component. This call does not pause the movement itself.
    /// </summary>
    public void ShootDown() {
        _animationCom.Play("BaHuan_FallDown");
    }

    public Transform GetBaHuanBan() {
        return _baHuanBan;
    }

    public Transform GetCenterBall() {
        return _centerBall;
    }

    /// <summary>
    /// 设置靶环移动的速度,初始化靶环的位置
    /// 水平移动固定y=0,随机设置x
    /// 垂直移动固定x=0
    /// 圆形移动就是变换中心位置在上下左右四个位置
    /// </summary>
    public void Init(RotateStyle style , float speed) {
        _style = style;
        _isPause = false;
        _moveSpeed = speed;
        switch(_style) {
            case RotateStyle.Null: break;
            case RotateStyle.Horizontal:
                _moveTarget.localPosition = new Vector3(UnityEngine.Random.Range(-1f , 1f) , 0 , 0);
                break;
            case RotateStyle.Circle:
                // Integer Random.Range excludes its upper bound, so only cases 0 to 3 occur. These
                // place the target at (-1,0), (0,1.03), (1,0) or (0,-1.03).
                switch(UnityEngine.Random.Range(0 , 4)) {
                    case 0:
                        _moveTarget.localPosition = new Vector3(-1.0f , 0 , 0);
                        break;
                    case 1:
                        _moveTarget.localPosition = new Vector3(0 , 1.03f , 0);
                        break;
                    case 2:
                        _moveTarget.localPosition = new Vector3(1.0f , 0 , 0);
                        break;
                    case 3:
                        _moveTarget.localPosition = new Vector3(0 , -1.03f , 0);
                        break;
                    default: break;
                }
                break;
            case RotateStyle.Virtical:
                // Float Random.Range includes both ends, so the start can be anywhere in the
                // vertical sweep range.
                _moveTarget.localPosition = new Vector3(0 , UnityEngine.Random.Range(-0.78f , 1.45f) , 0);
                break;
            default: break;
        }
        // Both flags are redrawn for every style. Horizontal and Circle read only _isMoveToRight,
        // and Virtical reads only _isMoveToTop.
        _isMoveToRight = MyMathTools.isProbalilityTrue(0.5f);
        _isMoveToTop = MyMathTools.isProbalilityTrue(0.5f);
    }

    /// <summary>
    /// 暂停靶环的移动
    /// </summary>
    public void PauseMove() {
        _isPause = true;
    }

    /// <summary>
    /// 继续靶环的移动
    /// </summary>
    public void ContinueMove() {
        _isPause = false;
    }
}

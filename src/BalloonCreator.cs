/*
 * Lays out nine balloon prefabs in one of three fixed formations under a storage transform, and
 * spawns hit effects. reset must run first: it publishes the singleton, builds the two mirrored
 * curves used by the ring layout and fills order, which chooses the prefab for each slot.
 * createBalloon then hands the type to a private builder that places balloons by evaluating a
 * curve or by fixed grid steps.
 */
using UnityEngine;

public class BalloonCreator : MonoBehaviour {
    public static BalloonCreator instance;
    public Transform balloonStorage;
    public GameObject[] balloonPerfab;

    public GameObject balloonHitEffect;

    private const int goldTypeCount = 3;

    public const int Type_Oshape = 0;
    public const int Type_Xshape = 1;
    public const int Type_Tianshape = 2;

   


    /// <summary>
    /// Prefab index for each slot. Every layout reads order[0] through order[8], so it needs at
    /// least nine entries, and each must index balloonPerfab.
    /// </summary>
    private int[] order;

    private AnimationCurve curve_Oshape;
    private AnimationCurve curve_OppsiteOshape;
    private int curve_OCount = 5;
    private int curve_OppsiteOCount = 5;
    private int curve_XCount = 4;
    private int curve_OppsiteXCount = 4;
    private int curve_tianCount = 9;

	public void reset () {

        instance = this;
        
        //对与Oshape
        Keyframe[] pointZ =new Keyframe[5];
        // Right half of the ring has keys at t = 0, 1.25, 2.5, 3.75 and 5, with values 0, 2, 4, 2
        // and 0. The curve bulges to 4 in the middle and returns to 0 at both ends.
        pointZ[0]=new Keyframe(0, 0);
        pointZ[0].outTangent= 1;
        pointZ[1] = new Keyframe(0.25f*curve_OCount, 2);
        pointZ[2] = new Keyframe(0.5f * curve_OCount, 4);
        pointZ[3] = new Keyframe(0.75f * curve_OCount, 2);
        pointZ[4] = new Keyframe(1f * curve_OCount, 0);
        pointZ[4].inTangent= -1;
        curve_Oshape = new AnimationCurve(pointZ);

        //对于反向O
        Keyframe[] pointZR = new Keyframe[5];
        // Mirror of the curve above with negated values, for the left half; both curves are 0 at t
        // = 0 and t = 5.
        pointZR[0] = new Keyframe(0, 0);
        pointZR[0].outTangent = 1;
        pointZR[1] = new Keyframe(0.25f * curve_OppsiteOCount, -2);
        pointZR[2] = new Keyframe(0.5f * curve_OppsiteOCount, -4);
        pointZR[3] = new Keyframe(0.75f * curve_OppsiteOCount, -2);
        pointZR[4] = new Keyframe(1f * curve_OppsiteOCount, 0);
        pointZR[4].inTangent = -1f;
        curve_OppsiteOshape = new AnimationCurve(pointZR);




        // Must run before any createBalloon call, since every builder indexes order.
        order =MathUtil.getRandomNums(0, 9, 9);
        
	}

    /// <summary>
    /// //销魂清除子物体
    /// </summary>
    public void destroyAllBalloon() {
        GameObject[] children = new GameObject[transform.childCount];
        for (int j = 0; j < children.Length; j++) {
            children[j] = transform.GetChild(j).gameObject;
        }
        for(int i=0;i<children.Length;i++) {
            Object.Destroy(children[i]);
        }
    }

    //创建气球  种类 与 起始气球位置
    public void createBalloon(int type, Vector3 startPos) {
        // Only startPos.z is kept; x and y are replaced by each layout's fixed starting point at
        // height 3.5. An unknown type creates nothing.
        switch(type) {
            case Type_Oshape:
                startPos = new Vector3(0, 3.5f, startPos.z);
                creat_Oshape(curve_Oshape, curve_OCount, startPos);
                creatOppsite_Oshape(curve_OppsiteOshape, curve_OppsiteOCount, startPos);
                break;
            case Type_Xshape:
                startPos = new Vector3(-1.4f, 3.5f, startPos.z);
                creat_Xshape(curve_XCount, startPos);
                creatOppsite_Xshape(curve_OppsiteXCount, startPos);
                break;
            case Type_Tianshape:
                startPos = new Vector3(-1f, 3.5f, startPos.z);
                creat_Tianshape(curve_tianCount, startPos);
                break;
            default:
                break;
        }
        

    }

    /// <summary>
    /// Oshape
    /// </summary>
    /// <param name="curve"></param>
    /// <param name="count"></param>
    /// <param name="startPos"></param>
    private void creat_Oshape(AnimationCurve curve,int count,Vector3 startPos) {
        // Extra balloon at x = 0, 1.2 below the top, using order[0]; the loop below leaves out i =
        // 2.
        GameObject b = Object.Instantiate(balloonPerfab[order[0]]);
        b.transform.parent = balloonStorage;
        b.transform.localPosition =
            new Vector3(curve.Evaluate(0) * 0.5f, startPos.y - 1.2f, startPos.z);
        // Six steps, i = 0 to 5, each 0.5 lower, with x set to half the curve value, so i = 0 and
        // i = 5 sit at x = 0. order[1] to order[5] fill the five steps kept.
        for (int i = 0; i < count + 1; i++) {
            if (i != 2) {
                GameObject instantiateObj;

                int spriteOrder=0;
                if (i == 0) { spriteOrder = 1; }
                else if (i == 1) { spriteOrder = 2; }
                else if (i == 3) { spriteOrder = 3; }
                else if (i == 4) { spriteOrder = 4; }
                else if (i == 5) { spriteOrder = 5; }



                
                instantiateObj = Object.Instantiate(balloonPerfab[order[spriteOrder]]);
                instantiateObj.transform.parent = balloonStorage;
                instantiateObj.transform.localPosition = 
                    new Vector3(curve.Evaluate(i) * 0.5f, startPos.y - i * 0.5f, startPos.z);

            }
        }
    }

    private void creatOppsite_Oshape(AnimationCurve curve, int count, Vector3 startPos) {
        //中心点不PO
        for (int i = 0; i < count + 1; i++) {
            // i = 0 and i = count fall at x = 0, where the right half already placed balloons, and
            // i = 2 is skipped as it is there. The remaining i = 1, 3 and 4 take order[6] to
            // order[8], giving nine balloons in all.
            if (i!=0&&i!=2&&i!=count) {
                GameObject instantiateObj;

                int spriteOrder = 0;
                if (i == 1) { spriteOrder = 6; }
                else if (i == 3) { spriteOrder = 7; }
                else if (i == 4) { spriteOrder = 8; }
                

                instantiateObj = Object.Instantiate(balloonPerfab[order[spriteOrder]]);
                instantiateObj.transform.parent = balloonStorage;
                instantiateObj.transform.localPosition =
                    new Vector3(curve.Evaluate(i) * 0.5f, startPos.y - i * 0.5f, startPos.z);

            }
        }
    }
    private void creat_Xshape(int count, Vector3 startPos) {
        for(int i=0;i<count+1;i++) {
            // From (-1.4, 3.5), each step moves 0.7 right and 0.5 down, giving x = -1.4, -0.7, 0,
            // 0.7 and 1.4 with order[0] to order[4].
            GameObject instantiateObj = Object.Instantiate(balloonPerfab[order[i]]);
            instantiateObj.transform.parent = balloonStorage;
            instantiateObj.transform.localPosition =
                new Vector3(startPos.x + 0.7f * i, startPos.y-i*0.5f, startPos.z);
            
        }
    }
    private void creatOppsite_Xshape(int count, Vector3 startPos) {
        for (int i = 0; i < count + 1; i++) {
            // Negating x mirrors the diagonal. i = 2 would land on (0, 2.5), the crossing that
            // creat_Xshape already filled, so order[5] to order[8] fill the other four spots.
            if (i!=2) {
                GameObject instantiateObj;

                int spriteOrder = 0;
                if (i == 0) { spriteOrder = 5; }
                else if (i == 1) { spriteOrder = 6; }
                else if (i == 3) { spriteOrder = 7; }
                else if (i == 4) { spriteOrder = 8; }


                instantiateObj = Object.Instantiate(balloonPerfab[order[spriteOrder]]);
                instantiateObj.transform.parent = balloonStorage;
                instantiateObj.transform.localPosition =
                    new Vector3(-(startPos.x + 0.7f * i), startPos.y - i * 0.5f, startPos.z);

                }
        }
    }

    private void creat_Tianshape(int count, Vector3 startPos) {
        // Fills a 3 × 3 grid row by row from (-1, 3.5): i = 0 to 2 on top, 3 to 5 one unit lower,
        // 6 to 8 two units lower, each step 1 in x.
        for (int i = 0; i <count; i++) {
            GameObject instantiateObj = Object.Instantiate(balloonPerfab[order[i]]);
            instantiateObj.transform.parent = balloonStorage;
            if (i<=2)
                instantiateObj.transform.localPosition =
                    new Vector3(startPos.x + i, startPos.y,startPos.z);
            else if(i<=5)
                instantiateObj.transform.localPosition =
                        new Vector3(startPos.x + (i-3), startPos.y-1,startPos.z);
            else
                instantiateObj.transform.localPosition =
                        new Vector3(startPos.x + (i-6), startPos.y-2,startPos.z);
        }
    }
    public void InitHitEffect(Transform target) {
        // Spawned at the target's world position with no parent, so it does not follow the target
        // afterwards.
        Object.Instantiate(balloonHitEffect, target.position, Quaternion.identity);
    }
}

// Stand-in for Unity's Standard Assets image effect MotionBlur
// (UnityStandardAssets.ImageEffects): it holds the blur setting the camera scripts change and
// renders nothing. It derives from the project's own ImageEffectBase, as in Standard Assets.
namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : ImageEffectBase
    {
        public float blurAmount = 0.8f;
    }
}

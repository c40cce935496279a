// A plain stand-in for the outside image effects package: the game sets these fields; no image is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Twirl : MonoBehaviour
    {
        public float angle;
    }

    public class BlurOptimized : MonoBehaviour
    {
        public float blurSize;
    }
}

// Stand-in for Standard Assets' SmoothFollow: it carries the follow distance that CameraZoom reads
// and writes.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public float distance;
    }
}

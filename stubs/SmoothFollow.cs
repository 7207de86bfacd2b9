// Stand-in for Standard Assets' SmoothFollow: each LateUpdate it puts the camera `distance` behind
// its target and `height` above it, and looks at the target (no easing). CameraZoom eases the
// distance.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public float distance;
        public float height;

        void LateUpdate()
        {
            if (!target) return;
            transform.position = target.position + Quaternion.Euler(0, target.eulerAngles.y, 0) * new Vector3(0, height, -distance);
            transform.LookAt(target);
        }
    }
}

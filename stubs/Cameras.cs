// Stand-in for UnityStandardAssets.Cameras from Unity's standard assets: a follower that keeps its
// target, and LookatTarget, which turns its object about the vertical axis to face it each frame.
using System;
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        Transform target;

        public Transform Target => target;

        public virtual void SetTarget(Transform newTarget)
        {
            target = newTarget;
        }
    }

    public class LookatTarget : AbstractTargetFollower
    {
        void Update()
        {
            if (Target != null)
            {
                Vector3 d = Target.position - transform.position;
                transform.eulerAngles.y = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            }
        }
    }
}

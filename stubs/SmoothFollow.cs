// Stand-in for SmoothFollow, a camera script of the engine's standard assets: each LateUpdate its
// object follows the target, keeping where it stood relative to it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    Transform followed;
    Vector3 offset;

    void LateUpdate()
    {
        if (!target) return;
        if (followed != target)
        {
            followed = target;
            offset = target.InverseTransformPoint(transform.position);
        }
        transform.position = target.TransformPoint(offset);
    }
}

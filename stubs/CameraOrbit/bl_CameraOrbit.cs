// Stand-in for the orbit camera script bl_CameraOrbit: while enabled, the camera circles Target at
// distance and height, looking at it (no touch input).
using UnityEngine;

public class bl_CameraOrbit : MonoBehaviour
{
    public Transform Target;
    public float distance = 10, height = 3, degreesPerSecond = 20;
    float angle;

    void LateUpdate()
    {
        if (Target == null) return;
        angle += degreesPerSecond * Time.deltaTime;
        transform.position = Target.position + Quaternion.Euler(0, angle, 0) * new Vector3(0, height, -distance);
        transform.LookAt(Target);
    }
}

/*
 * Transform extension that zeroes local position and rotation, and sets local scale to one unless
 * told not to.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static void Reset(this Transform trans, bool resetScale = true)
    {
        trans.localPosition = Vector3.zero;
        trans.localEulerAngles = Vector3.zero;
        if (resetScale)
            trans.localScale = Vector3.one;
    }
}

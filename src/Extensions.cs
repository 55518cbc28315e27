/*
 * Small helpers for replacing list contents and copying or setting transform scale and pose.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    public static void Replace<T>(this List<T> first, List<T> second)
    {
        // Passing the same list as both arguments leaves it empty, since it is cleared before
        // copying.
        first.Clear();
        first.AddRange(second);
    }

    public static void ApplyLocalTransform(this Transform transform, Transform otherTransform)
    {
        transform.localPosition = otherTransform.localPosition;
        transform.localRotation = otherTransform.localRotation;
        transform.localScale = otherTransform.localScale;
    }
    public static void SetGlobalScale(this Transform transform, Vector3 globalScale)
    {
        // Resetting to one first makes lossyScale equal the parents' scale: with a parent scale of
        // 2 and a target of 1, the local scale becomes 0.5.
        transform.localScale = Vector3.one;
        transform.localScale = new Vector3(globalScale.x / transform.lossyScale.x, globalScale.y / transform.lossyScale.y, globalScale.z / transform.lossyScale.z);
    }
}

/*
 * Restores the Awake-time world rotation after each frame's updates, so turning the parent never
 * rotates this object.
 */
using UnityEngine;

public class RotationLock : MonoBehaviour
{
    private Quaternion rotation;

    private void Awake()
    {
        rotation = transform.rotation;
    }

    private void LateUpdate()
    {
        transform.rotation = rotation;
    }
}

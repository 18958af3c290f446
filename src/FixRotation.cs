/*
 * Keeps the rotation the object had when it woke, and restores it after each frame's other updates
 * so parent turns or physics do not rotate it.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour
{
    Quaternion rotation;

    void Awake()
    {
        rotation = transform.rotation;
    }

    void LateUpdate()
    {
        transform.rotation = rotation;
    }
}

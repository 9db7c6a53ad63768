/*
 * A plain holder for a rotation vector; each zone object gets one.
 */
using UnityEngine;

public class ZRotation : MonoBehaviour
{
    public Vector3 rotation;
}

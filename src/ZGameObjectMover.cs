/*
 * Eases an object toward a target pose by closing a fraction of the remaining gap each frame. It
 * snaps and stops once within 0.001 units or degrees. UpdateSpin targets a holder's position and
 * rotation, UpdateRotation only its rotation.
 */
using UnityEngine;

public class ZGameObjectMover : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 4f;
    [SerializeField] private float rotateSpeed = 10f;

    private Vector3 targetPos;
    private Quaternion targetRot;

    private bool isMoving;
    private bool isRotating;

    public void UpdateSpin(GameObject spinHolder)
    {
        targetPos = spinHolder.transform.position;
        targetRot = spinHolder.transform.rotation;

        isMoving = true;
        isRotating = true;
    }

    public void UpdateRotation(GameObject rotationHolder)
    {
        targetRot = rotationHolder.transform.rotation;

        isRotating = true;
    }

    void Update()
    {
        if (isMoving)
        {
            // The fraction is deltaTime times speed. At 60 fps and moveSpeed 4, about 6.7% of the
            // gap closes per frame. Lerp clamps, so a frame long enough to reach 1 lands on the
            // target.
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * moveSpeed);
            if (Vector3.Distance(transform.position, targetPos) < 0.001f)
            {
                transform.position = targetPos;
                isMoving = false;
            }
        }

        if (isRotating)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, Time.deltaTime * rotateSpeed);
            if (Quaternion.Angle(transform.rotation, targetRot) < 0.001f)
            {
                transform.rotation = targetRot;
                isRotating = false;
            }
        }
    }
}

/*
 * Computes six camera poses from layout values and writes them onto the first six children, which
 * must exist in this order: regular, bird's-eye and full-deck views, each with a max-zoom and a
 * min-zoom point. Regular poses lie on a line through a pivot above the lowest zone, tilted 120
 * degrees about x. They sit half a range before or behind the pivot along that tilt. A hand pose
 * further along the same line is published statically. ZZoneMover.Initialize reads it, so this
 * Initialize must run first.
 */
using System;
using UnityEngine;

public class ZViewMover : MonoBehaviour
{
    [NonSerialized] public Transform regMaxZoom;
    [NonSerialized] public Transform regMinZoom;
    
    [NonSerialized] public Transform birdEyeMaxZoom;
    [NonSerialized] public Transform birdEyeMinZoom;
    
    [NonSerialized] public Transform fullDeckMaxZoom;
    [NonSerialized] public Transform fullDeckMinZoom;
    
    /// <summary>
    /// Static and null until Initialize runs.
    /// </summary>
    [NonSerialized] public static ZZoneMover.Spin HandFaceUpSpin;

    
    public void Initialize()
    {
        regMaxZoom = transform.GetChild(0);
        regMinZoom = transform.GetChild(1);
        birdEyeMaxZoom = transform.GetChild(2);
        birdEyeMinZoom = transform.GetChild(3);
        fullDeckMaxZoom = transform.GetChild(4);
        fullDeckMinZoom = transform.GetChild(5);
        
        float xCenter = ZLayoutInitializer.CamPosX;
        float yFullDeck = ZLayoutInitializer.FullDeckPosY;
        float yBirdEye = ZLayoutInitializer.BirdEyePosY; 

        Vector3 rotAngles = new Vector3(120f, 0, 0);

        // shifting the height up above the most bottom zone
        float heightShiftAboveTheZone = 1.5f;
        // Pivot of the regular view: 1.5 above the lowest zone, at z 2.5.
        float yMinOffsetFromMostBottomZone = ZLayoutInitializer.PosYMostBottom + heightShiftAboveTheZone;
        float zDist = 2.5f;

        int range = 2; // rough distance from center to the zoom 
        
        // With 120 degrees the helpers use 30 degrees, and the range of 2 gives a half-range of 1.
        // Max zoom lands at y pivot - 0.866 and z 2.0; min zoom at y pivot + 0.866 and z 3.0.
        regMaxZoom.position = new Vector3(
            xCenter,
            GetYOfMaxZoom(yMinOffsetFromMostBottomZone, zDist, rotAngles.x, range),
            GetZOfMaxZoom(yMinOffsetFromMostBottomZone, zDist, rotAngles.x, range)
            );
        regMaxZoom.rotation = Quaternion.Euler(rotAngles);  

        regMinZoom.position = new Vector3(
            xCenter,
            GetYOfMinZoom(yMinOffsetFromMostBottomZone, zDist, rotAngles.x, range),
            GetZOfMinZoom(yMinOffsetFromMostBottomZone, zDist, rotAngles.x, range)
        );
        regMinZoom.rotation = Quaternion.Euler(rotAngles);


        float neededOffsetToFittheCards = 0.4f;
        
        // The range widened by 0.8 to 2.8 places the hand at y pivot - 1.212 and z 1.8. Its x is 0
        // rather than xCenter.
        float yHandFaceUp = GetYOfMaxZoom(yMinOffsetFromMostBottomZone, zDist, rotAngles.x, range + neededOffsetToFittheCards*2);
        float zHandFaceUp = GetZOfMaxZoom(yMinOffsetFromMostBottomZone, zDist, rotAngles.x, range + neededOffsetToFittheCards*2);
        HandFaceUpSpin = new ZZoneMover.Spin(new Vector3(0, yHandFaceUp, zHandFaceUp), rotAngles);
        
        
        // Bird's-eye and full-deck poses share the -180 x rotation and their row height; only z
        // differs, 2 for max zoom and 4 for min zoom.
        rotAngles = new Vector3(-180, 0, 0);
        birdEyeMaxZoom.position = new Vector3(xCenter, yBirdEye, 2);
        birdEyeMaxZoom.rotation = Quaternion.Euler(rotAngles);  
        birdEyeMinZoom.position = new Vector3(xCenter, yBirdEye, 4); 
        birdEyeMinZoom.rotation = Quaternion.Euler(rotAngles);
        
        fullDeckMaxZoom.position = new Vector3(xCenter, yFullDeck, 2);
        fullDeckMaxZoom.rotation = Quaternion.Euler(rotAngles);
        fullDeckMinZoom.position = new Vector3(xCenter, yFullDeck, 4); 
        fullDeckMinZoom.rotation = Quaternion.Euler(rotAngles);
    }
    
    private float GetYOfMaxZoom(float posY, float posZ, float rotX, float range)
    {
        // Subtracting 90 degrees measures the tilt from straight down. Cos and sin then split half
        // the range into y and z offsets from the pivot.
        float rotXTransformed = (rotX - 90f) * Mathf.Deg2Rad;

        return posY - (range / 2f) * MathF.Cos(rotXTransformed);
    }
    private float GetZOfMaxZoom(float posY, float posZ, float rotX, float range)
    {
        float rotXTransformed = (rotX - 90f) * Mathf.Deg2Rad;

        return posZ - (range / 2f) * MathF.Sin(rotXTransformed);
    }
    private float GetYOfMinZoom(float posY, float posZ, float rotX, float range)
    {
        float rotXTransformed = (rotX - 90f) * Mathf.Deg2Rad;

        return posY + (range / 2f) * MathF.Cos(rotXTransformed);
    }
    private float GetZOfMinZoom(float posY, float posZ, float rotX, float range)
    {
        float rotXTransformed = (rotX - 90f) * Mathf.Deg2Rad;

        return posZ + (range / 2f) * MathF.Sin(rotXTransformed);
    }
}

/*
 * Creates the zone objects under a new "Zones" child, initializes their names and activates the
 * dealer. It then gives each zone's spline its knots and sets the target rotation in its
 * ZRotation, the field ZSplineManager applies to its children. Table zones get two knots spanning
 * a row between layout x bounds. Hand zones get one knot at the hand pose from ZViewMover, and
 * side zones one knot four units to its left or right. The mirrored hand pose is kept in the
 * static handBackUpSpin.
 */
using UnityEngine;
using UnityEngine.Splines;
using DG.Tweening;
using TMPro;
using Unity.Mathematics;


public class ZZoneMover : MonoBehaviour
{
    public static ZZoneMover.Spin handBackUpSpin;
    [SerializeField] private GameObject dealer;
    
    public void Initialize()
    {
        GameObject zones = new GameObject("Zones");
        zones.transform.SetParent(this.transform);


        // Zones are created before names are initialized and before any knot or rotation is set
        // below.
        ZoneFactory.CreateZoneObjects(zones.transform);
        GetComponent<ZZoneNames>().Initialize();
        
        // let the zones be filled with cards
        dealer.SetActive(true);


        
        
        
        
        
        // zones' positions and rotations
        UpdateSplineKnots(Zone.FullDeck1.GO, ZLayoutInitializer.PosXMostLeft, ZLayoutInitializer.PosXMostRight, ZLayoutInitializer.PosYRow0);
        // Table rows all use a 180 degree x rotation. The Deck, sharing row 3 with YourItems but
        // starting at PosXDeckLeft, is the exception with 180 degrees about z.
        SetRotation(Zone.FullDeck1.GO, 180, 0, 0);
        
        UpdateSplineKnots(Zone.FullDeck2.GO, ZLayoutInitializer.PosXMostLeft, ZLayoutInitializer.PosXMostRight, ZLayoutInitializer.PosYRow1);
        SetRotation(Zone.FullDeck2.GO, 180, 0, 0);
        
        UpdateSplineKnots(Zone.ShopItems.GO, ZLayoutInitializer.PosXShopItemsLeft, ZLayoutInitializer.PosXShopItemsRight, ZLayoutInitializer.PosYRow2);
        SetRotation(Zone.ShopItems.GO, 180, 0, 0);
        
        UpdateSplineKnots(Zone.ShopRooms.GO, ZLayoutInitializer.PosXShopRoomsLeft, ZLayoutInitializer.PosXShopRoomsRight, ZLayoutInitializer.PosYRow2);
        SetRotation(Zone.ShopRooms.GO, 180, 0, 0);
        
        UpdateSplineKnots(Zone.YourItems.GO, ZLayoutInitializer.PosXMostLeft, ZLayoutInitializer.PosXShopRoomsRight, ZLayoutInitializer.PosYRow3);
        SetRotation(Zone.YourItems.GO, 180, 0, 0);
        
        UpdateSplineKnots(Zone.Deck.GO, ZLayoutInitializer.PosXDeckLeft, ZLayoutInitializer.PosXMostRight, ZLayoutInitializer.PosYRow3);
        SetRotation(Zone.Deck.GO, 0, 0, 180);
        
        
        
        // Null unless ZViewMover.Initialize has already run.
        Spin handFaceUpSpin = ZViewMover.HandFaceUpSpin;
        
        // Mirrors the face-up pose: x angle negated and y turned 180, so 120, 0, 0 becomes -120,
        // 180, 0.
        handBackUpSpin = new ZZoneMover.Spin(
                handFaceUpSpin.pos,
                new Vector3(
                    -handFaceUpSpin.rot.x,
                    handFaceUpSpin.rot.y + 180,
                    handFaceUpSpin.rot.z));
        
        // All three hand zones share one knot position. The back-up and third-side-up zones also
        // share a rotation; the face-up zone keeps the original.
        UpdateSplineKnots(Zone.HandBackUp.GO, handFaceUpSpin.pos);
        SetRotation(Zone.HandBackUp.GO, -handFaceUpSpin.rot.x, handFaceUpSpin.rot.y+180, handFaceUpSpin.rot.z);
        
        UpdateSplineKnots(Zone.HandFaceUp.GO, handFaceUpSpin.pos);
        SetRotation(Zone.HandFaceUp.GO, handFaceUpSpin.rot.x, handFaceUpSpin.rot.y, handFaceUpSpin.rot.z);
        
        UpdateSplineKnots(Zone.HandThirdSideUp.GO, handFaceUpSpin.pos);
        SetRotation(Zone.HandThirdSideUp.GO, -handFaceUpSpin.rot.x, handFaceUpSpin.rot.y+180, handFaceUpSpin.rot.z);
        
        
        
        
        // Stomach and Dispenser sit 4 units left of the hand, Bin and Pool 4 right, so each pair
        // shares a point.
        UpdateSplineKnots(Zone.Stomach.GO, new Vector3(handBackUpSpin.pos.x - 4, handBackUpSpin.pos.y, handBackUpSpin.pos.z));
        SetRotation(Zone.Stomach.GO, handBackUpSpin.rot.x, handBackUpSpin.rot.y, handBackUpSpin.rot.z);
        
        UpdateSplineKnots(Zone.Bin.GO, new Vector3(handBackUpSpin.pos.x + 4, handBackUpSpin.pos.y, handBackUpSpin.pos.z));
        SetRotation(Zone.Bin.GO, handBackUpSpin.rot.x, handBackUpSpin.rot.y, handBackUpSpin.rot.z);
        
        UpdateSplineKnots(Zone.Pool.GO, new Vector3(handBackUpSpin.pos.x + 4, handBackUpSpin.pos.y, handBackUpSpin.pos.z));
        SetRotation(Zone.Pool.GO, handBackUpSpin.rot.x, handBackUpSpin.rot.y, handBackUpSpin.rot.z);
        
        UpdateSplineKnots(Zone.Dispenser.GO, new Vector3(handBackUpSpin.pos.x - 4, handBackUpSpin.pos.y, handBackUpSpin.pos.z));
        SetRotation(Zone.Dispenser.GO, handBackUpSpin.rot.x, handBackUpSpin.rot.y, handBackUpSpin.rot.z);
    }

    /// <summary>
    /// Knots are appended, not replaced, so calling this twice on a zone leaves four knots. Both
    /// knots lie at z 0 in the spline's local space.
    /// </summary>
    private void UpdateSplineKnots(GameObject zone, float left, float right, float yOffset)
    {
        float3 pos = new float3(left, yOffset, 0);
        zone.GetComponent<SplineContainer>().Spline.Add(new BezierKnot(pos), TangentMode.AutoSmooth);
        
        pos = new float3(right, yOffset, 0);
        zone.GetComponent<SplineContainer>().Spline.Add(new BezierKnot(pos), TangentMode.AutoSmooth);
    }

    /// <summary>
    /// Adds a single knot, making the zone a point rather than a line.
    /// </summary>
    private void UpdateSplineKnots(GameObject zone, Vector3 pos)
    {
        zone.GetComponent<SplineContainer>().Spline.Add(new BezierKnot(new float3(pos.x,pos.y,pos.z)), TangentMode.AutoSmooth);
    }

    private void SetRotation(GameObject zone, float x, float y, float z)
    {
        zone.GetComponent<ZRotation>().rotation = new Vector3(x, y, z);
    }

    /// <summary>
    /// A class, so every holder of the same Spin reference sees changes to pos and rot.
    /// </summary>
    public class Spin
    {
        public Vector3 pos;
        public Vector3 rot;

        public Spin(Vector3 position, Vector3 rotation)
        {
            this.pos = position;
            this.rot = rotation;
        }
    }
}

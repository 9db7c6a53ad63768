/*
 * Spreads this object's children evenly along the spline of its SplineContainer, centred on the
 * curve's midpoint, and tweens each child there over 0.4 seconds. Each child is also turned to the
 * rotation stored in this object's ZRotation. Spacing depends on capacity, not on the current
 * child count.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Splines;

public class ZSplineManager : MonoBehaviour
{
    [SerializeField] private int capacity;

    public int Capacity
    {
        get => capacity;
        set => capacity = value;
    }

    private SplineContainer splineContainer;
    
    private void Start()
    {
        splineContainer = GetComponent<SplineContainer>();
    }

    public void UpdateCardPositions()
    {
        if (transform.childCount == 0) return;
        
        // With capacity 5 and 3 children, spacing is 0.2 and the start is 0.5 - 2 * 0.2 / 2 = 0.3,
        // so cards go to 0.3, 0.5 and 0.7 of the spline.
        float spacing = 1f / capacity;
        float startingPointInFractions = 0.5f - (transform.childCount - 1) * spacing / 2;

        Spline spline = splineContainer.Spline;

        for (int i = 0; i < transform.childCount; i++)
        {
            float point = startingPointInFractions + i * spacing;
            Unity.Mathematics.float3 pos = SplineUtility.EvaluatePosition(spline, point);
            transform.GetChild(i)
                .transform.DOMove(pos, 0.4f);

            Vector3 rotangles = GetComponent<ZRotation>().rotation;
            transform.GetChild(i).transform
                .DORotate(rotangles, 0.4f);
        }
    }
}

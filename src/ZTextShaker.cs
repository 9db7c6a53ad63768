/*
 * Shakes this object's position in an endless DOTween loop while it is enabled. Because the update
 * ignores time scale, it keeps shaking while game time is paused. On disable, DOKill stops every
 * tween on this transform, not only the shake.
 */
using DG.Tweening;
using UnityEngine;

public class ZTextShaker : MonoBehaviour
{
    [Header("Настройки тряски")]
    [SerializeField] private float duration = 0.5f;
    [SerializeField] private float strength = 5;
    [SerializeField] private int vibrato = 10;
    [SerializeField] private float randomness = 90;

    private void OnEnable()
    {
        transform.DOShakePosition(
            duration: duration,
            strength: strength,
            vibrato: vibrato,
            randomness: randomness
            )
            .SetLoops(-1)
            .SetUpdate(UpdateType.Normal, true);
    }

    private void OnDisable()
    {
        transform.DOKill();
    }
}

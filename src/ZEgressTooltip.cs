/*
 * Fades the tooltip text in or out over one second on request, and clears it instantly when a run
 * starts.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ZEgressTooltip : MonoBehaviour
{
    private readonly float _duration = 1f;

    private TextMeshProUGUI _text;

    public void Show()
    {
        Fade(1);
    }

    public void Hide()
    {
        Fade(0);
    }

    void OnEnable()
    {
        ZEventHolder.OnRunStarted += Remove;
    }
    void OnDisable()
    {
        ZEventHolder.OnRunStarted -= Remove;
    }

    void Start()
    {
        // Show, Hide and Remove all use _text, so they need Start to have run first.
        _text = GetComponent<TextMeshProUGUI>();
    }

    void Fade(float targetAlpha)
    {
        _text.DOFade(targetAlpha, _duration);
    }

    void Remove()
    {
        _text.DOFade(0, 0);
    }
}

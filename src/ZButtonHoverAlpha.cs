/*
 * Fades the child text's alpha to targetAlpha on pointer enter, and on exit back to the alpha it
 * had at Awake.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ZButtonHoverAlpha : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Header("Settings")]
    [SerializeField] private float targetAlpha = 1.0f;
    [SerializeField] private float duration = 0.3f;
    
    private TextMeshProUGUI _text;
    private float _initialAlpha;

    private void Awake()
    {
        _text = GetComponentInChildren<TextMeshProUGUI>();
        if (_text != null)
        {
            // The starting alpha is stored once here, so exit always returns to it whatever fades
            // ran in between.
            _initialAlpha = _text.color.a;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (_text == null) return;
        // SetUpdate(true) makes the tween ignore Time.timeScale, so the fade still plays with
        // timeScale at 0.
        _text.DOFade(targetAlpha, duration).SetUpdate(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (_text == null) return;
        _text.DOFade(_initialAlpha, duration).SetUpdate(true);
    }
}

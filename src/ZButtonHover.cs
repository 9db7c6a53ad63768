/*
 * Scales the child TMP text up by hoverScale while the pointer is over the button and back down on
 * exit. The pointer handlers only change targetScale, and Update eases the actual scale toward it
 * each frame.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class ZButtonHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Header("Settings")]
    [SerializeField] private float hoverScale = 1.2f;
    [SerializeField] private float animationSpeed = 10f;

    private TMP_Text buttonText;
    private Vector3 originalScale;
    private Vector3 targetScale;

    private void Start()
    {
        buttonText = GetComponentInChildren<TextMeshProUGUI>();
        if (buttonText != null)
        {
            originalScale = buttonText.transform.localScale;
            // The target starts at the original scale, so Update leaves the text unchanged until
            // it is hovered.
            targetScale = originalScale;
        }
        else
        {
            Debug.LogWarning("ZButtonHover: TMP_Text не найден в дочерних объектах!");
        }
    }

    private void Update()
    {
        // Nothing animates without a text found in Start. Each frame covers
        // deltaTime*animationSpeed of the remaining gap: at 60 fps and speed 10, about one sixth.
        if (buttonText == null) return;

        // Плавное изменение масштаба к цели
        buttonText.transform.localScale = Vector3.Lerp(
            buttonText.transform.localScale,
            targetScale,
            Time.deltaTime * animationSpeed
        );
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The target is always derived from the original, so repeated enters never compound: with
        // a scale of 1 and the default 1.2, it stays 1.2.
        targetScale = originalScale * hoverScale;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        targetScale = originalScale;
    }
}

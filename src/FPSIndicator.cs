/*
 * Shows an on-screen frame rate averaged over each polling window rather than per frame, and caps
 * the application at 60 frames per second on start.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FPSIndicator : MonoBehaviour
{
    [SerializeField] private float pollingTime = 0.5f;

    [SerializeField] private TextMeshProUGUI fpsText;

    private float timeElapsed;
    private int frameCount;

    private void Start()
    {
        Application.targetFrameRate = 60;
    }

    private void Update()
    {
        timeElapsed += Time.unscaledDeltaTime; // Використовуй unscaled, щоб FPS не залежав від паузи (Time.timeScale = 0)

        frameCount++;

        if (timeElapsed >= pollingTime)
        {
            // The average is frames divided by seconds. For example, 31 frames over 0.52 s gives
            // 59.6, which rounds to 60; both counters then restart for the next window.
            int frameRate = Mathf.RoundToInt(frameCount / timeElapsed);
            fpsText.text = $"{frameRate} FPS";

            timeElapsed = 0f;
            frameCount = 0;
        }
    }
}

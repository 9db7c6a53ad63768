/*
 * Moves a slider a tenth further at each shop-start check event and resets it when a run starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ZProgressBar : MonoBehaviour
{
    private float numberOfFrames;
    private WaitForSeconds wait;

    private void OnEnable()
    {
        ZEventHolder.OnRunStarted += Reset;
        ZEventHolder.OnShopStartedCheckIfPassedEnough += Move;
    }
    private void OnDisable()
    {
        ZEventHolder.OnRunStarted -= Reset;
        ZEventHolder.OnShopStartedCheckIfPassedEnough -= Move;
    }
    private void Start()
    {
        numberOfFrames = 60;
        // 60 steps of 1/600 each, about 1/60 s apart, add 0.1 in roughly a second, so ten events
        // fill the bar.
        wait = new WaitForSeconds(1 / numberOfFrames);
    }
    private void Reset()
    {
        transform.parent.GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<Slider>().value = 0;
    }
    private void Move()
    {
        // A full bar ignores any further events.
        if (GetComponent<Slider>().value == 1)
        {
            return;
        }
        StartCoroutine(MakeAStep());
    }
    private IEnumerator MakeAStep()
    {
        float totalNumberOfSteps = 10;
        for (int i = 0; i < numberOfFrames; i++)
        {
            GetComponent<Slider>().value += 1 / totalNumberOfSteps / numberOfFrames;
            yield return wait;
        }
    }
}

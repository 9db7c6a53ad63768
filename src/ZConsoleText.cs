/*
 * Turns health, max-health and budget change events into Russian messages sent through
 * ZConsole.Write, which shows the text and calls Fade back on this component. Fade restarts a
 * single coroutine: it fades the text and the ConsoleBG image in over 0.5 s, holds for 4 s, then
 * fades them out over 2 s. A new message, or the blinded event, cuts the previous run short and
 * resets both to transparent.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

/** Script for console. */
public class ZConsoleText : MonoBehaviour
{
    Coroutine coroutine;

    void OnEnable()
    {
        ZEventHolder.OnMaxHealthChanged += NewsAboutMaxHealth;
        ZEventHolder.OnHealthChanged += NewsAboutHealth;
        ZEventHolder.OnBudgetChanged += NewsAboutBudget;

        // Blinding hides the console at once instead of letting the current fade finish.
        ZEventHolder.OnPlayerBlinded += Stop;
    }

    void OnDisable()
    {
        ZEventHolder.OnMaxHealthChanged -= NewsAboutMaxHealth;
        ZEventHolder.OnHealthChanged -= NewsAboutHealth;
        ZEventHolder.OnBudgetChanged -= NewsAboutBudget;

        ZEventHolder.OnPlayerBlinded -= Stop;
    }

    private void NewsAboutMaxHealth(float value)
    {
        if (value == 0) return;
        
        string message = null;
        if (value < 0)
        {
            message = "Макс. здоровье снижено на ";
        }
        else if (value > 0)
        {
            message = "Макс. здоровье повышено на ";
        }

        // F1 with the invariant culture always gives one decimal and a dot separator, so -2.5
        // prints as 2.5, with the sign carried by the verb.
        string amount = System.Math.Abs(value).ToString("F1", System.Globalization.CultureInfo.InvariantCulture);

        message = message + amount + " ед.";

        ZConsole.Write(message);
    }

    private void NewsAboutHealth(float value)
    {
        if (value == 0) return;

        string message = null;
        if (value < 0)
        {
            message = "Здоровье снижено на ";
        }
        else if (value > 0)
        {
            message = "Здоровье повышено на ";
        }

        string amount = System.Math.Abs(value).ToString("F1", System.Globalization.CultureInfo.InvariantCulture);

        message = message + amount + " ед.";

        ZConsole.Write(message);
    }

    private void NewsAboutBudget(int value)
    {
        if (value == 0) return;

        string message = null;
        if (value < 0)
        {
            message = "Потрачен";
        }
        else if (value > 0)
        {
            message = "Получен";
        }

        int number = System.Math.Abs(value);
        // Picks the Russian plural form. Endings 11–14 are treated as 0, so 12 gives Получено 12
        // монет. Otherwise the last digit decides: 21 gives Получена 21 монета, 3 gives Получено 3
        // монеты, and 5 gives Получено 5 монет.
        int lastDigit = number % 100 >= 11 && number % 100 <= 14 ? 0 : number % 10;
        if (lastDigit == 1)
        {
            message = message + "а ";
        }
        if (lastDigit != 1)
        {
            message = message + "о ";
        }

        message = message + number.ToString() + " монет";

        if (lastDigit == 1)
        {
            message = message + "а";
        }
        else if (lastDigit == 2 || lastDigit == 3 || lastDigit == 4)
        {
            message = message + "ы";
        }

        ZConsole.Write(message);
    }

    /** Fades the console in and then fades out after 4 seconds */
    public void Fade()
    {
        Stop();

        coroutine = StartCoroutine(FadeIt());
    }

    private void Stop()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }

        Image bg = GameObject.Find("ConsoleBG").GetComponent<Image>();
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();

        bg.DOKill();
        text.DOKill();

        // Zero-duration fades snap both alphas to 0 after the tweens are killed, so no half-faded
        // text remains.
        bg.DOFade(0, 0);
        text.DOFade(0, 0);
    }
    
    private IEnumerator FadeIt()
    {
        Image bg = GameObject.Find("ConsoleBG").GetComponent<Image>();
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();

        bg.DOKill();
        text.DOKill();

        bg.DOFade(1f, 0.50f);
        text.DOFade(1f, 0.50f);
        
        yield return new WaitForSeconds(4f);
        
        bg.DOFade(0, 2f);
        text.DOFade(0, 2f);
    }
}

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
        
        string sing = null;
        if (value < 0)
        {
            sing = "Макс. здоровье снижено на ";
        }
        else if (value > 0)
        {
            sing = "Макс. здоровье повышено на ";
        }

        string expression = System.Math.Abs(value).ToString("F1", System.Globalization.CultureInfo.InvariantCulture);

        sing = sing + expression + " ед.";

        ZConsole.Write(sing);
    }

    private void NewsAboutHealth(float value)
    {
        if (value == 0) return;

        string sing = null;
        if (value < 0)
        {
            sing = "Здоровье снижено на ";
        }
        else if (value > 0)
        {
            sing = "Здоровье повышено на ";
        }

        string expression = System.Math.Abs(value).ToString("F1", System.Globalization.CultureInfo.InvariantCulture);

        sing = sing + expression + " ед.";

        ZConsole.Write(sing);
    }

    private void NewsAboutBudget(int value)
    {
        if (value == 0) return;

        string sing = null;
        if (value < 0)
        {
            sing = "Потрачен";
        }
        else if (value > 0)
        {
            sing = "Получен";
        }

        int number = System.Math.Abs(value);
        int lastDigit = number % 100 >= 11 && number % 100 <= 14 ? 0 : number % 10;
        if (lastDigit == 1)
        {
            sing = sing + "а ";
        }
        if (lastDigit != 1)
        {
            sing = sing + "о ";
        }

        sing = sing + number.ToString() + " монет";

        if (lastDigit == 1)
        {
            sing = sing + "а";
        }
        else if (lastDigit == 2 || lastDigit == 3 || lastDigit == 4)
        {
            sing = sing + "ы";
        }

        ZConsole.Write(sing);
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

        bg.DOFade(0, 0);
        ((Graphic)text).DOFade(0, 0);
    }
    
    private IEnumerator FadeIt()
    {
        Image bg = GameObject.Find("ConsoleBG").GetComponent<Image>();
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();

        bg.DOKill();
        text.DOKill();

        bg.DOFade(1f, 0.50f);
        ((Graphic)text).DOFade(1f, 0.50f);
        
        yield return new WaitForSeconds(4f);
        
        bg.DOFade(0, 2f);
        ((Graphic)text).DOFade(0, 2f);
    }
}

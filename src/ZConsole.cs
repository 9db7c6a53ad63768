using UnityEngine;
using TMPro;

/** Static console that can write down messages to the player */
public static class ZConsole
{
    /** Writes a message inside the UI console */
    public static void Write(string message)
    {
        // GameObject.Find sees only active objects and throws here if BlackScreen is absent.
        var blackScreen = GameObject.Find("BlackScreen").GetComponent<RectTransform>();

        // When anchorMin.x is 0 or more, the message is dropped without any output.
        if (blackScreen.anchorMin.x < 0)
        {
            var ui = GameObject.Find("TextConsole");
            ui.GetComponent<TextMeshProUGUI>().text = message;
            ui.GetComponent<ZConsoleText>().Fade();
        }
    }
}

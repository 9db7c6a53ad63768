/*
 * Each typed command either changes the state of the input devices or calls UI event handlers
 * directly, and the engine is then advanced through EngineHost; the game state can also be printed
 * as text. Do picks the action from the first word. Any input that the scripts must see goes
 * through Frame, which applies it and then runs exactly one frame, so successive inputs land in
 * successive frames. Screen and Press read the scene by object names and fixed child indexes, and
 * both use the anchor test in IsOnScreen to decide what the player can currently see.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.UI;

/** Passes the player's typed input to the scene, runs the frames, and prints the screen in place of the renderer. */
public sealed class Player
{
    public const string Help =
        "Команды: wait S | press КНОПКА | down/up/tap КЛАВИША (left right up down lmb rmb) | scroll N | point X Y | click X Y | slider V | print | quit";

    private readonly Scene scene;

    public Player(Scene scene)
    {
        this.scene = scene;
    }

    /** Runs one line of input; returns what is printed for it (the screen, or why the line does nothing). */
    public string Do(string line)
    {
        // Empty entries are dropped, so "  press   Forward " gives the two words "press" and
        // "Forward", and a blank line prints nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "wait":
                // A missing or unreadable number arrives as 0, because of how Number falls back.
                EngineHost.RunFor(Number(words, 1));
                return "";
            case "press":
                return Press(words.Length > 1 ? words[1] : "");
            case "down":
            case "up":
            case "tap":
                // A key that Control does not know gives null, and the help text is printed
                // instead.
                ButtonControl control = Control(words.Length > 1 ? words[1] : "");
                if (control == null) return Help;
                // "tap" uses two frames, pressing in the first and releasing in the second; "down"
                // only presses and "up" only releases, so "up up" releases the up arrow.
                if (words[0] != "up") Frame(control.Press);
                if (words[0] != "down") Frame(control.Release);
                return "";
            case "scroll":
                // Only the vertical scroll is set, and it gets one frame of its own.
                Frame(() => Mouse.current.scroll.Set(new Vector2(0, Number(words, 1))));
                return "";
            case "point":
            case "click":
                // The pointer moves in its own frame before the button goes down, so the press
                // already sees the new position; a click therefore takes three frames in all.
                Frame(() => Mouse.current.position.Set(new Vector2(Number(words, 1), Number(words, 2))));
                if (words[0] == "click") return Do("tap lmb");
                return "";
            case "slider":
                ZZoomSlider slider = scene.ZoomSlider.GetComponent<ZZoomSlider>();
                // The pointer-down call has no frame of its own, so the value change happens
                // between down and up, as it would during a drag.
                slider.OnPointerDown(new PointerEventData(EventSystem.current));
                Frame(() => scene.ZoomSlider.GetComponent<Slider>().value = Number(words, 1));
                Frame(() => slider.OnPointerUp(new PointerEventData(EventSystem.current)));
                return "";
            case "print":
                return Screen();
            default:
                return Help;
        }
    }

    private static float Number(string[] words, int index)
    {
        // The invariant culture makes "0.5" parse the same on any system locale; a missing index
        // or bad text gives 0.
        return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;
    }

    private static void Frame(Action input)
    {
        // The input is applied before the frame runs, so scripts that read the devices in their
        // Update see it in that same frame.
        input();
        EngineHost.RunFrame();
    }

    private static ButtonControl Control(string key)
    {
        switch (key)
        {
            case "left": return Keyboard.current.leftArrowKey;
            case "right": return Keyboard.current.rightArrowKey;
            case "up": return Keyboard.current.upArrowKey;
            case "down": return Keyboard.current.downArrowKey;
            case "lmb": return Mouse.current.leftButton;
            case "rmb": return Mouse.current.rightButton;
            default: return null;
        }
    }

    /** Presses a screen button as the mouse does: the pointer enters it, clicks, and leaves. */
    private string Press(string name)
    {
        // Only the first child with a matching name is used. A button that exists but is hidden
        // gives a message instead of a press, and the three pointer events share one
        // PointerEventData.
        foreach (Transform button in scene.Buttons.transform)
        {
            if (button.name != name) continue;
            if (!IsOnScreen(button)) return $"Кнопки {name} нет на экране";
            PointerEventData data = new PointerEventData(EventSystem.current);
            Frame(() => Send<IPointerEnterHandler>(button, h => h.OnPointerEnter(data)));
            Frame(() => Send<IPointerClickHandler>(button, h => h.OnPointerClick(data)));
            Frame(() => Send<IPointerExitHandler>(button, h => h.OnPointerExit(data)));
            return "";
        }
        return $"Нет кнопки {name}";
    }

    /// <summary>
    /// Only components on the object itself are called, not on its parents or children; if none
    /// implements T, the call does nothing.
    /// </summary>
    private static void Send<T>(Transform target, Action<T> call) where T : class
    {
        foreach (Component c in target.gameObject.GetComponents<Component>())
        {
            if (c is T handler) call(handler);
        }
    }

    private static bool IsOnScreen(Transform t)
    {
        RectTransform rt = (RectTransform)t;
        // The test allows 0.001 outside the 0–1 range. For example, YouWonScreen, whose anchors
        // run from (-1,-1) to (0,0), counts as off screen, while BlackScreen, at (0,0)–(1,1),
        // counts as on.
        return rt.anchorMin.x >= -0.001f && rt.anchorMin.y >= -0.001f && rt.anchorMax.x <= 1.001f && rt.anchorMax.y <= 1.001f;
    }

    /// <summary>
    /// Newlines become spaces, so "100.0/100.0\n(здоровье)" prints on a single line.
    /// </summary>
    private static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text.Replace("\n", " ");

    /// <summary>
    /// Text that is fading counts as visible until its alpha falls to 0.01 or below.
    /// </summary>
    private static bool IsVisible(TMP_Text text) => text.color.a > 0.01f;

    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine($"Здоровье: {Text("HealthText")} | Монеты: {Text("BudgetText")} | {Text("FPS")}");
        TextMeshProUGUI console = GameObject.Find("TextConsole").GetComponent<TextMeshProUGUI>();
        if (IsVisible(console)) screen.AppendLine($"Консоль: {console.text}");

        List<string> buttons = new List<string>();
        foreach (Transform button in scene.Buttons.transform)
        {
            // A button's label is read from its first child, which is the "Text" object that Scene
            // adds to each button.
            if (IsOnScreen(button)) buttons.Add($"{button.name} «{button.GetChild(0).GetComponent<TextMeshProUGUI>().text}»");
        }
        screen.AppendLine("Кнопки: " + string.Join(", ", buttons));

        if (IsOnScreen(GameObject.Find("BlackScreen").transform)) screen.AppendLine($"Чёрный экран: {Text("ResultText")}");
        if (IsOnScreen(GameObject.Find("YouWonScreen").transform)) screen.AppendLine("Экран победы: ВЫ ПОБЕДИЛИ!");
        TextMeshProUGUI egressTooltip = GameObject.Find("TextEgressTooltip").GetComponent<TextMeshProUGUI>();
        if (IsVisible(egressTooltip)) screen.AppendLine($"Подсказка: {egressTooltip.text}");

        List<string> labels = new List<string>();
        foreach (Transform label in GameObject.Find("Zone Names").transform)
        {
            labels.Add(label.GetChild(0).GetComponent<TextMeshProUGUI>().text);
        }
        screen.AppendLine("Надписи: " + string.Join(" | ", labels));
        // The deck lies face down, so only its size is shown; it is left out of the zone list
        // below.
        screen.AppendLine($"{Zone.Deck.Name}: {Zone.Deck.GO.transform.childCount}, рубашкой вверх");
        foreach (GameObject zone in new[] { Zone.HandBackUp.GO, Zone.HandFaceUp.GO, Zone.HandThirdSideUp.GO, Zone.ShopItems.GO,
                     Zone.ShopRooms.GO, Zone.YourItems.GO, Zone.FullDeck1.GO, Zone.FullDeck2.GO })
        {
            // Empty zones are skipped. Cards in HandBackUp print only as card backs, because Card
            // is passed backUp for that zone.
            if (zone.transform.childCount == 0) continue;
            screen.AppendLine($"{zone.name}:");
            foreach (Transform card in zone.transform)
            {
                screen.AppendLine("  " + Card(card, zone == Zone.HandBackUp.GO));
            }
        }
        return screen.ToString();
    }

    /// <summary>
    /// Card children are read by fixed index: 1 is the face side, 2 is the third side (which
    /// COpenTheChest activates), 3 is the price label, 4 is the action label and 5 is the tooltip.
    /// An egress card is reported by its animation level before any of these are read.
    /// </summary>
    private static string Card(Transform card, bool backUp)
    {
        ZEgressAnimator egress = card.GetComponent<ZEgressAnimator>();
        if (egress != null) return $"Egress ({egress.animLvl})";
        if (backUp) return "рубашка";

        Transform side = card.GetChild(2).gameObject.activeSelf ? card.GetChild(2) : card.GetChild(1);
        Transform mask = side.GetChild(1).GetChild(0);
        string name = mask.GetChild(3).GetComponent<TextMeshProUGUI>().text;
        string art = mask.GetChild(2).GetComponent<Image>().sprite?.name;
        StringBuilder line = new StringBuilder(name);
        // The art name is added only when it differs from the card name with its spaces removed; a
        // card "Big Rat" with sprite "BigRat" prints no art.
        if (art != null && art != name.Replace(" ", "")) line.Append($" [{art}]");

        ZCardAnimator animator = card.GetComponent<ZCardAnimator>();
        if (!animator.priceLabelIsHidden) line.Append($", цена {card.GetChild(3).GetComponentInChildren<TextMeshProUGUI>().text}");
        line.Append($", лицо {Point(side.GetChild(0))}");
        if (!animator.actionLabelIsHidden)
        {
            line.Append($", «{card.GetChild(4).GetComponentInChildren<TextMeshProUGUI>().text}» {Point(card.GetChild(4).GetChild(0))}");
        }
        CanvasGroup tooltip = card.GetChild(5).GetComponent<CanvasGroup>();
        // A tooltip is printed only while its group alpha is above 0.01.
        if (tooltip.alpha > 0.01f)
        {
            line.Append($", подсказка «{tooltip.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text}: " +
                        $"{tooltip.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text.Replace("\n", " ")}»");
        }
        return line.ToString();
    }

    /** A screen point where the pointer reaches this quad first, or "не видно". */
    private static string Point(Transform quad)
    {
        // Points are tried along the quad's local Y axis at offsets 0, ±0.15, ±0.3 and ±0.45. Step
        // 0 tests the same point twice. The first point whose ray, within 10 units, hits this quad
        // before anything else is returned, so a card partly covered at its centre can still be
        // reached at an edge.
        UnityEngine.Camera camera = UnityEngine.Camera.main;
        for (int step = 0; step <= 3; step++)
        {
            foreach (float sign in new[] { 1f, -1f })
            {
                Vector3 world = camera.WorldToScreenPoint(quad.TransformPoint(new Vector3(0, sign * step * 0.15f, 0)));
                // Coordinates are rounded to whole pixels, so a printed point typed back into
                // "click" gives the same position.
                Vector2 screen = new Vector2(Mathf.RoundToInt(world.x), Mathf.RoundToInt(world.y));
                // Points behind the camera or outside the screen are never tried with a raycast.
                if (world.z <= 0 || screen.x < 0 || screen.y < 0 || screen.x > UnityEngine.Screen.width || screen.y > UnityEngine.Screen.height) continue;
                if (Physics.Raycast(camera.ScreenPointToRay(screen), out RaycastHit hit, 10) && hit.transform == quad)
                {
                    return $"({screen.x}, {screen.y})";
                }
            }
        }
        return "не видно";
    }
}

/*
 * The whole scene is built in code. The engine state is reset and UnityEngine.Random is seeded;
 * then a tree of GameObjects is created under an inactive root and given the game's components.
 * Serialized fields are filled by reflection through Wire, and the root is activated only at the
 * end. The Player depends on the names and child order set here: GameObject.Find targets, the
 * "Text" child inside each button, and the order of the Buttons children, which the ZCamera wiring
 * also uses by index. Camera, Buttons and ZoomSlider are kept so the caller can reach them.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/** Unity's part of the start: makes the scene's objects with the game's components, named and wired as the scripts expect. */
public sealed class Scene
{
    public GameObject Camera { get; private set; }
    public GameObject Buttons { get; private set; }
    public GameObject ZoomSlider { get; private set; }

    public static Scene Load(int seed)
    {
        EngineHost.UnloadScene();
        // Seeding happens before any component is created, so with the same seed and input,
        // UnityEngine.Random calls in the scene's scripts return the same values.
        UnityEngine.Random.InitState(seed);
        // New device objects are made on every load, so no button state from an earlier load
        // remains.
        Mouse.current = new Mouse();
        Keyboard.current = new Keyboard();

        Scene scene = new Scene();
        GameObject root = new GameObject("Scene");
        root.SetActive(false); // Unity wakes a scene's objects once all of them are loaded and wired.

        GameObject camera = scene.Camera = Add(root, "TableCamera");
        // Camera.main finds the camera by this tag, and Player.Point depends on that.
        camera.tag = "MainCamera";
        camera.AddComponent<UnityEngine.Camera>();
        ZCamera zCamera = camera.AddComponent<ZCamera>();

        GameObject views = Add(root, "Views");
        views.AddComponent<ZViewMover>();
        foreach (string view in new[] { "RegMaxZoom", "RegMinZoom", "BirdEyeMaxZoom", "BirdEyeMinZoom", "FullDeckMaxZoom", "FullDeckMinZoom" })
        {
            // These empty objects matter only by name and place under Views, which is wired into
            // ZCamera below.
            Add(views, view);
        }

        GameObject dealer = Add(root, "Dealer");
        dealer.AddComponent<ZDealer>();
        // The dealer stays inactive even after the root is activated. Since ZDealer subscribes to
        // its events in OnEnable, it ignores deal and shop events until something activates this
        // object.
        dealer.SetActive(false);

        GameObject zoneMover = Add(root, "ZoneMover");
        Wire(zoneMover.AddComponent<ZZoneMover>(), "dealer", dealer);
        zoneMover.AddComponent<ZZoneNames>();

        GameObject initializer = Add(root, "Initializer");
        ZInitializer zInitializer = initializer.AddComponent<ZInitializer>();
        Wire(zInitializer, "cameraT", camera.transform);
        Wire(zInitializer, "zoneMoverT", zoneMover.transform);

        Wire(Add(root, "RunManager").AddComponent<ZRunManager>(), "dealer", dealer);
        Add(root, "Table").AddComponent<ZTable>();
        Add(root, "EventSystem").AddComponent<EventSystem>();
        Add(root, "AntidoteWaiter").AddComponent<ZAntidoteWaiter>();
        Add(root, "Debugger").AddComponent<ZDebugger>();

        GameObject canvas = Add(root, "Canvas");
        canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<GraphicRaycaster>();

        GameObject zoomSlider = scene.ZoomSlider = Add(canvas, "ZoomSlider");
        // The slider starts at its midpoint, before ZZoomSlider is added.
        zoomSlider.AddComponent<Slider>().value = 0.5f;
        zoomSlider.AddComponent<ZZoomSlider>();

        GameObject buttons = scene.Buttons = Add(canvas, "Buttons");
        buttons.AddComponent<ZButtonEffects>();
        buttons.AddComponent<ZButtonInitializer>();
        // The order of these names is relied on below: index 0 is Forward, 1–5 are the round
        // buttons, 6 is StartNewRound and 7 is Back.
        foreach (string name in new[] { "Forward", "OpenTheDoor", "LeaveTheDoor", "OpenTheChest", "LeaveTheChest", "BackToTheShop", "StartNewRound", "Back" })
        {
            GameObject button = Add(buttons, name);
            // A clear image gives the button a graphic without drawing anything.
            button.AddComponent<Image>().color = Color.clear;
            button.AddComponent<Button>();
            button.AddComponent<ZButton>();
            button.AddComponent<ZButtonHover>();
            button.AddComponent<ZButtonHoverAlpha>();
            // This child must be the button's first child, because Player reads the label with
            // GetChild(0).
            GameObject text = Add(button, "Text");
            text.AddComponent<TextMeshProUGUI>();
            if (name == "StartNewRound")
            {
                text.AddComponent<ZStartNewRoundText>();
            }
        }

        GameObject healthIcon = Image(canvas, "HealthIcon");
        GameObject healthText = Text(canvas, "HealthText", "100.0/100.0\n(здоровье)");
        healthText.AddComponent<ZHealthIndicator>();
        GameObject budgetIcon = Image(canvas, "BudgetIcon");
        // The budget icon is the only image here given a sprite.
        budgetIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("My/Sprites/Icons/CoinTheBudgetIcon");
        GameObject budgetText = Text(canvas, "BudgetText", "1\n(монеты)");
        budgetText.AddComponent<ZBudgetIndicator>();

        GameObject consoleBG = Image(canvas, "ConsoleBG");
        // The console background starts fully transparent.
        consoleBG.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        GameObject consoleText = Text(canvas, "TextConsole", "");
        consoleText.AddComponent<ZConsoleText>();

        GameObject fps = Text(canvas, "FPS", "");
        Wire(fps.AddComponent<FPSIndicator>(), "fpsText", fps.GetComponent<TextMeshProUGUI>());

        GameObject egressTooltip = Text(canvas, "TextEgressTooltip", "Зажми ПКМ, чтобы прицелиться, и нажми ЛКМ, чтобы выстрелить");
        // Alpha 0 keeps the tooltip out of Player.Screen until something raises it.
        egressTooltip.GetComponent<TextMeshProUGUI>().alpha = 0;
        egressTooltip.AddComponent<ZEgressTooltip>();

        GameObject shotgun = Image(canvas, "Shotgun");
        // The shotgun is anchored partly below the screen edge, from -0.6 up to 0.
        Anchor(shotgun, new Vector2(0, -0.6f), new Vector2(0.67f, 0f));

        GameObject progressBarCanvas = Add(canvas, "ProgressBarCanvas");
        progressBarCanvas.AddComponent<CanvasGroup>();
        GameObject progressBar = Add(progressBarCanvas, "ProgressBar");
        progressBar.AddComponent<Slider>();
        progressBar.AddComponent<ZProgressBar>();

        GameObject youWon = Image(canvas, "YouWonScreen");
        youWon.GetComponent<Image>().color = Color.black;
        // Anchored wholly outside the screen, so the victory screen is not printed until its
        // anchors move into the 0–1 range.
        Anchor(youWon, new Vector2(-1, -1), Vector2.zero);
        youWon.AddComponent<ZYouWonScreen>();
        Text(youWon, "Text", "ВЫ ПОБЕДИЛИ!").AddComponent<ZTextShaker>();

        GameObject blackScreen = Image(canvas, "BlackScreen");
        blackScreen.GetComponent<Image>().color = Color.black;
        // The black screen covers the full screen, so IsOnScreen counts it from the start.
        Anchor(blackScreen, Vector2.zero, Vector2.one);
        blackScreen.AddComponent<ZBlackScreen>();
        Text(blackScreen, "ResultText", "").AddComponent<ZResultText>();

        ZUIMover uiMover = canvas.AddComponent<ZUIMover>();
        Wire(uiMover, "healthIconHolder", healthIcon);
        Wire(uiMover, "healthTextHolder", healthText);
        Wire(uiMover, "budgetIconHolder", budgetIcon);
        Wire(uiMover, "budgetTextHolder", budgetText);
        Wire(uiMover, "consoleBG", consoleBG);
        Wire(uiMover, "consoleTextHolder", consoleText);
        Wire(uiMover, "leftLabel", Image(canvas, "LeftLabel"));
        Wire(uiMover, "rightLabel", Image(canvas, "RightLabel"));

        Wire(zCamera, "views", views);
        Wire(zCamera, "slider", zoomSlider);
        GameObject[] roundButtons = new GameObject[5]; // OpenTheDoor, LeaveTheDoor, OpenTheChest, LeaveTheChest, BackToTheShop
        for (int i = 0; i < roundButtons.Length; i++)
        {
            // Adding 1 skips Forward at index 0 and takes the five buttons at indexes 1–5.
            roundButtons[i] = buttons.transform.GetChild(i + 1).gameObject;
        }
        Wire(zCamera, "buttons", roundButtons);
        Wire(zCamera, "moveForwardButton", buttons.transform.GetChild(0).gameObject);
        // Index 7 is "Back" only because of the name order above.
        Wire(zCamera, "moveBackButton", buttons.transform.GetChild(7).gameObject);
        Wire(zCamera, "dealer", dealer);

        ZInputManager inputManager = Add(root, "InputManager").AddComponent<ZInputManager>();
        Wire(inputManager, "dealerInstance", dealer);
        Wire(inputManager, "buttonEffectsT", buttons.transform);

        // Activation after all the wiring means the components wake up with their fields already
        // set.
        root.SetActive(true);
        return scene;
    }

    private static GameObject Add(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false, the child keeps its local position, rotation and scale
        // instead of adjusting them to offset the parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static GameObject Image(GameObject parent, string name)
    {
        GameObject go = Add(parent, name);
        go.AddComponent<Image>();
        return go;
    }

    private static GameObject Text(GameObject parent, string name, string text)
    {
        GameObject go = Add(parent, name);
        go.AddComponent<TextMeshProUGUI>().text = text;
        return go;
    }

    private static void Anchor(GameObject go, Vector2 min, Vector2 max)
    {
        RectTransform rt = go.GetComponent<RectTransform>();
        rt.anchorMin = min;
        rt.anchorMax = max;
    }

    /** Sets a serialized field, as Unity does from the scene file. */
    private static void Wire(Component component, string field, object value)
    {
        // The field must match the name exactly. A wrong name makes GetField return null, so
        // SetValue throws a NullReferenceException, and a value of the wrong type throws an
        // ArgumentException. Private fields declared in a base class are not found with these
        // flags.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
    }
}

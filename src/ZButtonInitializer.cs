/*
 * Wires up the eight child buttons of this object when it wakes. Each gets a click handler on the
 * sibling ZButtonEffects component, hidden and shown anchor rectangles, the ZButton events that
 * hide and show it, and a label text and color. Every lookup is by child index, so the hierarchy
 * order is part of the contract. Doing this in Awake means the buttons are configured before any
 * Start or click can reach them.
 */
using UnityEngine;
using TMPro;

public class ZButtonInitializer : MonoBehaviour
{
    private void Awake()
    {
        // ZButtonEffects must sit on this same GameObject for the listeners below to reach it.
        var buttonEffects = transform.GetComponent<ZButtonEffects>();

        // Children are taken strictly by sibling index 0 to 7, so reordering them in the hierarchy
        // rebinds handlers, anchors and texts to the wrong button without any error.
        var forwardButton = transform.GetChild(0);
        var openTheDoorButton = transform.GetChild(1);
        var leaveTheDoorButton = transform.GetChild(2);
        var openTheChestButton = transform.GetChild(3);
        var leaveTheChestButton = transform.GetChild(4);
        var backToTheShopButton = transform.GetChild(5);
        var startNewRoundButton = transform.GetChild(6);
        var backButton = transform.GetChild(7);

        // Each of the eight children needs a UI Button component, or its AddListener line below
        // fails.
        var forwardButtonAsButton = forwardButton.GetComponent<UnityEngine.UI.Button>();
        var openTheDoorButtonAsButton = openTheDoorButton.GetComponent<UnityEngine.UI.Button>();
        var leaveTheDoorButtonAsButton = leaveTheDoorButton.GetComponent<UnityEngine.UI.Button>();
        var openTheChestButtonAsButton = openTheChestButton.GetComponent<UnityEngine.UI.Button>();
        var leaveTheChestButtonAsButton = leaveTheChestButton.GetComponent<UnityEngine.UI.Button>();
        var backToTheShopButtonAsButton = backToTheShopButton.GetComponent<UnityEngine.UI.Button>();
        var startNewRoundButtonAsButton = startNewRoundButton.GetComponent<UnityEngine.UI.Button>();
        var backButtonAsButton = backButton.GetComponent<UnityEngine.UI.Button>();

        forwardButtonAsButton.onClick.AddListener(buttonEffects.MoveForward);
        openTheDoorButtonAsButton.onClick.AddListener(buttonEffects.OpenTheDoor);
        leaveTheDoorButtonAsButton.onClick.AddListener(buttonEffects.LeaveTheDoor);
        openTheChestButtonAsButton.onClick.AddListener(buttonEffects.OpenTheChest);
        leaveTheChestButtonAsButton.onClick.AddListener(buttonEffects.LeaveTheChest);
        backToTheShopButtonAsButton.onClick.AddListener(buttonEffects.BackToTheShop);
        startNewRoundButtonAsButton.onClick.AddListener(buttonEffects.StartNewRound);
        backButtonAsButton.onClick.AddListener(buttonEffects.MoveBack);


        // Anchor values are fractions of the parent rectangle: 0 is the left or bottom edge and 1
        // the right or top. Hidden rectangles lie just outside 0..1, so the button sits off
        // screen, and the shown rectangle is where it slides to.
        var forwardButtonAsZButton = forwardButton.GetComponent<ZButton>();
        var openTheDoorButtonAsZButton = openTheDoorButton.GetComponent<ZButton>();
        var leaveTheDoorButtonAsZButton = leaveTheDoorButton.GetComponent<ZButton>();
        var openTheChestButtonAsZButton = openTheChestButton.GetComponent<ZButton>();
        var leaveTheChestButtonAsZButton = leaveTheChestButton.GetComponent<ZButton>();
        var backToTheShopButtonAsZButton = backToTheShopButton.GetComponent<ZButton>();
        var startNewRoundButtonAsZButton = startNewRoundButton.GetComponent<ZButton>();
        var backButtonAsZButton = backButton.GetComponent<ZButton>();

        // Forward strip: hidden at y 1.0..1.1 just above the top edge, shown at 0.9..1.0 as a 10%
        // band along the top. It hides when the view is furthest forward and shows at any other
        // view position.
        forwardButtonAsZButton.AnchorMinOfHiddenPos = new Vector2(0f, 1f);
        forwardButtonAsZButton.AnchorMaxOfHiddenPos = new Vector2(1f, 1f + 0.1f);
        forwardButtonAsZButton.AnchorMinOfShownPos = new Vector2(0f, 1f - 0.1f);
        forwardButtonAsZButton.AnchorMaxOfShownPos = new Vector2(1f, 1f);
        forwardButtonAsZButton.TriggerToHide = ZButton.ZEvent.MostForward;
        forwardButtonAsZButton.TriggerToShow = ZButton.ZEvent.DifferentFromMostForward;

        // The door choices share the middle band y 0.33..0.66. Open slides in from the left (x
        // -0.5..0 to 0..0.5) and leave slides in from the right (x 1..1.5 to 0.5..1), so together
        // they fill the width.
        openTheDoorButtonAsZButton.AnchorMinOfHiddenPos = new Vector2(0f - 0.5f, 0.33f);
        openTheDoorButtonAsZButton.AnchorMaxOfHiddenPos = new Vector2(0f, 0.66f);
        openTheDoorButtonAsZButton.AnchorMinOfShownPos = new Vector2(0f, 0.33f);
        openTheDoorButtonAsZButton.AnchorMaxOfShownPos = new Vector2(0.5f, 0.66f);
        openTheDoorButtonAsZButton.TriggerToHide = ZButton.ZEvent.OnChestOrShopStarted;
        openTheDoorButtonAsZButton.TriggerToShow = ZButton.ZEvent.OnDoorStarted;

        leaveTheDoorButtonAsZButton.AnchorMinOfHiddenPos = new Vector2(1f, 0.33f);
        leaveTheDoorButtonAsZButton.AnchorMaxOfHiddenPos = new Vector2(1f + 0.5f, 0.66f);
        leaveTheDoorButtonAsZButton.AnchorMinOfShownPos = new Vector2(0.5f, 0.33f);
        leaveTheDoorButtonAsZButton.AnchorMaxOfShownPos = new Vector2(1f, 0.66f);
        leaveTheDoorButtonAsZButton.TriggerToHide = ZButton.ZEvent.OnChestOrShopStarted;
        leaveTheDoorButtonAsZButton.TriggerToShow = ZButton.ZEvent.OnDoorStarted;

        // The chest pair reuses exactly the door rectangles, so only the show and hide triggers
        // keep the two pairs apart. Changing either trigger pair can leave both sets stacked in
        // the same place.
        openTheChestButtonAsZButton.AnchorMinOfHiddenPos = new Vector2(0f - 0.5f, 0.33f);
        openTheChestButtonAsZButton.AnchorMaxOfHiddenPos = new Vector2(0f, 0.66f);
        openTheChestButtonAsZButton.AnchorMinOfShownPos = new Vector2(0f, 0.33f);
        openTheChestButtonAsZButton.AnchorMaxOfShownPos = new Vector2(0.5f, 0.66f);
        openTheChestButtonAsZButton.TriggerToHide = ZButton.ZEvent.OnDoorThirdSideOrShopStarted;
        openTheChestButtonAsZButton.TriggerToShow = ZButton.ZEvent.OnChestStarted;

        leaveTheChestButtonAsZButton.AnchorMinOfHiddenPos = new Vector2(1f, 0.33f);
        leaveTheChestButtonAsZButton.AnchorMaxOfHiddenPos = new Vector2(1f + 0.5f, 0.66f);
        leaveTheChestButtonAsZButton.AnchorMinOfShownPos = new Vector2(0.5f, 0.33f);
        leaveTheChestButtonAsZButton.AnchorMaxOfShownPos = new Vector2(1f, 0.66f);
        leaveTheChestButtonAsZButton.TriggerToHide = ZButton.ZEvent.OnDoorThirdSideOrShopStarted;
        leaveTheChestButtonAsZButton.TriggerToShow = ZButton.ZEvent.OnChestStarted;

        // The shop button rises from y -0.1..0 below the screen to the band 0.1..0.2, leaving
        // 0..0.1 free for the back button. It shows when a door starts and hides when the shop
        // starts.
        backToTheShopButtonAsZButton.AnchorMinOfHiddenPos = new Vector2(0f, 0f - 0.1f);
        backToTheShopButtonAsZButton.AnchorMaxOfHiddenPos = new Vector2(1f, 0f);
        backToTheShopButtonAsZButton.AnchorMinOfShownPos = new Vector2(0f, 0f + 0.1f);
        backToTheShopButtonAsZButton.AnchorMaxOfShownPos = new Vector2(1f, 0.2f);
        backToTheShopButtonAsZButton.TriggerToHide = ZButton.ZEvent.OnShopStarted;
        backToTheShopButtonAsZButton.TriggerToShow = ZButton.ZEvent.OnDoorStarted;

        // The new-round button uses the same band but only the right sixth of the width (x
        // 0.833..1). Its triggers are the shop button's reversed, so it appears in the shop as the
        // shop button leaves.
        startNewRoundButtonAsZButton.AnchorMinOfHiddenPos = new Vector2(0.833f, 0f - 0.1f);
        startNewRoundButtonAsZButton.AnchorMaxOfHiddenPos = new Vector2(1f, 0f);
        startNewRoundButtonAsZButton.AnchorMinOfShownPos = new Vector2(0.833f, 0f + 0.1f);
        startNewRoundButtonAsZButton.AnchorMaxOfShownPos = new Vector2(1f, 0.2f);
        startNewRoundButtonAsZButton.TriggerToHide = ZButton.ZEvent.OnDoorStarted;
        startNewRoundButtonAsZButton.TriggerToShow = ZButton.ZEvent.OnShopStarted;

        // The back strip shows in the bottom 10% (y 0..0.1), below the shop band, and hides when
        // the view is furthest back.
        backButtonAsZButton.AnchorMinOfHiddenPos = new Vector2(0f, 0f - 0.1f);
        backButtonAsZButton.AnchorMaxOfHiddenPos = new Vector2(1f, 0f);
        backButtonAsZButton.AnchorMinOfShownPos = new Vector2(0f, 0f + 0f);
        backButtonAsZButton.AnchorMaxOfShownPos = new Vector2(1f, 0.1f);
        backButtonAsZButton.TriggerToHide = ZButton.ZEvent.MostBack;
        backButtonAsZButton.TriggerToShow = ZButton.ZEvent.DifferentFromMostBack;


        // Each button's label is expected as its first child, carrying a TextMeshPro UGUI
        // component.
        var forwardText = forwardButton.GetChild(0).GetComponent<TextMeshProUGUI>();
        var openTheDoorText = openTheDoorButton.GetChild(0).GetComponent<TextMeshProUGUI>();
        var leaveTheDoorText = leaveTheDoorButton.GetChild(0).GetComponent<TextMeshProUGUI>();
        var openTheChestText = openTheChestButton.GetChild(0).GetComponent<TextMeshProUGUI>();
        var leaveTheChestText = leaveTheChestButton.GetChild(0).GetComponent<TextMeshProUGUI>();
        var backToTheShopText = backToTheShopButton.GetChild(0).GetComponent<TextMeshProUGUI>();
        var startNewRoundText = startNewRoundButton.GetChild(0).GetComponent<TextMeshProUGUI>();
        var backText = backButton.GetChild(0).GetComponent<TextMeshProUGUI>();

        //ApplyColor
        var colorTransparent = ZColor.TextSemiTransparentWhite;

        // All eight labels get the same semi-transparent white from ZColor; only the strings
        // differ.
        forwardText.text = "Наклонится вперёд (Скролль вверх)";
        forwardText.color = colorTransparent;

        openTheDoorText.text = "Открыть";
        openTheDoorText.color = colorTransparent;

        leaveTheDoorText.text = "Пройти мимо (ПКМ)";
        leaveTheDoorText.color = colorTransparent;

        openTheChestText.text = "Открыть";
        openTheChestText.color = colorTransparent;

        leaveTheChestText.text = "Пройти мимо (ПКМ)";
        leaveTheChestText.color = colorTransparent;

        backToTheShopText.text = "Пойти в магазин";
        backToTheShopText.color = colorTransparent;

        startNewRoundText.text = "Начать новый раунд [ЭТОТ ТЕКСТ ИЗМЕНЯЕТСЯ В ДРУГОМ МЕСТЕ]";
        startNewRoundText.color = colorTransparent;

        backText.text = "Наклониться назад (Скролль вниз)";
        backText.color = colorTransparent;
    }
}

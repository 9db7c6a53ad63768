/*
 * A screen button moves between two anchor rectangles, one shown and one hidden. It subscribes to
 * four ZEventHolder events while enabled, turns each into one or more ZEvent values, and checks
 * them against its own hide trigger and show trigger. Its on-screen state combines the
 * event-driven isShown with a separate temporary-hide flag, which other code sets through the
 * public methods.
 */
using UnityEngine;

/** A screen button that slides in and out on the game's events. */
public class ZButton : MonoBehaviour
{
    public enum ZEvent
    {
        MostForward,
        DifferentFromMostForward,
        OnChestOrShopStarted,
        OnDoorStarted,
        OnDoorThirdSideOrShopStarted,
        OnChestStarted,
        OnShopStarted,
        MostBack,
        DifferentFromMostBack,
    }

    public Vector2 AnchorMinOfHiddenPos;
    public Vector2 AnchorMaxOfHiddenPos;
    public Vector2 AnchorMinOfShownPos;
    public Vector2 AnchorMaxOfShownPos;

    public ZEvent TriggerToShow;
    public ZEvent TriggerToHide;

    private bool isShown;
    /// <summary>
    /// The temporary hide is kept apart from isShown, so clearing it returns the button to whatever
    /// its events last decided. ForceShow clears this flag, but ForceHide leaves it as it is.
    /// </summary>
    private bool isTemporarilyHidden;

    private void OnEnable()
    {
        ZEventHolder.OnDoorStarted += DoorStarted;
        ZEventHolder.OnChestStarted += ChestStarted;
        ZEventHolder.OnThirdSideStarted += ThirdSideStarted;
        ZEventHolder.OnShopStartedRoundIncreasing += ShopStarted;
    }

    private void OnDisable()
    {
        ZEventHolder.OnDoorStarted -= DoorStarted;
        ZEventHolder.OnChestStarted -= ChestStarted;
        ZEventHolder.OnThirdSideStarted -= ThirdSideStarted;
        ZEventHolder.OnShopStartedRoundIncreasing -= ShopStarted;
    }

    private void Start()
    {
        // isShown starts false, so this first update places the button at its hidden anchors.
        UpdatePosition();
    }

    private void DoorStarted()
    {
        React(ZEvent.OnDoorStarted, ZEvent.OnDoorThirdSideOrShopStarted);
    }

    private void ChestStarted()
    {
        React(ZEvent.OnChestStarted, ZEvent.OnChestOrShopStarted);
    }

    private void ThirdSideStarted()
    {
        React(ZEvent.OnDoorThirdSideOrShopStarted);
    }

    private void ShopStarted()
    {
        // Raising three values means a button triggered by OnDoorThirdSideOrShopStarted reacts to
        // a door start, a third-side start and a shop start.
        React(ZEvent.OnShopStarted, ZEvent.OnChestOrShopStarted, ZEvent.OnDoorThirdSideOrShopStarted);
    }

    private void React(params ZEvent[] raised)
    {
        // Hide is checked first, so when both triggers are raised, hide wins. For example, a
        // button with show trigger OnShopStarted and hide trigger OnChestOrShopStarted ends up
        // hidden on a shop start.
        if (System.Array.IndexOf(raised, TriggerToHide) >= 0)
        {
            isShown = false;
            UpdatePosition();
        }
        else if (System.Array.IndexOf(raised, TriggerToShow) >= 0)
        {
            isShown = true;
            UpdatePosition();
        }
    }

    public void ForceShow()
    {
        isShown = true;
        isTemporarilyHidden = false;
        UpdatePosition();
    }

    public void ForceHide()
    {
        isShown = false;
        UpdatePosition();
    }

    public void TryToTemporarilyHide()
    {
        // isShown does not change here, so TryToTemporarilyShow brings the button back only if its
        // events had shown it.
        isTemporarilyHidden = true;
        UpdatePosition();
    }

    public void TryToTemporarilyShow()
    {
        isTemporarilyHidden = false;
        UpdatePosition();
    }

    private void UpdatePosition()
    {
        RectTransform rt = GetComponent<RectTransform>();
        bool onScreen = isShown && !isTemporarilyHidden;

        rt.anchorMin = onScreen ? AnchorMinOfShownPos : AnchorMinOfHiddenPos;
        rt.anchorMax = onScreen ? AnchorMaxOfShownPos : AnchorMaxOfHiddenPos;
    }
}

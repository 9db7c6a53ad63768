/*
 * Acts as a global event hub: each field is a static delegate that components join in OnEnable and
 * leave in OnDisable. Raisers invoke with ?., so nothing happens when no one listens. Because the
 * fields are static, they belong to the type and outlive scene objects, so a listener that never
 * unsubscribes stays referenced.
 */
using System;
using UnityEngine;

public class ZEventHolder : MonoBehaviour
{
    public static Action OnPreRunInitializationStarted;
    public static Action OnRunStarted;

    public static Action OnLethalDamageReceived;
    public static Action<Coroutine> OnPlayerPoisoned;
    public static Action OnPlayerBlinded;
    public static Action OnPlayerBlinded2;

    public static Action OnDealStarted;
    public static Action OnRoundStarted;
    public static Action OnShopStartedRoundIncreasing;
    public static Action OnShopStartedCheckIfPassedEnough;

    public static Action<float> OnMaxHealthChanged;
    public static Action<float> OnHealthChanged;
    public static Action<int> OnBudgetChanged;
    public static Action<int> OnMultChanged;

    public static Action<GameObject> OnCardAddedToShop;
    public static Action<GameObject, int> OnCardPriceChanged;

    public static Action OnAntidoteUsed;

    public static Action OnDoorStarted;
    public static Action OnChestStarted;
    public static Action OnThirdSideStarted;

    public static Action OnRoomAdded;

    public static Action OnPerkPurchased;
    public static Action OnPerkSold;

    /// <summary>
    /// ZEgressAnimator uses the RMB start and finish events to raise and lower the shotgun, and the
    /// LMB start event to shoot.
    /// </summary>
    public static Action OnLMBStartedHolding;
    public static Action OnLMBFinishedHolding;

    public static Action OnRMBStartedHolding;
    public static Action OnRMBFinishedHolding;
}

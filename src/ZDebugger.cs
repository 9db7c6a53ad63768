/*
 * Logs each game event it subscribes to on ZEventHolder to the Unity console, so a developer can
 * see when each one fires and with which arguments. OnEnable attaches one handler per event and
 * OnDisable detaches the same set, so logging happens only while the component is enabled. Each
 * handler writes its own name, plus any arguments, with Debug.Log.
 */
using UnityEngine;

public class ZDebugger : MonoBehaviour
{
    // Subscribe and unsubscribe functions for all ZEvents for testing and finding parameters used for new events.
    #region Event Handling
    private void OnEnable()
    {
        // Unity calls this every time the component becomes enabled, including after a disable.
        // Every += here must be undone by the matching -= in OnDisable, or a re-enable would
        // attach a second copy and each event would log twice.
        ZEventHolder.OnPreRunInitializationStarted += OnPreRunInitializationStarted;
        ZEventHolder.OnRunStarted += OnRunStarted;
        ZEventHolder.OnLethalDamageReceived += OnLethalDamageReceived;
        ZEventHolder.OnPlayerPoisoned += OnPlayerPoisoned;
        ZEventHolder.OnPlayerBlinded += OnPlayerBlinded;
        // Several handlers are named differently from their events: deal becomes round, health
        // becomes stamina, and room added becomes room purchased. The log text uses the handler
        // name, so search by handler name when tracing console output back to an event.
        ZEventHolder.OnDealStarted += OnRoundStarted;
        ZEventHolder.OnShopStartedRoundIncreasing += OnShopStarted;
        ZEventHolder.OnHealthChanged += OnStaminaChanged;
        ZEventHolder.OnBudgetChanged += OnBudgetChanged;
        ZEventHolder.OnMultChanged += OnMultChanged;
        ZEventHolder.OnCardAddedToShop += OnCardAddedToShop;
        ZEventHolder.OnCardPriceChanged += OnCardPriceChanged;
        ZEventHolder.OnAntidoteUsed += OnAntidoteUsed;
        ZEventHolder.OnDoorStarted += OnDoorStarted;
        ZEventHolder.OnChestStarted += OnChestStarted;
        ZEventHolder.OnRoomAdded += OnRoomPurchased;
        ZEventHolder.OnPerkPurchased += OnPerkPurchased;
        ZEventHolder.OnPerkSold += OnPerkSold;
        ZEventHolder.OnLMBStartedHolding += OnLMBStartedHolding;
        ZEventHolder.OnLMBFinishedHolding += OnLMBFinishedHolding;
        ZEventHolder.OnRMBStartedHolding += OnRMBStartedHolding;
        ZEventHolder.OnRMBFinishedHolding += OnRMBFinishedHolding;
    }

    /// <summary>
    /// Runs on disable and before destruction, so the events stop holding this component once it is
    /// gone. When adding an event, add its line to both methods with the same handler.
    /// </summary>
    private void OnDisable()
    {
        ZEventHolder.OnPreRunInitializationStarted -= OnPreRunInitializationStarted;
        ZEventHolder.OnRunStarted -= OnRunStarted;
        ZEventHolder.OnLethalDamageReceived -= OnLethalDamageReceived;
        ZEventHolder.OnPlayerPoisoned -= OnPlayerPoisoned;
        ZEventHolder.OnPlayerBlinded -= OnPlayerBlinded;
        ZEventHolder.OnDealStarted -= OnRoundStarted;
        ZEventHolder.OnShopStartedRoundIncreasing -= OnShopStarted;
        ZEventHolder.OnHealthChanged -= OnStaminaChanged;
        ZEventHolder.OnBudgetChanged -= OnBudgetChanged;
        ZEventHolder.OnMultChanged -= OnMultChanged;
        ZEventHolder.OnCardAddedToShop -= OnCardAddedToShop;
        ZEventHolder.OnCardPriceChanged -= OnCardPriceChanged;
        ZEventHolder.OnAntidoteUsed -= OnAntidoteUsed;
        ZEventHolder.OnDoorStarted -= OnDoorStarted;
        ZEventHolder.OnChestStarted -= OnChestStarted;
        ZEventHolder.OnRoomAdded -= OnRoomPurchased;
        ZEventHolder.OnPerkPurchased -= OnPerkPurchased;
        ZEventHolder.OnPerkSold -= OnPerkSold;
        ZEventHolder.OnLMBStartedHolding -= OnLMBStartedHolding;
        ZEventHolder.OnLMBFinishedHolding -= OnLMBFinishedHolding;
        ZEventHolder.OnRMBStartedHolding -= OnRMBStartedHolding;
        ZEventHolder.OnRMBFinishedHolding -= OnRMBFinishedHolding;
    }

    // All methods below are placeholder implementations for when an event is called: add debugging procedure if you want to debug for a specific event, otherwise, there is no need to change the methods below.
    private void OnPreRunInitializationStarted()
    {
        Debug.Log("OnPreRunInitializationStarted");
    }

    private void OnRunStarted()
    {
        Debug.Log("OnRunStarted");
    }

    private void OnLethalDamageReceived()
    {
        Debug.Log("OnLethalDamageReceived");
    }

    /// <summary>
    /// Each handler's parameter list must match its event's delegate type exactly, or the
    /// subscription line will not compile.
    /// </summary>
    private void OnPlayerPoisoned(Coroutine c)
    {
        Debug.Log($"OnPlayerPoisoned: Coroutine {c}");
    }

    private void OnPlayerBlinded()
    {
        Debug.Log("OnPlayerBlinded");
    }

    private void OnRoundStarted()
    {
        Debug.Log("OnRoundStarted");
    }

    private void OnShopStarted()
    {
        Debug.Log("OnShopStarted");
    }

    /// <summary>
    /// The event is named for health but the value is logged as stamina. The float uses default
    /// formatting, so 12.5 logs as "OnStaminaChanged: 12.5".
    /// </summary>
    private void OnStaminaChanged(float val)
    {
        Debug.Log($"OnStaminaChanged: {val}");
    }

    private void OnBudgetChanged(int val)
    {
        Debug.Log($"OnBudgetChanged: {val}");
    }

    private void OnMultChanged(int val)
    {
        Debug.Log($"OnMultChanged: {val}");
    }

    private void OnCardAddedToShop(GameObject card)
    {
        // Reading card.name needs a live GameObject, so a null or destroyed card throws here
        // instead of logging.
        Debug.Log($"OnCardAddedToShop: {card.name}");
    }

    private void OnCardPriceChanged(GameObject card, int price)
    {
        // For example, a card object named "Sword" repriced to 7 logs "OnCardPriceChanged: Sword
        // now 7".
        Debug.Log($"OnCardPriceChanged: {card.name} now {price}");
    }

    private void OnAntidoteUsed()
    {
        Debug.Log("OnAntidoteUsed");
    }

    private void OnDoorStarted()
    {
        Debug.Log("OnDoorStarted");
    }

    private void OnChestStarted()
    {
        Debug.Log("OnChestStarted");
    }

    private void OnRoomPurchased()
    {
        Debug.Log("OnRoomPurchased");
    }

    private void OnPerkPurchased()
    {
        Debug.Log("OnPerkPurchased");
    }

    private void OnPerkSold()
    {
        Debug.Log("OnPerkSold");
    }

    /// <summary>
    /// The four mouse handlers log the start and end of holding each button, so a pair of lines in
    /// the console brackets one hold.
    /// </summary>
    private void OnLMBStartedHolding()
    {
        Debug.Log("OnLMBStartedHolding");
    }

    private void OnLMBFinishedHolding()
    {
        Debug.Log("OnLMBFinishedHolding");
    }

    private void OnRMBStartedHolding()
    {
        Debug.Log("OnRMBStartedHolding");
    }

    private void OnRMBFinishedHolding()
    {
        Debug.Log("OnRMBFinishedHolding");
    }
    #endregion
}

/*
 * Holds run-wide state in static fields: rounds passed, health and its cap, budget, multiplier and
 * snake damage. Any code can read them through the static properties without an instance. Handlers
 * subscribed in OnEnable drive the flow. The round-increase event adds one round and then asks
 * listeners to check progress. The blinded event puts the counters back to their starting values
 * and copies the meta deck into the run deck. Pre-run initialization raises the deal event and
 * then starts a short coroutine. Health, cap, budget and multiplier change only through the static
 * Increase methods, which clamp the new value and broadcast the requested delta.
 */
using System.Collections;
using UnityEngine;

public class ZRunManager : MonoBehaviour
{
    private static int numberOfPassedRounds = 0;
    public static int NumberOfPassedRounds => numberOfPassedRounds;

    private static float maxHealth = 100f;
    public static float MaxHealth => maxHealth;
    private static float health = 100f;
    public static float Health => health;
    
    [SerializeField] private static int budget = 0;
    public static int Budget => budget;

    [SerializeField] private static int mult = 1;
    public static int Mult => mult;

    [SerializeField] private static float snakeDamage = 25f;
    public static float SnakeDamage => snakeDamage;
    
    
    #region Events
    private void OnEnable()
    {
        ZEventHolder.OnShopStartedRoundIncreasing += NextRound;
        
        ZEventHolder.OnPlayerBlinded2 += StartPreparation;
        
        ZEventHolder.OnPreRunInitializationStarted += ResetState;
        // Delegates run in the order they were added, so ResetState raises the deal event before
        // the coroutine from StartANewRun begins.
        ZEventHolder.OnPreRunInitializationStarted += StartANewRun;
    }

    private void OnDisable()
    {
        ZEventHolder.OnShopStartedRoundIncreasing -= NextRound;
        
        ZEventHolder.OnPlayerBlinded2 -= StartPreparation;
        
        ZEventHolder.OnPreRunInitializationStarted -= ResetState;
        ZEventHolder.OnPreRunInitializationStarted -= StartANewRun;
    }
    #endregion
    
    /// <summary>
    /// Adding the negative of the current count lands it on zero through the same IncreaseRound
    /// path; for example, 3 rounds passed gives IncreaseRound(-3).
    /// </summary>
    private void ResetRound() => IncreaseRound(-numberOfPassedRounds);
    
    private void NextRound()
    {
        IncreaseRound(1);
        // Raised after the increment, so listeners that read NumberOfPassedRounds already see the
        // new count.
        ZEventHolder.OnShopStartedCheckIfPassedEnough?.Invoke();
    }

    protected virtual void IncreaseRound(int value)
    {
        numberOfPassedRounds += value;
    }

    #region ProceduralGeneration
    private void ResetState()
    {
        ZEventHolder.OnDealStarted?.Invoke();
    }

    private void StartANewRun()
    {
        StartCoroutine(StartNewRun());
    }
    #endregion

    [SerializeField] private GameObject dealer;
    private void StartPreparation()
    {
        ResetRound();
        
        // Each reset is written as a delta to a fixed target: a cap of 140 gives -40, landing on
        // 100. The cap is reset before health, so health is refilled against the new cap. A delta
        // of zero fires no event, because the Increase methods skip zero.
        IncreaseMaxHealth(-maxHealth + 100);
        IncreaseHealth(-health + maxHealth);
        
        // The budget resets to 1 the same way: a budget of 7 gives a delta of -6.
        IncreaseBudget(-budget + 1);
        
        // A new list holding the meta deck's cards, so adding or removing run cards leaves the
        // meta list itself unchanged.
        ZRunDeckManager.Cards = new System.Collections.Generic.List<ZCardData>(ZMetaDeckManager.Cards);
    }

    public IEnumerator StartNewRun()
    {
        // Only at this tutorial phase, the lesson advances and both change events fire with a zero
        // delta, which the Increase methods never send themselves.
        if (ZMetaManager.Tutorial_Phase == ZMetaManager.TutorialPhase.Lesson3IsPassed)
        {
            ZMetaManager.NextLesson();
            ZEventHolder.OnHealthChanged?.Invoke(0);
            ZEventHolder.OnBudgetChanged?.Invoke(0);
        }
        
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Raising the cap never touches health. Lowering it below current health computes the negative
    /// delta that pulls health down to the new cap: cap 100, health 90, value -30 gives 90 &gt; 70,
    /// so the delta is -20 and health ends at 70. The delta is computed before the floor of 1 is
    /// applied. So cap 100, health 50, value -150 gives a delta of -100, and health clamps to 0 and
    /// raises the lethal event. The cap event fires before the health change.
    /// </summary>
    public static void IncreaseMaxHealth(float value)
    {
        if (value != 0)
        {
            bool needToIncreaseHealth = false;
            float diffBetweenOldAndNew = 0f;
            if (value < 0)
            {
                if (health <= maxHealth + value)
                {
                    needToIncreaseHealth = false;
                }
                else if (health > maxHealth + value)
                {
                    needToIncreaseHealth = true;
                    diffBetweenOldAndNew = maxHealth + value - health;
                }
            }
            else if (value > 0)
            {
                needToIncreaseHealth = false;
            }
            
            
            maxHealth += value;
            if (maxHealth < 1)
            {
                maxHealth = 1;
            }
            
            ZEventHolder.OnMaxHealthChanged?.Invoke(value);
            
            if (needToIncreaseHealth) IncreaseHealth(diffBetweenOldAndNew);
        }
    }

    /// <summary>
    /// Health is clamped to the range 0 to MaxHealth, but the event reports the requested delta,
    /// not the applied one. The lethal event fires on every nonzero change that leaves health at 0,
    /// including further damage while it is already 0.
    /// </summary>
    public static void IncreaseHealth(float value)
    {
        if (value != 0)
        {
            health += value;
            if (health < 0)
            {
                health = 0f;
            }
            else if (health > MaxHealth)
            {
                health = MaxHealth;
            }

            ZEventHolder.OnHealthChanged?.Invoke(value);
            
            if (health == 0f)
            {
                ZEventHolder.OnLethalDamageReceived?.Invoke();
            }
        }
    }

    /// <summary>
    /// Budget is floored at 0; the event carries the requested delta, so -5 from a budget of 2
    /// reports -5.
    /// </summary>
    public static void IncreaseBudget(int value)
    {
        if (value != 0)
        {
            budget += value;
            if (budget < 0)
            {
                budget = 0;
            }
            ZEventHolder.OnBudgetChanged?.Invoke(value);
        }
    }

    /// <summary>
    /// Unlike the other Increase methods, there is no zero check, so a delta of 0 still raises the
    /// multiplier event. The value is floored at 0.
    /// </summary>
    public static void IncreaseMult(int value)
    {
        mult += value;
        if (mult < 0)
        {
            mult = 0;
        }
        ZEventHolder.OnMultChanged?.Invoke(value);
    }

    /// <summary>
    /// No clamp and no event; readers only see the new value through SnakeDamage.
    /// </summary>
    public static void IncreaseSnakeDamage(float value)
    {
        snakeDamage += value;
    }
}

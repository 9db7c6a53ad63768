/*
 * On lethal damage, starts a coroutine that raises OnPlayerBlinded one second later. The running
 * Coroutine handle is passed out through OnPlayerPoisoned.
 */
using System.Collections;
using UnityEngine;

public class ZAntidoteWaiter : MonoBehaviour
{
    private void OnEnable()
    {
        ZEventHolder.OnLethalDamageReceived += WaitForAntidote;
    }

    private void OnDisable()
    {
        ZEventHolder.OnLethalDamageReceived -= WaitForAntidote;
    }

    void WaitForAntidote()
    {
        Coroutine blinding = StartCoroutine(BlindThePlayer());

        ZEventHolder.OnPlayerPoisoned?.Invoke(blinding);
    }

    private IEnumerator BlindThePlayer()
    {
        yield return new WaitForSeconds(1.0f);


        ZEventHolder.OnPlayerBlinded?.Invoke();
    }
}

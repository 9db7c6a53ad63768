using System.Collections;
using UnityEngine;

public class ZAntidoteWaiter : MonoBehaviour
{
    private void OnEnable()
    {
        ZEventHolder.OnLethalDamageReceived += ActivateObject;
    }

    private void OnDisable()
    {
        ZEventHolder.OnLethalDamageReceived -= ActivateObject;
    }

    void ActivateObject()
    {
        Coroutine pauseRef = StartCoroutine(EnableObject());

        ZEventHolder.OnPlayerPoisoned?.Invoke(pauseRef);
    }

    private IEnumerator EnableObject()
    {
        yield return new WaitForSeconds(1.0f);


        ZEventHolder.OnPlayerBlinded?.Invoke();
    }
}

/*
 * Once a second, destroys every direct child that has no running tween aimed at the child's own
 * Transform. Before destroying a child, it kills the tweens on that Transform and on all
 * descendant Transforms.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ZGarbageCollector : MonoBehaviour
{
    /// <summary>
    /// The WaitForSeconds is created once and reused by every pass.
    /// </summary>
    private WaitForSeconds wait = new WaitForSeconds(1f);

    private List<GameObject> cardsToDelete = new List<GameObject>();

    void Start()
    {
        StartCoroutine(Collecting());
    }

    IEnumerator Collecting()
    {
        while (true)
        {
            Collect();

            yield return wait;
        }
    }

    void Collect()
    {
        // The list is reused across passes, so it is emptied first.
        cardsToDelete.Clear();

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            
            if (!IsAnythingTweening(child))
            {
                KillAllTheTweens(child);
                cardsToDelete.Add(child.gameObject);
            }
        }

        
        foreach (GameObject card in cardsToDelete)
        {
            Destroy(card);
        }
    }

    bool IsAnythingTweening(Transform root)
    {
        return DG.Tweening.DOTween.IsTweening(root);
    }

    void KillAllTheTweens(Transform root)
    {
        // Passing true completes each tween before killing it, so its end values are applied.
        root.DOKill(true);

        foreach (Transform child in root)
        {
            KillAllTheTweens(child);
        }
    }
}

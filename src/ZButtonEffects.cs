/*
 * Button handlers that forward to the dealer or to the main camera's ZCamera, or raise the round
 * and deal events.
 */
using DG.Tweening;
using UnityEngine;

public class ZButtonEffects : MonoBehaviour
{
    private GameObject camera;
    private GameObject dealer;

    private void Start()
    {
        // Start runs after Awake, so camera already holds Camera.main's object; the dealer is read
        // once and reused by the door and chest handlers.
        dealer = camera.GetComponent<ZCamera>().dealer;
    }


    public void OpenTheDoor()
    {
        dealer.GetComponent<ZDealer>().OpenTheDoor();
    }

    public void LeaveTheDoor()
    {
        dealer.GetComponent<ZDealer>().LeaveTheDoor();
    }


    public void OpenTheChest()
    {
        dealer.GetComponent<ZDealer>().OpenTheChest();
    }

    public void LeaveTheChest()
    {
        dealer.GetComponent<ZDealer>().LeaveTheChest();
    }

    public void BackToTheShop()
    {
        ZEventHolder.OnShopStartedRoundIncreasing?.Invoke();
    }

    private void Awake()
    {
        camera = Camera.main.gameObject;
    }

    public void StartNewRound()
    {
        ZEventHolder.OnDealStarted?.Invoke();
    }

    public void MoveBack()
    {
        camera.GetComponent<ZCamera>().MoveBack();
    }

    public void MoveForward()
    {
       camera.GetComponent<ZCamera>().MoveForward();
    }
}

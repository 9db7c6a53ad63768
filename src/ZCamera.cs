/*
 * Moves the camera between three fixed views, indexed 0 to 2, each defined by a pair of reference
 * transforms from ZViewMover whose positions are blended by the zoom slider's value. MoveForward
 * and MoveBack step the index and tween position and rotation over one second. They also expand or
 * collapse the dealer's full deck at index 2 and show or hide the navigation buttons. Initialize
 * must run before the slider is used, since the view transforms stay null until then.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ZCamera : MonoBehaviour
{
    [System.NonSerialized] public int numberOfCurrentViewSpinHolder = 0;
    [SerializeField] private GameObject views;
    private Transform regMin;
    private Transform regMax;
    private Transform birdsEyeMin;
    private Transform birdsEyeMax;
    private Transform fullDeckMin;
    private Transform fullDeckMax;
    [SerializeField] private GameObject slider;
    [SerializeField] private GameObject[] buttons;
    [SerializeField] private GameObject moveForwardButton;
    [SerializeField] private GameObject moveBackButton;
    [SerializeField] public GameObject dealer;


    public void Initialize()
    {
        ZViewMover viewMoverInstance = views.GetComponent<ZViewMover>();
        viewMoverInstance.Initialize();
        // The Min fields take the MaxZoom transforms and the Max fields take the MinZoom ones. A
        // slider value of 0 therefore gives the MaxZoom pose, and 1 gives the MinZoom pose.
        regMin = viewMoverInstance.regMaxZoom;
        regMax = viewMoverInstance.regMinZoom;
        birdsEyeMin = viewMoverInstance.birdEyeMaxZoom;
        birdsEyeMax = viewMoverInstance.birdEyeMinZoom;
        fullDeckMin = viewMoverInstance.fullDeckMaxZoom;
        fullDeckMax = viewMoverInstance.fullDeckMinZoom;

        // A zero duration snaps the camera to the current view at the current zoom instead of
        // tweening there.
        UpdateSpin(0f);
    }

    private void Update()
    {
        // While the slider is held, the camera is re-snapped every frame so its position follows
        // the zoom without tween lag.
        if (slider.GetComponent<ZZoomSlider>().IsPlayerHolding())
        {
            UpdateSpin(0f);
        }
    }

    public void MoveBack()
    {
        if (numberOfCurrentViewSpinHolder > 0)
        {
            // The deck collapses before the index drops, while the camera is still on the
            // full-deck view.
            if (numberOfCurrentViewSpinHolder == 2)
            {
                dealer.GetComponent<ZDealer>().CollapseFullDeck();
            }

            numberOfCurrentViewSpinHolder--;
            UpdateSpin(1f);


            if (numberOfCurrentViewSpinHolder == 0)
            {
                moveBackButton.GetComponent<ZButton>().ForceHide();
                foreach (var button in buttons)
                {
                    button.GetComponent<ZButton>().TryToTemporarilyShow();
                }
            }
            moveForwardButton.GetComponent<ZButton>().ForceShow();
        }
    }

    public void MoveForward()
    {
        if (numberOfCurrentViewSpinHolder < 2)
        {
            numberOfCurrentViewSpinHolder++;
            UpdateSpin(1f);


            if (numberOfCurrentViewSpinHolder == 2)
            {
                StartCoroutine(dealer.GetComponent<ZDealer>().ExpandFullDeck());
            }

            if (numberOfCurrentViewSpinHolder == 2)
            {
                moveForwardButton.GetComponent<ZButton>().ForceHide();
            }

            // This branch runs only once after the tutorial ends, because the flag stops later
            // calls from repeating it. Once the flag is set, the back button is forced visible on
            // every forward step.
            if (ZMetaManager.Tutorial_Phase == ZMetaManager.TutorialPhase.Finished && !ZMetaManager.firstAppearance)
            {
                moveForwardButton.GetComponent<ZButton>().ForceShow();
                ZMetaManager.firstAppearance = true;
            }
            if (ZMetaManager.firstAppearance)
            {
                moveBackButton.GetComponent<ZButton>().ForceShow();
            }
            foreach (var button in buttons)
            {
                button.GetComponent<ZButton>().TryToTemporarilyHide();
            }
        }
    }

    private void UpdateSpin(float duration)
    {
        var spinAngles = new Vector3();
        var spinPosition = new Vector3();
        var zoomValue = slider.GetComponent<ZZoomSlider>().GetValue();

        switch (numberOfCurrentViewSpinHolder)
        {
            case 0:
                spinAngles = regMin.rotation.eulerAngles;
                spinPosition = Vector3.Lerp(regMin.position, regMax.position, zoomValue);
                break;
            case 1:
                spinAngles = birdsEyeMin.rotation.eulerAngles;
                spinPosition = Vector3.Lerp(birdsEyeMin.position, birdsEyeMax.position, zoomValue);
                break;
            case 2:
                spinAngles = fullDeckMin.rotation.eulerAngles;
                spinPosition = Vector3.Lerp(fullDeckMin.position, fullDeckMax.position, zoomValue);
                break;
        }

        transform.DOMove(spinPosition, duration);
        transform.DORotate(spinAngles, duration);
    }

    public float HowNearToBirdEyeView()
    {
        // Uses only the x Euler angle: 0 at the regular view's pitch and 1 at bird's eye, clamped
        // to that range. For example, with pitches of 30 and 90, a camera at 60 gives 0.5.
        return Mathf.InverseLerp(this.regMin.transform.rotation.eulerAngles.x,
            this.birdsEyeMin.transform.rotation.eulerAngles.x,
            this.transform.rotation.eulerAngles.x);
    }
}

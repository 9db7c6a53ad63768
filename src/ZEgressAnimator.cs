/*
 * Plays the egress card's scripted sequence and uses animLvl to decide which player input counts
 * at each stage. Animate waits two seconds, caches scene and card references, hurts the player by
 * an amount that grows with passed rounds, and then waits for a shot. Holding right mouse raises
 * the shotgun, and a left press while it is raised runs the shot: shotgun and door frames play
 * while the dog falls and is detached from the card, and then the open button appears.
 * AfterOpening, called from elsewhere, resets the stage, reattaches the dog and raises
 * OnShopStartedRoundIncreasing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ZEgressAnimator : MonoBehaviour
{
    /// <summary>
    /// Declaration order matters because ShowShotgun and HideShotgun compare with &lt;. Every stage
    /// from WaitingForShoot on accepts shotgun input, while DidntStarted and Started ignore it.
    /// </summary>
    public enum EgressAnimLvls
    {
        DidntStarted,
        Started,
        WaitingForShoot,
        AfterShoot,
        WaitingForOpening,
        AfterOpening
    }

    [SerializeField] public EgressAnimLvls animLvl;
    private ZEgressData data;

    private Image doorImage;
    private Transform stardog;
    private Image stardogImage;
    private Transform shotgun;
    private Image shotgunImage;
    private WaitForSeconds waitFor1Sec;

    private Vector3 initialPosOfDog;
    private Vector3 midPosOfDog;
    private Vector3 camPosOfDog;

    private ZDealer dealer;

    private ZButton openTheDoorButton;
    private ZButton leaveTheDoorButton;

    private bool shotgunIsShown;

    private ZEgressTooltip egressTooltip;

    void OnEnable()
    {
        ZEventHolder.OnRMBStartedHolding += ShowShotgun;
        ZEventHolder.OnRMBFinishedHolding += HideShotgun;
        ZEventHolder.OnLMBStartedHolding += DoShoot;
    }
    void OnDisable()
    {
        ZEventHolder.OnRMBStartedHolding -= ShowShotgun;
        ZEventHolder.OnRMBFinishedHolding -= HideShotgun;
        ZEventHolder.OnLMBStartedHolding -= DoShoot;
    }

    void Initialize()
    {
        // The card data must be a ZEgressData asset, or this cast throws.
        data = (ZEgressData)GetComponent<ZCardRenderer>().CardData;
        // Fixed child indices tie this code to the card prefab's hierarchy: the door image is four
        // levels down, and child 2 is the dog, with its image on the dog's first child.
        Transform backT = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1);
        doorImage = backT.GetComponent<Image>();

        stardog = transform.GetChild(2);

        Transform stardogT = transform.GetChild(2).GetChild(0);
        stardogImage = stardogT.GetComponent<Image>();

        // GameObject.Find returns only active objects with these exact names, so Shotgun,
        // TableCamera, Dealer and TextEgressTooltip must be active when this runs.
        shotgun = GameObject.Find("Shotgun").transform;

        shotgunImage = shotgun.GetComponent<Image>();

        waitFor1Sec = new WaitForSeconds(1);
        initialPosOfDog = stardog.position;
        Vector3 camForStardog = GameObject.Find("TableCamera").transform.position;
        // The two stops lie a third and two thirds of the way toward the camera. For example, a
        // dog at (0,0,0) and a camera at (0,3,-6) give (0,0.99,-1.98) and (0,1.98,-3.96).
        midPosOfDog = Vector3.Lerp(initialPosOfDog, camForStardog, 0.33f);
        camPosOfDog = Vector3.Lerp(initialPosOfDog, camForStardog, 0.66f);

        Transform dealerT = GameObject.Find("Dealer").transform;
        dealer = dealerT.GetComponent<ZDealer>();

        shotgunIsShown = false;

        egressTooltip = GameObject.Find("TextEgressTooltip").GetComponent<ZEgressTooltip>();

        HideShotgun();
    }

    public void Animate()
    {
        StartCoroutine(CAnimate());
    }

    IEnumerator CAnimate()
    {
        openTheDoorButton = GameObject.Find("OpenTheDoor").GetComponent<ZButton>();
        leaveTheDoorButton = GameObject.Find("LeaveTheDoor").GetComponent<ZButton>();

        openTheDoorButton.ForceHide();
        leaveTheDoorButton.ForceHide();

        animLvl = EgressAnimLvls.Started;

        // ------------

        yield return new WaitForSeconds(2);

        // Initialize runs only after the two-second wait. Until then animLvl is Started, so the
        // shotgun handlers return before they touch the fields it fills.
        Initialize();

        ChangeSpriteOfDogTo(2);
        MoveDogToCam(1);

        yield return waitFor1Sec;
        // The damage is the member of the multiplier rule at the passed-round index, starting from
        // 30. It is negated so that IncreaseHealth lowers health.
        ZRunManager.IncreaseHealth(-GetMember("X1.5X1.33X1.33X1.5X1.33X1.25X1.5X1.33X1.25X1.5X1.33X1.1X1.5X1.33X0.9X1.5X1.33X0.875X1.5X1.33X0.71X1.5X1.33", 30, ZRunManager.NumberOfPassedRounds));
        ChangeSpriteOfDogTo(1);
        MoveDogToMiddle(1);

        yield return waitFor1Sec;

        // ------------

        animLvl = EgressAnimLvls.WaitingForShoot;

        egressTooltip.Show();
    }

    /// <summary>
    /// The rule is split on 'X' into multipliers parsed with invariant culture. Member n is
    /// firstMember times the first n multipliers, cycling back to the first multiplier when n
    /// exceeds their count. For example, rule "X2X0.5" with firstMember 30 gives 30, 60, 30 and 60
    /// for indices 0 to 3. An index of zero or below, or a rule with no multipliers, returns
    /// firstMember unchanged, and a malformed number makes float.Parse throw.
    /// </summary>
    private float GetMember(string rule, float firstMember, int memberIndex)
    {
        if (memberIndex <= 0)
            return firstMember;

        float[] multipliers = rule
            .Split(new[] { 'X' }, System.StringSplitOptions.RemoveEmptyEntries)
            .Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture))
            .ToArray();

        if (multipliers.Length == 0)
            return firstMember;

        float result = firstMember;

        for (int i = 0; i < memberIndex; i++)
        {
            int wrappedIndex = i % multipliers.Length;
            float mult = multipliers[wrappedIndex];
            result *= mult;
        }

        return result;
    }

    void AfterShoot()
    {
        StartCoroutine(CAfterShoot());
    }

    IEnumerator CAfterShoot()
    {
        // The shotgun frames and the door frames run as separate coroutines in parallel with the
        // dog's flight back to the card and its fall.
        egressTooltip.Hide();

        animLvl = EgressAnimLvls.AfterShoot;

        StartCoroutine(CAnimateShotgun());
        StartCoroutine(CAnimateDoor());

        ChangeSpriteOfDogTo(3);
        MoveDogToCard(0.75f);

        yield return new WaitForSeconds(0.75f);

        ChangeSpriteOfDogTo(4);
        DropDog(1);

        yield return waitFor1Sec;

        // Detaching leaves the dog at the scene root in its fallen pose until PutInTheDog
        // reattaches it in CAfterOpening.
        PutOutTheDog();
        animLvl = EgressAnimLvls.WaitingForOpening;
        openTheDoorButton.ForceShow();
    }

    public void AfterOpening()
    {
        StartCoroutine(CAfterOpening());
    }

    IEnumerator CAfterOpening()
    {
        animLvl = EgressAnimLvls.AfterOpening;

        yield return waitFor1Sec;

        yield return waitFor1Sec;

        animLvl = EgressAnimLvls.DidntStarted;
        PutInTheDog();

        ZEventHolder.OnShopStartedRoundIncreasing?.Invoke();
    }

    void DoShoot()
    {
        // A left press outside WaitingForShoot, or with the shotgun lowered, is ignored.
        // AfterShoot moves the stage on, so the shot plays once per sequence.
        if (animLvl == EgressAnimLvls.WaitingForShoot && shotgunIsShown)
        {
            AfterShoot();
        }
    }

    void RotateDog(float dur)
    {
        stardog.DOLocalRotate(new Vector3(0, 0, 90), dur);
    }
    void MoveDogToCard(float dur)
    {
        stardog.DOMove(initialPosOfDog, dur);
    }
    void MoveDogToMiddle(float dur)
    {
        stardog.DOMove(midPosOfDog, dur);
    }
    void MoveDogToCam(float dur)
    {
        stardog.DOMove(camPosOfDog, dur);
    }
    void DropDog(float dur)
    {
        // Raises the dog 0.4 world units on y while turning it 90 degrees about local z over the
        // same duration.
        stardog.DOMove(new Vector3(stardog.position.x, stardog.position.y + 0.4f, stardog.position.z), dur);
        RotateDog(dur);
    }

    /// <summary>
    /// shotgunAnimation holds the outer show or hide coroutine, and shotgunAnimation2 holds the
    /// anchor coroutine started inside CHideShotgun. Stopping a coroutine does not stop one it
    /// started, so both handles are stopped before each new show or hide.
    /// </summary>
    Coroutine shotgunAnimation;
    Coroutine shotgunAnimation2;

    void HideShotgun()
    {
        if (animLvl < EgressAnimLvls.WaitingForShoot)
            return;

        if (shotgunAnimation != null)
            StopCoroutine(shotgunAnimation);
        if (shotgunAnimation2 != null)
            StopCoroutine(shotgunAnimation2);

        shotgunIsShown = false;
        shotgunAnimation = StartCoroutine(CHideShotgun());
    }

    IEnumerator CHideShotgun()
    {
        float dur = 1f;

        shotgunAnimation2 = StartCoroutine(AnimateAnchors(dur, new Vector2(0, -0.6f), new Vector2(0.67f, 0f)));
        yield return new WaitForSeconds(dur);

        // The alpha drops to zero only after the slide-down finishes. If a show stops this
        // coroutine earlier, the shotgun stays visible.
        shotgunImage.DOFade(0, 0);
    }

    void ShowShotgun()
    {
        if (animLvl < EgressAnimLvls.WaitingForShoot)
            return;

        if (shotgunAnimation != null)
            StopCoroutine(shotgunAnimation);
        if (shotgunAnimation2 != null)
            StopCoroutine(shotgunAnimation2);

        shotgunIsShown = true;

        shotgunImage.DOFade(1, 0);

        // AnimateAnchors starts from the current anchors, so a show that interrupts a hide slides
        // up from wherever the shotgun is.
        shotgunAnimation = StartCoroutine(AnimateAnchors(1f, new Vector2(0, 0), new Vector2(0.67f, 0.6f)));
    }

    IEnumerator CAnimateShotgun()
    {
        // Frames 2 to 11 play with 0.1 s gaps for the first two steps and 0.25 s gaps after that,
        // then frame 1 returns. The run lasts 2.2 s, so it is still going when CAfterShoot shows
        // the open button at 1.75 s.
        int index = 2;

        ChangeSpriteOfShotgunTo(index++);

        WaitForSeconds waitForTenthOfSec = new WaitForSeconds(0.1f);

        yield return waitForTenthOfSec;
        ChangeSpriteOfShotgunTo(index++);

        yield return waitForTenthOfSec;
        ChangeSpriteOfShotgunTo(index++);

        WaitForSeconds waitForQuarterOfSec = new WaitForSeconds(0.25f);

        yield return waitForQuarterOfSec;
        ChangeSpriteOfShotgunTo(index++);

        yield return waitForQuarterOfSec;
        ChangeSpriteOfShotgunTo(index++);

        yield return waitForQuarterOfSec;
        ChangeSpriteOfShotgunTo(index++);

        yield return waitForQuarterOfSec;
        ChangeSpriteOfShotgunTo(index++);

        yield return waitForQuarterOfSec;
        ChangeSpriteOfShotgunTo(index++);

        yield return waitForQuarterOfSec;
        ChangeSpriteOfShotgunTo(index++);

        yield return waitForQuarterOfSec;
        ChangeSpriteOfShotgunTo(index++);

        yield return waitForQuarterOfSec;
        ChangeSpriteOfShotgunTo(1);
    }


    IEnumerator CAnimateDoor()
    {
        ChangeSpriteOfDoorTo(2);

        yield return new WaitForSeconds(0.5f);
        ChangeSpriteOfDoorTo(3);
    }

    void ChangeSpriteOfDoorTo(int num)
    {
        switch (num)
        {
            case 1:
                doorImage.sprite = data.back1;
                break;
            case 2:
                doorImage.sprite = data.back2;
                break;
            case 3:
                doorImage.sprite = data.back3;
                break;
        }
    }

    void ChangeSpriteOfDogTo(int num)
    {
        switch (num)
        {
            case 1:
                stardogImage.sprite = data.stardog1;
                break;
            case 2:
                stardogImage.sprite = data.stardog2;
                break;
            case 3:
                stardogImage.sprite = data.stardog3;
                break;
            case 4:
                stardogImage.sprite = data.stardog4;
                break;
        }
    }

    void ChangeSpriteOfShotgunTo(int num)
    {
        switch (num)
        {
            case 1:
                shotgunImage.sprite = data.shotgun1;
                break;
            case 2:
                shotgunImage.sprite = data.shotgun2;
                break;
            case 3:
                shotgunImage.sprite = data.shotgun3;
                break;
            case 4:
                shotgunImage.sprite = data.shotgun4;
                break;
            case 5:
                shotgunImage.sprite = data.shotgun5;
                break;
            case 6:
                shotgunImage.sprite = data.shotgun6;
                break;
            case 7:
                shotgunImage.sprite = data.shotgun7;
                break;
            case 8:
                shotgunImage.sprite = data.shotgun8;
                break;
            case 9:
                shotgunImage.sprite = data.shotgun9;
                break;
            case 10:
                shotgunImage.sprite = data.shotgun10;
                break;
            case 11:
                shotgunImage.sprite = data.shotgun11;
                break;
        }
    }

    /// <summary>
    /// Eases the shotgun's anchors from their current values using SmoothStep over scaled
    /// Time.deltaTime, then snaps them to the exact targets. For example, in a 1 s run, 0.25 s
    /// gives an eased value of 0.156 and 0.5 s gives 0.5.
    /// </summary>
    IEnumerator AnimateAnchors(float durationInSeconds, Vector2 anchorMin, Vector2 anchorMax)
    {
        float elapsed = 0f;

        RectTransform rectTransform = shotgun.GetComponent<RectTransform>();

        Vector2 startMin = rectTransform.anchorMin;
        Vector2 startMax = rectTransform.anchorMax;
        Vector2 endMin = anchorMin;
        Vector2 endMax = anchorMax;

        while (elapsed < durationInSeconds)
        {
            elapsed += Time.deltaTime;
            float t = Mathf.Clamp01(elapsed / durationInSeconds);
            float smoothStepT = Mathf.SmoothStep(0f, 1f, t);

            rectTransform.anchorMin = Vector2.Lerp(startMin, endMin, smoothStepT);
            rectTransform.anchorMax = Vector2.Lerp(startMax, endMax, smoothStepT);

            yield return null;
        }
        
        rectTransform.anchorMin = endMin;
        rectTransform.anchorMax = endMax;

        if (shotgunIsShown)
            shotgunAnimation = null;
    }

    void PutOutTheDog()
    {
        // Makes the dog a root object while keeping its world pose. With no parent, localScale is
        // the world scale, so copying lossyScale keeps the dog's size.
        Vector3 worldPos = stardog.transform.position;
        Quaternion worldRot = stardog.transform.rotation;
        Vector3 worldScale = stardog.transform.lossyScale;

        stardog.parent = null;

        stardog.transform.position = worldPos;
        stardog.transform.rotation = worldRot;
        stardog.transform.localScale = worldScale;
    }

    void PutInTheDog()
    {
        Vector3 worldPos = stardog.transform.position;
        Quaternion worldRot = stardog.transform.rotation;

        stardog.SetParent(transform, true);
        stardog.transform.position = worldPos;
        stardog.transform.rotation = worldRot;
    }
}

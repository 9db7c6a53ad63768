/*
 * Turns mouse and keyboard input into camera steps, door and chest exits and hold events. Handlers
 * subscribed in OnEnable keep gameState and playerState in step with deals, shop starts, doors and
 * chests. Update reads those states each frame to decide whether a right click or right arrow
 * leaves the current door or chest. Every camera step goes through the ZButtonEffects cached in
 * Start, so Start must run before any scroll, arrow key, deal or shop event asks for a step.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class ZInputManager : MonoBehaviour
{
    public enum PlayerState
    {
        Door,
        Chest,
    }
    public PlayerState _PlayerState { get => playerState; }
    /// <summary>
    /// Starts as Door, the first enum member, until a door event, a chest event or Open sets it.
    /// </summary>
    private PlayerState playerState;

    public enum GameState
    {
        Round,
        Shop
    }
    public GameState _GameState { get => gameState; }
    /// <summary>
    /// Starts as Round, the first enum member, until a deal or shop event sets it.
    /// </summary>
    private GameState gameState;

    private GameObject handContents;
    [SerializeField] private GameObject dealerInstance;

    private GameObject[] viewSpinHolders;
    private int numberOfCurrentViewSpinHolder;

    private ZDealer dealer;
    [SerializeField] private Transform buttonEffectsT;
    private ZButtonEffects buttonEffects;

    private void OnEnable()
    {
        // The deal and shop events each drive both a state handler and a camera handler, and
        // OnDisable removes every pair, so a disabled manager neither changes state nor moves the
        // camera.
        ZEventHolder.OnDealStarted += GameStateToRound;
        ZEventHolder.OnShopStartedRoundIncreasing += GameStateToShop;

        ZEventHolder.OnDealStarted += MoveCamToRoundView;
        ZEventHolder.OnShopStartedRoundIncreasing += MoveCamToShopView;

        ZEventHolder.OnDoorStarted += PlayerStateToDoor;
        ZEventHolder.OnChestStarted += PlayerStateToChest;
    }
    private void OnDisable()
    {
        ZEventHolder.OnDealStarted -= GameStateToRound;
        ZEventHolder.OnShopStartedRoundIncreasing -= GameStateToShop;

        ZEventHolder.OnDealStarted -= MoveCamToRoundView;
        ZEventHolder.OnShopStartedRoundIncreasing -= MoveCamToShopView;

        ZEventHolder.OnDoorStarted -= PlayerStateToDoor;
        ZEventHolder.OnChestStarted -= PlayerStateToChest;
    }

    private void Start()
    {
        // Both lookups need the inspector references to be set, because every later camera step
        // and exit goes through buttonEffects.
        dealer = dealerInstance.GetComponent<ZDealer>();
        buttonEffects = buttonEffectsT.GetComponent<ZButtonEffects>();
    }

    private void Update()
    {
        if (Mouse.current != null)
        {
            // Only the vertical wheel axis counts. Any nonzero value gives exactly one step per
            // frame, whatever its size: negative steps back and positive steps forward.
            float scrollY = Mouse.current.scroll.ReadValue().y;
            if (scrollY != 0)
            {
                ZMetaManager.playerHasScrolled = true;

                if (scrollY < 0)
                {
                    MoveBack();
                }
                else if (scrollY > 0)
                {
                    MoveForward();
                }
            }
            // Leaving needs a right click this frame, at least one card left in the deck zone and
            // the Round state. In the shop or with an empty deck the click only raises the hold
            // event below, which fires on every right press.
            if (Mouse.current.rightButton.wasPressedThisFrame && Zone.Deck.GO.transform.childCount != 0 && _GameState == GameState.Round)
            {
                if (_PlayerState == PlayerState.Door)
                {
                    buttonEffects.LeaveTheDoor();
                }
                else if (_PlayerState == PlayerState.Chest)
                {
                    buttonEffects.LeaveTheChest();
                }
            }
            if (Mouse.current.leftButton.wasPressedThisFrame)
            {
                ZEventHolder.OnLMBStartedHolding?.Invoke();
            }
            if (Mouse.current.leftButton.wasReleasedThisFrame)
            {
                ZEventHolder.OnLMBFinishedHolding?.Invoke();
            }
            if (Mouse.current.rightButton.wasPressedThisFrame)
            {
                ZEventHolder.OnRMBStartedHolding?.Invoke();
            }
            if (Mouse.current.rightButton.wasReleasedThisFrame)
            {
                ZEventHolder.OnRMBFinishedHolding?.Invoke();
            }
        }
        if (Keyboard.current != null)
        {
            // Arrows mirror the mouse: down and up act as the wheel, right as the right button and
            // left as the left button. Because of the else-if, down wins if both are pressed in
            // one frame.
            if (Keyboard.current.downArrowKey.wasPressedThisFrame)
            {
                MoveBack();
            }
            else if (Keyboard.current.upArrowKey.wasPressedThisFrame)
            {
                MoveForward();
            }
            if (Keyboard.current.rightArrowKey.wasPressedThisFrame && Zone.Deck.GO.transform.childCount != 0 && _GameState == GameState.Round)
            {
                if (_PlayerState == PlayerState.Door)
                {
                    buttonEffects.LeaveTheDoor();
                }
                else if (_PlayerState == PlayerState.Chest)
                {
                    buttonEffects.LeaveTheChest();
                }
            }
            if (Keyboard.current.leftArrowKey.wasPressedThisFrame)
            {
                ZEventHolder.OnLMBStartedHolding?.Invoke();
            }
            if (Keyboard.current.leftArrowKey.wasReleasedThisFrame)
            {
                ZEventHolder.OnLMBFinishedHolding?.Invoke();
            }
            if (Keyboard.current.rightArrowKey.wasPressedThisFrame)
            {
                ZEventHolder.OnRMBStartedHolding?.Invoke();
            }
            if (Keyboard.current.rightArrowKey.wasReleasedThisFrame)
            {
                ZEventHolder.OnRMBFinishedHolding?.Invoke();
            }
        }
    }
    private void PlayerStateToDoor()
    {
        playerState = PlayerState.Door;
    }
    private void PlayerStateToChest()
    {
        playerState = PlayerState.Chest;
    }
    private void GameStateToRound()
    {
        gameState = GameState.Round;
    }
    private void GameStateToShop()
    {
        gameState = GameState.Shop;
    }
    /// <summary>
    /// Starts the dealer's EatACard coroutine on handContents and sets the player state to Door at
    /// once, without waiting for the coroutine.
    /// </summary>
    public void Open()
    {
        StartCoroutine(dealer.EatACard(handContents));

        playerState = PlayerState.Door;
    }
    private void MoveCamToRoundView()
    {
        // Two back steps. The shop view below takes the same two steps plus one forward, so it
        // ends one step ahead of the round view.
        MoveBack();
        MoveBack();
    }
    private void MoveCamToShopView()
    {
        MoveBack();
        MoveBack();
        MoveForward();
    }
    private void MoveBack()
    {
        buttonEffects.MoveBack();
    }
    private void MoveForward()
    {
        buttonEffects.MoveForward();
    }
}

/*
 * Drives the unlock-next-level panel with a small state pattern. Init creates three
 * LevelUnlockedState objects bound to this component and subscribes to game events.
 * SetStateOfThisLevel maps a numeric level state to one of them and enters it. The panel starts
 * hidden, is hidden again when counters are cleared, and is shown with its Moving animation when
 * the level is ready. Locked-item counts and player-data updates are passed to the current state
 * and to PlayerDataManager_Game.
 */
using UnityEngine;
using TMPro;

public class UnlockNextLevelUI : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private UnlockLevelCounter unlockLevelCounter;
    [SerializeField] private FinalItemButton finalItemButton;
    [SerializeField] private FinalItemHighlight finalItemHighlight;
    [SerializeField] private PlayerDataManager_Game playerDataManager;
    [SerializeField] private TextMeshProUGUI numberOfLockedItemsText;

    public UnlockLevelCounter UnlockLevelCounter => unlockLevelCounter;
    public FinalItemButton FinalItemButton => finalItemButton;
    public FinalItemHighlight FinalItemHighlight => finalItemHighlight;
    public PlayerDataManager_Game PlayerDataManager => playerDataManager;
    public TextMeshProUGUI NumberOfLockedItemsText => numberOfLockedItemsText;
    public EverythingUnlockedAndActivatedState EverythingUnlockedAndActivatedState => everythingUnlockedAndActivatedState;

    public EverythingUnlockedButNotAcivatedState EverythingUnlockedButNotAcivatedState => everythingUnlockedButNotAcivatedState;

    public NotEverythingUnlockedState NotEverythingUnlockedState => notEverythingUnlockedState;

    private EverythingUnlockedAndActivatedState everythingUnlockedAndActivatedState;
    private EverythingUnlockedButNotAcivatedState everythingUnlockedButNotAcivatedState;
    private NotEverythingUnlockedState notEverythingUnlockedState;

    private LevelUnlockedState currentState;
    private int currentLevelState;
    private int numberofLockedItems = 1000;

    private void Awake()
    {
        // Awake only hides the panel; the states and event subscriptions exist only once another
        // component calls Init.
        gameObject.SetActive(false);
    }

    public void Init()
    {
        notEverythingUnlockedState = new NotEverythingUnlockedState(this);
        everythingUnlockedButNotAcivatedState = new EverythingUnlockedButNotAcivatedState(this);
        everythingUnlockedAndActivatedState = new EverythingUnlockedAndActivatedState(this);

        Manager_Game.OnNeedToClearCounters += OnNeedToClearCounters;
        Manager_LevelItems.OnLevelReady += OnLevelReady;
    }

    private void OnNeedToClearCounters()
    {
        gameObject.SetActive(false);
    }

    private void OnLevelReady()
    {
        gameObject.SetActive(true);
        animator.SetTrigger("Moving");
    }

    public void SetState(LevelUnlockedState state)
    {
        currentState = state;
        currentState.Enter();
    }

    public void SetStateOfThisLevel(int state)
    {
        currentLevelState = state;

        // States 0 and 1 both enter the not-everything-unlocked state. Any other value leaves the
        // current state unchanged, though currentLevelState still records it.
        switch (state)
        {
            case 0:
                SetState(notEverythingUnlockedState);
                break;
            case 1:
                SetState(notEverythingUnlockedState);
                break;
            case 2:
                SetState(everythingUnlockedButNotAcivatedState);
                break;
            case 3:
                SetState(everythingUnlockedAndActivatedState);
                break;
        }
    }

    public void SetNumberOfLockedItems(int number)
    {
        // Requires a state to have been set first, since the count is passed to currentState.
        numberofLockedItems = number;
        currentState.SetNumberOfLockedItems(numberofLockedItems);
    }

    public void UpdatePlayerData(int value)
    {
        currentLevelState = value;
        // Stores the value in player data before switching the visible state to match it.
        PlayerDataManager.UpdateLevelDataList(value);
        SetStateOfThisLevel(value);
    }

    private void OnDestroy()
    {
        Manager_Game.OnNeedToClearCounters -= OnNeedToClearCounters;
        Manager_LevelItems.OnLevelReady -= OnLevelReady;
    }
}

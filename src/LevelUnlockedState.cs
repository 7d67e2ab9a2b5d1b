/// <summary>
/// Base for the level-progress states: each keeps the UnlockNextLevelUI it changes, and both hooks
/// do nothing unless overridden.
/// </summary>
public abstract class LevelUnlockedState 
{
    protected UnlockNextLevelUI unlockNextLevelUI;

    public LevelUnlockedState(UnlockNextLevelUI unlockNextLevelUI)
    {
        this.unlockNextLevelUI = unlockNextLevelUI;
    }

    public virtual void Enter() { }

    public virtual void SetNumberOfLockedItems(int number) {   }
}

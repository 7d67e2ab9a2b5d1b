/// <summary>
/// Sounds named by event; the value is the index in SoundManager's sound list, after the numbered
/// sounds 0 to 6.
/// </summary>
public enum SoundEvents
{
    PickUpItem = 7,
    DeleteItem = 8
}

/*
 * Places an item on a surface through the item's installation manager. The manual path also raises
 * OnItemInstalledManually, plays a random sound and raises OnFinalItemInstalledManually when the
 * item is marked final. ItemInstall, used when restoring saved items, only places the item.
 */
using System;
using UnityEngine;

public class Installation_Manipulations : MonoBehaviour
{
    public static event Action OnItemInstalledManually;
    public static event Action OnFinalItemInstalledManually;

    public void ItemInstallManually(Item item, ISurface surface)
    {
        item.ItemInstallationManager.NormalPlace(surface);
        OnItemInstalledManually?.Invoke();
        // The integer overload of Range excludes the upper bound, so this plays sound 1, 2 or 3.
        SoundManager.Instance.PlaySound(UnityEngine.Random.Range(1, 4));
        
        if (item.FinalItem)
        {
            OnFinalItemInstalledManually?.Invoke();
        }
    }

    public void ItemInstall(Item item, ISurface surface)
    {
        item.ItemInstallationManager.NormalPlace(surface);
    }

}

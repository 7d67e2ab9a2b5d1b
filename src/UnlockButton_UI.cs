/*
 * Once Init runs, its Button's click calls UnlockRandomItem on UnlockingItemsManager_UI, so each
 * click asks for one random unlock; OnDestroy removes the listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockButton_UI : MonoBehaviour
{
    [SerializeField] private UnlockingItemsManager_UI unlockingItemsManager_UI;

    public void Init()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(UnlockItem);
    }

    private void UnlockItem()
    {
        unlockingItemsManager_UI.UnlockRandomItem();
    }

    private void OnDestroy()
    {
        Button button = GetComponent<Button>();
        button.onClick.RemoveListener(UnlockItem);
    }
}

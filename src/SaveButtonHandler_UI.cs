/*
 * Hooks this object's Button to SaveInstalledItems on the scene-data manager in Awake and removes
 * it in OnDestroy, so each click saves the installed items.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveButtonHandler_UI : MonoBehaviour
{
    [SerializeField] private SaveAndLoadManager_SceneData saveAndLoadManager_SceneData;
    private Button saveButton;

    private void Awake()
    {
        saveButton = GetComponent<Button>();
        saveButton.onClick.AddListener(saveAndLoadManager_SceneData.SaveInstalledItems);
    }

    private void OnDestroy()
    {
        saveButton.onClick.RemoveListener(saveAndLoadManager_SceneData.SaveInstalledItems);
    }
}

/*
 * Groups the scene-data components and initialises them in order: the saved-item installer, the
 * save/load manager, then the prefab lookup. Only the save/load manager is exposed, and
 * Manager_Game uses it to save installed items.
 */
using UnityEngine;
public class Manager_SceneData : MonoBehaviour
{
    #region Properties

    [SerializeField] private SaveAndLoadManager_SceneData saveAndLoadManager_SceneData;
    [SerializeField] private PreviousItemsInstaller_SceneData previousItemsInstaller_SceneData;
    [SerializeField] private PrefabsManager_SceneData prefabsManager_SceneData;

    public SaveAndLoadManager_SceneData SaveAndLoadManager_SceneData => saveAndLoadManager_SceneData;

    #endregion

    #region Init

    public void Init()
    {
        InitialiseAllComponents();
    }

    private void InitialiseAllComponents()
    {
        previousItemsInstaller_SceneData.Init();
        saveAndLoadManager_SceneData.Init();
        prefabsManager_SceneData.Init();
    }

    #endregion
}

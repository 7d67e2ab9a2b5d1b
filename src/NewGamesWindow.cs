/*
 * Refreshes every level card each time the level-choosing window is shown, so the locked and
 * unlocked states match the loaded player data.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewGamesWindow : MonoBehaviour
{
    [SerializeField] private List<LevelInMenu> levelsInMenu;

    public void OnEnable()
    {
        foreach (LevelInMenu level in levelsInMenu)
        {
            level.Init();
        }
    }
}

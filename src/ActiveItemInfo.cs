/*
 * Serializable record of one placed item, holding its UI catalogue info, its index in the scene,
 * its position and rotation, and its parent's index.
 */
using System;
using UnityEngine;

[Serializable]
public class ActiveItemInfo
{
    public UniversalItemInfoForUI preSummonItemInfo;
    public int itemIndexOnCurrentScene;
    public Vector3 currentPosition;
    public Quaternion currentRotation;
    /// <summary>
    /// Item.Init copies this into ItemRelationshipManager.ItemsParentsIndex, whose no-parent value
    /// is -1.
    /// </summary>
    public int parentIndex;

    public ActiveItemInfo(UniversalItemInfoForUI itemInfo, int itemIndexOnCurrentScene, Vector3 position, Quaternion rotation, int parentIndex)
    {
        preSummonItemInfo = itemInfo;
        this.itemIndexOnCurrentScene = itemIndexOnCurrentScene;
        currentPosition = position;
        currentRotation = rotation;
        this.parentIndex = parentIndex;
    }
}

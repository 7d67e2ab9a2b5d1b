/*
 * Checks the game's rule-keeping classes directly, calling their methods and reading their fields
 * instead of driving them through input. Several tests first load level 1 with PlayLevel so that
 * the level's item singletons exist; others build plain objects such as IndexManager and
 * Parameters_Camera with new. Save tests go through the real load and save methods, so a missing
 * file must yield defaults and a written file must read back field by field. The collision, panel
 * and level-order tests call methods in a set order, because each step depends on the state the
 * one before left behind.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: indexes, unlock bookkeeping, saves, item cycling, camera limits,
/// blocking, the level panel's states and the level order.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Reads the level's item singleton on each use. It holds level data only after a level has
    /// been loaded, which every test using it does first.
    /// </summary>
    private static LevelItemsManager_LevelItems Items => LevelItemsManager_LevelItems.Instance;

    /// <summary>
    /// Instantiates a copy of the prefab at [category][subCategory][index] in the level's full item
    /// table, so the test works on a scene object rather than the prefab.
    /// </summary>
    private static Item Spawn(int category, int subCategory, int index)
    {
        return Object.Instantiate(Items.AllPosibleItemsOnThisLevel[category][subCategory][index]);
    }

    private static List<int> SavedLevels() => PlayerData.LoadPlayerData().levelDataList;

    /// <summary>
    /// Unity's Vector3 == tolerates tiny float differences, so clamped and reloaded vectors compare
    /// without needing exact bits; on failure the message prints both vectors.
    /// </summary>
    private static void Near(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, expected + " != " + actual);

    [Fact]
    public void IndexManagerHandsOutTheLowestFreeIndexAndKeepsPreviousOnes()
    {
        IndexManager indexes = new IndexManager();
        // Asking for 4 reserves 4. Plain requests then take the lowest free index: 1, 2, 3, then
        // skip the taken 4 and give 5. Freeing 2 makes it the lowest free index again, and the
        // next request after that gets 6.
        Assert.Equal(4, indexes.GetIndexForThisItemAndAddItToTheList(4));
        Assert.Equal(1, indexes.GetIndexForThisItemAndAddItToTheList());
        Assert.Equal(2, indexes.GetIndexForThisItemAndAddItToTheList());
        Assert.Equal(3, indexes.GetIndexForThisItemAndAddItToTheList());
        Assert.Equal(5, indexes.GetIndexForThisItemAndAddItToTheList());

        indexes.RemoveIndexFromTheList(2);
        Assert.Equal(2, indexes.GetIndexForThisItemAndAddItToTheList());
        Assert.Equal(6, indexes.GetIndexForThisItemAndAddItToTheList());
    }

    [Fact]
    public void UnlockingMovesItemsOutOfTheLockedCopyAndDropsEmptiedGroups()
    {
        PlayLevel(1);
        // locked is the same dictionary the manager keeps, so later asserts on it see unlocks made
        // in place. Level 1 starts with locked items in categories 0, 1 and 2, seven in all.
        Dictionary<int, Dictionary<int, List<Item>>> locked = Items.AllLockedItemsOnThisLevel;
        Assert.Equal(new[] { 0, 1, 2 }, locked.Keys.OrderBy(k => k));
        Assert.Equal(7, Items.GetTotalLockedItemsCount());

        Item desk = Items.AllPosibleItemsOnThisLevel[0][0][1];
        // Unlocking the only locked item of subcategory 0/0 moves it to the unlocked table and
        // drops that subcategory key from the locked copy. The full table still holds both items
        // of that subcategory.
        Items.UnlockItem(0, 0, 1);
        Assert.False(desk.ItemLockStatus.IsLocked);
        Assert.Contains(desk, Items.AllUnlockedItemsOnThisLevel[0][0]);
        Assert.False(locked[0].ContainsKey(0));
        Assert.True(locked[0].ContainsKey(1));
        Assert.Equal(2, Items.AllPosibleItemsOnThisLevel[0][0].Count);

        // The second call repeats an unlock already done. The count drops from 7 to 5, not 4, and
        // the subcategory keeps three unlocked items, so the repeat adds nothing. With its last
        // locked subcategory emptied, category 0 disappears from the locked copy.
        Items.UnlockItem(0, 1, 2);
        Items.UnlockItem(0, 1, 2);
        Assert.False(locked.ContainsKey(0));
        Assert.Equal(3, Items.AllUnlockedItemsOnThisLevel[0][1].Count);
        Assert.Equal(3, Items.AllPosibleItemsOnThisLevel[0][1].Count);
        Assert.Equal(5, Items.GetTotalLockedItemsCount());
    }

    [Fact]
    public void SaveFilesRoundTripAndMissingFilesGiveDefaults()
    {
        // No player file exists at the start, so loading gives levels 1, 0, 0, 0, 0, both volumes
        // at 0.5, and help on.
        Assert.False(Saved("playerData.json"));
        PlayerData defaults = PlayerData.LoadPlayerData();
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, defaults.levelDataList);
        Assert.Equal((0.5f, 0.5f, true), (defaults.musicVolume, defaults.soundVolume, defaults.playerNeedHelp));
        // Constructor order is levels, music, sound, help; each field must read back unchanged.
        new PlayerData(new List<int> { 3, 2, 1, 0, 0 }, 0.25f, 0.75f, false).SavePlayerData();
        PlayerData loaded = PlayerData.LoadPlayerData();
        Assert.Equal(new[] { 3, 2, 1, 0, 0 }, loaded.levelDataList);
        Assert.Equal((0.25f, 0.75f, false), (loaded.musicVolume, loaded.soundVolume, loaded.playerNeedHelp));

        // A level with no layout file loads as an empty list.
        Assert.Empty(InstalledItemsData.LoadInstalledItemsData(2).activeItemInfoList);
        // The vase's parent index 1 refers to the table's scene index 1, and NO_PARENT marks a
        // root item; both indexes must survive the round trip.
        ActiveItemInfo table = new ActiveItemInfo(new UniversalItemInfoForUI(0, 0, 1), 1, new Vector3(1.5f, 0, -2), Quaternion.Euler(0, 90, 0), ItemRelationshipManager.NO_PARENT);
        ActiveItemInfo vase = new ActiveItemInfo(new UniversalItemInfoForUI(1, 0, 0), 2, new Vector3(1.5f, 1, -2), Quaternion.identity, 1);
        new InstalledItemsData(new List<ActiveItemInfo> { table, vase }, 2).SaveInstalledItems();
        List<ActiveItemInfo> items = InstalledItemsData.LoadInstalledItemsData(2).activeItemInfoList;
        Assert.Equal(2, items.Count);
        Assert.Equal(table.preSummonItemInfo, items[0].preSummonItemInfo);
        Assert.Equal((1, ItemRelationshipManager.NO_PARENT), (items[0].itemIndexOnCurrentScene, items[0].parentIndex));
        Near(table.currentPosition, items[0].currentPosition);
        // The rotation is compared through its Y Euler angle, so the reloaded quaternion only
        // needs to give the same 90-degree turn.
        Assert.Equal(90f, items[0].currentRotation.eulerAngles.y, 3);
        Assert.Equal(vase.preSummonItemInfo, items[1].preSummonItemInfo);
        Assert.Equal((2, 1), (items[1].itemIndexOnCurrentScene, items[1].parentIndex));
        Near(vase.currentPosition, items[1].currentPosition);

        // A missing unlock file for level 3 loads as an empty dictionary.
        Assert.Empty(LoadAndSaveAboutUnlockedItemsFromFiles.LoadUnlockedItemsData(3).UnlockedItemsByLevelGetter);
        UnlockedItemsData unlocks = new UnlockedItemsData();
        unlocks.SetUnlockedItemsForTheWholeLevel(new Dictionary<int, List<UniversalItemInfoForUI>>
        {
            [3] = new List<UniversalItemInfoForUI> { new UniversalItemInfoForUI(0, 1, 2), new UniversalItemInfoForUI(1, 2, 0) },
            [4] = new List<UniversalItemInfoForUI> { new UniversalItemInfoForUI(2, 0, 1) }
        });
        // Both keys, 3 and 4, are written into the file for level 3 and read back, with their
        // lists compared element by element.
        LoadAndSaveAboutUnlockedItemsFromFiles.SaveUnlockedItemsData(unlocks, 3);
        Dictionary<int, List<UniversalItemInfoForUI>> reloaded = LoadAndSaveAboutUnlockedItemsFromFiles.LoadUnlockedItemsData(3).UnlockedItemsByLevelGetter;
        Assert.Equal(new[] { 3, 4 }, reloaded.Keys.OrderBy(k => k));
        Assert.Equal(unlocks.UnlockedItemsByLevelGetter[3], reloaded[3]);
        Assert.Equal(unlocks.UnlockedItemsByLevelGetter[4], reloaded[4]);
    }

    [Fact]
    public void NextAndPreviousItemWrapAmongTheUnlockedItemsOnly()
    {
        PlayLevel(1);
        PrefabsManager_SceneData prefabs = PrefabsManager_SceneData.Instance;
        List<Item> chairs = Items.AllPosibleItemsOnThisLevel[0][1];
        // On level 1 the third chair, index 2, starts locked (the unlock test has to unlock it).
        // The cycle therefore runs over indexes 0 and 1 only: next from 1 wraps to 0, and previous
        // from 0 wraps to 1.
        Assert.Same(chairs[1], prefabs.GetNextOrPreviousItemInThisSubcategory(0, 1, 0, true));
        Assert.Same(chairs[0], prefabs.GetNextOrPreviousItemInThisSubcategory(0, 1, 1, true));
        Assert.Same(chairs[1], prefabs.GetNextOrPreviousItemInThisSubcategory(0, 1, 0, false));
        Assert.Same(chairs[0], prefabs.GetNextOrPreviousItemInThisSubcategory(0, 1, 1, false));
    }

    [Fact]
    public void CameraLimitsClampPositionAndTiltAndScaleForLevelsThreeAndFour()
    {
        Parameters_Camera limits = new Parameters_Camera();
        // Default limits are a horizontal distance from the centre of at most 15 and a height
        // between 3 and 15. (20, 1, 0) becomes (15, 3, 0). For (12, 40, 16), the horizontal
        // distance 20 is scaled by 15/20 to (9, 12) and the height is capped at 15.
        Near(new Vector3(15, 3, 0), limits.ClampPosition(new Vector3(20, 1, 0)));
        Near(new Vector3(9, 15, 12), limits.ClampPosition(new Vector3(12, 40, 16)));
        Near(new Vector3(3, 5, -4), limits.ClampPosition(new Vector3(3, 5, -4)));
        // Only the X tilt is clamped, to ±80; Y and Z pass through untouched, even -200.
        Near(new Vector3(80, 30, 0), limits.ClampRotation(new Vector3(100, 30, 0)));
        Near(new Vector3(-80, -200, 5), limits.ClampRotation(new Vector3(-95, -200, 5)));
        Near(new Vector3(45, 0, 0), limits.ClampRotation(new Vector3(45, 0, 0)));

        // Level 3 multiplies every limit by 1.5 (distance 22.5, height 4.5 to 22.5) and level 4 by
        // 2 (distance 30, height 6 to 30). Each factor applies to the base values, not on top of
        // the previous level, and level 5 gets the base limits back.
        limits.ChangeForExactLevel(3);
        Near(new Vector3(22.5f, 4.5f, 0), limits.ClampPosition(new Vector3(40, 1, 0)));
        Assert.Equal(22.5f, limits.ClampPosition(new Vector3(0, 40, 0)).y);
        limits.ChangeForExactLevel(4);
        Near(new Vector3(0, 6, -30), limits.ClampPosition(new Vector3(0, 1, -40)));
        Assert.Equal(30f, limits.ClampPosition(new Vector3(0, 40, 0)).y);
        limits.ChangeForExactLevel(5);
        Near(new Vector3(15, 3, 0), limits.ClampPosition(new Vector3(40, 1, 0)));
        Assert.Equal(15f, limits.MaxDistanceFromCenter);
    }

    [Fact]
    public void CollisionsCountDistinctForeignCollidersAndChildrenTouchingTheirParentDoNotBlock()
    {
        PlayLevel(1);
        Collider floor = Find("Floor").GetComponent<BoxCollider>();
        Collider wall = Find("BackWall").GetComponent<BoxCollider>();
        Item table = Spawn(0, 0, 0);
        Item vase = Spawn(1, 0, 0);
        Collider rugPart = Spawn(2, 0, 0).transform.Find("Body").GetComponent<Collider>();
        Collider tableTop = table.transform.Find("Top").GetComponent<Collider>();
        ItemCollisionsManager tableCollisions = table.ItemCollisionsManager;

        // Two parts of the table touching the floor count as one collider. The item stays blocked
        // until both parts have left it, so each contact needs its own removal.
        tableCollisions.OnePartOfTheItemAddsCollision(floor);
        tableCollisions.OnePartOfTheItemAddsCollision(floor);
        Assert.Equal(1, tableCollisions.CollisionCount);
        Assert.True(table.ItemBlocksManager.IsBlocked);
        tableCollisions.OnePartOfTheItemRemovesCollision(floor);
        Assert.True(table.ItemBlocksManager.IsBlocked);
        tableCollisions.OnePartOfTheItemRemovesCollision(floor);
        Assert.Equal(0, tableCollisions.CollisionCount);
        Assert.False(table.ItemBlocksManager.IsBlocked);

        // Contacts with a carpet part or with the item's own collider are not counted.
        Assert.True(tableCollisions.IsThatColliderPartOfCarpet(rugPart));
        Assert.False(tableCollisions.IsThatColliderPartOfCarpet(tableTop));
        tableCollisions.OnePartOfTheItemAddsCollision(rugPart);
        tableCollisions.OnePartOfTheItemAddsCollision(tableTop);
        Assert.Equal(0, tableCollisions.CollisionCount);

        // After the vase becomes the table's child, the vase touching the table top leaves the
        // table reading blocked. Once the table's own count goes up and back to zero through the
        // wall, neither item reads blocked, so a child resting on its parent doesn't keep either
        // blocked.
        table.ItemRelationshipManager.MakeParentAndChildRelationsBetweenThisItemAndNewItem(vase.ItemRelationshipManager);
        vase.ItemCollisionsManager.OnePartOfTheItemAddsCollision(tableTop);
        Assert.True(table.ItemBlocksManager.IsBlocked);
        tableCollisions.OnePartOfTheItemAddsCollision(wall);
        tableCollisions.OnePartOfTheItemRemovesCollision(wall);
        Assert.False(table.ItemBlocksManager.IsBlocked);
        Assert.False(vase.ItemBlocksManager.IsBlocked);

        // A child touching a foreign collider keeps its parent blocked; even an explicit unblock
        // attempt fails while the vase touches the floor. After the child's contacts end, the
        // table's own wall contact still holds it blocked until that is removed.
        vase.ItemCollisionsManager.OnePartOfTheItemAddsCollision(floor);
        tableCollisions.OnePartOfTheItemAddsCollision(wall);
        tableCollisions.OnePartOfTheItemRemovesCollision(wall);
        table.ItemBlocksManager.TryToUnblockThisItem();
        Assert.True(table.ItemBlocksManager.IsBlocked);
        tableCollisions.OnePartOfTheItemAddsCollision(wall);
        vase.ItemCollisionsManager.OnePartOfTheItemRemovesCollision(floor);
        vase.ItemCollisionsManager.OnePartOfTheItemRemovesCollision(tableTop);
        Assert.True(table.ItemBlocksManager.IsBlocked);
        tableCollisions.OnePartOfTheItemRemovesCollision(wall);
        Assert.False(table.ItemBlocksManager.IsBlocked);

        // A stool placed with no parent doesn't count the floor.
        Item stool = Spawn(0, 1, 1);
        stool.ItemInstallationManager.NormalPlace(null);
        stool.ItemCollisionsManager.OnePartOfTheItemAddsCollision(floor);
        Assert.Equal(0, stool.ItemCollisionsManager.CollisionCount);
        Assert.False(stool.ItemBlocksManager.IsBlocked);
    }

    [Fact]
    public void LevelPanelSwitchesItsPartsByStateAndTheFinalStateUnlocksTheNextLevel()
    {
        PlayLevel(1);
        // The panel starts with its locked-items counter shown and its final-item button hidden.
        UnlockNextLevelUI panel = Get<UnlockNextLevelUI>("LevelPanel");
        GameObject counter = panel.UnlockLevelCounter.gameObject;
        GameObject button = panel.FinalItemButton.gameObject;
        GameObject highlight = panel.FinalItemHighlight.gameObject;
        Assert.True(counter.activeSelf);
        Assert.False(button.activeSelf);

        // State 2 shows the button with its highlight, state 3 shows the button without the
        // highlight, and state 0 returns to the counter.
        panel.SetStateOfThisLevel(2);
        Assert.Equal((false, true, true), (counter.activeSelf, button.activeSelf, highlight.activeSelf));
        panel.SetStateOfThisLevel(3);
        Assert.Equal((false, true, false), (counter.activeSelf, button.activeSelf, highlight.activeSelf));
        panel.SetStateOfThisLevel(0);
        Assert.Equal((true, false), (counter.activeSelf, button.activeSelf));

        // Reaching zero locked items switches the panel to the state-2 layout and saves level 1's
        // entry as 2. UpdatePlayerData(3) then sets it to 3 and raises the next entry from 0 to 1.
        panel.SetNumberOfLockedItems(0);
        Assert.Equal((false, true, true), (counter.activeSelf, button.activeSelf, highlight.activeSelf));
        Assert.Equal(new[] { 2, 0, 0, 0, 0 }, SavedLevels());
        panel.UpdatePlayerData(3);
        Assert.Equal(new[] { 3, 1, 0, 0, 0 }, SavedLevels());

        // On level 4, the next entry is already 2 and stays 2 rather than dropping to 1.
        new PlayerData(new List<int> { 3, 3, 3, 1, 2 }, 0.5f, 0.5f, true).SavePlayerData();
        Restart();
        PlayLevel(4);
        Get<UnlockNextLevelUI>("LevelPanel").UpdatePlayerData(3);
        Assert.Equal(new[] { 3, 3, 3, 3, 2 }, SavedLevels());

        Restart();
        // On level 5, the last, only its own entry changes and nothing wraps to level 1.
        PlayLevel(5);
        Get<UnlockNextLevelUI>("LevelPanel").UpdatePlayerData(3);
        Assert.Equal(new[] { 3, 3, 3, 3, 3 }, SavedLevels());
    }

    [Fact]
    public void NextLevelNumberFollowsOnAndWrapsFromTheLastToTheFirst()
    {
        PlayLevel(1);
        // Level 2 is followed by 3, and level 5, the last, wraps to 1.
        Manager_LevelItems.LevelNumber = 2;
        Manager_LevelItems.Instance.SetNextLevelNumber();
        Assert.Equal(3, Manager_LevelItems.LevelNumber);
        Manager_LevelItems.LevelNumber = 5;
        Manager_LevelItems.Instance.SetNextLevelNumber();
        Assert.Equal(1, Manager_LevelItems.LevelNumber);
    }
}

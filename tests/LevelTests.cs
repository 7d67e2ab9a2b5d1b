/*
 * Plays levels through the host's typed commands and checks what they leave behind: scene objects
 * found by name, item colours and rotations, UI text, sound clips and the JSON files in the save
 * folder. Each test starts from GameTest's new world and empty save folder, so files saved before
 * PlayLevel shape what the level loads. Carry hovers a category button and clicks a subcategory so
 * an item lands on the cursor; Place then moves the mouse and left-clicks it down. Later levels
 * are reached by saving player data with PlaceFinalItem before PlayLevel.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 10 to 24 in Level1 of the host's room: the table is Furniture (0) / Tables (0), chairs are
/// 0/1, vases 1/0, paintings 1/1, rugs 2/0; seven items start locked.
/// </summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Screen points, written as "x y" for the mouse command; 960 540 is the centre of the stub's
    /// default 1920 by 1080 screen, and the tests place the first table there.
    /// </summary>
    private const string Floor = "960 540";
    /// <summary>
    /// Thirty pixels above Floor. Once a table stands at Floor, an item dropped here becomes the
    /// table's child (the vase in the placing test).
    /// </summary>
    private const string TableTop = "960 570";
    /// <summary>
    /// Seventy-one pixels right of Floor. A second table is blocked here while the first stands at
    /// Floor, but a rug is not.
    /// </summary>
    private const string BesideTheTable = "1031 540";

    /// <summary>
    /// MovingItem is the item on the cursor; the tests expect it to be null once the item is placed
    /// or deleted.
    /// </summary>
    private CurrentItem_Manipulations Hand => Get<CurrentItem_Manipulations>("Manager_Manipulations");

    /// <summary>
    /// Reads 43 plus the number of items unlocked: 44 after one unlock, 49 after six.
    /// </summary>
    private string Counter => Get<TextMeshProUGUI>("UnlockedCountText").text;

    private AudioSource Sounds => Get<AudioSource>("SoundSource");

    /// <summary>
    /// The 0.1 s wait lets frames run so the chosen item exists before MovingItem is read.
    /// </summary>
    private Item Carry(int category, int subCategory)
    {
        Run("enter CategoryButton" + category, "click SubCategoryButton" + subCategory, "wait 0.1");
        return Hand.MovingItem;
    }

    /// <summary>
    /// Returns the item that was carried, because MovingItem is already null after the click.
    /// </summary>
    private Item Place(int category, int subCategory, string point)
    {
        Item item = Carry(category, subCategory);
        Run("mouse " + point, "wait 0.1", "button 0", "wait 0.1");
        return item;
    }

    /// <summary>
    /// The first renderer's first material carries the state colour: red when blocked, yellow at
    /// 960 1070, blue while hovered, and brown (0.55, 0.35, 0.2) when the table is free on the
    /// floor.
    /// </summary>
    private static Color Colour(Item item) => item.GetComponentsInChildren<Renderer>()[0].materials[0].color;

    /// <summary>
    /// Exact colour equality, so only pure red counts.
    /// </summary>
    private static bool Red(Item item) => Colour(item) == Color.red;

    [Fact]
    public void LevelStartRebuildsTheSavedLayoutAndUnlocksThenShowsTheLevelState()
    {
        // The vase comes first in the list. Its last argument, 1, matches the table's second
        // argument, so the level must rebuild the table before it can reparent the vase under it.
        new InstalledItemsData(new List<ActiveItemInfo>
        {
            new ActiveItemInfo(new UniversalItemInfoForUI(1, 0, 0), 2, new Vector3(0, 1, 0), Quaternion.identity, 1),
            new ActiveItemInfo(new UniversalItemInfoForUI(0, 0, 0), 1, Vector3.zero, Quaternion.Euler(0, 45, 0), ItemRelationshipManager.NO_PARENT)
        }, 1).SaveInstalledItems();
        // A third chair-subcategory item (0/1, index 2) unlocked in advance, so the counter starts
        // one higher at 44.
        UnlockedItemsData unlocked = new UnlockedItemsData();
        unlocked.UnlockedItemsByLevelGetter[1] = new List<UniversalItemInfoForUI> { new UniversalItemInfoForUI(0, 1, 2) };
        LoadAndSaveAboutUnlockedItemsFromFiles.SaveUnlockedItemsData(unlocked, 1);

        PlayLevel(1);
        Item table = Get<Item>("Table(Clone)");
        Assert.Same(table.transform, Find("Vase(Clone)").transform.parent);
        Assert.Equal(45f, table.transform.eulerAngles.y, 2);
        Assert.True(table.ItemInstallationManager.IsPlaced);
        Assert.Contains(LevelItemsManager_LevelItems.Instance.AllUnlockedItemsOnThisLevel[0][1], item => item.name == "Armchair");
        Assert.Equal("44", Counter);
        Assert.Equal("Level1Music", Get<AudioSource>("MusicSource").clip.name);
        // The camera position is the one the tests expect for Level1.
        Assert.Equal(new Vector3(0, 8, -12), Find("MainCamera").transform.position);
        Assert.NotNull(Find("DefaultStateHelp"));
        // The final-item button stays hidden until all seven locked items are unlocked.
        Assert.Null(Find("FinalItemButton"));
    }

    [Fact]
    public void CategoryHoverShowsItsUnlockedSubcategoriesAndLeavingTheBarFadesThem()
    {
        PlayLevel(1);
        // Hovering category 1 shows exactly two subcategory icons, vases and paintings; the third
        // slot does not exist.
        Run("enter CategoryButton1");
        Assert.Equal("VasesIcon", Get<Image>("SubCategoryButton0Image").sprite.name);
        Assert.Equal("PaintingsIcon", Get<Image>("SubCategoryButton1Image").sprite.name);
        Assert.Null(Find("SubCategoryButton2Image"));
        Assert.True(Get<Image>("CategoryIndicator").enabled);

        // Leaving the whole bar, not the button, starts the fade; 0.6 s is enough for the icons to
        // be removed.
        Run("exit ItemsBar", "wait 0.6");
        Assert.Null(Find("SubCategoryButton0Image"));
        Assert.False(Get<Image>("CategoryIndicator").enabled);
    }

    [Fact]
    public void ClickingASubcategoryPutsAnUnlockedItemOnTheCursorThatFollowsTheMouse()
    {
        PlayLevel(1);
        Item table = Carry(0, 0);
        Assert.Equal("Table(Clone)", table.name);
        Assert.IsType<HasActiveItemState>(Manager_States.Instance.CurrentState);

        Run("mouse 700 400", "wait 0.1");
        // Mouse 700 400 maps to floor point (-3.274, 0, -3.178); the pick-up test checks a child
        // vase at the same x.
        Assert.True(Vector3.Distance(new Vector3(-3.274f, 0, -3.178f), table.transform.position) < 0.01f);
        Run("mouse 960 1070", "wait 0.1");
        Assert.Equal(Color.yellow, Colour(table));
        Run("mouse " + Floor, "wait 0.1");
        Assert.Equal(new Color(0.55f, 0.35f, 0.2f), Colour(table));
    }

    [Fact]
    public void SurfacesDecideWhereTheCarriedItemSitsAndWhetherItIsBlocked()
    {
        PlayLevel(1);
        Item table = Carry(0, 0);
        // At 1250 720 the table is raised to height 1 and shown red. The rug later stays at height
        // 0 on the same point.
        Run("mouse 1250 720", "wait 0.1");
        Assert.Equal(1f, table.transform.position.y, 3);
        Assert.True(Red(table));
        Run("mouse 650 720", "wait 0.1");
        Assert.True(Red(table));
        // The table is blocked at this point, yet a painting sits here unblocked. At 1800 700 the
        // painting turns to 90 degrees, so where it sits sets its facing.
        Run("mouse 960 950", "wait 0.1");
        Assert.True(Red(table));
        Run("mouse " + Floor, "wait 0.1", "button 0", "wait 0.1");
        Assert.False(Red(table));

        Item painting = Carry(1, 1);
        Run("mouse 960 950", "wait 0.1");
        Assert.False(Red(painting));
        Assert.Equal(0f, painting.transform.eulerAngles.y, 1);
        Run("mouse 1800 700", "wait 0.1");
        Assert.Equal(90f, painting.transform.eulerAngles.y, 1);
        Run("mouse 700 400", "wait 0.1");
        Assert.True(Red(painting));
        // X throws the carried item away, so the hand is empty before the next Carry.
        Run("key X");

        Item secondTable = Carry(0, 0);
        Run("mouse " + BesideTheTable, "wait 0.1");
        Assert.True(Red(secondTable));
        Run("key X");

        Item rug = Carry(2, 0);
        Run("mouse " + BesideTheTable, "wait 0.1");
        Assert.Equal(0f, rug.transform.position.y, 3);
        Assert.False(Red(rug));
        Run("mouse 1250 720", "wait 0.1");
        Assert.Equal(0f, rug.transform.position.y, 3);
    }

    [Fact]
    public void RightClickTurnsTheCarriedItem45DegreesAndQAndETurnItADegreeAFrame()
    {
        PlayLevel(1);
        Item table = Carry(0, 0);
        // A right click ("button 1") adds 45 degrees. Half a second of E then gives 45 + 30 = 75,
        // and a quarter second of Q gives 75 − 15 = 60, which is one degree for each of 60 frames
        // a second.
        Run("mouse " + Floor, "button 1");
        Assert.Equal(45f, table.transform.eulerAngles.y, 2);
        Assert.Equal("Turn45", Sounds.clip.name);
        Run("hold E 0.5");
        Assert.Equal(75f, table.transform.eulerAngles.y, 2);
        Run("hold Q 0.25");
        Assert.Equal(60f, table.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void PlacingPutsTheItemDownOrOnAnotherItemAndUnlocksAfterTenSeconds()
    {
        PlayLevel(1);
        Item table = Place(0, 0, Floor);
        Assert.Null(Hand.MovingItem);
        Assert.True(table.ItemInstallationManager.IsPlaced);
        // Once placed, the item's collider is on layer 0.
        Assert.Equal(0, table.GetComponentsInChildren<Collider>()[0].gameObject.layer);
        Assert.StartsWith("Place", Sounds.clip.name);
        Assert.IsType<DefaultGameState>(Manager_States.Instance.CurrentState);
        Assert.Equal("43", Counter);

        Item vase = Place(1, 0, TableTop);
        Assert.Same(table.transform, vase.transform.parent);
        Assert.Equal(1f, vase.transform.position.y, 3);

        // After ten seconds, the next placement unlocks an item: the counter moves from 43 to 44
        // and the unlock file for level 1 is written.
        Run("wait 10");
        Place(0, 1, "700 400");
        Assert.Equal("44", Counter);
        Assert.True(Saved("unlockedItemsData_1.json"));
    }

    [Fact]
    public void ScrollingSwapsTheCarriedItemForTheNextUnlockedOneOfItsSubcategory()
    {
        PlayLevel(1);
        string first = Carry(0, 1).name;
        Run("scroll 0.1", "wait 0.1");
        Item swapped = Hand.MovingItem;
        Assert.Contains(swapped.name, new[] { "Chair(Clone)", "Stool(Clone)" });
        Assert.NotEqual(first, swapped.name);
        // Only one item root remains, so the item swapped out is destroyed rather than left in the
        // scene.
        Assert.Single(StandIn.Engine.Roots(), root => root.GetComponent<Item>() != null);
    }

    [Fact]
    public void XDeletesTheCarriedItemWithItsChildren()
    {
        PlayLevel(1);
        Item table = Place(0, 0, Floor);
        Place(1, 0, TableTop);
        // Clicking at TableTop, where the vase stands on the table, picks up the table.
        Run("mouse " + TableTop, "button 0", "wait 0.1");
        Assert.Same(table, Hand.MovingItem);

        // Deleting the table also removes the vase parented to it.
        Run("key X", "wait 0.1");
        Assert.Null(Find("Table(Clone)"));
        Assert.Null(Find("Vase(Clone)"));
        Assert.Null(Hand.MovingItem);
        Assert.Equal("Delete", Sounds.clip.name);
    }

    [Fact]
    public void ClickingAPlacedItemPicksItUpWithItsChildren()
    {
        PlayLevel(1);
        Item table = Place(0, 0, Floor);
        Item vase = Place(1, 0, TableTop);
        // The mouse first goes to a point away from the table, then to the table top, which tints
        // it blue.
        Run("mouse 1200 400", "mouse " + TableTop, "wait 0.1");
        Assert.Equal(Color.blue, Colour(table));

        Run("button 0", "wait 0.1");
        Assert.Same(table, Hand.MovingItem);
        Assert.False(table.ItemInstallationManager.IsPlaced);
        Run("mouse 700 400", "wait 0.1");
        Assert.Same(table.transform, vase.transform.parent);
        // The vase keeps its parent while the table moves, so it follows to the table's new x of
        // -3.274.
        Assert.Equal(-3.274f, vase.transform.position.x, 2);
    }

    [Fact]
    public void CCopiesTheHoveredItemOntoTheCursor()
    {
        PlayLevel(1);
        Item table = Place(0, 0, Floor);
        Run("mouse " + TableTop, "wait 0.1", "key C", "wait 0.1");
        Item copy = Hand.MovingItem;
        Assert.Equal("Table(Clone)", copy.name);
        Assert.NotSame(table, copy);
        // The copy is a new item, and the original stays placed.
        Assert.True(table.ItemInstallationManager.IsPlaced);
    }

    [Fact]
    public void UnlockButtonAndUKeyUnlockItemsUntilTheFinalItemIsOffered()
    {
        PlayLevel(1);
        Run("click UnlockButton", "wait 0.1");
        Assert.Equal("44", Counter);
        Assert.Equal("Unlock", Sounds.LastOneShot.name);
        Assert.NotNull(Find("Icon"));
        // Each unlock saves the level's unlock file straight away.
        Assert.Contains("\"level\":1", SavedFile("unlockedItemsData_1.json"));

        for (int i = 0; i < 5; i++)
        {
            Run("key U");
        }
        Assert.Equal("49", Counter);
        Assert.Null(Find("FinalItemButton"));
        Run("key U");
        Assert.Null(Find("UnlockLevelCounter"));
        Assert.Equal("LastUnlock", Sounds.LastOneShot.name);
        Assert.NotNull(Find("FinalItemButton"));
        Assert.NotNull(Find("FinalItemHighlight"));
        // With all seven unlocked, level 1's saved state becomes 2, the state PlaceFinalItem saves
        // to offer the final item.
        Assert.Equal(2, PlayerData.LoadPlayerData().levelDataList[0]);
        // Counts the saved entries: splitting on the field name yields one more piece than there
        // are occurrences, so 7 means seven unlocked items.
        Assert.Equal(7, SavedFile("unlockedItemsData_1.json").Split("itemIndexInThisSubcategory").Length - 1);
    }

    [Fact]
    public void PlacingTheFinalItemOpensTheEndWindowAndUnlocksTheNextLevel()
    {
        PlayLevel(1);
        for (int i = 0; i < 7; i++)
        {
            Run("key U");
        }
        // The scroll leaves the final item on the cursor instead of swapping it.
        Run("click FinalItemButton", "wait 0.1", "scroll 0.1", "wait 0.1");
        Assert.Equal("TreasureChest(Clone)", Hand.MovingItem.name);
        Run("mouse " + Floor, "wait 0.1", "button 0", "wait 0.1");
        Assert.NotNull(Find("EndLevelWindow"));
        Assert.Null(Find("FinalItemHighlight"));
        // After the final item is placed, level 1's state becomes 3 and level 2's becomes 1.
        Assert.Equal(new List<int> { 3, 1, 0, 0, 0 }, PlayerData.LoadPlayerData().levelDataList);
    }

    private void PlaceFinalItem(int level)
    {
        // Every level is set to 3 and the chosen one to 2, so that level opens with
        // FinalItemButton already offered.
        List<int> levels = new List<int> { 3, 3, 3, 3, 3 };
        levels[level - 1] = 2;
        new PlayerData(levels, 0.5f, 0.5f, true).SavePlayerData();
        PlayLevel(level);
        Run("click FinalItemButton", "wait 0.1", "mouse " + Floor, "wait 0.1", "button 0", "wait 0.1");
    }

    [Fact]
    public void EndWindowTypesTheLetterThenClosesOrGoesToTheNextLevel()
    {
        PlaceFinalItem(1);
        Assert.Equal("Level1Ending", Get<Image>("LevelFinalImage").sprite.name);
        Assert.Equal("Typing", Sounds.clip.name);
        // Three seconds are enough for the sender line and the letter's opening; after thirty more
        // the letter is complete and the typing sound has stopped.
        Run("wait 3");
        Assert.Equal("Princess of Wi-Fi-land", Get<TextMeshProUGUI>("FromText").text);
        Assert.StartsWith("Dear Subjects!", Get<TextMeshProUGUI>("LetterText").text);
        Run("wait 30");
        Assert.EndsWith("(it's dreadfully boring here!).", Get<TextMeshProUGUI>("LetterText").text);
        Assert.False(Sounds.isPlaying);

        Run("click NextLevelButton", "wait 1");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        // The placed final item is saved with the level's layout; it is the entry with category 3.
        Assert.Contains("\"category\":3", SavedFile("installedItems_1.json"));
        Assert.Null(Find("EndLevelWindow"));

        PlaceFinalItem(2);
        // Closing the end window stays in the current level.
        Run("click CloseEndWindowButton");
        Assert.Null(Find("EndLevelWindow"));
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OnTheLastLevelNextLevelIsHiddenAndTheNextLevelButtonWrapsToTheFirstAndWorksAgain()
    {
        PlaceFinalItem(5);
        Assert.NotNull(Find("EndLevelWindow"));
        Assert.Null(Find("NextLevelButton"));
        // On level 5 the end window has no NextLevelButton; its NextLvlButton leads to Level1 and
        // resets LevelNumber to 1.
        Run("click NextLvlButton", "wait 1");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Manager_LevelItems.LevelNumber);

        Run("click FinalItemButton", "wait 0.1", "mouse " + Floor, "wait 0.1", "button 0", "wait 0.1");
        // Finishing level 1 again brings NextLevelButton back, and the same button now leads on to
        // Level2.
        Assert.NotNull(Find("NextLevelButton"));
        Run("click NextLvlButton", "wait 1");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SaveButtonAndLKeyWriteTheLayout()
    {
        PlayLevel(1);
        Place(0, 0, Floor);
        Run("click SaveButton");
        // The save button writes the one placed table; the L key then writes both items.
        Assert.Single(InstalledItemsData.LoadInstalledItemsData(1).activeItemInfoList);
        Place(0, 1, "700 400");
        Run("key L");
        Assert.Equal(2, InstalledItemsData.LoadInstalledItemsData(1).activeItemInfoList.Count);
    }

    [Fact]
    public void MenuButtonOrEscapeSavesAndGoesBackToTheMenuButNotWhileCarrying()
    {
        PlayLevel(1);
        Place(0, 0, Floor);
        Carry(0, 1);
        // The menu button does nothing while an item is on the cursor; the level stays loaded.
        Run("click MenuButton", "wait 1");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Run("key X", "wait 0.1", "click MenuButton", "wait 1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // Only the placed table is saved, since the carried chair was thrown away with X.
        Assert.Single(InstalledItemsData.LoadInstalledItemsData(1).activeItemInfoList);

        PlayLevel(1);
        Place(0, 1, "700 400");
        // Escape also saves the layout and returns to the menu.
        Run("key Escape", "wait 1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(2, InstalledItemsData.LoadInstalledItemsData(1).activeItemInfoList.Count);
    }
}

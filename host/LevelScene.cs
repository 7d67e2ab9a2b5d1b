// Level1..Level5: the same room, each with its number set in Manager_LevelItems. Manager_Game is the
// root of every manager, the camera, the level UI and the event system; it survives loads, and the
// copy in a later level destroys itself.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Builds one level scene as three root objects: Manager_Game with its managers, camera and UI;
/// LevelItems holding the level number and item table; and the Room.
/// </summary>
internal static class LevelScene
{
    public static void BuildLevel(int level)
    {
        BuildManagerGame();
        BuildLevelItems(level);
        BuildRoom();
    }

    private static void BuildManagerGame()
    {
        // Every object made in this method is a child of this root, directly or through the canvas
        // and the other manager objects.
        GameObject game = Build.Obj("Manager_Game");
        Manager_Game managerGame = game.AddComponent<Manager_Game>();

        GameObject sceneData = Build.Obj("Manager_SceneData", game);
        Manager_SceneData managerSceneData = sceneData.AddComponent<Manager_SceneData>();
        SaveAndLoadManager_SceneData saveAndLoad = sceneData.AddComponent<SaveAndLoadManager_SceneData>();
        PreviousItemsInstaller_SceneData previousItems = sceneData.AddComponent<PreviousItemsInstaller_SceneData>();
        PrefabsManager_SceneData prefabsManager = sceneData.AddComponent<PrefabsManager_SceneData>();

        GameObject manipulations = Build.Obj("Manager_Manipulations", game);
        Manager_Manipulations managerManipulations = manipulations.AddComponent<Manager_Manipulations>();
        ItemsSelector_Manipulations itemsSelector = manipulations.AddComponent<ItemsSelector_Manipulations>();
        CurrentItem_Manipulations currentItem = manipulations.AddComponent<CurrentItem_Manipulations>();
        Installation_Manipulations installation = manipulations.AddComponent<Installation_Manipulations>();
        Instantiation_Manipulations instantiation = manipulations.AddComponent<Instantiation_Manipulations>();

        GameObject states = Build.Obj("Manager_States", game);
        Manager_States managerStates = states.AddComponent<Manager_States>();
        DefaultGameState defaultState = states.AddComponent<DefaultGameState>();
        HasActiveItemState activeItemState = states.AddComponent<HasActiveItemState>();

        Manager_Input managerInput = Build.Obj("Manager_Input", game).AddComponent<Manager_Input>();
        PlayerDataManager_Game playerData = Build.Obj("PlayerDataManager", game).AddComponent<PlayerDataManager_Game>();
        HelpManager helpManager = Build.Obj("HelpManager", game).AddComponent<HelpManager>();
        GameObject uiManagers = Build.Obj("Manager_UI", game);
        Manager_UI managerUI = uiManagers.AddComponent<Manager_UI>();
        UnlockingItemsManager_UI unlockingItemsManager = uiManagers.AddComponent<UnlockingItemsManager_UI>();

        // The main camera, above the room's front edge looking down at its centre.
        GameObject cameraObject = Build.Obj("MainCamera", game, new Vector3(0, 8, -12));
        // Given the MainCamera tag.
        cameraObject.tag = "MainCamera";
        // From (0, 8, -12), looking at the origin, the camera is pitched down by about 33.7
        // degrees, which is atan(8 / 12).
        cameraObject.transform.rotation = Quaternion.LookRotation(Vector3.zero - cameraObject.transform.position);
        Camera camera = cameraObject.AddComponent<Camera>();
        Manager_Camera managerCamera = cameraObject.AddComponent<Manager_Camera>();
        CasualMode_Camera casualMode = cameraObject.AddComponent<CasualMode_Camera>();
        FreeMode_Camera freeMode = cameraObject.AddComponent<FreeMode_Camera>();
        Movement_Camera movement = cameraObject.AddComponent<Movement_Camera>();
        MouseCast_Camera mouseCast = cameraObject.AddComponent<MouseCast_Camera>();
        SurfaceFinder_Camera surfaceFinder = cameraObject.AddComponent<SurfaceFinder_Camera>();

        GameObject hitPoint = Build.Obj("HitPoint", game);
        // A green marker object, later handed to the mouse-cast component as its hitPointSphere.
        hitPoint.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "HitPointMaterial", color = Color.green };

        Build.Obj("EventSystem", game).AddComponent<EventSystem>();

        // The canvas is built before any wiring because HelpManager, Manager_UI and
        // UnlockingItemsManager_UI need the UI objects it returns.
        LevelUi ui = BuildCanvas(game, saveAndLoad, playerData, unlockingItemsManager, helpManager);

        // From here on, each Build.Set links a component made above to another one. The field
        // names must match the serialized fields exactly, or Build.Set throws.
        Build.Set(managerGame, "manager_SceneData", managerSceneData);
        Build.Set(managerGame, "manager_UI", managerUI);
        Build.Set(managerGame, "manager_Manipulations", managerManipulations);
        Build.Set(managerGame, "manager_States", managerStates);
        Build.Set(managerGame, "manager_Input", managerInput);
        Build.Set(managerGame, "manager_Camera", managerCamera);
        Build.Set(managerGame, "playerDataManager", playerData);

        Build.Set(managerSceneData, "saveAndLoadManager_SceneData", saveAndLoad);
        Build.Set(managerSceneData, "previousItemsInstaller_SceneData", previousItems);
        Build.Set(managerSceneData, "prefabsManager_SceneData", prefabsManager);
        Build.Set(saveAndLoad, "previousItemsInstaller_SceneData", previousItems);
        Build.Set(previousItems, "instantiation_Manipulations", instantiation);
        Build.Set(previousItems, "installation_Manipulations", installation);

        Build.Set(managerManipulations, "itemsSelector_Manipulations", itemsSelector);
        Build.Set(managerManipulations, "currentItem_Manipulations", currentItem);
        Build.Set(managerManipulations, "installation_Manipulations", installation);
        Build.Set(managerManipulations, "instantiation_Manipulations", instantiation);
        Build.Set(itemsSelector, "currentItem_Manipulations", currentItem);
        Build.Set(itemsSelector, "instantiation_Manipulations", instantiation);
        Build.Set(itemsSelector, "mouseCast_Camera", mouseCast);
        Build.Set(currentItem, "mouseCastManager", mouseCast);
        Build.Set(currentItem, "installationManager", installation);
        Build.Set(instantiation, "prefabsManager_SceneData", prefabsManager);
        Build.Set(instantiation, "saveAndLoadManager_SceneData", saveAndLoad);
        Build.Set(instantiation, "installation_Manipulations", installation);

        Build.Set(managerStates, "defaultGameState", defaultState);
        Build.Set(managerStates, "hasActiveItemState", activeItemState);
        Build.Set(managerStates, "itemsSelector_Manipulations", itemsSelector);
        Build.Set(managerStates, "currentItem_Manipulations", currentItem);
        Build.Set(defaultState, "itemsSelector_Manipulations", itemsSelector);
        // The active-item state's itemsManipulationsManager field receives the items selector.
        Build.Set(activeItemState, "itemsManipulationsManager", itemsSelector);

        Build.Set(managerInput, "movement_Camera", movement);

        Build.Set(playerData, "helpManager", helpManager);
        Build.Set(playerData, "unlockingItemsManagerUI", unlockingItemsManager);

        Build.Set(helpManager, "helpWindows", ui.HelpWindows);
        Build.Set(helpManager, "defaultGameStateHelp", ui.DefaultStateHelp);
        Build.Set(helpManager, "hasActiveItemStateHelp", ui.ActiveItemHelp);
        Build.Set(helpManager, "casualCameraModeHelp", ui.CasualCameraHelp);
        Build.Set(helpManager, "freeCameraModeHelp", ui.FreeCameraHelp);

        Build.Set(managerUI, "unlockNextLevelUI", ui.UnlockNextLevel);
        Build.Set(managerUI, "endLevelWindow", ui.EndLevelWindow);
        Build.Set(managerUI, "unlockingIconUI", ui.UnlockingIcon);
        Build.Set(managerUI, "unlockingItemsManagerUI", unlockingItemsManager);
        Build.Set(managerUI, "unlockButtonUI", ui.UnlockButton);
        Build.Set(managerUI, "categoriesUI", ui.Categories);
        Build.Set(managerUI, "subCategoriesUI", ui.SubCategories);
        Build.Set(unlockingItemsManager, "unlockNextLevelUI", ui.UnlockNextLevel);
        Build.Set(unlockingItemsManager, "unlockingIcon_UI", ui.UnlockingIcon);

        Build.Set(managerCamera, "freeMode_Camera", freeMode);
        Build.Set(managerCamera, "casualMode_Camera", casualMode);
        Build.Set(managerCamera, "mouseCast_Camera", mouseCast);
        Build.Set(managerCamera, "surfaceFinder_Camera", surfaceFinder);
        Build.Set(casualMode, "movement_Camera", movement);
        Build.Set(freeMode, "movement_Camera", movement);
        Build.Set(movement, "object_Camera", casualMode);
        Build.Set(mouseCast, "surfaceFinder_Camera", surfaceFinder);
        Build.Set(mouseCast, "currentItem_Manipulations", currentItem);
        Build.Set(mouseCast, "hitPointSphere", hitPoint);
        Build.Set(surfaceFinder, "currentItem_Manipulations", currentItem);
        // mainCamera is set directly, while the mouse-cast link still goes through Build.Set.
        surfaceFinder.mainCamera = camera;
        Build.Set(surfaceFinder, "mouseCastManager", mouseCast);
    }

    /// <summary>
    /// Carries the UI objects made by BuildCanvas back to BuildManagerGame, where they are wired
    /// into the help and UI managers.
    /// </summary>
    private sealed class LevelUi
    {
        public Categories_UI Categories;
        public SubCategories_UI SubCategories;
        public UnlockButton_UI UnlockButton;
        public UnlockingIcon_UI UnlockingIcon;
        public UnlockNextLevelUI UnlockNextLevel;
        public EndLevelWindow EndLevelWindow;
        public GameObject HelpWindows;
        public GameObject DefaultStateHelp;
        public GameObject ActiveItemHelp;
        public GameObject CasualCameraHelp;
        public GameObject FreeCameraHelp;
    }

    private static LevelUi BuildCanvas(GameObject game, SaveAndLoadManager_SceneData saveAndLoad, PlayerDataManager_Game playerData,
        UnlockingItemsManager_UI unlockingItemsManager, HelpManager helpManager)
    {
        LevelUi ui = new LevelUi();
        GameObject canvas = Build.Ui("Canvas", game, 0, 0);
        canvas.AddComponent<Canvas>();

        // The item bar on the left: category buttons, subcategory buttons and their hover markers.
        List<CategoryDef> table = HostGame.Categories;
        // The last category is left out of the bar. With this table, that gives 3 category
        // buttons, and 3 subcategory slots, the largest count among Furniture (2), Decor (3) and
        // Carpets (1).
        int categoryCount = table.Count - 1;
        int subCategoryCount = 0;
        for (int i = 0; i < categoryCount; i++)
        {
            subCategoryCount = Math.Max(subCategoryCount, table[i].SubCategories.Count);
        }

        GameObject itemsBar = Build.Ui("ItemsBar", canvas, 150, 700);
        // The items bar is put on the blocking layer.
        itemsBar.layer = HostGame.BlockingLayer;
        Build.Img(itemsBar, "ItemsBarBackground");
        itemsBar.AddComponent<NewItemsIcons_UI>();

        GameObject categoryIndicatorObject = Build.Ui("CategoryIndicator", itemsBar, 0, 900);
        CurrentCategoryIndicator_UI categoryIndicator = categoryIndicatorObject.AddComponent<CurrentCategoryIndicator_UI>();
        GameObject subCategoryIndicatorObject = Build.Ui("SubCategoryIndicator", itemsBar, 300, 900);
        CurrentSubCategoryIndicator_UI subCategoryIndicator = subCategoryIndicatorObject.AddComponent<CurrentSubCategoryIndicator_UI>();

        GameObject categoriesObject = Build.Ui("Categories", itemsBar, 80, 700);
        ui.Categories = categoriesObject.AddComponent<Categories_UI>();
        GameObject subCategoriesObject = Build.Ui("SubCategories", itemsBar, 220, 700);
        ui.SubCategories = subCategoriesObject.AddComponent<SubCategories_UI>();

        List<CategoryButton_UI> categoryButtons = new List<CategoryButton_UI>();
        List<GameObject> categoryButtonObjects = new List<GameObject>();
        for (int i = 0; i < categoryCount; i++)
        {
            CategoryDef category = table[i];
            // The buttons are stacked 150 pixels apart from the top: at y = 900, 750 and 600.
            float y = 900 - 150 * i;
            GameObject buttonObject = Build.Ui("CategoryButton" + i, categoriesObject, 80, y);
            buttonObject.AddComponent<LayoutElement>();
            GameObject imageObject = Build.Ui("CategoryButton" + i + "Image", buttonObject, 80, y);
            Build.Img(imageObject, category.Name + "Icon");
            CategoryButton_UI button = buttonObject.AddComponent<CategoryButton_UI>();
            // Each category button gets one icon sprite per subcategory; for Decor these are
            // VasesIcon, PaintingsIcon and ClocksIcon.
            List<string> spriteNames = new List<string>();
            foreach (SubCategoryDef subCategory in category.SubCategories)
            {
                spriteNames.Add(subCategory.Name + "Icon");
            }
            Build.Set(button, "spritesForThisCategory", Build.Sprites(spriteNames.ToArray()));
            Build.Set(button, "buttonImageObject", imageObject);
            Build.Set(button, "toolTipPrefab", HostGame.ToolTipPrefab);
            categoryButtons.Add(button);
            categoryButtonObjects.Add(buttonObject);
        }

        // Subcategory buttons are shared slots, one per row up to the largest subcategory count,
        // and their images start with no sprite.
        for (int i = 0; i < subCategoryCount; i++)
        {
            float y = 900 - 150 * i;
            GameObject buttonObject = Build.Ui("SubCategoryButton" + i, subCategoriesObject, 220, y);
            buttonObject.AddComponent<LayoutElement>();
            GameObject imageObject = Build.Ui("SubCategoryButton" + i + "Image", buttonObject, 220, y);
            Image buttonImage = Build.Img(imageObject, null);
            SubCategoryButton_UI button = buttonObject.AddComponent<SubCategoryButton_UI>();
            Build.Set(button, "currentSubCategoryIndicator", subCategoryIndicator);
            Build.Set(button, "buttonImage", buttonImage);
            Build.Set(button, "toolTipPrefab", HostGame.ToolTipPrefab);
        }

        Build.Set(categoryIndicator, "image", Build.Img(categoryIndicatorObject, "CategoryMarker"));
        // The category indicator gets every category button object, in table order.
        Build.Set(categoryIndicator, "allCategoryIndicators", categoryButtonObjects);
        Build.Set(subCategoryIndicator, "image", Build.Img(subCategoryIndicatorObject, "SubCategoryMarker"));
        Build.Set(ui.Categories, "currentCategoryIndicator_UI", categoryIndicator);
        Build.Set(ui.Categories, "subCategories_UI", ui.SubCategories);

        // The unlock button and the icon that flies to a category on an unlock.
        GameObject unlockObject = Build.Ui("UnlockButton", canvas, 150, 120);
        ui.UnlockButton = unlockObject.AddComponent<UnlockButton_UI>();
        Build.Img(unlockObject, "UnlockIcon");
        unlockObject.AddComponent<Button>();
        Build.Set(ui.UnlockButton, "unlockingItemsManager_UI", unlockingItemsManager);

        GameObject unlockingObject = Build.Ui("UnlockingIcon", canvas, 300, 700);
        ui.UnlockingIcon = unlockingObject.AddComponent<UnlockingIcon_UI>();
        ParticleSystem effect = Build.Obj("UnlockingEffect", unlockingObject).AddComponent<ParticleSystem>();
        GameObject icon = Build.Ui("Icon", unlockingObject, 300, 700);
        Image iconImage = Build.Img(icon, null);
        Image imageForText = Build.Img(Build.Ui("IconNewLabel", icon, 300, 650), "NewLabel");
        Build.Set(ui.UnlockingIcon, "unlockingEffect", effect);
        // The unlocking icon gets the category buttons in the same order as the table.
        Build.Set(ui.UnlockingIcon, "categoryButtons", categoryButtons);
        Build.Set(ui.UnlockingIcon, "icon", icon);
        Build.Set(ui.UnlockingIcon, "iconImage", iconImage);
        Build.Set(ui.UnlockingIcon, "imageForText", imageForText);

        ui.UnlockNextLevel = BuildLevelPanel(canvas, playerData);
        ui.EndLevelWindow = BuildEndLevelWindow(canvas);

        // Menu, save and help.
        GameObject menuObject = Build.Ui("MenuButton", canvas, 1840, 1020);
        Build.Img(menuObject, "MenuIcon");
        Build.Set(menuObject.AddComponent<GoToMenuButton>(), "toolTipPrefab", HostGame.ToolTipPrefab);

        GameObject saveObject = Build.Ui("SaveButton", canvas, 1740, 1020);
        Build.Set(saveObject.AddComponent<SaveButtonHandler_UI>(), "saveAndLoadManager_SceneData", saveAndLoad);
        Build.Img(saveObject, "SaveIcon");
        saveObject.AddComponent<Button>();

        GameObject openHelp = Build.Ui("OpenHelpButton", canvas, 1640, 1020);
        Build.Img(openHelp, "HelpIcon");
        OpenHelpButton openHelpButton = openHelp.AddComponent<OpenHelpButton>();
        Build.Set(openHelpButton, "helpManager", helpManager);
        Build.Set(openHelpButton, "toolTipPrefab", HostGame.ToolTipPrefab);

        ui.HelpWindows = Build.Ui("HelpWindows", canvas, 1650, 600);
        GameObject closeHelp = Build.Ui("CloseHelpButton", ui.HelpWindows, 1850, 850);
        Build.Img(closeHelp, "CloseIcon");
        CloseHelpButton closeHelpButton = closeHelp.AddComponent<CloseHelpButton>();
        Build.Set(closeHelpButton, "helpManager", helpManager);
        Build.Set(closeHelpButton, "toolTipPrefab", HostGame.ToolTipPrefab);
        // The default-state help and the active-item help share one spot; the active-item text
        // starts hidden.
        ui.DefaultStateHelp = Build.Text("DefaultStateHelp", ui.HelpWindows, 1650, 750,
            "Hover a category, click a subcategory to take an item. Click an item to pick it up, C copies it, U unlocks an item, L saves.").gameObject;
        ui.ActiveItemHelp = Build.Text("ActiveItemHelp", ui.HelpWindows, 1650, 750,
            "Left click places, right click turns 45 degrees, Q/E turn, the wheel swaps the item, X deletes it.").gameObject;
        ui.ActiveItemHelp.SetActive(false);
        // The casual and free camera help texts share a lower spot; the free-mode text starts
        // hidden.
        ui.CasualCameraHelp = Build.Text("CasualCameraHelp", ui.HelpWindows, 1650, 550,
            "Camera: A/D or the screen sides orbit, W/S or the wheel zoom, middle drag tilts, F for free mode.").gameObject;
        ui.FreeCameraHelp = Build.Text("FreeCameraHelp", ui.HelpWindows, 1650, 550,
            "Free camera: A/D pan, W/S move, middle drag looks around, F returns to casual mode.").gameObject;
        ui.FreeCameraHelp.SetActive(false);

        return ui;
    }

    /// <summary>
    /// The level state panel; its Awake hides it until the level is ready, so its parts are its children.
    /// </summary>
    private static UnlockNextLevelUI BuildLevelPanel(GameObject canvas, PlayerDataManager_Game playerData)
    {
        // The panel sits near the top centre. The counter, final-item button and highlight are its
        // children.
        GameObject panel = Build.Ui("LevelPanel", canvas, 960, 1000);
        UnlockNextLevelUI unlockNextLevel = panel.AddComponent<UnlockNextLevelUI>();
        Animator animator = panel.AddComponent<Animator>();

        GameObject counterObject = Build.Ui("UnlockLevelCounter", panel, 960, 1000);
        UnlockLevelCounter counter = counterObject.AddComponent<UnlockLevelCounter>();
        GameObject counterImage = Build.Ui("UnlockLevelCounterImage", counterObject, 900, 1000);
        Build.Img(counterImage, "CounterIcon");
        Build.Set(counterImage.AddComponent<UnlockLevelCounterImage>(), "toolTipPrefab", HostGame.ToolTipPrefab);
        TextMeshProUGUI counterText = Build.Text("UnlockedCountText", counterObject, 960, 1000, "0");
        Build.Text("UnlockedOfText", counterObject, 1010, 1000, "of 50");
        GameObject fill = Build.Ui("CounterFill", counterObject, 960, 970);
        Image fillImage = Build.Img(fill, "CounterFill");
        ((RectTransform)fill.transform).anchoredPosition = new Vector2(-200, 0);
        Build.Set(counter, "numberOfLockedItemsText", counterText);
        Build.Set(counter, "fillImage", fillImage);

        GameObject finalObject = Build.Ui("FinalItemButton", panel, 960, 1000);
        Build.Img(finalObject, "FinalItemFrame");
        Build.Img(Build.Ui("Image", finalObject, 960, 1000), "TreasureChestIcon");
        FinalItemButton finalButton = finalObject.AddComponent<FinalItemButton>();
        Build.Set(finalButton, "unlockNextLevelUI", unlockNextLevel);
        Build.Set(finalButton, "toolTipPrefab", HostGame.ToolTipPrefab);

        GameObject highlightObject = Build.Ui("FinalItemHighlight", panel, 960, 1000);
        Build.Img(highlightObject, "FinalItemGlow");
        FinalItemHighlight highlight = highlightObject.AddComponent<FinalItemHighlight>();
        // The highlight starts inactive.
        highlightObject.SetActive(false);

        Build.Set(unlockNextLevel, "animator", animator);
        Build.Set(unlockNextLevel, "unlockLevelCounter", counter);
        Build.Set(unlockNextLevel, "finalItemButton", finalButton);
        Build.Set(unlockNextLevel, "finalItemHighlight", highlight);
        Build.Set(unlockNextLevel, "playerDataManager", playerData);
        // The same count text object is given to both the counter and the panel.
        Build.Set(unlockNextLevel, "numberOfLockedItemsText", counterText);
        return unlockNextLevel;
    }

    /// <summary>
    /// Built inactive: the letter and picture fill in OnEnable, when the final item is placed.
    /// </summary>
    private static EndLevelWindow BuildEndLevelWindow(GameObject canvas)
    {
        GameObject windowObject = Build.Ui("EndLevelWindow", canvas, 960, 540);
        // The window is made inactive before its component is added, and it stays inactive while
        // the fields below are set.
        windowObject.SetActive(false);
        EndLevelWindow window = windowObject.AddComponent<EndLevelWindow>();

        GameObject panel = Build.Ui("EndWindowPanel", windowObject, 960, 540);
        Build.Img(panel, "LetterBackground");

        GameObject textObject = Build.Ui("LevelFinalText", panel, 800, 540);
        LevelFinalText finalText = textObject.AddComponent<LevelFinalText>();
        Build.Set(finalText, "fromEmail", Build.Text("FromText", textObject, 800, 850, ""));
        Build.Set(finalText, "toEmail", Build.Text("ToText", textObject, 800, 810, ""));
        Build.Set(finalText, "subject", Build.Text("SubjectText", textObject, 800, 770, ""));
        Build.Set(finalText, "finalText", Build.Text("LetterText", textObject, 800, 500, ""));

        GameObject imageObject = Build.Ui("LevelFinalImage", panel, 1400, 600);
        LevelFinalImage finalImage = imageObject.AddComponent<LevelFinalImage>();
        Build.Set(finalImage, "finalImage", Build.Img(imageObject, null));
        // Five ending sprites, in level order, as an array.
        Build.Set(finalImage, "finalImages", Build.Sprites("Level1Ending", "Level2Ending", "Level3Ending", "Level4Ending", "Level5Ending").ToArray());

        GameObject cancelObject = Build.Ui("CloseEndWindowButton", panel, 1300, 250);
        Build.Img(cancelObject, "CloseAndContinueIcon");
        CancelEndGameButton cancelButton = cancelObject.AddComponent<CancelEndGameButton>();
        Build.Set(cancelButton, "endLevelWindow", window);
        Build.Set(cancelButton, "toolTipPrefab", HostGame.ToolTipPrefab);

        GameObject nextObject = Build.Ui("NextLevelButton", panel, 1500, 250);
        Build.Img(nextObject, "NextLevelIcon");
        Build.Set(nextObject.AddComponent<GoNextLevelButton>(), "toolTipPrefab", HostGame.ToolTipPrefab);

        GameObject nextLvlObject = Build.Ui("NextLvlButton", panel, 1700, 250);
        Build.Img(nextLvlObject, "NextLvlIcon");
        nextLvlObject.AddComponent<Button>();
        nextLvlObject.AddComponent<NextLvlButton_UI>();

        // The window's windows field gets the inner panel, and goToTheNextLevelButton gets the
        // next-level button object.
        Build.Set(window, "goToTheNextLevelButton", nextObject);
        Build.Set(window, "windows", panel);
        return window;
    }

    /// <summary>
    /// The level's item table: categories are the children in order, subcategories theirs.
    /// </summary>
    private static void BuildLevelItems(int level)
    {
        // LevelItems is a root object of its own, outside Manager_Game.
        GameObject root = Build.Obj("LevelItems");
        Manager_LevelItems manager = root.AddComponent<Manager_LevelItems>();
        AllItemsInitiator_LevelItems allItems = root.AddComponent<AllItemsInitiator_LevelItems>();
        SavesAndUnlocksInitiator_LevelItems savesAndUnlocks = root.AddComponent<SavesAndUnlocksInitiator_LevelItems>();
        LevelItemsManager_LevelItems itemsManager = root.AddComponent<LevelItemsManager_LevelItems>();
        NewItemsUnlocker_LevelItems unlocker = root.AddComponent<NewItemsUnlocker_LevelItems>();

        Build.Set(manager, "newItemsUnlocker_LevelItems", unlocker);
        // The unlocker is assigned under two field names.
        Build.Set(manager, "newItemsUnlocker", unlocker);
        Build.Set(manager, "allItemsInitiator_LevelItems", allItems);
        Build.Set(manager, "savesAndUnlocksInitiator_LevelItems", savesAndUnlocks);
        Build.Set(manager, "levelItemsManager_LevelItems", itemsManager);
        Build.Set(manager, "levelNumber", level);
        Build.Set(allItems, "levelItemsManager_LevelItems", itemsManager);
        Build.Set(savesAndUnlocks, "levelItemsManager_LevelItems", itemsManager);
        Build.Set(unlocker, "actualItemsManager", itemsManager);

        // Unlike the item bar, this walks every category, including the last one.
        foreach (CategoryDef category in HostGame.Categories)
        {
            GameObject categoryObject = Build.Obj(category.Name, root);
            foreach (SubCategoryDef subCategory in category.SubCategories)
            {
                SubCategoryAllItems_LevelItems items = Build.Obj(subCategory.Name, categoryObject).AddComponent<SubCategoryAllItems_LevelItems>();
                // New lists are made so each level's component owns its lists, separate from the
                // shared table.
                Build.Set(items, "items", new List<Item>(subCategory.Items));
                Build.Set(items, "initiallyAvailableItems", new List<int>(subCategory.InitiallyAvailable));
            }
        }
    }

    /// <summary>
    /// A 20 x 20 room centred on the origin, floor top at y = 0, open to the camera at the front.
    /// </summary>
    private static void BuildRoom()
    {
        GameObject room = Build.Obj("Room");

        // The floor's centre is at y = -0.5 and it is 1 thick, so its top is at y = 0. It is on
        // the Floor layer.
        GameObject floor = Build.Box("Floor", room, new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20), new Color(0.6f, 0.5f, 0.4f), HostGame.FloorLayer);
        floor.AddComponent<Floor>();

        // Regular walls face out of the room (transform.forward away from the centre).
        GameObject backWall = Build.Box("BackWall", room, new Vector3(0, 3, 10.25f), new Vector3(20, 6, 0.5f), new Color(0.8f, 0.75f, 0.7f));
        Build.Set(backWall.AddComponent<Wall>(), "wallType", Wall.WallType.Regular);

        GameObject rightWall = Build.Box("RightWall", room, new Vector3(10.25f, 3, 0), new Vector3(20, 6, 0.5f), new Color(0.8f, 0.75f, 0.7f));
        // Turning it 90 degrees lines the 20-wide box up along z. Its inner face is at x = 10.
        rightWall.transform.rotation = Quaternion.Euler(0, 90, 0);
        Build.Set(rightWall.AddComponent<Wall>(), "wallType", Wall.WallType.Regular);

        // The round wall's pivot is the centre of its curve (the room centre); its body is to the left.
        GameObject roundWall = Build.Box("RoundWall", room, Vector3.zero, new Vector3(0.5f, 6, 20), new Color(0.75f, 0.7f, 0.65f));
        // Moving the collider's centre to x = -10.25 puts its inner face at x = -10, while the
        // pivot stays at the room centre.
        roundWall.GetComponent<BoxCollider>().center = new Vector3(-10.25f, 3, 0);
        Build.Set(roundWall.AddComponent<Wall>(), "wallType", Wall.WallType.Round);

        // The 2 x 1 x 2 box is centred at y = 0.5, so it rests on the floor and its top is at y =
        // 1.
        Build.Box("Box", room, new Vector3(6, 0.5f, 7), new Vector3(2, 1, 2), new Color(0.4f, 0.3f, 0.2f)).AddComponent<EnvironmentBoxSurface>();
        // A thin 0.1-high pad centred at y = 0.05, lying flat on the floor.
        Build.Box("BlockingArea", room, new Vector3(-6, 0.05f, 7), new Vector3(3, 0.1f, 3), new Color(0.2f, 0.2f, 0.25f)).AddComponent<BlockingSurface>();

        // Candle1 sits at the box's x and z, just above its top (1.1 against 1.0). Candle2 is near
        // the back left corner.
        foreach ((string name, Vector3 position) in new[] { ("Candle1", new Vector3(6, 1.1f, 7)), ("Candle2", new Vector3(-9, 2, 9)) })
        {
            GameObject flame = Build.Obj(name, room, position);
            flame.transform.localScale = new Vector3(0.2f, 0.4f, 0.2f);
            flame.AddComponent<CandleFlameAnimation>();
        }

        Light light1 = Build.Obj("Light1", room, new Vector3(0, 5, 0)).AddComponent<Light>();
        light1.intensity = 1.2f;
        Light light2 = Build.Obj("Light2", room, new Vector3(5, 4, 5)).AddComponent<Light>();
        light2.intensity = 0.8f;
        // The rain sits high and beyond the back wall at z = 15.
        GameObject rain = Build.Obj("Rain", room, new Vector3(0, 10, 15));
        rain.AddComponent<ParticleSystem>();

        GameObject postProcessing = Build.Obj("PostProcessing", room);
        Volume volume = postProcessing.AddComponent<Volume>();
        volume.profile = new VolumeProfile { name = "RoomProfile" };
        // Adding ColorAdjustments to the profile is what makes Show print a colour filter line for
        // this object.
        volume.profile.Add<ColorAdjustments>();
        PostProcessingManager postProcessingManager = postProcessing.AddComponent<PostProcessingManager>();
        Build.Set(postProcessingManager, "rain", rain);
        Build.Set(postProcessingManager, "light1", light1);
        Build.Set(postProcessingManager, "light2", light2);
    }
}

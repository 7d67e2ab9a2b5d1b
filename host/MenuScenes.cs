// The loading scene and the main menu, built as their Unity scenes hold them.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scene objects in code and wires each script's references through Build.Set. The field
/// names are passed as plain strings, so the compiler does not check them against the scripts, and
/// a renamed field must be renamed here too.
/// </summary>
internal static class MenuScenes
{
    public static void BuildLevelLoader()
    {
        // The loader script sits on its own object outside the canvas, so it keeps no reference to
        // the text or the bar built below.
        Build.Obj("LevelLoader").AddComponent<LevelLoader>();

        GameObject canvas = Build.Ui("LoadingCanvas", null, 0, 0);
        canvas.AddComponent<Canvas>();
        Build.Text("LoadingText", canvas, 960, 200, "Loading...");
        // The bar sits 80 units under the "Loading..." text. Both are centred on x = 960, the same
        // centre the menu uses.
        GameObject scrollbar = Build.Ui("Scrollbar", canvas, 960, 120);
        Build.Img(scrollbar, "LoadingBar");
        scrollbar.AddComponent<Scrollbar>();
    }

    /// <summary>
    /// The persistent sound manager: music clip 0 for the menu and 1-5 for the levels, and one sound
    /// clip for every index the game plays.
    /// </summary>
    private static void BuildSoundManager()
    {
        GameObject root = Build.Obj("SoundManager");
        SoundManager soundManager = root.AddComponent<SoundManager>();
        AudioSource music = Build.Obj("MusicSource", root).AddComponent<AudioSource>();
        AudioSource sound = Build.Obj("SoundSource", root).AddComponent<AudioSource>();

        List<AudioClip> musicList = new List<AudioClip>();
        // List order sets the music index, so a new level's music must be added after Level5Music.
        foreach (string name in new[] { "MenuMusic", "Level1Music", "Level2Music", "Level3Music", "Level4Music", "Level5Music" })
        {
            // Each clip has only its name set, so a clip is known by its name and its position in
            // the list.
            musicList.Add(new AudioClip { name = name });
        }
        List<AudioClip> soundList = new List<AudioClip>();
        // Here too the position is the index the game plays by: Turn45 is 0 and Button is 9.
        // Inserting a name in the middle shifts every clip after it.
        foreach (string name in new[] { "Turn45", "Place1", "Place2", "Place3", "Unlock", "Typing", "LastUnlock", "PickUp", "Delete", "Button" })
        {
            soundList.Add(new AudioClip { name = name });
        }

        Build.Set(soundManager, "musicAudioSource", music);
        Build.Set(soundManager, "soundAudioSource", sound);
        Build.Set(soundManager, "musicList", musicList);
        Build.Set(soundManager, "soundList", soundList);
    }

    public static void BuildMainMenu()
    {
        BuildSoundManager();

        GameObject cameraObject = Build.Obj("MainCamera", null, new Vector3(0, 1, -10));
        // Unity's Camera.main finds the camera by this tag, so the tag is needed as well as the
        // Camera component.
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        // Without an EventSystem, Unity UI gets no pointer events and none of the menu buttons
        // below could be clicked.
        Build.Obj("EventSystem").AddComponent<EventSystem>();

        GameObject menu = Build.Obj("MainMenu");
        MainMenu mainMenu = menu.AddComponent<MainMenu>();
        PlayerDataManager_MainMenu playerData = menu.AddComponent<PlayerDataManager_MainMenu>();
        // This one PlayerDataManager_MainMenu instance is also handed to the windows manager and
        // to every level card. They all read and change the same player data.
        Build.Set(mainMenu, "playerDataManager_MainMenu", playerData);

        GameObject canvas = Build.Ui("Canvas", null, 0, 0);
        canvas.AddComponent<Canvas>();
        Build.Img(Build.Ui("Background", canvas, 960, 540), "MenuBackground");

        // The manager is created before the buttons and windows because they are given a reference
        // to it. Its own references are filled in only later, once those objects exist.
        MainMenuWindowsManager windows = Build.Ui("WindowsManager", canvas, 960, 540).AddComponent<MainMenuWindowsManager>();

        // The menu buttons.
        GameObject menuButtons = Build.Ui("MenuButtons", canvas, 960, 500);
        // The three buttons are 100 units apart, going down from 600 to 400. Only Start and
        // Options get the windows manager, since Quit opens no window.
        StartGameButton startButton = TextButton<StartGameButton>("StartButton", menuButtons, 960, 600, "Start Game");
        OptionsButton optionsButton = TextButton<OptionsButton>("OptionsButton", menuButtons, 960, 500, "Options");
        TextButton<QuitGameButton>("QuitButton", menuButtons, 960, 400, "Quit Game");
        Build.Set(startButton, "mainMenuWindowsManager", windows);
        Build.Set(optionsButton, "mainMenuWindowsManager", windows);

        // Both windows are built after the menu buttons and start inactive. The windows manager,
        // wired just below, switches between them and the button group.
        NewGamesWindow levelsWindow = BuildLevelsWindow(canvas, windows, playerData);
        SettingsWindow settingsWindow = BuildSettingsWindow(canvas);

        Build.Set(windows, "menuButtons", menuButtons);
        Build.Set(windows, "playerDataManager", playerData);
        Build.Set(windows, "newGamesWindow", levelsWindow);
        Build.Set(windows, "settingsWindow", settingsWindow);

        BuildDropdownSample(canvas);

        // Clouds drift in world space, wrapping at x = +-650.
        GameObject clouds = Build.Obj("Clouds");
        // The clouds are at z = 50 in world space, not on the canvas. Cloud3 starts at x = 600,
        // just inside the wrap limit.
        Build.Obj("Cloud1", clouds, new Vector3(-300, 400, 50)).AddComponent<CloudMovement>();
        Build.Obj("Cloud2", clouds, new Vector3(200, 450, 50)).AddComponent<CloudMovement>();
        Build.Obj("Cloud3", clouds, new Vector3(600, 380, 50)).AddComponent<CloudMovement>();
    }

    /// <summary>
    /// Built inactive, as the manager keeps it until Start Game opens it.
    /// </summary>
    private static NewGamesWindow BuildLevelsWindow(GameObject canvas, MainMenuWindowsManager windows, PlayerDataManager_MainMenu playerData)
    {
        GameObject window = Build.Ui("LevelsWindow", canvas, 960, 540);
        // The window is made inactive before its scripts are added. In Unity, their Awake does not
        // run until the window is first shown.
        window.SetActive(false);
        Build.Img(window, "LevelsWindowBackground");
        NewGamesWindow newGamesWindow = window.AddComponent<NewGamesWindow>();

        List<LevelInMenu> cards = new List<LevelInMenu>();
        for (int level = 1; level <= 5; level++)
        {
            // This spreads the five cards 340 apart around the centre: level 1 → 280, 2 → 620, 3 →
            // 960, 4 → 1300, 5 → 1640.
            float x = 960 + (level - 3) * 340;
            GameObject card = Build.Ui("Level" + level + "Card", window, x, 600);
            LevelInMenu levelInMenu = card.AddComponent<LevelInMenu>();
            // LevelNumber is 1-based, matching the loop counter, and is set directly rather than
            // through Build.Set.
            levelInMenu.LevelNumber = level;

            Image picture = Build.Img(Build.Ui("Level" + level + "Picture", card, x, 620), "Level" + level + "Preview");

            // Play and reset sit 60 units to either side of the card's centre, e.g. 220 and 340
            // for level 1.
            GameObject play = Build.Ui("PlayLevel" + level + "Button", card, x - 60, 450);
            Build.Img(play, "PlayIcon");
            GoToThisLevelButton playButton = play.AddComponent<GoToThisLevelButton>();
            Build.Set(playButton, "levelInMenu", levelInMenu);
            // Every icon button in this window shares the one tooltip prefab held by HostGame.
            Build.Set(playButton, "toolTipPrefab", HostGame.ToolTipPrefab);

            GameObject reset = Build.Ui("ResetLevel" + level + "Button", card, x + 60, 450);
            Build.Img(reset, "ResetIcon");
            ClearThisLevelButton resetButton = reset.AddComponent<ClearThisLevelButton>();
            Build.Set(resetButton, "levelInMenu", levelInMenu);
            Build.Set(resetButton, "toolTipPrefab", HostGame.ToolTipPrefab);

            // The instructions text starts empty.
            TextMeshProUGUI instructions = Build.Text("Level" + level + "Instructions", card, x, 380, "");

            Build.Set(levelInMenu, "thisLevelImage", picture);
            Build.Set(levelInMenu, "goToThisLevelButton", playButton);
            Build.Set(levelInMenu, "clearThisLevelButton", resetButton);
            Build.Set(levelInMenu, "playerDataManager_MainMenu", playerData);
            Build.Set(levelInMenu, "instructionsText", instructions);
            cards.Add(levelInMenu);
        }
        // The list holds the cards in level order, so index i is level i + 1.
        Build.Set(newGamesWindow, "levelsInMenu", cards);

        // The close button is placed near the top right of the 1920×1080 layout the other
        // coordinates use.
        GameObject close = Build.Ui("CloseLevelsButton", window, 1700, 900);
        Build.Img(close, "CloseIcon");
        CloseLevelChoosing closeButton = close.AddComponent<CloseLevelChoosing>();
        Build.Set(closeButton, "mainMenuWindowsManager", windows);
        Build.Set(closeButton, "toolTipPrefab", HostGame.ToolTipPrefab);
        return newGamesWindow;
    }

    /// <summary>
    /// Built inactive; Options opens it.
    /// </summary>
    private static SettingsWindow BuildSettingsWindow(GameObject canvas)
    {
        GameObject window = Build.Ui("SettingsWindow", canvas, 960, 540);
        window.SetActive(false);
        Build.Img(window, "SettingsWindowBackground");
        SettingsWindow settingsWindow = window.AddComponent<SettingsWindow>();

        // The settings rows put labels at x = 760 and controls at x = 1060. Going down, the rows
        // are Resolution 700, Music 600, Sound 500 and Fullscreen 400, with Close at 280.
        Build.Text("ResolutionLabel", window, 760, 700, "Resolution");
        TMP_Dropdown dropdown = Build.Ui("ResolutionDropdown", window, 1060, 700).AddComponent<TMP_Dropdown>();

        MusicSlider musicSlider = VolumeSlider<MusicSlider>("Music", window, 600, settingsWindow);
        SoundSlider soundSlider = VolumeSlider<SoundSlider>("Sound", window, 500, settingsWindow);

        Build.Text("FullscreenLabel", window, 760, 400, "Fullscreen");
        Toggle toggle = Build.Ui("FullscreenToggle", window, 1060, 400).AddComponent<Toggle>();

        // This close button is given no reference to the windows manager, unlike
        // CloseLevelChoosing.
        TextButton<CloseSettingsWindow>("CloseSettingsButton", window, 960, 280, "Close");

        Build.Set(settingsWindow, "resolutionDropdown", dropdown);
        Build.Set(settingsWindow, "musicSlider", musicSlider);
        Build.Set(settingsWindow, "soundSlider", soundSlider);
        Build.Set(settingsWindow, "fullscreenToggle", toggle);
        return settingsWindow;
    }

    /// <summary>
    /// A labelled Slider named e.g. "MusicSlider", with the script that binds it to the settings window.
    /// </summary>
    private static T VolumeSlider<T>(string label, GameObject window, float y, SettingsWindow settingsWindow) where T : MonoBehaviour
    {
        Build.Text(label + "Label", window, 760, y, label);
        GameObject sliderObject = Build.Ui(label + "Slider", window, 1060, y);
        Slider slider = sliderObject.AddComponent<Slider>();
        // The binding script lives on the same object as the Slider it is given. It also points
        // back at the settings window, which gets the binding in turn.
        T binding = sliderObject.AddComponent<T>();
        Build.Set(binding, "settingsWindow", settingsWindow);
        Build.Set(binding, "slider", slider);
        return binding;
    }

    /// <summary>
    /// The dropdown sample; its button's onClick calls OnButtonClick, as a persistent call in the scene would.
    /// </summary>
    private static void BuildDropdownSample(GameObject canvas)
    {
        GameObject root = Build.Ui("DropdownSample", canvas, 250, 200);
        DropdownSample sample = root.AddComponent<DropdownSample>();
        TextMeshProUGUI text = Build.Text("DropdownSampleText", root, 250, 300, "");

        TMP_Dropdown withoutPlaceholder = Build.Ui("DropdownWithoutPlaceholder", root, 150, 200).AddComponent<TMP_Dropdown>();
        withoutPlaceholder.AddOptions(Options("Option A", "Option B", "Option C"));
        // The first dropdown starts on its first option, "Option A".
        withoutPlaceholder.value = 0;

        TMP_Dropdown withPlaceholder = Build.Ui("DropdownWithPlaceholder", root, 350, 200).AddComponent<TMP_Dropdown>();
        withPlaceholder.AddOptions(Options("Option A", "Option B", "Option C"));
        // The second dropdown has the same options but starts at -1 instead of 0, so the two
        // samples differ only in their starting value.
        withPlaceholder.value = -1;

        GameObject buttonObject = Build.Ui("DropdownSampleButton", root, 250, 100);
        Build.Img(buttonObject, "ButtonBackground");
        // The listener is added in code, so it holds a direct reference to this sample instance.
        buttonObject.AddComponent<Button>().onClick.AddListener(sample.OnButtonClick);

        Build.Set(sample, "text", text);
        Build.Set(sample, "dropdownWithoutPlaceholder", withoutPlaceholder);
        Build.Set(sample, "dropdownWithPlaceholder", withPlaceholder);
    }

    /// <summary>
    /// Keeps the order of the texts given. Calling it with none gives an empty list.
    /// </summary>
    private static List<TMP_Dropdown.OptionData> Options(params string[] texts)
    {
        List<TMP_Dropdown.OptionData> options = new List<TMP_Dropdown.OptionData>();
        foreach (string text in texts)
        {
            options.Add(new TMP_Dropdown.OptionData(text));
        }
        return options;
    }

    /// <summary>
    /// A text button (HighlightedButton): an Image and a direct child "ButtonText" with its label.
    /// </summary>
    private static T TextButton<T>(string name, GameObject parent, float x, float y, string label) where T : HighlightedButton
    {
        GameObject go = Build.Ui(name, parent, x, y);
        Build.Img(go, "TextButtonBackground");
        // The label is placed at the same x, y as its button. It is always named "ButtonText",
        // whatever the button is.
        Build.Text("ButtonText", go, x, y, label);
        // The script is added last, after its image and label exist, and is returned so that
        // callers can wire its fields.
        return go.AddComponent<T>();
    }
}

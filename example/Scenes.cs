/*
 * Lays out each scene by name as GameObjects and components, for Engine.Load to call as its
 * sceneBuilder after the previous scene's objects are cleared. Menu, Game and Gameover build their
 * objects through the helpers at the bottom; Add sets serialized fields by reflection. Game builds
 * one layout for both the local and the online board and picks the dice and pawn scripts by its
 * flag. Components added while a scene is built get Awake only after Build returns, so every
 * object a script looks up by name already exists by then.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, laid out in code as the scene files would have them: objects named as the
/// scripts look them up, serialized fields set by name, buttons wired to their handlers. Art is
/// blank placeholders named after it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// An unknown name throws ArgumentException, so a LoadScene call with a misspelled scene name
    /// fails during the frame that loads it.
    /// </summary>
    public static void Build(string sceneName)
    {
        switch (sceneName)
        {
            case "Menu":
                Menu();
                break;
            case "Game":
                Game(false);
                break;
            case "MatchMaking":
                // This scene holds only the matchmaker, whose Start subscribes to the waiting room
                // and then loads OnlineGame.
                new GameObject("MatchMaking").AddComponent<MatchMaking>();
                break;
            case "OnlineGame":
                Game(true);
                break;
            case "Gameover":
                Gameover();
                break;
            default:
                throw new ArgumentException("There is no scene " + sceneName);
        }
    }

    static void Menu()
    {
        GameObject nameInput = new GameObject("NameInput");
        // TextInputEntry gets the InputField on its own object, so Host's `type NameInput TEXT`
        // reaches it.
        Add<TextInputEntry>(nameInput, ("mainInputField", nameInput.AddComponent<InputField>()));
        new GameObject("UIdb").AddComponent<UIdb>();
        GameObject loadingText = new GameObject("LoadingText");
        SceneLoaderwithMessage loader = Add<SceneLoaderwithMessage>(loadingText, ("loadingText", loadingText.AddComponent<Text>()));
        Button("Play", () => loader.LoadScene("Game"));
        Button("Online", () => loader.LoadScene("MatchMaking"));
        Button("Quit", loader.Quit);

        // The panel is deactivated after its label is parented, so the label is inactive in the
        // hierarchy too; TogglePanel receives the panel through the closure rather than looking it
        // up by name.
        GameObject panel = new GameObject("SettingsPanel");
        Label("SettingsText", "Settings").transform.parent = panel.transform;
        panel.SetActive(false);
        TogglePanelButton links = new GameObject("Links").AddComponent<TogglePanelButton>();
        Button("Settings", () => links.TogglePanel(panel));
        Button("StoreLink", links.openAshtachamma);
    }

    /// <summary>The local board, or with online the board of a room.</summary>
    static void Game(bool online)
    {
        GameObject path = new GameObject("Path");
        path.AddComponent<AudioSource>();
        // 133 squares, 12 a row, each row running back the way the one below it came.
        for (int square = 0; square <= 132; square++)
        {
            // Rows alternate direction: square 13 is row 1, column 11 - 1 = 10; square 24 is row
            // 2, column 0. Rows 0 to 10 hold squares 0 to 131, so row 11 holds only square 132, at
            // column 0.
            int row = square / 12, column = row % 2 == 0 ? square % 12 : 11 - square % 12;
            GameObject node = Place("Node" + square, column, row);
            node.transform.parent = path.transform;
            node.AddComponent<Node>();
        }
        // Both pawns start one column left of Node0.
        GameObject player1 = Place("Player1", -1, 0);
        GameObject player2 = Place("Player2", -1, 0);

        GameObject btnDice = Place("btnDice", 5.5f, -2);
        btnDice.AddComponent<Image>();
        // The manager must exist before the dice button's click can be wired to its DiceTurn.
        GameManagement manager = Add<GameManagement>(new GameObject("GameManager"), ("PlayerDice", btnDice));
        btnDice.AddComponent<Button>().onClick.AddListener(manager.DiceTurn);
        Label("PlayerScore", "0");
        Label("OpponentScore", "0");
        Slider slider = new GameObject("PlayerSlider").AddComponent<Slider>();

        (string, object)[] dice =
        {
            ("DiceObject", btnDice), ("PlayerDiceLocation", Place("PlayerDiceSpot", -2, -2)),
            ("OpponentDiceLocation", Place("OpponentDiceSpot", 13, -2)), ("Playerslider", slider),
            ("spinimage", Resources.Load<Sprite>("spin")), ("one", Resources.Load<Sprite>("one")), ("two", Resources.Load<Sprite>("two")),
            ("three", Resources.Load<Sprite>("three")), ("four", Resources.Load<Sprite>("four")), ("six", Resources.Load<Sprite>("six")),
        };
        (string, object)[] pawns =
        {
            ("Player1", player1), ("Player2", player2), ("PlayerDice", btnDice),
            ("ticksound", Resources.Load<AudioClip>("tick")), ("systurnComplete", Resources.Load<AudioClip>("turnComplete")),
            ("player1lader", Resources.Load<AudioClip>("ladder")), ("player1snake", Resources.Load<AudioClip>("snake")),
            ("player2LadderSound", Resources.Load<AudioClip>("ladder2")), ("player2SnakeSound", Resources.Load<AudioClip>("snake2")),
        };
        // The camera sits at the centre of the 12 by 12 grid, and the four Far markers bound rows
        // and columns 0 to 11.
        GameObject camera = Place("Camera", 5.5f, 5.5f);
        Add<ObjetwithinCam>(camera, ("farTop", Place("FarTop", 0, 11).transform), ("farBottom", Place("FarBottom", 0, 0).transform),
            ("farLeft", Place("FarLeft", 0, 0).transform), ("farRight", Place("FarRight", 11, 0).transform));

        SceneManagement scenes = new GameObject("SceneManager").AddComponent<SceneManagement>();
        Button("Quit", scenes.Quit);
        if (online)
        {
            // The same dice and pawns arrays serve both modes, so each online script must declare
            // fields with the same names as its local twin.
            Add<DiceScriptOnline>(new GameObject("Dice"), dice);
            Add<PathFollowingOnline>(path, pawns);
            // The name and flag labels start empty and take their content from the online script.
            Add<NameFlagsOnlinePlayers>(new GameObject("NameFlags"),
                ("countryNameInDatabase", Label("CountryName", string.Empty)), ("countryFlagInDatabase", Flag("Flag")),
                ("displayName", Label("DisplayName", string.Empty)), ("countryNameInDatabaseOpponent", Label("OpponentCountry", string.Empty)),
                ("countryFlagInDatabaseOpponent", Flag("OpponentFlag")), ("displayNameOpponent", Label("OpponentName", string.Empty)));
            // An online restart returns to MatchMaking to pair again, not straight to OnlineGame.
            Button("Restart", () => scenes.RestartOnline("MatchMaking"));
            Button("Menu", () => scenes.gotoMainmenuOnline("Menu"));
        }
        else
        {
            Add<DiceScript>(new GameObject("Dice"), dice);
            Add<PathFollowing>(path, pawns);
            Button("Restart", () => scenes.Restart("Game"));
            Button("Menu", () => scenes.gotoMainmenu("Menu"));
        }
    }

    static void Gameover()
    {
        SceneManagement scenes = new GameObject("SceneManager").AddComponent<SceneManagement>();
        SelectScene select = new GameObject("SelectScene").AddComponent<SelectScene>();
        Button("Restart", () => scenes.Restart("Game"));
        Button("RestartOnline", () => scenes.RestartOnline("MatchMaking"));
        Button("Menu", () => select.LoadScene("Menu"));
        Button("Quit", scenes.Quit);
    }

    /// <summary>Adds a component and sets its serialized fields, public or not, by name.</summary>
    static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component, new()
    {
        T component = gameObject.AddComponent<T>();
        foreach ((string field, object value) in fields)
        {
            // GetField returns null for a name T does not declare, and SetValue then throws; a
            // value of the wrong type throws too. The fields are set before Awake runs, because
            // Awake is deferred until the scene is built.
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }

    static GameObject Place(string name, float x, float y)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    /// <summary>
    /// Host's `click NAME` finds the button by this object name and refuses it while it is not
    /// interactable.
    /// </summary>
    static Button Button(string name, UnityAction onClick)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Text Label(string name, string text)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The Image has no sprite, so Describe shows "none" until a flag is assigned.
    /// </summary>
    static Image Flag(string name)
    {
        return new GameObject(name).AddComponent<Image>();
    }
}

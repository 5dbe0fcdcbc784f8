// The host's part, which Unity plays on a phone: it builds the game's scenes (GameScenes), drives
// the frames and reads taps from standard input. No game rule is decided here.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private const string Usage = "Commands: press NAME, wait SECONDS, look, quit";

    /// <summary>Arguments: the folder for saved data, and --offline to start with no network.</summary>
    public static void Main(string[] args)
    {
        Console.WriteLine(Usage);
        Start(args);
        Play(Console.In);
    }

    /// <summary>Sets the save folder and the network, registers the scenes and loads the splash screen.</summary>
    public static void Start(string[] args)
    {
        PlayerPrefs.Folder = args.FirstOrDefault(arg => !arg.StartsWith("--")) ?? Path.Combine(Path.GetTempPath(), "zombie-shooter-save");
        if (args.Contains("--offline"))
            Application.internetReachability = NetworkReachability.NotReachable;
        SceneManager.Register(Scenes.SplashScreen.ToString(), GameScenes.SplashScreen);
        SceneManager.Register(Scenes.MainMenu.ToString(), GameScenes.MainMenu);
        SceneManager.Register(Scenes.LevelSelection.ToString(), GameScenes.LevelSelection);
        SceneManager.Register(Scenes.GamePlay.ToString(), GameScenes.GamePlay);
        SceneManager.LoadScene(Scenes.SplashScreen.ToString());
        Engine.Frame();
    }

    /// <summary>Runs the commands up to quit or the end of input, then quits the application.</summary>
    public static void Play(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null && Execute(line))
        {
        }
        Application.Quit();
    }

    /// <summary>Runs one command; false once the player quits.</summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        if (words[0] == "press")
            Press(argument);
        else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            for (int frames = (int)Math.Round(seconds / Engine.FrameTime); frames > 0; frames--)
                Engine.Frame();
        else if (words[0] == "look")
            Look();
        else if (words[0] == "quit")
            return false;
        else if (words[0] != "")
            Console.WriteLine(Usage);
        return true;
    }

    /// <summary>Taps an active button found by its object name or its label, then runs a frame.</summary>
    private static void Press(string name)
    {
        Button button = Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Button>())
            .FirstOrDefault(found => found != null && (found.name == name || Label(found) == name));
        if (button == null)
            Console.WriteLine("There is no button " + name + " here");
        else if (!button.interactable)
            Console.WriteLine(name + " is locked");
        else
        {
            button.onClick.Invoke();
            Engine.Frame();
        }
    }

    private static string Label(Button button)
    {
        return button.transform.childCount > 0 ? button.transform.GetChild(0).GetComponent<Text>()?.text : null;
    }

    /// <summary>Prints the active objects as a tree, with their texts and locked buttons, then the game's values.</summary>
    private static void Look()
    {
        foreach (GameObject root in Engine.Objects.Where(go => go.transform.parent == null).ToList())
            Look(root.transform, "");
        GameManager_Game game = GameManager_Game.Instance;
        Console.WriteLine("Coins " + game.Coins + ", UnlockedLevel " + game.UnlockedLevel + ", CurrentLevel " + game.CurrentLevel + ", RemoveAds " + game.RemoveAds);
    }

    private static void Look(Transform transform, string indent)
    {
        if (!transform.gameObject.activeSelf)
            return;
        string line = indent + transform.name;
        Text text = transform.GetComponent<Text>();
        if (text != null)
            line += " \"" + text.text + "\"" + (text.color == new Color(1, 1, 1, 1) ? "" : " " + text.color);
        if (transform.GetComponent<Button>()?.interactable == false)
            line += " (locked)";
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
            Look(transform.GetChild(i), indent + "  ");
    }
}

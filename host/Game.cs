// The host's commands: runs frames, presses buttons, clicks the map, and shows as text what a
// player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StbImageWriteSharp;
using Unity.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each frame advances the engine by 0.02 s before the time scale is applied, so one second of
    /// waiting is 50 frames.
    /// </summary>
    public const float FrameSeconds = 0.02f;
    public const string Commands = "wait S, press NAME, choose NAME N, click X Y, show, save NAME FILE, load SCENE, quit";

    /// <summary>
    /// Starts the game as the player does: registers the scenes and assets, loads MainMenu.
    /// </summary>
    public static void Start(int screenWidth, int screenHeight)
    {
        // Reset runs first so that a second Start empties the previous scene, its scripts and its
        // coroutines, and sets the time scale back to 1.
        EngineLoop.Reset();
        Screen.width = screenWidth;
        Screen.height = screenHeight;
        Scenes.Register();
        // LoadScene only records the request; the Frame that follows swaps the scene in at its
        // start and then runs Start on the new scripts.
        SceneManager.LoadScene("MainMenu");
        EngineLoop.Frame(FrameSeconds);
    }

    public static string Command(string line)
    {
        // Repeated spaces are dropped. A blank line gives no words and so falls to the help text,
        // while a missing argument throws IndexOutOfRangeException, which Program reports as an
        // error.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "wait":
                // InvariantCulture makes "0.5" parse the same way whatever the machine's locale
                // is.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "waited " + words[1] + " s";
            case "press":
                return Press(words[1]);
            case "choose":
                return Choose(words[1], int.Parse(words[2]));
            case "click":
                // Click holds mouse button 0 down for the next frame only: that frame's Update
                // sees GetMouseButtonDown(0), and Frame clears the flag at its end.
                Input.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                EngineLoop.Frame(FrameSeconds);
                return "clicked " + words[1] + " " + words[2];
            case "show":
                return Show();
            case "save":
                return Save(words[1], words[2]);
            case "load":
                SceneManager.LoadScene(words[1]);
                EngineLoop.Frame(FrameSeconds);
                return "loaded " + words[1];
            default:
                return "commands: " + Commands;
        }
    }

    public static void Wait(float seconds)
    {
        // Math.Round sets the frame count, so wait 1 runs 50 frames and wait 0.01 (0.5 frames)
        // rounds to even and runs none. Frames still run at time scale 0, but scaled time and the
        // coroutines waiting on it stand still.
        for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++)
        {
            EngineLoop.Frame(FrameSeconds);
        }
    }

    private static string Press(string name)
    {
        GameObject target = GameObject.Find(name);
        Button button = target?.GetComponent<Button>();
        if (button == null)
            return "no button " + name;
        // A button refuses the press when it or any ancestor has zero scale, or when it is not
        // interactable, just as a player could not press it.
        if (!Visible(target) || !button.interactable)
            return name + " cannot be pressed now";
        // The listeners are invoked directly, and one frame then lets Update, coroutines and OnGUI
        // react to them.
        button.onClick.Invoke();
        EngineLoop.Frame(FrameSeconds);
        return "pressed " + name;
    }

    private static string Choose(string name, int option)
    {
        Dropdown dropdown = GameObject.Find(name)?.GetComponent<Dropdown>();
        if (dropdown == null)
            return "no dropdown " + name;
        // The value is set as given, and the following frame lets the scripts read it.
        dropdown.value = option;
        EngineLoop.Frame(FrameSeconds);
        return "chose option " + option + " of " + name;
    }

    // Zero scale hides an object and its children, as the scripts hide their panels.
    private static bool Visible(GameObject target)
    {
        // The walk goes from the object up through each parent, so a zero x or y scale anywhere
        // above the object hides it.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            if (t.localScale.x == 0 || t.localScale.y == 0)
                return false;
        }
        return true;
    }

    private static string Hex(Color color)
    {
        // Alpha is dropped, so pure red gives "#FF0000".
        return "#" + ColorUtility.ToHtmlStringRGB(color);
    }

    private static string Show()
    {
        var lines = new List<string> { $"scene {SceneManager.loadedScene}, screen {Screen.width}x{Screen.height}, time scale {Time.timeScale}" };
        // Every GameObject in the scene has one Transform, so this visits each object once.
        foreach (GameObject shown in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            Transform parent = shown.transform.parent;
            if (!Visible(shown))
            {
                // Only the topmost hidden object is listed: the children of a hidden panel have a
                // hidden parent and are skipped without a line.
                if (parent == null || Visible(parent.gameObject))
                    lines.Add("hidden " + shown.name);
                continue;
            }
            // The position is local and has at most one decimal, so 12.34, -302 prints " at 12.3
            // -302".
            string at = string.Format(CultureInfo.InvariantCulture, " at {0:0.#} {1:0.#}", shown.transform.localPosition.x, shown.transform.localPosition.y);
            Text text = shown.GetComponent<Text>();
            // Text shows only when it is non-empty and its colour alpha times its renderer alpha
            // is above zero, so faded-out text is left out. The parent prefix gives, for example,
            // "text EndTurnButton2/EndTurnText at 0 0: End Turn".
            if (text != null && text.text != "" && text.color.a * shown.GetComponent<CanvasRenderer>().GetAlpha() > 0)
                lines.Add($"text {(parent != null && parent.name != "Canvas" ? parent.name + "/" : "")}{shown.name}{at}: {text.text}");
            Image image = shown.GetComponent<Image>();
            // A button's own Image is skipped here because the button line below reports its
            // colour and icon instead.
            if (image != null && shown.GetComponent<Button>() == null && image.color.a * shown.GetComponent<CanvasRenderer>().GetAlpha() > 0)
                lines.Add($"image {shown.name}{at}");
            Button button = shown.GetComponent<Button>();
            if (button != null)
                lines.Add($"button {shown.name}{at}" + (button.interactable ? "" : " (disabled)")
                    + (button.colors.normalColor != Color.white ? " colour " + Hex(button.colors.normalColor) : "")
                    + (button.image?.sprite != null ? " icon " + button.image.sprite.name : ""));
            Dropdown dropdown = shown.GetComponent<Dropdown>();
            if (dropdown != null)
                lines.Add($"dropdown {shown.name} option {dropdown.value}");
            AudioSource audio = shown.GetComponent<AudioSource>();
            // An AudioSource is listed only once it is muted or has played something.
            if (audio != null && (audio.mute || audio.lastPlayed != null))
                lines.Add($"audio {shown.name}" + (audio.mute ? " muted" : "") + (audio.lastPlayed != null ? " last played " + audio.lastPlayed.name : ""));
            Animator animator = shown.GetComponent<Animator>();
            if (animator?.state != null)
                lines.Add($"animation {shown.name} {animator.state}");
        }
        PublicVariables settings = GameObject.Find("PublicVariables")?.GetComponent<PublicVariables>();
        if (settings != null)
            lines.Add($"settings: {settings.NumberOfPlayers} players, {settings.NumberHumanPlayers} human, human colours " + string.Join(" ", settings.HumanColors.Select(Hex)));
        // Only the Gameplay scene has a Quad with a MainLoop, so the board lines appear only
        // there.
        MainLoop mainLoop = GameObject.Find("Quad")?.GetComponent<MainLoop>();
        GameBoard board = mainLoop?.MainGameBoard;
        if (board != null)
        {
            int current = board.GetCurrentPlayer();
            lines.Add($"player {current} to play ({(mainLoop.PlayerTeams.Contains(current) ? "human" : "computer")}), human teams: {string.Join(" ", mainLoop.PlayerTeams)}"
                + (mainLoop.PlayerAttackOngoing ? ", attack ongoing" : "") + (board.GetVictory() ? ", VICTORY" : "") + (board.GetDefeat() ? ", DEFEAT" : ""));
            // The colour list is cut to NumPlayers entries and numbered by team from 0.
            lines.Add("team colours: " + string.Join(", ", board.GetPlayerColors().Take(mainLoop.NumPlayers).Select((c, team) => team + " " + Hex(c))));
            foreach (Region region in board.GetRegionList())
            {
                // The site is scaled from texture pixels to screen pixels, the form that click
                // takes: with TextureW 1024 and a 1280-wide screen, site.x 512 prints 640.
                csDelaunay.Site site = board.GetRegionToSiteMap()[region.GetRegionId()];
                lines.Add($"region {region.GetRegionId()} team {region.GetTeamId()} dice {region.GetNumDice()}"
                    + $" site {(int)(site.x * Screen.width / board.TextureW)} {(int)(site.y * Screen.height / board.TextureH)}"
                    + " neighbours " + string.Join(",", region.GetNeighbors().Select(n => n.GetRegionId())) + (region.IsHighlighted() ? " highlighted" : ""));
            }
        }
        return string.Join(Environment.NewLine, lines);
    }

    private static string Save(string name, string file)
    {
        // The texture is taken from the named object's renderer material, and it must be a
        // Texture2D.
        var texture = GameObject.Find(name)?.GetComponent<Renderer>()?.material.mainTexture as Texture2D;
        if (texture == null)
            return "no texture on " + name;
        // The raw data is read as 4-byte Color32 pixels, and the copy below repeats each pixel's
        // r, g, b, a in that order.
        NativeArray<Color32> pixels = texture.GetRawTextureData<Color32>();
        var bytes = new byte[pixels.Length * 4];
        // Worked example with width 4 and height 3: i = 0 reads source index (3-1-0)*4+0 = 8, the
        // start of the texture's top row.
        for (int i = 0; i < pixels.Length; i++)
        {
            // PNG rows run from the top, the texture's from the bottom.
            Color32 c = pixels[(texture.height - 1 - i / texture.width) * texture.width + i % texture.width];
            bytes[4 * i] = c.r;
            bytes[4 * i + 1] = c.g;
            bytes[4 * i + 2] = c.b;
            bytes[4 * i + 3] = c.a;
        }
        // File.Create replaces any existing file, and an IOException goes back to Program, which
        // prints it as an error.
        using (FileStream stream = File.Create(file))
        {
            new ImageWriter().WritePng(bytes, texture.width, texture.height, ColorComponents.RedGreenBlueAlpha, stream);
        }
        return $"saved {name} ({texture.width}x{texture.height}) to {file}";
    }
}

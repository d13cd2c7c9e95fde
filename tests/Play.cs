using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the host's commands, as a player does.
/// </summary>
public static class Play
{
    // What Debug.Log wrote since the game started.
    public static StringWriter Log { get; private set; }

    public static PublicVariables Settings
    {
        get { return Get<PublicVariables>("PublicVariables"); }
    }

    public static MainLoop Loop
    {
        get { return Get<MainLoop>("Quad"); }
    }

    public static GameBoard Board
    {
        get { return Loop.MainGameBoard; }
    }

    public static void Menu(int width = 1280, int height = 720)
    {
        Console.SetError(Log = new StringWriter());
        // Each test plays the same game every run.
        UnityEngine.Random.InitState(1);
        Game.Start(width, height);
    }

    /// <summary>
    /// From the menu: that many players, the first colours for the humans, then Play.
    /// </summary>
    public static void StartGame(int players, int humans)
    {
        Menu();
        Do("choose PlayersDropdown " + (players - 2));
        for (int i = 1; i < humans; i++)
        {
            Do("press IncreaseHumans");
        }
        Do("press PlayButton");
    }

    public static string Do(string command)
    {
        return Game.Command(command);
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static void Click(Region region)
    {
        csDelaunay.Site site = Board.GetRegionToSiteMap()[region.GetRegionId()];
        Do($"click {(int)site.x} {(int)site.y}");
    }

    public static void Until(Func<bool> condition, float seconds = 60)
    {
        for (int i = 0; i < seconds / Game.FrameSeconds && !condition(); i++)
        {
            Do("wait 0.02");
        }
        Assert.True(condition());
    }

    public static int Count(string text)
    {
        return Log.ToString().Split(text).Length - 1;
    }

    public static Color32 Pixel(Texture2D texture, float x, float y)
    {
        return texture.GetPixels()[(int)x + (int)y * texture.width];
    }
}

using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Dreamlo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a fresh leaderboard stand-in and the host's menu, with no saved preferences; drives them with the host's
/// commands.
/// </summary>
public abstract class GameTest
{
    readonly string board;

    protected GameTest()
    {
        board = "http://" + new Leaderboard().Listen(0).LocalEndpoint;
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "avoid-the-barrage-tests.json");
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.Start(board);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.True(Host.Run(command), command);
        }
    }

    /// <summary>
    /// What the commands print.
    /// </summary>
    protected static string Output(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    protected static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    protected static string[] Cells()
    {
        Func<GameObject, string, string> text = (cell, label) => cell.transform.Find(label).GetComponent<Text>().text;
        return Engine.Objects.Where(g => g.name == "ListCell(Clone)").Select(g => text(g, "Name") + ", " + text(g, "Score")).ToArray();
    }

    /// <summary>
    /// Adds a score to the board, as a player elsewhere would, then reloads the menu.
    /// </summary>
    protected void Submit(params (string name, int score)[] entries)
    {
        using HttpClient client = new HttpClient();
        foreach ((string name, int score) in entries)
        {
            client.GetStringAsync(board + "/lb/any/add/" + name + "/" + score).Wait();
        }
        Run("click Refresh", "wait 0.1");
    }

    protected static void Play(string name = "Alice")
    {
        Run("type NameInput/Text " + name, "click Single", "wait 1.2");
        Assert.Equal("Avoid the barrage", Engine.sceneName);
    }

    /// <summary>
    /// Waits for the first turret's first bullet, then takes five unshielded hits.
    /// </summary>
    protected static void GameOver()
    {
        Run("wait 10.5");
        for (int i = 0; i < 5; i++)
        {
            Run("hit Bullet(Clone)");
        }
    }
}

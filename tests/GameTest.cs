using System;
using System.IO;
using System.Text.Json.Nodes;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's host on the Menu scene with an empty database, and plays it by
/// the example's commands, unpaced.
/// </summary>
public abstract class GameTest
{
    static readonly string folder = Directory.CreateTempSubdirectory("snakes-tests").FullName;
    static readonly string databaseFile = Path.Combine(folder, "database.json");
    protected static readonly string PrefsFile = Path.Combine(folder, "prefs.json");

    static GameTest()
    {
        Environment.SetEnvironmentVariable("FIREBASE_DATABASE_FILE", databaseFile);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
    }

    protected GameTest()
    {
        File.Delete(databaseFile);
        PlayerPrefs.SetString("DisplayName", "Ann");
        Host.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Null(Host.Execute(command, false));
        }
    }

    /// <summary>Runs frames until the condition holds, for at most that many seconds.</summary>
    protected static void Until(Func<bool> condition, float seconds = 30)
    {
        for (int frame = 0; frame < seconds * 60 && !condition(); frame++)
        {
            Engine.Frame();
        }
        Assert.True(condition());
    }

    protected static string Shown(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    /// <summary>Whether the pawn is drawn on the square: square n is the Node at index n - 1.</summary>
    protected static bool DrawnOn(string pawn, int square)
    {
        return GameObject.Find(pawn).transform.position == GameObject.Find("Node" + (square - 1)).transform.position;
    }

    /// <summary>The database file's value at a slash path, as text, or null.</summary>
    protected static string Stored(string path)
    {
        JsonNode node = File.Exists(databaseFile) ? JsonNode.Parse(File.ReadAllText(databaseFile)) : null;
        foreach (string key in path.Split('/'))
        {
            node = node?[key];
        }
        return node?.ToString();
    }

    /// <summary>A write of the other device.</summary>
    protected static void Write(string path, object value)
    {
        FirebaseDatabase.DefaultInstance.RootReference.Child(path).SetValueAsync(value);
    }
}

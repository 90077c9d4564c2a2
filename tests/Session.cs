using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One run of the program: boots a scene and feeds the loop commands; no exception may be printed.</summary>
public sealed class Session : IDisposable
{
    readonly StringWriter _out = new StringWriter();

    public Session(string scene, bool freshPrefs = true)
    {
        if (freshPrefs) File.Delete("playerprefs.json");
        Program.RegisterScenes();
        PlayerLoop.Boot(scene, _out);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = _out.GetStringBuilder().Length;
        foreach (var c in commands) PlayerLoop.Command(c);
        return _out.ToString().Substring(start);
    }

    /// <summary>From the main menu into the game, as a player does.</summary>
    public static Session Game(bool freshPrefs = true)
    {
        var s = new Session("MainMenuScene", freshPrefs);
        s.Run("click Play", "wait 0.2");
        return s;
    }

    public static Transform PlayerBody => GameObject.FindGameObjectWithTag(Tags.Player).transform;
    public static int Count(string text, string part) => text.Split(part).Length - 1;

    public void Dispose() => Assert.True(PlayerLoop.Errors == 0, _out.ToString());
}

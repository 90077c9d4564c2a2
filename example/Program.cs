// The host's part: registers the scenes and starts the player loop on standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void RegisterScenes()
    {
        SceneManager.Register("MainMenuScene", MainMenuScene.Build);
        SceneManager.Register("GameScene", GameScene.Build);
        SceneManager.Register("SamplesScene", SamplesScene.Build);
    }

    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        RegisterScenes();
        PlayerLoop.Boot("MainMenuScene", Console.Out);
        PlayerLoop.Run(Console.In);
    }
}

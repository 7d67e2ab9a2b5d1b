using System;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, in a clean world with its own save folder, and feeds it the
/// host's typed commands. The game's log is kept, and a test fails if the game threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Log = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        Console.SetOut(Log);
        Restart();
    }

    /// <summary>
    /// Starts the program again (the save folder stays), as a player relaunching it.
    /// </summary>
    protected void Restart()
    {
        ClearGameStatics();
        HostGame.Setup();
        Engine.StartGame("LevelLoaderScene");
    }

    /// <summary>
    /// A fresh start of the program: the game's static fields back to their defaults.
    /// </summary>
    private static void ClearGameStatics()
    {
        foreach (Type type in typeof(Manager_Game).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }
    }

    protected string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
        {
            Commands.Execute(command, output);
        }
        return output.ToString();
    }

    protected GameObject Find(string name) => Engine.FindActive(name);

    protected T Get<T>(string name) => Find(name).GetComponent<T>();

    protected string SavedFile(string name) => File.ReadAllText(Path.Combine(DataPath, name));

    protected bool Saved(string name) => File.Exists(Path.Combine(DataPath, name));

    /// <summary>
    /// From the menu through the level window into LevelN, as a player clicks it.
    /// </summary>
    protected void PlayLevel(int level)
    {
        Run("wait 0.5", "click StartButton", "click PlayLevel" + level + "Button", "wait 1");
        Assert.Equal("Level" + level, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
        Assert.DoesNotContain("Exception:", Log.ToString());
    }
}

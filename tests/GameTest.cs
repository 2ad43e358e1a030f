using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game's scene, as the example host builds it, on a fresh persistentDataPath,
/// with the console captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter standardOutput = Console.Out;
    private readonly StringWriter console = new StringWriter();

    protected GameTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "dressup-test-" + Guid.NewGuid().ToString("N"));
        Console.SetOut(console);
        GameScene.Load();
    }

    public void Dispose()
    {
        Console.SetOut(standardOutput);
        Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>Types the commands into the host, one a line.</summary>
    protected static void Run(params string[] _commands)
    {
        foreach (string command in _commands)
            Program.Execute(command);
    }

    /// <summary>What the console got from the commands.</summary>
    protected string Said(params string[] _commands)
    {
        console.GetStringBuilder().Clear();
        Run(_commands);
        return console.ToString();
    }

    /// <summary>Loads the scene again, as the next start of the game would; what the console got.</summary>
    protected string Restart()
    {
        console.GetStringBuilder().Clear();
        GameScene.Load();
        return console.ToString();
    }

    protected static Character Character
    {
        get { return ListBank.Instance.character; }
    }

    /// <summary>The detail IDs that the character wears, in the order they went on.</summary>
    protected static string[] Worn()
    {
        return Character.components.Select(x => x.componentDetailID).ToArray();
    }

    /// <summary>Plays, chooses the first character (hair 1, dress 1, shoe 1) and goes to the items.</summary>
    protected static void Dress()
    {
        Run("click play", "click character1", "click next");
    }

    /// <summary>Opens a category, waits for the list to slide in, and picks that box.</summary>
    protected static void PutOn(string _componentID, int _box)
    {
        Run("click " + _componentID, "wait 1", "click box" + _box);
    }
}

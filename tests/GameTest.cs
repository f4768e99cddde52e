using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program anew: fresh PlayerPrefs and game statics, a fixed seed,
/// the scene loaded and its first frame run. The engine stand-in is static, so tests run one at a time.
/// An exception a script throws is logged and the frame goes on, as in the engine: the test then fails.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter m_Error = Console.Error;
    readonly StringWriter m_Logged = new StringWriter();

    protected GameTest()
    {
        Console.SetError(m_Logged);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "runner-tests-playerprefs.txt"));
        Environment.SetEnvironmentVariable("AD_PROBABILITY", null);
        PlayerPrefs.DeleteAll();
        Restart();
    }

    public void Dispose()
    {
        Console.SetError(m_Error);
        Assert.Equal("", m_Logged.ToString());
    }

    /// <summary>A new start of the program on the same PlayerPrefs.</summary>
    protected static void Restart()
    {
        GlobalVariables.IsRunAgain = false;
        GlobalVariables.IsReLoadScene = false;
        GlobalVariables.IsShowStartGUI = true;
        GlobalVariables.SensitivityValue = 1.0f;
        UnityEngine.Random.seed = 7;
        Program.Start();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Equal("", Program.Run(command));
    }

    protected static GameManager Game { get { return Camera.main.GetComponent<GameManager>(); } }
    protected static GameGUIManager Gui { get { return Game.GUIManager; } }
    protected static CharacterControl Player { get { return Game.Player.GetComponent<CharacterControl>(); } }

    protected static string Text(string label) { return GameObject.Find(label).GetComponent<UILabel>().text; }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    /// <summary>Starts a run with the Play button and waits until the player has control.</summary>
    protected static void Play()
    {
        Do("click Button_PlayGame", "wait 3.1");
        Assert.True(Player.IsAlive());
    }

    /// <summary>Moves the running player on along its line to where no road lies, so that only what
    /// a test puts there meets it.</summary>
    protected static void ToEmptyStretch()
    {
        Game.Player.transform.position = new Vector3(0, 0, 1000);
    }

    /// <summary>Puts an instance of the prefab on the road, dz ahead of the player in lane x.</summary>
    protected static GameObject Ahead(GameObject prefab, float x, float dz)
    {
        return Place((GameObject)UnityEngine.Object.Instantiate(prefab), x, dz);
    }

    /// <summary>Shows the item dz ahead of the player in lane x.</summary>
    protected static GameObject Place(GameObject item, float x, float dz)
    {
        Transform player = Game.Player.transform;
        Vector3 right = Vector3.Cross(Vector3.up, player.forward);
        Vector3 at = player.position + player.forward * dz + right * (x - Player.Lane);
        at.y = 0;
        item.SetActiveRecursively(true);
        item.transform.position = at;
        item.transform.rotation = player.rotation;
        return item;
    }
}

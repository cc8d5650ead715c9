using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the example's own scenes, driven by the player's typed actions.
/// </summary>
public abstract class HostTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected HostTest()
    {
        Player.Reset();
        UnityEngine.Random.InitState(3);
        Player.Out = Output;
    }

    protected void Begin(bool tutorialFinished = true)
    {
        if (tutorialFinished)
            PlayerPrefs.SetInt("TutorialFinished", 1);
        Game.Start();
        // The design asset stays loaded, as in Unity; a new run starts on world 1.
        GameDesignData.Instance.WorldIndex = 0;
        GameDesignData.Instance.LevelIndex = 0;
    }

    protected void Do(string actions)
    {
        foreach (var line in actions.Split('\n'))
            Player.Execute(line);
    }

    protected string Show()
    {
        int from = Output.ToString().Length;
        Player.Execute("show");
        return Output.ToString().Substring(from);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the given seconds.
    /// </summary>
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            if (condition())
                return true;
            Player.Frame();
        }
        return condition();
    }

    /// <summary>
    /// From the main menu to a world's level, through the worlds and levels pages.
    /// </summary>
    protected void OpenLevel(int world, int level)
    {
        Do("click Play\nwait 0.1");
        for (int i = 0; i < world; i++)
            Do("click Next");
        Do("click Start\nwait 1.1\nclick Slot" + (level == 0 ? "" : level.ToString()) + "\nwait 1.1");
    }

    /// <summary>
    /// Opens world 1's first level and starts it with the free apprentice.
    /// </summary>
    protected GameManager Play(int lives = 3)
    {
        OpenLevel(0, 0);
        var manager = GameManager.Instance;
        manager.Lives = lives;
        Do("click Shagerd1\nwait 0.2");
        return manager;
    }

    protected static string ItemName(int itemType)
    {
        return GameDesignData.Instance.ItemDesigns[itemType].Name;
    }

    protected static Costumer WaitingCostumer()
    {
        WaitFor(() => GameManager.Instance.Costumers.Any(c => c.IsActive), 10);
        return GameManager.Instance.Costumers.First(c => c.IsActive);
    }
}

/*
 * Builds a fresh game before each test and lets tests drive it with host commands and read the
 * scene by object name. The constructor captures console output in a StringWriter for tests to
 * search, then clears the store, rebuilds the scene and runs the engine before any test acts.
 * Parallel runs are off because the console and the engine's static state are shared by every
 * test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the host does, on a store that has been paid for nothing.
public abstract class Game
{
    protected StringWriter output = new StringWriter();
    protected static string[] panels = { "Menu", "BuyMenu", "BuyCrashProtections", "Game", "Pause", "Summary" };

    protected Game()
    {
        Console.SetOut(output);
        IOSStore.Clear();
        Scene.Build();
        Engine.Run(0.02f);
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines) Program.Do(line);
    }

    protected GameObject Find(string name)
    {
        return Scene.objects[name];
    }

    protected bool Shown(string name)
    {
        return Find(name).activeInHierarchy;
    }

    protected string Text(string name)
    {
        return Find(name).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Keeps the order of the panels array, so tests compare against arrays in that same order.
    /// </summary>
    protected string[] ShownPanels()
    {
        return panels.Where(Shown).ToArray();
    }

    protected bool Selected(int index)
    {
        return Find("Bike " + index).GetComponent<Animator>().GetBool("selected");
    }
}

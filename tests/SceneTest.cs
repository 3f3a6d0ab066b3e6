using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene, time and the console are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty scene at time 0, with what the game logs kept in Log.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter _console = Console.Out;
    private readonly StringWriter _log = new StringWriter();

    protected SceneTest()
    {
        Host.Clear();
        Console.SetOut(_log);
    }

    protected string Log => _log.ToString();

    public void Dispose()
    {
        Console.SetOut(_console);
        Host.Clear();
    }
}

using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, a new player's save and the default run flags, and ends
// with no script exception thrown.
public abstract class TestBase : IDisposable
{
    protected SceneBuilder s;

    protected TestBase()
    {
        EngineHost.Reset();
        System.IO.File.Delete("PlayerPrefs.txt");
        PlayerPrefs.DeleteAll();
        UIActivity.isPlayZBS = false;
        UIActivity.isPlayStart = false;
        BearMainController.isFirstInGame = 0;
        BearCameraController.isCamLookOrgan = false;
        ProcessController.curUiState = ProcessController.UiState.Gaming;
        MySeverData.s_scores.Clear();
    }

    // The scene started and played past its opening CG.
    protected SceneBuilder Level(Action<SceneBuilder> items = null)
    {
        return s = SceneBuilder.Build(items).Start().Play();
    }

    protected static void Run(float seconds) { SceneBuilder.Run(seconds); }

    protected static void RunUntil(Func<bool> done, float maxSeconds = 10)
    {
        for (float t = 0; t < maxSeconds && !done(); t += 0.02f) EngineHost.Step(0.02f);
        Assert.True(done());
    }

    protected GameingCacheData Run_ { get { return GameingCacheController.Instance.gameDataMemory; } }

    public void Dispose()
    {
        Assert.Equal(0, EngineHost.exceptionCount);
    }
}

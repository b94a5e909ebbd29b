using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game is booted once per test process through the host's own boot; the statics it keeps
/// (tables, save path, services) are shared, so each test starts from a fresh save record.
/// </summary>
static class Game
{
    static readonly object Lock_ = new object();
    public static string SaveFolder;

    public static void Boot()
    {
        lock (Lock_)
        {
            if (SaveFolder != null) return;
            SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            GameHost.Boot(SaveFolder, 7);
        }
    }

    /// <summary>A new player's save record, on the start screen.</summary>
    public static void Fresh()
    {
        Boot();
        Time.timeScale = 1;
        ArchiveManager.Instance.InitDefaultArchive();
        PlayerSys.Instance.LoadArchieve();
        GuideSys.Instance.GuideTypeInst = GuideSys.GuideType.None;
        GuideSys.Instance.Step = 0;
        SceneControl.ChangeScene(SceneControl.SceneStatus.Start);
        GameHost.Wait(0.2f);
    }

    public static string SaveFile => Path.Combine(SaveFolder, Application.productName + ".sav");

    public static void Click(string path)
    {
        string error = GameHost.Click(path);
        Assert.True(error == null, error);
    }
}

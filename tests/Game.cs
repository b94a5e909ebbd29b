using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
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
        // Leaves the last test's scene first, so a result screen's start-up pays nothing into the new record.
        SceneControl.ChangeScene(SceneControl.SceneStatus.Start);
        Wait(0.2f);
        ArchiveManager.Instance.InitDefaultArchive();
        PlayerSys.Instance.LoadArchieve();
        AudioControl.Instance.IsPlayMusic = true;
        LocalizationManager.Instance.CurLanguage = SystemLanguage.English;
        GuideSys.Instance.GuideTypeInst = GuideSys.GuideType.None;
        GuideSys.Instance.Step = 0;
        // Global's panels outlive scenes: close what the last test left open.
        Global.Instance.HintGuideHand();
        Global.Instance.HintGuideText();
        Global.Instance.VipPanel_.CloseVip();
        Global.Instance.BuyPanel_.SetActive(false);
        Global.Instance.SetEnergyActive(false);
        UnityEngine.Random.InitState(1);
        Engine.Errors.Clear();
        SceneControl.ChangeScene(SceneControl.SceneStatus.Start);
        Wait(0.2f);
    }

    /// <summary>A fresh player who has cleared maxLevel levels and done the given guides, on the Ready screen of level.</summary>
    public static void Ready(int level, int maxLevel, params GuideSys.GuideType[] doneGuides)
    {
        Fresh();
        PlayerSys.Instance.SetMaxLevel(maxLevel);
        foreach (GuideSys.GuideType guide in doneGuides) PlayerSys.Instance.CompleteGuide(guide);
        FightService.Instance.StartFightReady(level);
        Wait(0.2f);
    }

    /// <summary>Every guide done, so no tutorial steps in.</summary>
    public static GuideSys.GuideType[] AllGuides =>
        Enum.GetValues(typeof(GuideSys.GuideType)).Cast<GuideSys.GuideType>().Where(g => g != GuideSys.GuideType.None).ToArray();

    public static string SaveFile => Path.Combine(SaveFolder, Application.productName + ".sav");

    public static void Wait(float seconds) => GameHost.Wait(seconds);

    public static void Click(string path)
    {
        string error = GameHost.Click(path);
        Assert.True(error == null, error);
    }

    public static GameObject At(string path) => GameHost.At(path);

    /// <summary>True when the object at path is shown (active in hierarchy).</summary>
    public static bool Shown(string path) => At(path)?.activeInHierarchy == true;

    public static void WaitUntil(Func<bool> condition, float maxSeconds)
    {
        for (float t = 0; t < maxSeconds && !condition(); t += GameHost.Step) Wait(GameHost.Step);
        Assert.True(condition(), $"still waiting after {maxSeconds} s");
    }

    public static ArchiveDef.Archive ReadSave()
    {
        using (FileStream file = File.OpenRead(SaveFile))
            return ProtoBuf.Serializer.Deserialize<ArchiveDef.Archive>(file);
    }

    public static void TapOn(Vector3 world)
    {
        Vector3 p = GameHost.ScreenPoint(world);
        GameHost.Tap(p.x, p.y);
    }

    public static string Sprite(string path) => At(path)?.components_.OfType<Image>().FirstOrDefault()?.sprite?.name;

    public static string AnimatorState(string path) => Animator.NameOf(At(path).components_.OfType<Animator>().First().state_);

    /// <summary>The text shown at path (read without adding a component).</summary>
    public static string Text(string path) => At(path)?.components_.OfType<Text>().FirstOrDefault()?.text;
}

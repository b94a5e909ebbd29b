/*
 * Checks that the player record survives in the protobuf save file and that the energy economy
 * holds. The first test runs a separate host process twice with one save folder and a command
 * script, so a setting must come back from disk on a real restart. The other tests reset the
 * in-process game with Game.Fresh. They read the file back with Game.ReadSave to confirm each
 * change was written at once. Energy recovery is tested by moving the record's TimeTick into the
 * past instead of waiting, so the refill arithmetic runs against a known elapsed time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ArchiveDef;
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveAndEnergyTests
{
    /// <summary>
    /// Paths into the scene hierarchy, read by Game.Shown, Game.Text and Game.Click; "(Clone)" is
    /// the name Unity gives an object instantiated from a prefab.
    /// </summary>
    const string Energy = "Global/Canvas/GameTimes";
    const string BuyPanel = "Global/Canvas/BuyPanel";
    const string FirstPage = "Start/Canvas/LevelSelectPanel/PagePos/LevelPage(Clone)";

    [Fact]
    public void MusicSwitchedOffIsRestoredOnTheNextStart()
    {
        // A fresh folder for each run keeps this test's save apart from any other run; the finally
        // block deletes it with its contents even when an assertion fails.
        string root = Path.Combine(Path.GetTempPath(), "game-restart-" + Guid.NewGuid().ToString("N"));
        string save = Path.Combine(root, "save");
        try
        {
            // The script's "show" line runs before the click, so the first process prints the
            // default On state, then switches music off and quits.
            string first = RunHost(root, save, "show Start/WorldCanvas/Phonograph", "click Start/WorldCanvas/Phonograph/Phonograph_Prop", "quit");
            Assert.Contains("Phonograph_Prop  anim=Phonograph_On", first);
            Archive written;
            // The file the first process wrote is decoded here with protobuf-net, which proves the
            // off setting reached disk and was not only held in memory.
            using (FileStream file = File.OpenRead(Path.Combine(save, "Game.sav")))
                written = Serializer.Deserialize<Archive>(file);
            Assert.False(written.DataList[0].IsPlayMusic);

            // A second process on the same save folder reports Off straight away, so the setting
            // was loaded on start.
            string second = RunHost(root, save, "show Start/WorldCanvas/Phonograph", "quit");
            Assert.Contains("Phonograph_Prop  anim=Phonograph_Off", second);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public void GoldIsSavedOnEveryChangeAndSpendingBelowZeroIsRefused()
    {
        Game.Fresh();
        // ChangeGold returns true when the change is applied, and the new total is already in the
        // file when it returns.
        Assert.True(PlayerSys.Instance.ChangeGold(120));
        Assert.Equal(120, Game.ReadSave().DataList[0].Gold);

        // A byte copy of the file taken before the refused change shows that a refusal writes
        // nothing at all.
        byte[] before = File.ReadAllBytes(Game.SaveFile);
        // Spending 121 from 120 would leave -1, so the change is refused and returns false.
        Assert.False(PlayerSys.Instance.ChangeGold(-121));
        Assert.Equal(120, PlayerSys.Instance.GetGoldNum());
        Assert.Equal(before, File.ReadAllBytes(Game.SaveFile));

        // The archive is reread from disk before PlayerSys repopulates from it; in the other order
        // PlayerSys would load the old in-memory archive.
        ArchiveManager.Instance.ReloadArchive();
        PlayerSys.Instance.LoadArchieve();
        Assert.Equal(120, PlayerSys.Instance.GetGoldNum());
    }

    [Fact]
    public void SaveFileFromAnotherDeviceLosesItsRecordsAndAnUnreadableOneIsRebuilt()
    {
        Game.Fresh();
        // The key differs from SystemInfo.deviceUniqueIdentifier, so the file counts as coming
        // from another device.
        var foreign = new Archive { UniqueKey = "another-device" };
        foreign.DataList.Add(new ArchiveData { Gold = 999, MaxLevel = 7, NowPhysical = 2 });
        using (FileStream file = File.Create(Game.SaveFile))
            Serializer.Serialize(file, foreign);

        ArchiveManager.Instance.ReloadArchive();
        PlayerSys.Instance.LoadArchieve();
        // The foreign record is dropped and a default one is used: 0 gold, max level 0 and the
        // starting 5 energy.
        Assert.Equal((0, 0, 5), (PlayerSys.Instance.GetGoldNum(), PlayerSys.Instance.GetMaxLevel(), PlayerSys.Instance.GetEnergy()));
        Archive kept = Game.ReadSave();
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, kept.UniqueKey);
        // The rewritten file holds exactly one record, the default one, and not the foreign 999
        // gold.
        Assert.Equal(0, Assert.Single(kept.DataList).Gold);
        // Stamped with this device's key, the file keeps what is played after it on the next start.
        PlayerSys.Instance.ChangeGold(30);
        ArchiveManager.Instance.ReloadArchive();
        PlayerSys.Instance.LoadArchieve();
        Assert.Equal(30, PlayerSys.Instance.GetGoldNum());

        // A length-delimited field whose length runs past the end of the file.
        File.WriteAllBytes(Game.SaveFile, new byte[] { 0x0A, 0x7F, 0x01 });
        ArchiveManager.Instance.ReloadArchive();
        // An unreadable file yields no records, yet the next line shows it is rewritten with this
        // device's key.
        Assert.Equal(0, ArchiveManager.Instance.GetArchiveDataCount());
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, Game.ReadSave().UniqueKey);
        // With no record in the archive, LoadArchieve creates a default one with 5 energy and
        // saves it.
        PlayerSys.Instance.LoadArchieve();
        Assert.Equal(5, Game.ReadSave().DataList.Single().NowPhysical);

        File.Delete(Game.SaveFile);
        // ReloadArchive expects a file to exist; InitArchiveSystem is the call that creates a new
        // one when it is missing.
        Assert.Throws<FileNotFoundException>(() => ArchiveManager.Instance.ReloadArchive());
        ArchiveManager.Instance.InitArchiveSystem();
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, Game.ReadSave().UniqueKey);
    }

    [Fact]
    public void PlayingSpendsOneEnergyTheLevelPanelCountsDownAndFiftyGoldBuysFive()
    {
        Game.Fresh();
        // With every guide completed no tutorial takes over the level tile, so the click leads
        // straight to the fight.
        foreach (GuideSys.GuideType guide in Game.AllGuides) PlayerSys.Instance.CompleteGuide(guide);
        Game.Click("Start/WorldCanvas/LevelButton");
        Assert.True(Game.Shown(Energy));
        Assert.Equal("5", Game.Text(Energy + "/RemainTimes_"));
        // At the full 5 nothing is recovering, so the countdown stays hidden.
        Assert.False(Game.Shown(Energy + "/CountDown"));

        // A player who has cleared no level starts the fight straight from the Ready screen.
        Game.Click(FirstPage + "/0");
        Game.Wait(0.2f);
        Assert.Equal(FightService.Status.Fight, FightService.Instance.FightStatus);
        // Entering the fight costs one energy, 5 to 4, and the new value is saved at once.
        Assert.Equal(4, Game.ReadSave().DataList[0].NowPhysical);

        // With the last tick 5.5 minutes back and one point per 20 minutes, 20 - 5.5 = 14.5
        // minutes remain, so the countdown reads 14 and some seconds once the Start scene rebuilds
        // the bar.
        ArchiveManager.Instance.GetArchiveData().TimeTick = DateTime.Now.AddMinutes(-5.5).Ticks;
        SceneControl.ChangeScene(SceneControl.SceneStatus.Start);
        Game.Wait(0.2f);
        Game.Click("Start/WorldCanvas/LevelButton");
        Assert.Equal("4", Game.Text(Energy + "/RemainTimes_"));
        Assert.Matches("^14:[0-9]+$", Game.Text(Energy + "/CountDown"));

        // Exactly the 50-gold price, so the purchase leaves 0 gold.
        PlayerSys.Instance.ChangeGold(50);
        Game.Click(Energy + "/AddEnergy");
        Assert.True(Game.Shown(BuyPanel));
        Assert.Equal("50", Game.Text(BuyPanel + "/Parent/Price/Price"));
        Game.Click(BuyPanel + "/Parent/SureBuy");
        Game.Wait(1.1f);
        Assert.False(Game.Shown(BuyPanel));
        // 4 + 5 = 9, which is above the cap of 5 that recovery refills to, so no countdown is
        // shown.
        Assert.Equal("9", Game.Text(Energy + "/RemainTimes_"));
        Assert.False(Game.Shown(Energy + "/CountDown"));
        Assert.Equal((9, 0), (Game.ReadSave().DataList[0].NowPhysical, Game.ReadSave().DataList[0].Gold));
    }

    [Fact]
    public void EnergyRefillsOnePointPerTwentyMinutesUpToFive()
    {
        Game.Fresh();
        // TimeSpan.MaxValue means nothing is recovering, which is the case at full energy.
        Assert.Equal(TimeSpan.MaxValue, PlayerSys.Instance.GetRecoverEnergy());
        // Three spends take energy from 5 to 2.
        for (int i = 0; i < 3; i++) Assert.True(PlayerSys.Instance.ReduceEnergy());

        // 47 minutes at 20 minutes a point restore 2 points, 2 + 2 = 4, and 7 minutes into the
        // third point leaves 13; the lower bound of 12.9 covers the time between setting the tick
        // and reading it.
        ArchiveManager.Instance.GetArchiveData().TimeTick = DateTime.Now.AddMinutes(-47).Ticks;
        TimeSpan left = PlayerSys.Instance.GetRecoverEnergy();
        Assert.Equal(4, PlayerSys.Instance.GetEnergy());
        Assert.InRange(left.TotalMinutes, 12.9, 13);

        // Three hours would restore 9 points, but energy stops at 5, so nothing is left
        // recovering.
        ArchiveManager.Instance.GetArchiveData().TimeTick = DateTime.Now.AddHours(-3).Ticks;
        Assert.Equal(TimeSpan.MaxValue, PlayerSys.Instance.GetRecoverEnergy());
        Assert.Equal(5, PlayerSys.Instance.GetEnergy());

        for (int i = 0; i < 5; i++) PlayerSys.Instance.ReduceEnergy();
        // From 5, five spends reach 0; the sixth is refused and 0 is what the file holds.
        Assert.False(PlayerSys.Instance.ReduceEnergy());
        Assert.Equal(0, Game.ReadSave().DataList[0].NowPhysical);
    }

    [Fact]
    public void BuyingEnergyIsRefusedAboveNinetyFourAndWithoutFiftyGold()
    {
        Game.Fresh();
        // Each AddEnery adds 5 in this test: 5 + 18 × 5 = 95.
        for (int i = 0; i < 18; i++) PlayerSys.Instance.AddEnery();
        PlayerSys.Instance.ChangeGold(50);
        Game.Click("Start/WorldCanvas/LevelButton");
        // The notice is hidden first, so seeing it afterwards proves the purchase attempt showed
        // it.
        Game.At(Energy + "/CannotBuyEnergy").SetActive(false);

        Game.Click(Energy + "/AddEnergy");
        Game.Click(BuyPanel + "/Parent/SureBuy");
        Assert.True(Game.Shown(Energy + "/CannotBuyEnergy"));
        Assert.Equal("NoEnegyShow_ani", Game.AnimatorState(Energy + "/CannotBuyEnergy"));
        // Refused at 95, neither energy nor gold changes.
        Assert.Equal((95, 50), (PlayerSys.Instance.GetEnergy(), PlayerSys.Instance.GetGoldNum()));

        // 49 gold is one short of the 50 price.
        PlayerSys.Instance.ChangeGold(-1);
        Game.Wait(1); // a notice asked for in the game's first second never shows (Global.ShowDialog casts its start time to int)
        Game.Click(Energy + "/AddEnergy");
        Game.Click(BuyPanel + "/Parent/SureBuy");
        Assert.False(Game.Shown(BuyPanel));
        Text notice = Game.At("Global/Canvas/BottomShow").components_.OfType<Text>().First();
        Assert.Equal(("Not enough gold", true), (notice.text, notice.gameObject.activeInHierarchy && notice.color.a > 0.95f));
        // Without enough gold the buy panel closes, a notice appears and the coin shop opens in
        // its place.
        Assert.True(Game.Shown("Global/Canvas/ShopPanel/Bg/Grid"));
        Assert.Equal((95, 49), (PlayerSys.Instance.GetEnergy(), PlayerSys.Instance.GetGoldNum()));

        // At 99 energy or more the buy button is hidden when the energy bar shows again.
        Game.Fresh();
        // 5 + 19 × 5 = 100 energy.
        for (int i = 0; i < 19; i++) PlayerSys.Instance.AddEnery();
        Game.Click("Start/WorldCanvas/LevelButton");
        Assert.True(Game.Shown(Energy));
        Assert.False(Game.Shown(Energy + "/AddEnergy"));
    }

    [Fact]
    public void PlayingWithNoEnergyShowsTheNoEnergyNotice()
    {
        Game.Ready(3, 2, Game.AllGuides);
        // Five spends drain the 5 starting energy to 0.
        for (int i = 0; i < 5; i++) PlayerSys.Instance.ReduceEnergy();
        // The notice is hidden first, so seeing it afterwards proves the Play click showed it.
        Game.At(Energy + "/NoEnegyShow").SetActive(false);

        Game.Click("Fight/CanvasHUD/Play");
        Assert.True(Game.Shown(Energy + "/NoEnegyShow"));
        Assert.Equal("NoEnegyShow_ani", Game.AnimatorState(Energy + "/NoEnegyShow"));
        Assert.True(Game.Shown("Fight/CanvasHUD/Play"));
        // With no energy the battle does not start: the Play button stays and the status stays
        // Ready.
        Assert.Equal(FightService.Status.Ready, FightService.Instance.FightStatus);

        // After the guides, a level tile with no energy shows the notice and stays on the level select.
        SceneControl.ChangeScene(SceneControl.SceneStatus.Start);
        Game.Wait(0.2f);
        Game.At(Energy + "/NoEnegyShow").SetActive(false);
        Game.Click("Start/WorldCanvas/LevelButton");
        Game.Click(FirstPage + "/0");
        Game.Wait(0.2f);
        Assert.True(Game.Shown(Energy + "/NoEnegyShow"));
        Assert.NotNull(Game.At("Start"));
        // Only the Start scene is loaded; no Fight scene was entered.
        Assert.Null(Game.At("Fight"));
    }

    /// <summary>
    /// Runs the host through dotnet with the save folder and a script of one command per line, then
    /// returns everything the host printed. It allows at most 30 seconds and requires exit code 0;
    /// the runtimeconfig.json beside Host.dll is what dotnet needs to launch it.
    /// </summary>
    private static string RunHost(string root, string save, params string[] commands)
    {
        string host = Path.Combine(AppContext.BaseDirectory, "Host.dll");
        Assert.True(File.Exists(host) && File.Exists(Path.ChangeExtension(host, "runtimeconfig.json")), "Host.dll is not in the test output");
        string script = Path.Combine(root, "script.txt");
        Directory.CreateDirectory(root);
        File.WriteAllLines(script, commands);
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        // ArgumentList passes each argument on its own, so paths containing spaces need no
        // quoting.
        foreach (string arg in new[] { host, "--save", save, script })
            start.ArgumentList.Add(arg);
        using (Process run = Process.Start(start))
        {
            // Output is read to the end before waiting for exit, so a full output pipe cannot
            // block the child while the test waits on it.
            string output = run.StandardOutput.ReadToEnd();
            Assert.True(run.WaitForExit(30000));
            Assert.Equal(0, run.ExitCode);
            return output;
        }
    }
}

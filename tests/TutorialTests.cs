/*
 * Plays through each tutorial guide on the level where it starts. Each test checks the prompt
 * text, whether the game is paused, whether the pointing hand shows and which step the guide has
 * reached. ReadyScreen rebuilds a player who has just cleared the earlier levels and opens the
 * Ready screen. WinBattle plays on until the End screen, since some guides count as done only
 * after the win. AssertSaved compares the guide bits in the save file and checks that no errors
 * were logged. The last two tests leave a guide part way and show that it is neither saved nor
 * left pausing the game.
 */
using System;
using System.IO;
using System.Linq;
using ArchiveDef;
using ProtoBuf;
using UnityEngine;
using Xunit;
using static GuideSys.GuideType;

public class TutorialTests
{
    const string Play = "Fight/CanvasHUD/Play";
    const string LeftCards = "Fight/Canvas/Package/LeftPackage/FortificationItem(Clone)";
    const string RightCards = "Fight/Canvas/Package/RightPackage/FortificationItem(Clone)";
    const string Popup = "Fight/Canvas/PopupPanel";

    static GuideSys.GuideType Running => GuideSys.Instance.GuideTypeInst;
    static int Step => GuideSys.Instance.Step;
    /// <summary>
    /// A time scale of 0 is how a guide pauses the battle.
    /// </summary>
    static bool Paused => Time.timeScale == 0;
    static bool Hand => Game.Shown("Global/Canvas/GuideHand");
    /// <summary>
    /// Null while the guide text is hidden, so tests can wait for the next prompt with Prompt !=
    /// null.
    /// </summary>
    static string Prompt => Game.Shown("Global/Canvas/GuideText") ? Game.Text("Global/Canvas/GuideText/Text") : null;
    static PlayerGroup.Towards Facing => FightService.Instance.Rolegroup.NowToward;

    /// <summary>The Ready screen of level for a player who has cleared the levels before it, with what clearing them unlocked.</summary>
    static void ReadyScreen(int level, params GuideSys.GuideType[] done)
    {
        Game.Fresh();
        PlayerSys player = PlayerSys.Instance;
        // Cleared levels are those below the one being entered.
        player.SetMaxLevel(level - 1);
        foreach (GuideSys.GuideType guide in done) player.CompleteGuide(guide);
        // Each fortification whose first level unlocks at a level below this one is unlocked; an
        // unlock level of 0 is skipped.
        foreach (GameDef.FortificationDefine f in GlobalConfig.GetProtoFortifications().Values)
            if (f.Level == 1 && f.UnlockLevelNum > 0 && f.UnlockLevelNum < level) player.UnlockFortification(f.Type);
        // Past the bomb item's lock level, the player holds one.
        if (level > GlobalConfig.GetProtoItemById((int)GameDef.Items.Baby).LockLevel) player.ChangeItemNum((int)GameDef.Items.Baby, 1);
        if (level > 5) player.AddWeaponID(2);
        Enter(level);
    }

    static void Enter(int level)
    {
        FightService.Instance.StartFightReady(level);
        // The short wait lets the Fight scene load before the test looks at it.
        Game.Wait(0.2f);
    }

    /// <summary>Plays on to the End screen and lets it start, so its reward is paid to this test's record.</summary>
    static void WinBattle()
    {
        // Waits at most 60 seconds for the End scene, then a little more so that it starts.
        Game.WaitUntil(() => Game.Shown("End"), 60);
        Game.Wait(0.2f);
        Assert.True(Game.Shown("End/Canvas/Win"));
    }

    /// <summary>The guides done in the save file must be exactly these, and no exception was logged on the way.</summary>
    static void AssertSaved(params GuideSys.GuideType[] guides)
    {
        Archive saved = Game.ReadSave();
        // Each guide sets bit (int)g; guides with values 0 and 2, for example, give 1 | 4 = 5, and
        // the saved field must equal that value exactly.
        Assert.Equal(guides.Aggregate(0, (bits, g) => bits | 1 << (int)g), saved.DataList[0].GuideStatus);
        Assert.All(guides, g => Assert.True(PlayerSys.Instance.IscompleteGuide(g)));
        // Any exception logged along the way fails the test.
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MoveAndBuildOnLevelOneShowsBothSidesThenTeachesBuildingAndIsSaved()
    {
        Game.Fresh();
        Game.Click("Start/WorldCanvas/LevelButton");
        Game.Click("Start/Canvas/LevelSelectPanel/PagePos/LevelPage(Clone)/0");
        Game.Wait(0.2f);
        Assert.Equal(MoveAndBuild, Running);
        // While this guide runs, the build cards, the rage button and the back button are hidden.
        Assert.False(Game.Shown(LeftCards));
        Assert.False(Game.Shown("Fight/Canvas/Fury"));
        Assert.False(Game.Shown("Fight/Canvas/BackButton"));

        // The camera pans left and right with the battle paused.
        Game.WaitUntil(() => Step == (int)GuideSys.MoveAndBuild.CameraToRight, 5);
        Assert.True(Paused);
        GameHost.Tap(300, 300);
        // A tap during the pan leaves the heroes facing both ways.
        Assert.Equal(PlayerGroup.Towards.Both, Facing);

        Game.WaitUntil(() => Prompt != null, 15);
        Assert.Equal("Use a build card to place a wall now.", Prompt);
        Assert.True(Paused);
        Assert.True(Game.Shown(LeftCards) && Game.Shown(RightCards));
        // Placing the left wall ends the pause and moves to waiting for the wave to die.
        Game.Click(LeftCards);
        Assert.Equal((int)GuideSys.MoveAndBuild.WaitNoEnemy, Step);
        Assert.Null(Prompt);
        Assert.False(Paused);

        // Once the first wave is dead the next one is announced.
        Game.WaitUntil(() => Prompt != null, 15);
        Assert.Equal("The next wave is coming. Build quickly!", Prompt);
        Assert.True(Paused);
        // Only the wall placed earlier stands on the left.
        Assert.Single(BuildService.Instance.LeftFortificationList);
        Game.Click(RightCards);
        Assert.Equal((int)GuideSys.MoveAndBuild.FinishLevel, Step);
        Assert.False(Paused);
        // The step is FinishLevel, but the guide counts as done only after the win.
        Assert.False(PlayerSys.Instance.IscompleteGuide(MoveAndBuild));

        WinBattle();
        Assert.Equal(None, Running);
        AssertSaved(MoveAndBuild);

        // Done once, level 1 plays without the guide: cards at once, no prompts.
        Enter(1);
        Assert.Equal(None, Running);
        Assert.True(Game.Shown(LeftCards));
        // Eleven seconds with no prompt shows the guide stays off.
        Game.Wait(11);
        Assert.Null(Prompt);
    }

    [Fact]
    public void FuryOnLevelTwoTeachesTurningAndRageAndIsSaved()
    {
        ReadyScreen(2, MoveAndBuild);
        Assert.Equal(Fury, Running);
        // On level 2 the guide starts the battle at once, without waiting on the Ready screen.
        Assert.Equal(FightService.Status.Fight, FightService.Instance.FightStatus);
        Assert.False(Game.Shown("Fight/Canvas/Fury"));

        Game.WaitUntil(() => Prompt != null, 5);
        Assert.Equal("Enemies are coming from the left. Tap to continue.", Prompt);
        Assert.True(Paused);
        // The first tap only continues: the heroes do not turn yet.
        GameHost.Tap(900, 300);
        Assert.Null(Prompt);
        Assert.False(Paused);
        Assert.Equal(PlayerGroup.Towards.Both, Facing);

        Game.WaitUntil(() => Prompt != null, 5);
        Assert.Equal("Tap the left half of the screen to turn left.", Prompt);
        Assert.True(Hand && Paused);
        // A tap on the left half, x = 300, turns the heroes left.
        GameHost.Tap(300, 300);
        Assert.Equal(PlayerGroup.Towards.Left, Facing);
        Assert.False(Hand || Paused);

        Game.WaitUntil(() => Prompt != null, 20);
        Assert.Equal("Tap the rage button!", Prompt);
        Assert.True(Hand && Paused);
        Assert.True(Game.Shown("Fight/Canvas/Fury"));
        Game.Click("Fight/Canvas/Fury");
        // The rage button puts the heroes into rage and ends this pause.
        Assert.True(FightService.Instance.Rolegroup.IsRage_);
        Assert.False(Hand || Paused);

        Game.WaitUntil(() => Prompt != null, 20);
        Assert.Equal("Tap the right half of the screen to turn right.", Prompt);
        Assert.True(Hand && Paused);
        GameHost.Tap(900, 300);
        // A tap on the right half moves the guide to its last step.
        Assert.Equal((int)GuideSys.Fury.FinishLevel, Step);
        Assert.False(Hand || Paused);
        // Turned right as told, the heroes face the third wave.
        GameHost.Tap(900, 300);
        Assert.Equal(PlayerGroup.Towards.Right, Facing);

        WinBattle();
        AssertSaved(MoveAndBuild, Fury);
    }

    [Fact]
    public void StoneOnLevelThreeTakesOnlyTheStoneCardOnThePromptedSideAndIsSaved()
    {
        ReadyScreen(3, MoveAndBuild, Fury);
        Assert.Equal(None, Running);
        // This guide starts only when Play is pressed.
        Game.Click(Play);
        Assert.Equal(Stone, Running);

        Game.WaitUntil(() => Prompt != null, 5);
        Assert.Equal("Tap the stone card to block the big enemy.", Prompt);
        Assert.True(Hand && Paused);
        // The right wall card and the left stone card are refused until the right stone is placed.
        Game.Click(RightCards);
        Game.Click(LeftCards + "[1]");
        Assert.Equal((int)GuideSys.Stone.ClickRightStone, Step);
        Assert.Empty(BuildService.Instance.RightFortificationList);
        Assert.True(Hand && Paused);
        Game.Click(RightCards + "[1]");
        Assert.Equal((int)GuideSys.Stone.WaitLeftEnemy, Step);
        Assert.False(Hand || Paused);
        Assert.Null(Prompt);

        // The third wave, on the left, asks for the left stone.
        Game.WaitUntil(() => Prompt != null, 30);
        Assert.Equal(3, FightService.Instance.NowWavesNum);
        Assert.True(Hand && Paused);
        Game.Click(LeftCards + "[1]");
        Assert.Equal((int)GuideSys.Stone.FinishLevel, Step);
        Assert.False(Hand || Paused);

        WinBattle();
        AssertSaved(MoveAndBuild, Fury, Stone);
    }

    [Fact]
    public void ItemGuidesOnLevelFourBuyTheFirstBombFreeThenPointAtItInBattleAndAreSaved()
    {
        ReadyScreen(4, MoveAndBuild, Fury, Stone);
        Assert.Equal(BuyItem, Running);
        Assert.Equal("Tap the item to buy one.", Prompt);
        Assert.True(Hand && Paused);
        // While the buy guide runs, Play does not start the battle.
        Game.Click(Play);
        Assert.Equal(FightService.Status.Ready, FightService.Instance.FightStatus);

        Game.Click("Fight/CanvasHUD/ReadyItem/Bg/Grid/Item(Clone)");
        Game.Wait(0.5f);
        Assert.True(Game.Shown(Popup));
        Assert.Null(Prompt);
        Assert.True(Hand);
        // The first bomb costs nothing.
        Assert.Equal("0", Game.Text(Popup + "/GameObject/Item/Spend/Text"));
        // Cancel is ignored, so the player has to buy.
        Game.Click(Popup + "/GameObject/Item/CancelButton");
        Assert.True(Game.Shown(Popup));
        Game.Click(Popup + "/GameObject/Item/SureBuutton");
        Assert.False(Game.Shown(Popup));
        Assert.False(Hand || Paused);
        // 1 bomb from ReadyScreen plus the free one makes 2, and gold stays 0.
        Assert.Equal(2, PlayerSys.Instance.GetItemNum((int)GameDef.Items.Baby));
        Assert.Equal(0, PlayerSys.Instance.GetGoldNum());
        AssertSaved(MoveAndBuild, Fury, Stone, BuyItem);

        // In battle the first wave brings a hand on the bomb, which the game does not pause for;
        // the bomb can be used and the hand goes 6 s later.
        Game.Click(Play);
        Game.WaitUntil(() => Running == UseItem, 5);
        Assert.True(Hand);
        Assert.False(Paused);
        Game.Wait(1);
        Game.Click("Fight/Canvas/ItemPanel/Bg/Grid/Item(Clone)");
        Assert.Equal(1, PlayerSys.Instance.GetItemNum((int)GameDef.Items.Baby));
        // About 5.5 seconds after the hand appeared it is still there, and within the next second
        // it is gone.
        Game.Wait(4.5f);
        Assert.True(Hand);
        Game.WaitUntil(() => Running == None, 1);
        Assert.False(Hand);
        WinBattle();
        AssertSaved(MoveAndBuild, Fury, Stone, BuyItem, UseItem);
    }

    [Fact]
    public void SeaweedOnLevelFiveWaitsForATapThenTheLeftSeaweedCardAndIsSaved()
    {
        ReadyScreen(5, MoveAndBuild, Fury, Stone, BuyItem, UseItem);
        Game.Click(Play);
        Assert.Equal(Seaweed, Running);

        Game.WaitUntil(() => Prompt != null, 5);
        Assert.Equal("A slow enemy is approaching from the left.", Prompt);
        Assert.True(Paused);
        Assert.False(Hand);
        // Tapping the card here only reaches the ShowDialog step; the next prompt waits for a
        // screen tap.
        Game.Click(LeftCards + "[2]");
        Assert.Equal((int)GuideSys.Seaweed.ShowDialog, Step);

        GameHost.Tap(300, 300);
        Assert.Equal("Tap the seaweed card to slow it down.", Prompt);
        Assert.True(Hand && Paused);
        // The heroes already face left, towards the slow enemy.
        Assert.Equal(PlayerGroup.Towards.Left, Facing);
        Game.Click(LeftCards + "[2]");
        Assert.Equal((int)GuideSys.Seaweed.FinishLevel, Step);
        Assert.False(Hand || Paused);
        Assert.Null(Prompt);
        // The heroes turn right for the rest of the battle.
        GameHost.Tap(900, 300);

        WinBattle();
        AssertSaved(MoveAndBuild, Fury, Stone, BuyItem, UseItem, Seaweed);
    }

    [Fact]
    public void ChangeWeaponOnTheReadyScreenOfLevelSixKeepsTheWeaponsOpenUntilThePlayerPagesAndIsSaved()
    {
        ReadyScreen(6, MoveAndBuild, Fury, Stone, Seaweed, BuyItem, UseItem);
        Assert.Equal(ChangeWeapon, Running);
        Assert.Equal("Tap the weapon rack to change weapons.", Prompt);
        Assert.True(Hand && Paused);

        Game.Click("Fight/CanvasHUD/Weapon");
        Assert.True(Game.Shown("Fight/Canvas/WeaponPanel"));
        Assert.Null(Prompt);
        Assert.True(Hand);
        Assert.False(Paused);
        // While the guide runs, the back button does not close the weapon panel.
        Game.Click("Fight/Canvas/WeaponPanel/Parent/BackBtn");
        Assert.True(Game.Shown("Fight/Canvas/WeaponPanel"));

        // Paging to the next weapon ends the guide and saves it.
        Game.Click("Fight/Canvas/WeaponPanel/Parent/NextBtn");
        Assert.Equal(None, Running);
        Assert.False(Hand);
        AssertSaved(MoveAndBuild, Fury, Stone, Seaweed, BuyItem, UseItem, ChangeWeapon);
        // With the guide done, the back button closes the panel.
        Game.Click("Fight/Canvas/WeaponPanel/Parent/BackBtn");
        Assert.False(Game.Shown("Fight/Canvas/WeaponPanel"));
    }

    [Fact]
    public void PoisonOnLevelSevenPointsAtTheRightSpikeTrapForFourSecondsAndIsSaved()
    {
        ReadyScreen(7, MoveAndBuild, Fury, Stone, Seaweed, BuyItem, UseItem, ChangeWeapon);
        Game.Click(Play);
        Assert.Equal(Poison, Running);

        Game.WaitUntil(() => Prompt != null, 30);
        Assert.Equal("Use the spike trap on the right.", Prompt);
        // The prompt comes with the third wave.
        Assert.Equal(3, FightService.Instance.NowWavesNum);
        Assert.True(Hand);
        // The game keeps running while this guide points.
        Assert.False(Paused);
        Game.Click(RightCards + "[1]");
        Game.Wait(3.5f);
        // One spike trap now stands on the right.
        Assert.Single(BuildService.Instance.RightDefenceList[GameDef.FortificationType.Peg]);
        Assert.True(Hand);
        // About 4 seconds after the prompt appeared it is gone, and the guide is at its last step.
        Game.WaitUntil(() => Prompt == null, 1);
        Assert.Equal((int)GuideSys.Poison.FinishLevel, Step);
        Assert.False(Hand);

        WinBattle();
        AssertSaved(MoveAndBuild, Fury, Stone, Seaweed, Poison, BuyItem, UseItem, ChangeWeapon);
    }

    [Fact]
    public void FortificationDetailsStartsOnceThePegUpgradeIsAffordableAndEndsAtTheUpgrade()
    {
        GuideSys.GuideType[] done = { MoveAndBuild, Fury, Stone, Seaweed, Poison, BuyItem, UseItem, ChangeWeapon };
        ReadyScreen(8, done);
        // At 99 gold the upgrade cannot be afforded, so the guide does not start.
        PlayerSys.Instance.ChangeGold(99);
        Enter(8);
        Assert.Equal(None, Running);

        // 99 + 1 = 100, enough for the upgrade, so entering again starts the guide.
        PlayerSys.Instance.ChangeGold(1);
        Enter(8);
        Assert.Equal(FortificationDetails, Running);
        Assert.Equal("This fortification can be upgraded. Tap it!", Prompt);
        Assert.True(Hand && Paused);
        Game.Click(Play);
        Assert.Equal(FightService.Status.Ready, FightService.Instance.FightStatus);

        // Slot 3 on the Ready screen holds the spike trap.
        Game.Click("Fight/CanvasHUD/Fortification/3");
        Assert.True(Game.Shown(Popup));
        Assert.Equal("Spike trap", Game.Text(Popup + "/GameObject/Fortification/Name"));
        Assert.Equal("Tap Upgrade to strengthen this fortification.", Prompt);
        Assert.True(Hand && Paused);
        // A tap on the popup's mask does not close it while the guide runs.
        Game.Click(Popup + "/Mask");
        Assert.True(Game.Shown(Popup));

        Game.Click(Popup + "/GameObject/Fortification/UpgradeBtn");
        Assert.Equal(None, Running);
        Assert.False(Hand || Paused);
        Assert.Null(Prompt);
        // The upgrade costs the whole 100, leaving 0.
        Assert.Equal(0, PlayerSys.Instance.GetGoldNum());
        // The package now holds the level-2 spike trap.
        Assert.Contains(GlobalConfig.GetProtoFortificationByTypeAndLevel(GameDef.FortificationType.Peg, 2).ID, PlayerSys.Instance.GetPackage());
        AssertSaved(done.Append(FortificationDetails).ToArray());
    }

    [Fact]
    public void PriorityAttackWaitsForTheHeroesToFaceTheFlyerAndEndsSavedWhenThePlayerTapsIt()
    {
        GuideSys.GuideType[] done = { MoveAndBuild, Fury, Stone, Seaweed, Poison, BuyItem, UseItem, ChangeWeapon };
        ReadyScreen(8, done);
        Game.Click(Play);
        // The left-half tap turns the heroes away from the right-hand flyer, so the guide has to
        // ask them to turn.
        GameHost.Tap(300, 300);

        // The first wave is one flyer on the right; with the heroes turned left a hand asks to turn.
        Game.WaitUntil(() => Running == PriorityAttack, 5);
        Game.Wait(0.2f);
        Assert.Equal((int)GuideSys.PriorityAttack.ChangeRoleToward, Step);
        Assert.True(Hand);
        Assert.Null(Prompt);
        Assert.False(Paused);
        // The right-half tap turns them towards the flyer and moves the guide to pointing at it.
        GameHost.Tap(900, 300);
        Game.Wait(0.1f);
        Assert.Equal((int)GuideSys.PriorityAttack.PointEnemy, Step);

        Game.WaitUntil(() => Prompt != null, 10);
        Assert.Equal("Tap the flying enemy to make it your target.", Prompt);
        Assert.True(Hand);
        Assert.False(Paused);

        // The only flying enemy on the right.
        Enemy flyer = FightService.Instance.RightEnemys.Single(e => e.EnemyInfo.EnemyType == GameDef.EnemyType.AirForce);
        // The flyer's world position is turned into screen coordinates so it can be tapped.
        Vector3 tap = GameHost.ScreenPoint(flyer.EnemyGameobject.transform.position);
        GameHost.Tap(tap.x, tap.y);
        // Tapping the flyer makes it the right-hand target and ends the guide.
        Assert.Same(flyer, FightService.Instance.RightChoiceEnemy);
        Assert.Equal(None, Running);
        Assert.Null(Prompt);
        Assert.False(Hand);
        AssertSaved(done.Append(PriorityAttack).ToArray());
    }

    [Fact]
    public void LeavingTheReadyScreenMidGuideCancelsItUnsavedAndUnpausesSoItStartsAgain()
    {
        ReadyScreen(4, MoveAndBuild, Fury, Stone);
        Assert.Equal(BuyItem, Running);
        Assert.True(Paused);
        // Before the battle this button leads back to the start screen.
        Game.Click("Fight/Canvas/BackButton");
        Game.Wait(0.2f);
        Assert.True(Game.Shown("Start"));
        Assert.Equal(None, Running);
        Assert.False(Hand || Paused);
        Assert.Null(Prompt);
        // BuyItem was not finished, so only the three earlier guides are saved.
        AssertSaved(MoveAndBuild, Fury, Stone);

        // Entering level 4 again starts the same guide from its first prompt.
        Enter(4);
        Assert.Equal(BuyItem, Running);
        Assert.Equal("Tap the item to buy one.", Prompt);
    }

    [Fact]
    public void LeavingABattleMidGuideThroughThePausePanelCancelsItUnsaved()
    {
        const int level = 4;
        const GuideSys.GuideType guide = UseItem;
        // Depends on enum order: every guide declared before UseItem counts as done.
        GuideSys.GuideType[] done = Game.AllGuides.Where(g => g < guide).ToArray();
        ReadyScreen(level, done);
        Game.Click(Play);
        // Waits until UseItem is running with its hand showing, then leaves the battle through the
        // pause panel.
        Game.WaitUntil(() => Running == guide && Hand, 5);

        Game.Click("Fight/Canvas/BackButton");
        Game.Click("Fight/Canvas/PausePanel/BackBtn");
        Game.Wait(0.2f);
        Assert.True(Game.Shown("Start"));
        Assert.False(Paused);
        Assert.Equal(None, Running);
        Assert.False(Hand);
        Assert.Null(Prompt);
        // UseItem was not finished, so the save still holds only the earlier guides.
        AssertSaved(done);
    }
}

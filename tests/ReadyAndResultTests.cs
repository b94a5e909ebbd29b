/*
 * Drives the booted game through the Game helpers and checks what each flow leaves behind. Each
 * test first resets to a fresh save with Game.Fresh or Game.Ready. It then clicks UI paths, lets
 * simulated time pass and asserts three things: the player state, the text or sprite shown, and
 * the save file read back with ReadSave. The player record is shared static state, so gold, max
 * level or items set after Ready change the live record the screen then reads. Tests that snapshot
 * Engine.Errors.Count early end with NoNewErrors, which fails on anything logged after the
 * snapshot.
 */
using System.IO;
using System.Linq;
using ArchiveDef;
using GameDef;
using ProtoBuf;
using UnityEngine;
using Xunit;

/// <summary>
/// Covers the Ready screen (fortifications, items, weapons, play and energy) and the End screen
/// (win pay, loss retry, unlock cards, analytics). Several tests reset mid-way with another Ready
/// or Fresh call, so each block starts from a new record.
/// </summary>
public class ReadyAndResultTests
{
    /// <summary>
    /// Path prefixes for the fight scene's popup, the weapon panel's page list and the End scene's
    /// unlock card, joined with the child path in each assertion.
    /// </summary>
    const string Popup = "Fight/Canvas/PopupPanel/GameObject/";
    const string Pages = "Fight/Canvas/WeaponPanel/PageParent/";
    const string Unlock = "End/Canvas/UnLockInfo/";

    /// <summary>
    /// Max level 9 meets the gate for Building level 2, so the HUD shows the upgrade marker. With
    /// 60 gold against a cost of 100, the first upgrade click opens the coin shop and spends
    /// nothing. After the shop is closed, 100 more gold (160 in all) pays 100, leaving 60. The
    /// Building entry in the package goes from 1 to 2, both in memory and in the save file.
    /// </summary>
    [Fact]
    public void FortificationUpgradeSpendsGoldOrOpensTheCoinShop()
    {
        Game.Ready(3, 9, Game.AllGuides);
        int errors = Engine.Errors.Count;
        PlayerSys.Instance.ChangeGold(60);
        Assert.True(Game.Shown("Fight/CanvasHUD/Fortification/1/Upgrade"));

        Game.Click("Fight/CanvasHUD/Fortification/1");
        Game.Wait(0.5f);
        Assert.Equal("1", Game.Text(Popup + "Fortification/Level/Level"));
        Assert.Equal("100", Game.Text(Popup + "Fortification/Cost/Text"));
        // The next level's gate, the max level that level 2 needs; 9 is met here, so the button
        // shows the Upgrade sprite.
        Assert.Equal("9", Game.Text(Popup + "Fortification/UpgradeInfo/Level"));
        Assert.Equal("Upgrade", Game.Sprite(Popup + "Fortification/UpgradeBtn/Icon"));

        Game.Click(Popup + "Fortification/UpgradeBtn");
        Assert.True(Game.Shown("Global/Canvas/ShopPanel"));
        Assert.Equal(60, PlayerSys.Instance.GetGoldNum());
        Assert.Equal(new[] { 1 }, PlayerSys.Instance.GetPackage());

        // The popup stays open behind the shop, so after closing the shop the same upgrade button
        // can be clicked again with more gold.
        Game.Click("Global/Canvas/ShopPanel/BackBtn");
        PlayerSys.Instance.ChangeGold(100);
        Game.Click(Popup + "Fortification/UpgradeBtn");
        Game.Wait(0.5f);
        Assert.Equal(60, PlayerSys.Instance.GetGoldNum());
        Assert.Equal(new[] { 2 }, PlayerSys.Instance.GetPackage());
        Assert.Equal(new[] { 2 }, Game.ReadSave().DataList[0].Pakage);
        Assert.Equal("2", Game.Text(Popup + "Fortification/Level/Level"));
        Assert.False(Game.Shown(Popup + "Fortification/UpgradeBtn"));
        Assert.Equal("box_2", Game.Sprite("Fight/CanvasHUD/Fortification/1/Image"));
        // Level 3 needs max level 11, so the marker goes.
        Assert.False(Game.Shown("Fight/CanvasHUD/Fortification/1/Upgrade"));
        NoNewErrors(errors);
    }

    /// <summary>
    /// At max level 8 the level-9 gate for Building level 2 is not met. The marker is hidden, the
    /// button shows the Cannot upgrade sprite, and a click neither spends gold nor opens the shop.
    /// After a reset, max level 15 clears every gate, and four upgrades take Building from level 2
    /// to 5.
    /// </summary>
    [Fact]
    public void FortificationUpgradeNeedsTheLevelGateAndStopsAtLevelFive()
    {
        Game.Ready(3, 8, Game.AllGuides);
        PlayerSys.Instance.ChangeGold(1000);
        Assert.False(Game.Shown("Fight/CanvasHUD/Fortification/1/Upgrade"));
        Game.Click("Fight/CanvasHUD/Fortification/1");
        Game.Wait(0.5f);
        Assert.Equal("Cannot upgrade", Game.Sprite(Popup + "Fortification/UpgradeBtn/Icon"));
        Game.Click(Popup + "Fortification/UpgradeBtn");
        Assert.Equal(1000, PlayerSys.Instance.GetGoldNum());
        Assert.Equal(new[] { 1 }, PlayerSys.Instance.GetPackage());
        Assert.False(Game.Shown("Global/Canvas/ShopPanel"));

        // Starts a second record so the upgrades below are not limited by the first block's max
        // level 8.
        Game.Fresh();
        PlayerSys.Instance.SetMaxLevel(15);
        PlayerSys.Instance.ChangeGold(1000);
        for (int level = 2; level <= 5; level++)
            Assert.True(PlayerSys.Instance.UpGradeFortification(FortificationType.Building));
        // Four upgrades cost 700 of the 1000 gold in total; the fifth call returns false at level
        // 5 and leaves both the gold and the package entry 5 unchanged.
        Assert.Equal(300, PlayerSys.Instance.GetGoldNum());
        Assert.False(PlayerSys.Instance.UpGradeFortification(FortificationType.Building));
        Assert.Equal(300, PlayerSys.Instance.GetGoldNum());
        Assert.Equal(new[] { 5 }, PlayerSys.Instance.GetPackage());

        // Opens the Ready screen only after the upgrades, so the HUD is built from level 5: box_5
        // sprite, no marker, and the popup shows Max instead of the upgrade button.
        FightService.Instance.StartFightReady(3);
        Game.Wait(0.2f);
        Assert.Equal("box_5", Game.Sprite("Fight/CanvasHUD/Fortification/1/Image"));
        Assert.False(Game.Shown("Fight/CanvasHUD/Fortification/1/Upgrade"));
        Game.Click("Fight/CanvasHUD/Fortification/1");
        Game.Wait(0.5f);
        Assert.Equal("5", Game.Text(Popup + "Fortification/Level/Level"));
        Assert.True(Game.Shown(Popup + "Fortification/Max"));
        Assert.False(Game.Shown(Popup + "Fortification/UpgradeBtn"));
    }

    /// <summary>
    /// Three unlocks add their level-one entries 6, 11 and 16 next to Building's 1. A second unlock
    /// of an owned fortification returns false and leaves the package as it is. The HUD shows a
    /// slot only when the max level reaches that fortification's unlock level, even if it is owned.
    /// </summary>
    [Fact]
    public void OnlyUnlockedFortificationsAreShownAndUnlockAddsLevelOneOnce()
    {
        Game.Fresh();
        PlayerSys.Instance.SetMaxLevel(5);
        Assert.True(PlayerSys.Instance.UnlockFortification(FortificationType.Seaweed));
        Assert.True(PlayerSys.Instance.UnlockFortification(FortificationType.Peg));
        Assert.True(PlayerSys.Instance.UnlockFortification(FortificationType.Stone));
        Assert.Equal(new[] { 1, 6, 11, 16 }, PlayerSys.Instance.GetPackage());

        PlayerSys.Instance.ChangeGold(100);
        // Raising max level to 9 before the upgrade meets the level-2 gate, so 100 gold turns
        // entry 11 into 12.
        PlayerSys.Instance.SetMaxLevel(9);
        Assert.True(PlayerSys.Instance.UpGradeFortification(FortificationType.Stone));
        Assert.False(PlayerSys.Instance.UnlockFortification(FortificationType.Stone));
        Assert.Equal(new[] { 1, 6, 12, 16 }, Game.ReadSave().DataList[0].Pakage);

        // The Peg is owned but its unlock level 6 is not reached.
        PlayerSys.Instance.SetMaxLevel(5);
        // Max level 5 was set again just before this, so slot 3 is owned but hidden while slots 1,
        // 2 and 4 show.
        FightService.Instance.StartFightReady(5);
        Game.Wait(0.2f);
        Assert.True(Game.Shown("Fight/CanvasHUD/Fortification/1"));
        Assert.True(Game.Shown("Fight/CanvasHUD/Fortification/2"));
        Assert.False(Game.Shown("Fight/CanvasHUD/Fortification/3"));
        Assert.Equal("stone_2", Game.Sprite("Fight/CanvasHUD/Fortification/4/Image"));
        Game.Click("Fight/CanvasHUD/Fortification/2");
        Game.Wait(0.5f);
        Assert.Equal("Seaweed", Game.Text(Popup + "Fortification/Name"));
        Assert.Equal("card_blue_di", Game.Sprite(Popup + "Fortification/Bg"));
    }

    /// <summary>
    /// Bomb, item 1, costs 30 gold each and the count starts at 1. Two adds give 3 for 90. A fourth
    /// would cost 120 against 100 gold, so HaveNoMoney shows and the count stays 3. One subtract
    /// gives 2 for 60, and buying leaves 40 gold and 2 bombs, saved and shown on the HUD and the
    /// gold counter.
    /// </summary>
    [Fact]
    public void ItemPurchaseSpendsGoldAndSavesTheCount()
    {
        Game.Ready(4, 5, Game.AllGuides);
        int errors = Engine.Errors.Count;
        PlayerSys.Instance.ChangeGold(100);
        const string item = "Fight/CanvasHUD/ReadyItem/Bg/Grid/Item(Clone)";
        Assert.Equal("0", Game.Text(item + "/Num/Text"));

        Game.Click(item);
        Assert.Equal("Bomb", Game.Text(Popup + "Item/Name"));
        Assert.Equal("1", Game.Text(Popup + "Item/Num"));
        Assert.Equal("30", Game.Text(Popup + "Item/Spend/Text"));
        Game.Click(Popup + "Item/AddBtn");
        Game.Click(Popup + "Item/AddBtn");
        Assert.Equal("3", Game.Text(Popup + "Item/Num"));
        Assert.Equal("90", Game.Text(Popup + "Item/Spend/Text"));
        Game.Click(Popup + "Item/AddBtn");
        Assert.True(Game.Shown(Popup + "Item/HaveNoMoney"));
        Assert.Equal("3", Game.Text(Popup + "Item/Num"));
        Game.Click(Popup + "Item/SubBtn");
        Assert.Equal("60", Game.Text(Popup + "Item/Spend/Text"));

        Game.Click(Popup + "Item/SureBuutton");
        Assert.False(Game.Shown("Fight/Canvas/PopupPanel"));
        Assert.Equal(40, PlayerSys.Instance.GetGoldNum());
        Assert.Equal(2, PlayerSys.Instance.GetItemNum(1));
        Assert.Equal(2, Game.ReadSave().DataList[0].Items.Single(i => i.ItemId == 1).ItemNum);
        Assert.Equal("2", Game.Text(item + "/Num/Text"));
        Assert.Equal("40", Game.Text("Global/Canvas/Allmoney/Text"));
        NoNewErrors(errors);
    }

    /// <summary>
    /// Level 2 hides the item grid, because the item slot needs max level 3 or more. With 20 gold,
    /// buying one 30-gold bomb opens the shop and keeps the popup, changing nothing. With 98 bombs,
    /// adding past 1 shows CannotBuy, since 99 is the cap; buying the single bomb reaches 99 and
    /// costs 30 of the 1000 gold.
    /// </summary>
    [Fact]
    public void ItemPurchaseIsLockedBelowLevelThreeNeedsGoldAndStopsAtNinetyNine()
    {
        Game.Ready(2, 2, Game.AllGuides);
        Assert.False(Game.Shown("Fight/CanvasHUD/ReadyItem/Bg/Grid/Item(Clone)"));

        Game.Ready(4, 5, Game.AllGuides);
        PlayerSys.Instance.ChangeGold(20);
        Game.Click("Fight/CanvasHUD/ReadyItem/Bg/Grid/Item(Clone)");
        Game.Click(Popup + "Item/SureBuutton");
        Assert.True(Game.Shown("Global/Canvas/ShopPanel"));
        Assert.True(Game.Shown("Fight/Canvas/PopupPanel"));
        Assert.Equal(0, PlayerSys.Instance.GetItemNum(1));
        Assert.Equal(20, PlayerSys.Instance.GetGoldNum());

        Game.Ready(4, 5, Game.AllGuides);
        PlayerSys.Instance.ChangeGold(1000);
        PlayerSys.Instance.ChangeItemNum(1, 98);
        Game.Click("Fight/CanvasHUD/ReadyItem/Bg/Grid/Item(Clone)");
        Game.Click(Popup + "Item/AddBtn");
        Assert.True(Game.Shown(Popup + "Item/CannotBuy"));
        Assert.Equal("1", Game.Text(Popup + "Item/Num"));
        Game.Click(Popup + "Item/SureBuutton");
        Assert.Equal(99, PlayerSys.Instance.GetItemNum(1));
        Assert.Equal(970, PlayerSys.Instance.GetGoldNum());
    }

    /// <summary>
    /// Level 6 lists two series pages: page 0 holds the equipped group 1, and page 1 holds groups 2
    /// and 3, priced 200 and 300. Buying group 2 with 250 gold leaves 50 and equips it at once.
    /// Group 3's 300 then fails with a Not enough gold notice. Tapping group 1 re-equips it and
    /// saves that choice.
    /// </summary>
    [Fact]
    public void WeaponPanelBuysALockedGroupAndEquipsAnUnlockedOne()
    {
        Game.Ready(6, 5, Game.AllGuides);
        int errors = Engine.Errors.Count;
        PlayerSys.Instance.AddWeaponID(2);
        PlayerSys.Instance.ChangeGold(250);
        Game.Click("Fight/CanvasHUD/Weapon");
        Assert.Equal("Equipped", Game.Text(Pages + "WeaponPage(Clone)[0]/WeaponItem(Clone)/Status/Equiped"));
        Assert.Equal("Hunter guns", Game.Text(Pages + "WeaponPage(Clone)[1]/WeaponItem(Clone)[0]/Name"));
        Assert.Equal("200", Game.Text(Pages + "WeaponPage(Clone)[1]/WeaponItem(Clone)[0]/Status/Price/Price"));
        Assert.Equal("300", Game.Text(Pages + "WeaponPage(Clone)[1]/WeaponItem(Clone)[1]/Status/Price/Price"));

        Game.Click(Pages + "WeaponPage(Clone)[1]/WeaponItem(Clone)[0]/Status");
        Assert.Equal("200", Game.Text("Global/Canvas/BuyPanel/Parent/Price/Price"));
        Game.Click("Global/Canvas/BuyPanel/Parent/SureBuy");
        // Gives the buy panel and the hero's gun swap time to finish before their results are
        // checked.
        Game.Wait(1.2f);
        Assert.False(Game.Shown("Global/Canvas/BuyPanel"));
        Assert.Equal(50, PlayerSys.Instance.GetGoldNum());
        Assert.True(PlayerSys.Instance.GetWeaponLockStatus(2));
        // A bought group is equipped as soon as it is bought, so both Equipped labels flip and the
        // hero holds the new gun.
        Assert.Equal(2, PlayerSys.Instance.GetNowWeaponGroupId());
        Assert.Equal("Equipped", Game.Text(Pages + "WeaponPage(Clone)[1]/WeaponItem(Clone)[0]/Status/Equiped"));
        Assert.Equal("Equip", Game.Text(Pages + "WeaponPage(Clone)[0]/WeaponItem(Clone)/Status/Equiped"));
        Assert.Equal("Shotgun(Clone)", LeftHeroGun());

        Game.Click(Pages + "WeaponPage(Clone)[1]/WeaponItem(Clone)[1]/Status");
        Game.Click("Global/Canvas/BuyPanel/Parent/SureBuy");
        Assert.Equal("Not enough gold", Game.Text("Global/Canvas/BottomShow"));
        Assert.False(PlayerSys.Instance.GetWeaponLockStatus(3));
        Assert.Equal(50, PlayerSys.Instance.GetGoldNum());
        Game.Click("Global/Canvas/BuyPanel/Parent/Cancel");

        // Group 1 is already owned, so tapping its status equips it without the buy panel.
        Game.Click(Pages + "WeaponPage(Clone)[0]/WeaponItem(Clone)/Status");
        Assert.Equal(1, PlayerSys.Instance.GetNowWeaponGroupId());
        Assert.Equal(1, Game.ReadSave().DataList[0].NowWeaponGroupId);
        Assert.Equal("Equipped", Game.Text(Pages + "WeaponPage(Clone)[0]/WeaponItem(Clone)/Status/Equiped"));
        Assert.Equal("Equip", Game.Text(Pages + "WeaponPage(Clone)[1]/WeaponItem(Clone)[0]/Status/Equiped"));
        Assert.Equal("Pistol(Clone)", LeftHeroGun());
        NoNewErrors(errors);
    }

    /// <summary>
    /// With max level 4 and the ChangeWeapon guide not done, the button reads Weapons locked and a
    /// click does not open the panel. With every guide done it opens, holding only one page because
    /// only one weapon series is owned.
    /// </summary>
    [Fact]
    public void WeaponButtonIsLockedUntilASecondSeriesOrTheWeaponGuide()
    {
        GuideSys.GuideType[] allButWeapon = Game.AllGuides.Where(g => g != GuideSys.GuideType.ChangeWeapon).ToArray();
        Game.Ready(3, 4, allButWeapon);
        Assert.Equal("Weapons locked", Game.Text("Fight/CanvasHUD/Weapon/weapon"));
        Game.Click("Fight/CanvasHUD/Weapon");
        Assert.False(Game.Shown("Fight/Canvas/WeaponPanel"));

        Game.Ready(3, 4, Game.AllGuides);
        Assert.Equal("Weapons", Game.Text("Fight/CanvasHUD/Weapon/weapon"));
        Game.Click("Fight/CanvasHUD/Weapon");
        Assert.Single(Game.At("Fight/Canvas/WeaponPanel/PageParent").transform.children_);
    }

    /// <summary>
    /// Play spends one of 5 energy, saves 4, switches to fight status and hides the Ready controls.
    /// Five seconds of play is enough for right-side enemies to appear. Ready with max level 0
    /// never stops on the Ready screen: the fight starts at once and spends the reset record's
    /// energy from 5 to 4.
    /// </summary>
    [Fact]
    public void PlayStartsTheBattleAndSpendsEnergy()
    {
        Game.Ready(3, 5, Game.AllGuides);
        int errors = Engine.Errors.Count;
        Assert.Equal(FightService.Status.Ready, FightService.Instance.FightStatus);
        Assert.Equal("3", Game.Text("Fight/CanvasHUD/Level/level"));
        Assert.Equal("5", Game.Text("Global/Canvas/GameTimes/RemainTimes_"));

        Game.Click("Fight/CanvasHUD/Play");
        Assert.Equal(FightService.Status.Fight, FightService.Instance.FightStatus);
        Assert.Equal(3, FightService.Instance.LastFightLevel);
        Assert.Equal(4, PlayerSys.Instance.GetEnergy());
        Assert.Equal(4, Game.ReadSave().DataList[0].NowPhysical);
        Assert.False(Game.Shown("Fight/CanvasHUD/Play"));
        Assert.False(Game.Shown("Global/Canvas/GameTimes"));
        Assert.False(Game.Shown("Global/Canvas/Allmoney"));
        Assert.True(Game.Shown("Fight/Canvas/Package"));
        Game.Wait(5);
        Assert.NotEmpty(FightService.Instance.RightEnemys);

        Game.Ready(1, 0, Game.AllGuides);
        Assert.Equal(FightService.Status.Fight, FightService.Instance.FightStatus);
        Assert.Equal(4, PlayerSys.Instance.GetEnergy());
        Assert.False(Game.Shown("Fight/CanvasHUD/Play"));
        NoNewErrors(errors);
    }

    [Fact]
    public void PlayWithoutEnergyShowsTheNoEnergyNoticeAndStaysReady()
    {
        Game.Ready(3, 5, Game.AllGuides);
        // Spends energy until ReduceEnergy returns false, leaving 0.
        while (PlayerSys.Instance.ReduceEnergy()) { }
        Game.Click("Fight/CanvasHUD/Play");
        Assert.True(Game.Shown("Global/Canvas/GameTimes/NoEnegyShow"));
        Assert.Equal(FightService.Status.Ready, FightService.Instance.FightStatus);
        Assert.True(Game.Shown("Fight/CanvasHUD/Play"));
        Assert.Equal(0, PlayerSys.Instance.GetEnergy());
    }

    /// <summary>
    /// Level 1 starts at once at max level 0, and the fight is left to run until it is won. The win
    /// pays 30 gold, raises max level to 1 and leaves energy at 5, though starting cost one. The
    /// Play sprite offers the next level. Level 2 is then lost on purpose: no coins, no level gain,
    /// energy stays 4, and the Play sprite switches to retry.
    /// </summary>
    [Fact]
    public void ResultScreenPaysAWinAndOffersRetryAfterALoss()
    {
        Game.Ready(1, 0, Game.AllGuides);
        int errors = Engine.Errors.Count;
        WaitForEndScreen();
        Game.Wait(1);
        Assert.True(Game.Shown("End/Canvas/Win"));
        Assert.False(Game.Shown("End/Canvas/Lose"));
        Assert.Equal("30", Game.Text("End/Canvas/Coin/AllCoin"));
        Assert.True(Game.Shown("End/Canvas/Coin"));
        Assert.Equal("icon_play", Game.Sprite("End/Canvas/Play/Image"));
        Assert.False(Game.Shown("End/Canvas/UnLockInfo"));
        Assert.Equal(30, PlayerSys.Instance.GetGoldNum());
        Assert.Equal(1, PlayerSys.Instance.GetMaxLevel());
        Assert.Equal(5, PlayerSys.Instance.GetEnergy());
        Assert.Equal(1, Game.ReadSave().DataList[0].MaxLevel);

        // Max level 1 still skips the Ready screen, so level 2 starts at once.
        Game.Click("End/Canvas/Play");
        Game.Wait(1);
        Assert.Equal(2, FightService.Instance.NowLevel.ID);
        Assert.Equal(FightService.Status.Fight, FightService.Instance.FightStatus);
        // Drains the left hero's health so the level-2 fight ends in a loss.
        FightService.Instance.Rolegroup.LeftRole.ChangeHp(-1000);
        WaitForEndScreen();
        Assert.True(Game.Shown("End/Canvas/Lose"));
        Assert.False(Game.Shown("End/Canvas/Win"));
        Assert.False(Game.Shown("End/Canvas/Coin"));
        Assert.Equal("icon_again", Game.Sprite("End/Canvas/Play/Image"));
        Assert.Equal(30, PlayerSys.Instance.GetGoldNum());
        Assert.Equal(1, PlayerSys.Instance.GetMaxLevel());
        Assert.Equal(4, PlayerSys.Instance.GetEnergy());

        // Retry after the loss reloads the Fight scene on the same level 2.
        Game.Click("End/Canvas/Play");
        Game.Wait(0.2f);
        Assert.Equal(2, FightService.Instance.NowLevel.ID);
        Assert.True(Game.Shown("Fight"));
        NoNewErrors(errors);
    }

    /// <summary>
    /// Each row starts a record whose max level is one below the level and ends that level with a
    /// win. First clears add package entries 11 for level 2, 16 for 4 and 6 for 6, one bomb for
    /// level 3 and a second weapon series for level 5. The matching card shows on the unlock panel
    /// until Close hides it.
    /// </summary>
    [Theory]
    [InlineData(2, "Fortification/Bg", "card_yellow_di", new[] { 1, 11 }, 0, 1)]
    [InlineData(3, "Item/Icon", "bomb", new[] { 1 }, 1, 1)]
    [InlineData(4, "Fortification/Bg", "card_blue_di", new[] { 1, 16 }, 0, 1)]
    [InlineData(5, "Weapon/WeaponItem/Left", "Shotgun", new[] { 1 }, 0, 2)]
    [InlineData(6, "Fortification/Bg", "card_read_di", new[] { 1, 6 }, 0, 1)]
    public void FirstClearShowsTheUnlockedCard(int level, string card, string sprite, int[] package, int bombs, int series)
    {
        Game.Fresh();
        PlayerSys.Instance.SetMaxLevel(level - 1);
        EndBattle(level, victory: true);
        Assert.True(Game.Shown(Unlock + "Pic/" + card));
        Assert.Equal(sprite, Game.Sprite(Unlock + "Pic/" + card));
        Assert.Equal(level, PlayerSys.Instance.GetMaxLevel());
        Assert.Equal(package, Game.ReadSave().DataList[0].Pakage);
        Assert.Equal(bombs, PlayerSys.Instance.GetItemNum(1));
        Assert.Equal(series, PlayerSys.Instance.GetWeaponSeriesList().Count);

        Game.Click(Unlock + "Close");
        Assert.False(Game.Shown("End/Canvas/UnLockInfo"));
    }

    /// <summary>
    /// Winning level 2 at max level 2 pays 30 gold, but max level, package and unlock card stay
    /// unchanged. Full energy stays at 5. Level 20 pays 50 more (30 to 80). There is no level after
    /// it, so Play leaves the End screen up with the last fight still 20, while Home returns to
    /// Start.
    /// </summary>
    [Fact]
    public void ReplayingAClearedLevelPaysCoinsButUnlocksNothing()
    {
        Game.Fresh();
        PlayerSys.Instance.SetMaxLevel(2);
        EndBattle(2, victory: true);
        Assert.Equal(30, PlayerSys.Instance.GetGoldNum());
        Assert.Equal(5, PlayerSys.Instance.GetEnergy());
        Assert.Equal(2, PlayerSys.Instance.GetMaxLevel());
        Assert.Equal(new[] { 1 }, PlayerSys.Instance.GetPackage());
        Assert.False(Game.Shown("End/Canvas/UnLockInfo"));

        // On the last level, play has no next level to go to.
        PlayerSys.Instance.SetMaxLevel(20);
        EndBattle(20, victory: true);
        Assert.Equal(80, PlayerSys.Instance.GetGoldNum());
        Assert.Equal(5, PlayerSys.Instance.GetEnergy());
        Game.Click("End/Canvas/Play");
        Game.Wait(0.2f);
        Assert.True(Game.Shown("End"));
        Assert.Equal(20, FightService.Instance.LastFightLevel);

        Game.Click("End/Canvas/Home");
        Game.Wait(0.2f);
        Assert.True(Game.Shown("Start"));
        Assert.False(Game.Shown("End"));
    }

    /// <summary>
    /// The count is taken before Ready because Ready at max level 0 starts level 1 and logs its
    /// begin event at once. Only level events are kept. A win then a loss must log begin, completed
    /// and reward (amount 30 with its label) for level 1, then begin and failed for level 2, in
    /// that order.
    /// </summary>
    [Fact]
    public void LevelBeginResultAndRewardReachAnalytics()
    {
        int before = TalkingDataGA.Events.Count;
        Game.Ready(1, 0, Game.AllGuides);
        WaitForEndScreen();
        Game.Click("End/Canvas/Play");
        Game.Wait(1);
        FightService.Instance.Rolegroup.LeftRole.ChangeHp(-1000);
        WaitForEndScreen();

        string[] levelEvents = TalkingDataGA.Events.Skip(before)
            .Where(e => e.StartsWith("OnBegin") || e.StartsWith("OnCompleted") || e.StartsWith("OnFailed") || e.StartsWith("OnReward")).ToArray();
        Assert.Equal(new[] { "OnBegin 1", "OnCompleted 1", "OnReward 30 过关奖励", "OnBegin 2", "OnFailed 2 未通关" }, levelEvents);
    }

    /// <summary>Ends the battle as the fight would: records the result and loads the result screen.</summary>
    static void EndBattle(int level, bool victory)
    {
        // The End scene reads the last level and result as it starts up, so both must be set
        // before the scene change.
        FightService.Instance.LastFightLevel = level;
        FightService.Instance.LastFightIsVictory = victory;
        SceneControl.ChangeScene(SceneControl.SceneStatus.End);
        // Waits for the result screen's start-up to pay out and to show its panels.
        Game.Wait(1.2f);
    }

    static void WaitForEndScreen()
    {
        // Polls every 0.5 s for at most 120 tries, so a fight gets 60 s of simulated time to end.
        for (int i = 0; i < 120 && !Game.Shown("End"); i++) Game.Wait(0.5f);
        Assert.True(Game.Shown("End"), "no result screen within 60 s");
        // Lets the result screen finish starting before the caller reads it.
        Game.Wait(0.2f);
    }

    /// <summary>
    /// Single fails if the old gun was not removed when another group was equipped, or if no gun is
    /// mounted.
    /// </summary>
    static string LeftHeroGun() =>
        Game.At("Fight/2D/LeftPlayer/Hero1(Clone)/root/bone_spine/bone_armR/bone_arm02R/GunPos").transform.children_.Single().name;

    /// <summary>
    /// Joins only the errors logged after before, so an empty string means none, and on failure the
    /// message lists them all.
    /// </summary>
    static void NoNewErrors(int before) => Assert.Equal("", string.Join("\n", Engine.Errors.Skip(before)));
}

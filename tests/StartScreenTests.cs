/*
 * Checks the start screen from boot onwards: the loaded config and save, language choice, the
 * phonograph music switch, the about panel, paging through level select, the coin and VIP shops,
 * the back key, the gold shop panels and the analytics events purchases send. Each test starts
 * from Game.Fresh and reads state through scene paths or PlayerSys. Paid coin purchases go through
 * BuyPaid, which answers paid only around a single click, so other clicks in the same test stay
 * unpaid. RunGameInitializer reruns the boot initializer with the config folder pointed elsewhere,
 * so only the language choice is redone.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartScreenTests
{
    const string Panel = "Start/Canvas/LevelSelectPanel";
    const string Page = Panel + "/PagePos/LevelPage(Clone)";
    /// <summary>
    /// The "[1]" index picks the second sibling with the same name, here the second page of tiles.
    /// </summary>
    const string SecondPage = Panel + "/PagePos/LevelPage(Clone)[1]";
    const string Shop = "Global/Canvas/ShopPanel";
    const string Grid = Shop + "/Bg/Grid";
    const string Vip = Shop + "/Vip";
    const string Notice = "Global/Canvas/BottomShow";

    [Fact]
    public void BootLoadsTheConfigAndTheSaveAndBuildsTheStartScreen()
    {
        Game.Fresh();
        Slider bar = Game.At("Global/Canvas/ProgressBar").components_.OfType<Slider>().First();
        // A full, hidden progress bar shows that boot has finished loading.
        Assert.Equal(1f, bar.value);
        Assert.False(bar.gameObject.activeSelf);
        // The level table from the config holds 20 levels, which makes two pages of ten.
        Assert.Equal(20, GlobalConfig.GetLevelCount());
        Assert.True(File.Exists(Game.SaveFile));

        foreach (string button in new[] { "WorldCanvas/LevelButton", "WorldCanvas/BuyButton", "WorldCanvas/Vip", "Canvas/AboutButton" })
            Assert.True(Game.Shown("Start/" + button), button);
        Assert.False(Game.Shown("Start/Canvas/AboutPanel"));
        Assert.False(Game.Shown("Global/Canvas/GameTimes"));
        // The left hero's animator is in its "standard" state, and each hero holds its own gun
        // below.
        Assert.Equal("standard", Game.AnimatorState("Start/2D/Roles/LeftRole/Hero1(Clone)"));
        Assert.True(Game.Shown("Start/2D/Roles/LeftRole/Hero1(Clone)/root/bone_spine/bone_armR/bone_arm02R/GunPos/Pistol(Clone)"));
        Assert.True(Game.Shown("Start/2D/Roles/RightRole/Hero2(Clone)/root/bone_spine/bone_armR/bone_arm02R/GunPos/Rifle(Clone)"));
    }

    [Fact]
    public void LanguageIsTheSavedOneElseTheSystemOneAndUnknownTextsShowAFace()
    {
        Game.Fresh();
        // Bundle 1's description is shown in English, the language a fresh game starts with.
        Global.Instance.BombPanel.ShowBuyBombPanel(1);
        string info = "Global/Canvas/BuyBombPanel/ItemInfo";
        Assert.Equal("A bundle of bombs. Each one hits every enemy on the screen.", Game.Text(info));
        try
        {
            // A saved language wins over the system language: Simplified is saved and Traditional
            // is the system one, and the text comes out Simplified.
            Application.systemLanguage = SystemLanguage.ChineseTraditional;
            PlayerSys.Instance.CurLanguage = SystemLanguage.ChineseSimplified;
            RunGameInitializer();
            Assert.Equal(SystemLanguage.ChineseSimplified, LocalizationManager.Instance.CurLanguage);
            Assert.Equal("一组炸弹，每个都能伤害屏幕上的所有敌人。", Game.Text(info));

            // With Unknown saved, the system language, Traditional Chinese, is used.
            PlayerSys.Instance.CurLanguage = SystemLanguage.Unknown;
            RunGameInitializer();
            Assert.Equal("一組炸彈，每個都能傷害螢幕上的所有敵人。", Game.Text(info));
        }
        finally
        {
            // Both the system and the current language go back to English, so later tests see
            // English text.
            Application.systemLanguage = SystemLanguage.English;
            LocalizationManager.Instance.CurLanguage = SystemLanguage.English;
        }
        // A dialog id with no text shows the "^_^" face on the bottom notice.
        Global.Instance.ShowDialog(404);
        Assert.Equal("^_^", Game.Text(Notice));
    }

    [Fact]
    public void PhonographSwitchesMusicAndNotesOffAndOnAndSavesTheSetting()
    {
        Game.Fresh();
        string phonograph = "Start/WorldCanvas/Phonograph/Phonograph_Prop";
        ParticleSystem notes = Game.At("Start/WorldCanvas/Phonograph/MusicNote").components_.OfType<ParticleSystem>().First();
        AudioSource music = Game.At("Global/Canvas/Audio").components_.OfType<AudioSource>().First();
        // 1.5 seconds gives the music and the note particles time to start before they are
        // checked.
        Game.Wait(1.5f);
        // The values are compared as one tuple: the On animation, notes emitting, music playing
        // and the "Login" clip.
        Assert.Equal(("Phonograph_On", true, true, "Login"), (Game.AnimatorState(phonograph), notes.emitting_, music.isPlaying, music.clip.name));

        Game.Click(phonograph);
        Game.Wait(1.5f);
        Assert.Equal(("Phonograph_Off", false, false), (Game.AnimatorState(phonograph), notes.emitting_, music.isPlaying));
        Assert.False(PlayerSys.Instance.IsPlayMusic());
        // Switching off is saved immediately, not only kept in PlayerSys.
        Assert.False(Game.ReadSave().DataList[0].IsPlayMusic);

        Game.Click(phonograph);
        Game.Wait(1.5f);
        // Switched back on, the music plays at full volume, 1.
        Assert.Equal(("Phonograph_On", true, true, 1f), (Game.AnimatorState(phonograph), notes.emitting_, music.isPlaying, music.volume));
        Assert.True(Game.ReadSave().DataList[0].IsPlayMusic);
    }

    [Fact]
    public void AboutPanelOpensAndCloses()
    {
        Game.Fresh();
        Game.Click("Start/Canvas/AboutButton");
        Assert.True(Game.Shown("Start/Canvas/AboutPanel"));
        Game.Click("Start/Canvas/AboutPanel/CloseBtn");
        Assert.False(Game.Shown("Start/Canvas/AboutPanel"));
    }

    [Fact]
    public void LevelSelectShowsPagesOfTenWithClearedNextAndLockedTilesAndStartsAnOpenLevel()
    {
        Game.Fresh();
        // With max level 3, tiles 1 to 3 are cleared (flower), tile 4 is the next one (knife) and
        // tile 5 is locked.
        PlayerSys.Instance.SetMaxLevel(3);
        Game.Click("Start/WorldCanvas/LevelButton");
        Assert.True(Game.Shown(Panel));
        Assert.Equal(("1", "UnLock", true, false), Tile(Page + "/0"));
        Assert.Equal(("4", "UnLock", false, true), Tile(Page + "/3"));
        Assert.Equal(("5", "Lock", false, false), Tile(Page + "/4"));

        // NextBtn slides the first page out to the left and the second page in from the right.
        Game.Click(Panel + "/NextBtn");
        Game.Wait(0.5f);
        Assert.Equal(("11", "Lock", false, false), Tile(SecondPage + "/0"));
        // The last tile on the second page is level 20.
        Assert.Equal("20", Game.Text(SecondPage + "/9/Level/Text"));
        Assert.Equal(("MidToLeft", "RightToMid"), (Game.AnimatorState(Page), Game.AnimatorState(SecondPage)));
        // This PreBtn press, half a second after the slide began, changes nothing: the page index
        // stays 1.
        Game.Click(Panel + "/PreBtn");
        Assert.Equal(1, StartSceneUI.Instance.LevelPanel_.SelectPageIndex);

        Game.Wait(0.6f);
        // After the slide has settled, NextBtn on the second and last page is ignored: the
        // animations and index stay as they were.
        Game.Click(Panel + "/NextBtn");
        Assert.Equal(("MidToLeft", "RightToMid", 1), (Game.AnimatorState(Page), Game.AnimatorState(SecondPage), StartSceneUI.Instance.LevelPanel_.SelectPageIndex));
        // PreBtn now slides back to page 0, with both pages playing the reverse animations.
        Game.Click(Panel + "/PreBtn");
        Game.Wait(0.5f);
        Assert.Equal(0, StartSceneUI.Instance.LevelPanel_.SelectPageIndex);
        Assert.Equal(("LeftToMid", "MidToRight"), (Game.AnimatorState(Page), Game.AnimatorState(SecondPage)));
        Assert.Equal(("1", "UnLock", true, false), Tile(Page + "/0"));

        // A locked tile plays its Mask animation and the game stays on the Start scene.
        Game.Click(Page + "/4");
        Assert.Equal("Mask", Game.AnimatorState(Page + "/4/Mask"));
        Assert.NotNull(Game.At("Start"));

        Game.Click(Page + "/3");
        Assert.NotNull(Game.At("Fight"));
        // The open next tile enters the fight for its level, 4.
        Assert.Equal(4, FightService.Instance.NowLevel.ID);
    }

    [Fact]
    public void CoinShopListsSixPacksAndOnlyAPaidPurchaseCreditsCoinsRechargeAndUnlimitedEnergy()
    {
        Game.Fresh();
        Game.Click("Start/WorldCanvas/LevelButton");
        Game.Click("Start/WorldCanvas/BuyButton");
        Assert.True(Game.Shown(Grid));
        // Six packs, in this order of coin amounts.
        Assert.Equal(new[] { "60", "130", "350", "600", "850", "1700" }, Enumerable.Range(0, 6).Select(i => Game.Text($"{Grid}/CoinItem(Clone)[{i}]/Rmb")));
        Assert.Equal(new[] { "a6", "a128" }, new[] { Game.Text(Grid + "/CoinItem(Clone)/Price"), Game.Text(Grid + "/CoinItem(Clone)[5]/Price") });

        // Without a paid answer nothing is credited, and energy still shows the plain 5.
        Game.Click(Grid + "/CoinItem(Clone)");
        Game.Wait(0.2f);
        Assert.Equal((0, 0), (PlayerSys.Instance.GetGoldNum(), PlayerSys.Instance.GetAllChargeCoinNum()));
        Assert.Equal("5", Game.Text("Global/Canvas/GameTimes/RemainTimes_"));

        // The third pack adds 350 to both gold and the recharge total, and energy shows "OK" in
        // place of a number.
        BuyPaid(Grid + "/CoinItem(Clone)[2]");
        Assert.Equal((350, 350), (PlayerSys.Instance.GetGoldNum(), PlayerSys.Instance.GetAllChargeCoinNum()));
        Assert.Equal("350", Game.Text("Global/Canvas/Allmoney/Text"));
        Assert.Equal("OK", Game.Text("Global/Canvas/GameTimes/RemainTimes_"));
        Assert.Equal((350, 350), (Game.ReadSave().DataList[0].Gold, Game.ReadSave().DataList[0].AllRechargeCoin));
    }

    [Fact]
    public void VipPanelListsTiersShowsProgressAndGoesToTheShop()
    {
        Game.Fresh();
        // 40 recharged coins stay below the first tier.
        PlayerSys.Instance.AddChargeCoinNum(40);
        Game.Click("Start/WorldCanvas/Vip");
        Assert.True(Game.Shown(Vip));
        Assert.Equal(new[] { "+5%", "+10%", "+15%", "+20%", "+30%" }, Enumerable.Range(1, 5).Select(i => Game.Text($"{Vip}/VipItem/VipItem{i}/Weapon/Add")));
        // The bomb bonus appears only from tier 3, and the diamond bonus only at tier 5.
        Assert.Equal(new[] { false, false, true, true, true }, Enumerable.Range(1, 5).Select(i => Game.Shown($"{Vip}/VipItem/VipItem{i}/Bomb")));
        Assert.Equal(new[] { "+2", "+3", "+5" }, Enumerable.Range(3, 3).Select(i => Game.Text($"{Vip}/VipItem/VipItem{i}/Bomb/Add")));
        Assert.Equal(new[] { false, false, false, false, true }, Enumerable.Range(1, 5).Select(i => Game.Shown($"{Vip}/VipItem/VipItem{i}/Diamond")));
        Assert.Equal("500", Game.Text(Vip + "/VipItem/VipItem5/Diamond/Add"));
        Assert.DoesNotContain(Enumerable.Range(1, 5), i => Game.Shown($"{Vip}/VipItem/VipItem{i}/HaveBuy"));
        // The progress bar shows 40 of the 60 needed for VIP1.
        Assert.Equal(("40", "60"), (Game.Text(Vip + "/Slider/Diamond/CurrentDia"), Game.Text(Vip + "/Slider/Diamond/NextDia")));
        Assert.Equal(("Vip0", "Vip1"), (Game.Sprite(Vip + "/Slider/CurrentLevel/Num"), Game.Sprite(Vip + "/Slider/NextLevel/Num")));

        // GoShopBtn closes the VIP panel and opens the coin shop together with the money display.
        Game.Click(Vip + "/GoShopBtn");
        Assert.False(Game.Shown(Vip));
        Assert.True(Game.Shown(Grid));
        Assert.True(Game.Shown("Global/Canvas/Allmoney"));
    }

    [Fact]
    public void ARechargeReachingATierRaisesTheVipLevelOnThePanelAndTheWeaponBonus()
    {
        Game.Fresh();
        Game.Click("Start/WorldCanvas/BuyButton");
        // The first pack's 60 coins reach the 60 threshold of VIP1, and the new level is saved.
        BuyPaid(Grid + "/CoinItem(Clone)");
        Assert.Equal(1, Game.ReadSave().DataList[0].VIPLevel);

        Game.Click("Start/WorldCanvas/Vip");
        Assert.Equal(("Vip1", "Vip2"), (Game.Sprite(Vip + "/Slider/CurrentLevel/Num"), Game.Sprite(Vip + "/Slider/NextLevel/Num")));
        // From 60 the next tier is at 190.
        Assert.Equal(("60", "190"), (Game.Text(Vip + "/Slider/Diamond/CurrentDia"), Game.Text(Vip + "/Slider/Diamond/NextDia")));
        Weapon weapon = new Weapon(Def.Direction.Left);
        // VIP1 adds 5%: the attack power times 1.05, cut to an int.
        Assert.Equal((int)(weapon.WeaponInfo.AttackPower * 1.05f), weapon.VipAttackPower);
    }

    [Fact]
    public void BackKeyShowsTheExitNoticeWhichFadesAndASecondPressWhileItShowsQuits()
    {
        Game.Fresh();
        Text notice = Game.At("Global/Canvas/EscapeText").components_.OfType<Text>().First();
        try
        {
            // GameHost.Run returns true while the game keeps running and false once a quit has
            // been requested.
            Assert.True(GameHost.Run("key escape", TextWriter.Null));
            Game.Wait(0.1f);
            Assert.True(notice.gameObject.activeInHierarchy && notice.color.a > 0.9f);
            // Two seconds later the notice has fully faded to alpha 0.
            Game.Wait(2);
            Assert.Equal(0, notice.color.a);
            // Faded out, the next press shows the notice again instead of quitting.
            Assert.True(GameHost.Run("key escape", TextWriter.Null));
            Game.Wait(0.5f);
            // A second press within half a second, while the notice is still visible, quits.
            Assert.False(GameHost.Run("key escape", TextWriter.Null));
        }
        finally
        {
            // The quit flag is cleared so the tests that follow are not treated as quitting.
            Engine.QuitRequested = false;
        }
    }

    [Fact]
    public void GoldShopPanelsBuyABombBundleAndAWeaponOnlyWithEnoughGold()
    {
        Game.Fresh();
        Game.Wait(1); // a notice asked for in the game's first second never shows (Global.ShowDialog casts its start time to int)
        string bomb = "Global/Canvas/BuyBombPanel", weapon = "Global/Canvas/BuyWeaponPanel";
        Global.Instance.BombPanel.ShowBuyBombPanel(2);
        // Bundle 2 is 10 bombs for 220 gold.
        Assert.Equal(("10", "220"), (Game.Text(bomb + "/Num"), Game.Text(bomb + "/Spend/Text")));
        Game.Click(bomb + "/SureBuutton");
        // With 0 gold the purchase is refused and its panel stays open.
        AssertNotEnoughGoldShown();
        Assert.True(Game.Shown(bomb));
        PlayerSys.Instance.ChangeGold(300);
        Game.Click(bomb + "/SureBuutton");
        Assert.False(Game.Shown(bomb));
        // 300 - 220 leaves 80 gold, and item 1 now numbers 10.
        Assert.Equal((80, 10), (PlayerSys.Instance.GetGoldNum(), PlayerSys.Instance.GetItemNum(1)));

        Global.Instance.BuyWeapon.ShowBuyWeaponPanel(3);
        Assert.Equal("300", Game.Text(weapon + "/Spend/Text"));
        Assert.Equal(("BrassKnuckles", "GoldGun"), (Game.Sprite(weapon + "/WeaponItem/Left"), Game.Sprite(weapon + "/WeaponItem/Right")));
        Game.Click(weapon + "/SureBuutton");
        AssertNotEnoughGoldShown();
        Assert.False(PlayerSys.Instance.GetWeaponLockStatus(3));
        // 80 + 220 = 300, exactly the weapon's price, so buying it leaves 0.
        PlayerSys.Instance.ChangeGold(220);
        Game.Click(weapon + "/SureBuutton");
        Assert.False(Game.Shown(weapon));
        // The bought weapon is unlocked and also becomes the current weapon group.
        Assert.Equal((0, true, 3), (PlayerSys.Instance.GetGoldNum(), PlayerSys.Instance.GetWeaponLockStatus(3), PlayerSys.Instance.GetNowWeaponGroupId()));
    }

    [Fact]
    public void EveryPurchaseReachesTheAnalytics()
    {
        Game.Fresh();
        // 370 covers the three gold purchases below: 50 for energy, 120 for bomb bundle 1 and 200
        // for weapon 2.
        PlayerSys.Instance.ChangeGold(370);
        // Only events added after this count are checked, so events from earlier tests don't
        // count.
        int before = TalkingDataGA.Events.Count;
        Game.Click("Start/WorldCanvas/LevelButton");
        Game.Click("Global/Canvas/GameTimes/AddEnergy");
        Game.Click("Global/Canvas/BuyPanel/Parent/SureBuy");
        Global.Instance.BombPanel.ShowBuyBombPanel(1);
        Game.Click("Global/Canvas/BuyBombPanel/SureBuutton");
        Global.Instance.BuyWeapon.ShowBuyWeaponPanel(2);
        Game.Click("Global/Canvas/BuyWeaponPanel/SureBuutton");
        Game.Click("Start/WorldCanvas/BuyButton");
        // An unpaid click still sends a charge request but no success.
        Game.Click(Grid + "/CoinItem(Clone)");
        BuyPaid(Grid + "/CoinItem(Clone)[1]");

        string[] events = TalkingDataGA.Events.Skip(before).ToArray();
        Assert.Contains("OnPurchase 购买体力 5 10", events);
        Assert.Contains("OnPurchase 商城购买炸弹:5个 1 120", events);
        Assert.Contains("OnPurchase 购买武器：2 1 200", events);
        // Each pack sends one charge request, whose text ends with the pack's code, price,
        // currency and coin amount.
        Assert.Single(events, e => e.StartsWith("OnChargeRequest ") && e.EndsWith(" lajoin000077 6 CNY 60 辣椒内购"));
        Assert.Single(events, e => e.StartsWith("OnChargeRequest ") && e.EndsWith(" lajoin000078 12 CNY 130 辣椒内购"));
        Assert.Single(events, e => e.StartsWith("OnChargeSuccess "));
        // Only the paid purchase of the second pack, 130 coins, brings a success and a reward
        // event.
        Assert.Contains("OnReward 130 充值", events);
    }

    /// <summary>
    /// Reads one level tile: its number, its background sprite, and whether the flower and the
    /// knife are visible.
    /// </summary>
    private static (string Number, string Sprite, bool Flower, bool Knife) Tile(string path) =>
        (Game.Text(path + "/Level/Text"), Game.Sprite(path + "/Pic"), Game.Shown(path + "/Flower"), Game.Shown(path + "/knife"));

    /// <summary>Buys the coin pack with the payment stand-in answering paid for this purchase only.</summary>
    private static void BuyPaid(string coinItem)
    {
        // The finally block turns the paid answer off again even if the click throws, so later
        // clicks stay unpaid.
        PaymentActivity.AnswerPaid(true);
        try
        {
            Game.Click(coinItem);
            Game.Wait(0.2f);
        }
        finally
        {
            PaymentActivity.AnswerPaid(false);
        }
    }

    private static void AssertNotEnoughGoldShown()
    {
        // The first Text component found on the bottom notice holds its message.
        Text notice = Game.At(Notice).components_.OfType<Text>().First();
        Assert.True(notice.gameObject.activeInHierarchy);
        Assert.Equal("Not enough gold", notice.text);
        // A notice fades out over two seconds; a nearly opaque one was just shown.
        Assert.True(notice.color.a > 0.95f);
    }

    private static void RunGameInitializer()
    {
        // The boot's initializer again; the config it would reload is kept away, as its tables are loaded once.
        string assets = Application.streamingAssetsPath;
        Application.streamingAssetsPath = Path.Combine(Game.SaveFolder, "no-config");
        try
        {
            // Adding the component starts the initializer, and the one-second wait lets it finish.
            new GameObject("Initializer").AddComponent<GameInitializer>();
            Game.Wait(1);
        }
        finally
        {
            Application.streamingAssetsPath = assets;
        }
    }

}

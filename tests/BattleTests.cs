/*
 * Drives whole battles through a scripted host and checks the game's rules end to end. Play
 * readies a level and presses Play. Each test then advances game time with Game.Wait or
 * Game.WaitUntil, taps screen halves or world points, and clicks interface objects by their paths.
 * It asserts on the fight and build services, the heroes, the enemies and the texts shown. The
 * helpers at the top only read state or forward input, so each test depends on the order of its
 * own waits and clicks. The timings and numbers asserted are the level, weapon and trap data as
 * the tests expect them, for example a first wave at 3 s and a wall costing 50 and taking 2 s. On
 * disposal each test instance also checks that the engine logged no new error.
 */
using System;
using System.Linq;
using GameDef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : IDisposable
{
    /// <summary>
    /// Read when xUnit constructs the class, which it does once per test, so Dispose sees only the
    /// errors logged during that one test.
    /// </summary>
    readonly int errorsBefore_ = Engine.Errors.Count;

    /// <summary>No exception may be logged by the engine during a battle.</summary>
    public void Dispose() => Assert.True(Engine.Errors.Count == errorsBefore_, string.Join("\n", Engine.Errors.Skip(errorsBefore_)));

    static FightService Battle => FightService.Instance;
    static BuildService Build => BuildService.Instance;
    /// <summary>
    /// Left and right name where the heroes stand, not where they face: a tap on the left half can
    /// turn the right hero to face left.
    /// </summary>
    static Role LeftHero => Battle.Rolegroup.LeftRole;
    static Role RightHero => Battle.Rolegroup.RightRole;
    /// <summary>
    /// Path of a side's fortification card by its place in the package. In these tests card 0 is
    /// the wall, 1 the peg, 2 the stone and 3 the seaweed.
    /// </summary>
    static string Card(string side, int index) => $"Fight/Canvas/Package/{side}Package/FortificationItem(Clone)[{index}]";
    /// <summary>
    /// The item button whose count tracks item 1; the bomb tests set that count with ChangeItemNum
    /// before Play.
    /// </summary>
    const string Bomb = "Fight/Canvas/ItemPanel/Bg/Grid/Item(Clone)";

    /// <summary>
    /// beforePlay runs after the level is readied but before the Play click, so unlocked traps,
    /// weapons or items are in place when the battle starts.
    /// </summary>
    static void Play(int level, int maxLevel, Action beforePlay = null)
    {
        Game.Ready(level, maxLevel, Game.AllGuides);
        beforePlay?.Invoke();
        Game.Click("Fight/CanvasHUD/Play");
    }

    static void UnlockTraps()
    {
        // The trap tests call this before Play so that the peg, stone and seaweed cards can be
        // placed.
        foreach (FortificationType type in new[] { FortificationType.Peg, FortificationType.Stone, FortificationType.Seaweed })
            PlayerSys.Instance.UnlockFortification(type);
    }

    /// <summary>
    /// Both taps share y 360 and differ only in x, so only the half of the screen that is hit
    /// matters.
    /// </summary>
    static void TapLeftHalf() => GameHost.Tap(320, 360);
    static void TapRightHalf() => GameHost.Tap(960, 360);

    /// <summary>Taps the screen where the world point shows.</summary>
    /// <summary>The bottom dialog's text while it is freshly shown, else null.</summary>
    static string Dialog()
    {
        // Reads the first Text on the bottom dialog. A hidden object, or a colour alpha of 0.9 or
        // less, counts as no dialog, so an old message is not read as a new one.
        Text text = Game.At("Global/Canvas/BottomShow").components_.OfType<Text>().First();
        return text.gameObject.activeInHierarchy && text.color.a > 0.9f ? text.text : null;
    }

    static float X(Enemy enemy) => enemy.EnemyGameobject.transform.position.x;
    static float Y(Role hero) => hero.PlayerGameObject.transform.position.y;
    /// <summary>
    /// Counts direct children whose own active flag is set; inactive children and deeper objects
    /// are left out.
    /// </summary>
    static int ActiveChildren(string path) => Game.At(path).transform.children_.Count(c => c.gameObject.activeSelf);

    [Fact]
    public void WavesWalkInStopWithinReachOfTheHeroOrWallAndShootIt()
    {
        Play(4, 4);
        // 3.1 s is just past the 3 s at which the tests expect the first wave.
        Game.Wait(3.1f);
        Enemy[] grunts = Battle.LeftEnemys.ToArray();
        Assert.Equal(2, grunts.Length);
        Assert.Equal(2, ActiveChildren("Fight/2D/Enemy/Army/Left"));
        Assert.Empty(Battle.RightEnemys);
        // The first grunt has moved at most 0.1 from x -8 since it spawned. The second can be
        // anywhere from level with it to about 3 units further out.
        Assert.InRange(X(grunts[0]), -8, -7.9f);
        Assert.InRange(X(grunts[1]), -11.1f, X(grunts[0]));

        TapRightHalf(); // both heroes face right: nobody shoots the left side
        Game.Wait(10);
        Assert.Equal(2, Battle.RightEnemys.Count);
        Assert.Equal(2, ActiveChildren("Fight/2D/Enemy/Army/Right"));
        // Each side group counts as one wave, so once the right group has come the counter reads
        // 2/2.
        Assert.Equal("2/2", Game.Text("Fight/Canvas/Wave/Wave"));

        Game.WaitUntil(() => grunts.All(g => g.EnemyStateMachine.CurrentState == StrikeState.Instance), 12);
        Game.Wait(2);
        // Both grunts end in the same narrow band short of the hero, whatever their spawn gap.
        Assert.All(grunts, g => Assert.InRange(X(g), -1.75f, -1.72f));
        Assert.True(LeftHero.PlayerNowHp < 100);
        // Each hit takes a multiple of 5 from the hero's 100.
        Assert.Equal(0, LeftHero.PlayerNowHp % 5);

        // a wall at x -0.6 is the nearest fortification now: the grunts step up to within 1 of it
        Game.Click(Card("Left", 0));
        // 2.5 s covers the wall's 2 s build and the grunts' step forward.
        Game.Wait(2.5f);
        Assert.All(grunts, g => Assert.InRange(X(g), -1.6f, -1.57f));
        float hp = LeftHero.PlayerNowHp;
        Game.Wait(2);
        // The hero's HP must still fall after the wall stands.
        Assert.True(LeftHero.PlayerNowHp < hp);
    }

    [Fact]
    public void ARunnerAtTheFrontWallStrikesTheWallAndNotTheHeroBehindIt()
    {
        Play(4, 4);
        // The right wall is clicked at once, so it stands in front of the right hero before the
        // runner arrives.
        Game.Click(Card("Right", 0));
        TapLeftHalf(); // nobody shoots the right side
        Game.WaitUntil(() => Battle.RightEnemys.Count == 2, 15);
        // Exactly one of the right group must be a Runner; Single throws otherwise.
        Enemy runner = Battle.RightEnemys.Single(e => e.EnemyInfo.EnemyResourceID == "Runner");
        Game.WaitUntil(() => runner.EnemyStateMachine.CurrentState == StrikeState.Instance, 12);
        Fortification wall = Build.RightFortificationList.Peek();
        float heroHp = RightHero.PlayerNowHp;
        int wallHp = wall.NowHP, strikes = 0;
        // Over 90 frames, each change in the wall's HP must be exactly one runner hit, and there
        // must be two or three of them.
        for (int frame = 0; frame < 90; frame++)
        {
            Game.Wait(GameHost.Step);
            if (wall.NowHP == wallHp) continue;
            Assert.Equal(wallHp - runner.EnemyInfo.AttackPower, wall.NowHP);
            wallHp = wall.NowHP;
            strikes++;
        }
        Assert.InRange(strikes, 2, 3);
        // The hero behind the wall takes no damage.
        Assert.Equal(heroHp, RightHero.PlayerNowHp);
    }

    [Fact]
    public void HeroesShootTheNearestEnemyInRangeAndItsGoldAddsToTheResource()
    {
        // Level 8 sends a single flyer on the right in its first wave.
        Play(8, 8);
        Game.Wait(3.1f);
        Enemy flyer = Battle.RightEnemys.Single();
        Game.WaitUntil(() => flyer.NowHP < 50, 10);
        // One shot takes 20, so the flyer drops from 50 to 30.
        Assert.Equal(30, flyer.NowHP);
        Assert.True(flyer.GetDistance(Def.Direction.Right) < 5);
        // The right hero is in its attack animation while the flyer is within 5 units.
        Assert.Equal(Def.AnimationName.ATTACK, RightHero.modelDefine_.Animatior.state_);
        // the rifle's skill 3 halves the speed of what it hits
        Assert.Equal(0.3f, flyer.NowMoveSpeed, 3);

        Game.WaitUntil(() => !Battle.RightEnemys.Contains(flyer), 3);
        // The kill alone adds nothing: the resource stays at its starting 200 until the coin
        // lands, and then 25 gold makes 225.
        Assert.Equal(200, Build.Resource);
        Game.Wait(2.5f); // the coin flies to the counter
        Assert.Equal(225, Build.Resource);
        Assert.Equal("225", Game.Text("Fight/Canvas/Gold/Gold"));

        TapLeftHalf(); // the right hero turns away while the last wave walks into its range
        // Wave 3 brings one air enemy (ID 4) and one ground enemy (ID 1) on the right.
        Game.WaitUntil(() => Battle.NowWavesNum == 3, 20);
        Enemy air = Battle.RightEnemys.Single(e => e.EnemyInfo.ID == 4);
        Enemy ground = Battle.RightEnemys.Single(e => e.EnemyInfo.ID == 1);
        Game.WaitUntil(() => X(ground) < 5.5f, 12);
        TapRightHalf();
        // After turning back, the first shot goes to the air enemy, which is nearer because its x
        // is smaller. The ground enemy keeps its full 60.
        Game.WaitUntil(() => air.NowHP < 50 || ground.NowHP < 60, 2);
        Assert.True(X(air) < X(ground));
        Assert.Equal(30, air.NowHP);
        Assert.Equal(60, ground.NowHP);
    }

    [Fact]
    public void TappingTheScreenHalvesTurnsTheHeroesAndTheCameraFollows()
    {
        Play(3, 5);
        Transform camera = Camera.main.transform;
        // The first right tap faces both heroes right, and the left hero keeps its unflipped
        // scale.
        TapRightHalf();
        Assert.Equal(PlayerGroup.Towards.Right, Battle.Rolegroup.NowToward);
        Assert.Equal(Role.Towards.Right, LeftHero.NowToward);
        Assert.Equal(Vector3.one, LeftHero.PlayerGameObject.transform.localScale);
        Game.Wait(2);
        // Facing right moves the camera to x 1.5 at size 3.2. Facing both ways centres it at 0
        // with size 3.6, and facing left puts it at -1.5.
        Assert.Equal(1.5f, camera.position.x, 1);
        Assert.Equal(3.2f, Camera.main.orthographicSize, 2);

        // A second tap on the same half changes nothing. A tap on the other half returns to Both,
        // with each hero facing its own side.
        TapRightHalf();
        Assert.Equal(PlayerGroup.Towards.Right, Battle.Rolegroup.NowToward);
        TapLeftHalf();
        Assert.Equal(PlayerGroup.Towards.Both, Battle.Rolegroup.NowToward);
        Assert.Equal(Role.Towards.Left, LeftHero.NowToward);
        Assert.Equal(Role.Towards.Right, RightHero.NowToward);
        Game.Wait(2);
        Assert.Equal(0, camera.position.x, 1);
        Assert.Equal(3.6f, Camera.main.orthographicSize, 2);
        // a press on a button is not a turn
        Game.Click("Fight/Canvas/BackButton");
        Game.Click("Fight/Canvas/PausePanel/Continue");
        Assert.Equal(PlayerGroup.Towards.Both, Battle.Rolegroup.NowToward);

        // From Both, one left tap faces both heroes left and the second changes nothing. The right
        // hero, now facing away from its side, gets the SCALE_BACK scale.
        TapLeftHalf();
        TapLeftHalf();
        Assert.Equal(PlayerGroup.Towards.Left, Battle.Rolegroup.NowToward);
        Assert.Equal(Role.Towards.Left, RightHero.NowToward);
        Assert.Equal(Def.SCALE_BACK, RightHero.PlayerGameObject.transform.localScale);
        Game.Wait(2);
        Assert.Equal(-1.5f, camera.position.x, 1);
    }

    [Fact]
    public void BuildCardsSpendResourceBuildInTimeStackThreeWallsAndTrapsExpire()
    {
        Play(3, 5, UnlockTraps);
        // The wall card's cost label reads 50, matching the 50 taken per wall below.
        Assert.Equal("50", Game.Text(Card("Left", 0) + "/Root/Cost"));
        float heroY = Y(LeftHero);
        for (int wall = 1; wall <= 3; wall++)
        {
            Game.Click(Card("Left", 0));
            // Each wall takes 50 from the starting 200, leaving 150, then 100, then 50.
            Assert.Equal(200 - 50 * wall, Build.Resource);
            Assert.Equal((200 - 50 * wall).ToString(), Game.Text("Fight/Canvas/Gold/Gold"));
            Assert.Equal(Def.AnimationName.BUILD, LeftHero.modelDefine_.Animatior.state_);
            // Another card is refused while this side is still building.
            Game.Click(Card("Left", 1));
            Assert.Equal("This side is already building.", Dialog());
            // A wall appears between 1.9 and 2.1 s after its click.
            Game.Wait(1.9f);
            Assert.Equal(wall - 1, Build.LeftFortificationList.Count);
            Game.Wait(0.2f);
            Assert.Equal(wall, Build.LeftFortificationList.Count);
            // The hero stands on the walls, and each one raises it 0.72, so it is 2.16 above its
            // start after three.
            Assert.Equal(heroY + 0.72f * wall, Y(LeftHero), 3);
        }
        Transform[] walls = Game.At("Fight/2D/Fortification/Left").transform.children_.ToArray();
        // The walls stack 0.72 apart in y, at -1.21, -0.49 and 0.23, all at x -0.6.
        Assert.Equal(new[] { -1.21f, -0.49f, 0.23f }, walls.Select(w => (float)Math.Round(w.position.y, 2)));
        Assert.All(walls, w => Assert.Equal(-0.6f, w.position.x, 3));
        // the third wall leaves no room: its card stays masked and a fourth is refused
        Assert.True(Game.Shown(Card("Left", 0) + "/Root/Mask"));
        Game.Click(Card("Left", 0));
        Assert.Equal("No more room for this fortification.", Dialog());
        Assert.Equal(50, Build.Resource);

        // no enemy comes near the left seaweed in its 10 s
        Game.Click(Card("Left", 3));
        // The seaweed costs 30, taking the resource from 50 to 20.
        Assert.Equal(20, Build.Resource);
        string mask = Card("Left", 3) + "/Root/Mask";
        Assert.True(Game.Shown(mask));
        // Six seconds in, the cooldown mask reads 0.5 at one decimal place.
        Game.Wait(6);
        Assert.Equal(0.5f, Game.At(mask).components_.OfType<Image>().First().fillAmount, 1);
        Game.Wait(4.9f);
        // At 10.9 s the seaweed is still there. By 11.2 s it is gone and its mask is hidden, while
        // the three walls remain.
        Assert.Single(Build.LeftDefenceList[FortificationType.Seaweed]);
        Game.Wait(0.3f);
        Assert.False(Game.Shown(mask));
        Assert.Empty(Build.LeftDefenceList[FortificationType.Seaweed]);
        Assert.Equal(3, Game.At("Fight/2D/Fortification/Left").transform.children_.Count);
    }

    [Fact]
    public void RageCostsResourceDoublesFireAndBuildingAndEndsAfterEightSeconds()
    {
        Play(3, 5);
        Assert.Equal("100", Game.Text("Fight/Canvas/Fury/FuryText"));
        // Rage costs 100 of the starting 200 and swaps the Root_1 scene root for Root_Rage.
        Game.Click("Fight/Canvas/Fury");
        Assert.True(Battle.Rolegroup.IsRage_);
        Assert.Equal(100, Build.Resource);
        Assert.NotNull(Game.At("Fight/2D/SceneRoot/Root_Rage(Clone)"));
        Assert.Null(Game.At("Fight/2D/SceneRoot/Root_1(Clone)"));
        // Rage halves PlayerAttackFrequency for each hero, from 0.6 to 0.3 and from 0.5 to 0.25,
        // and the end of rage restores both.
        Assert.Equal(0.3f, LeftHero.PlayerAttackFrequency, 3);
        Assert.Equal(0.25f, RightHero.PlayerAttackFrequency, 3);

        Game.Click("Fight/Canvas/Fury");
        Assert.Equal("Rage is already on.", Dialog());
        Assert.Equal(100, Build.Resource);

        Game.Click(Card("Left", 0));
        // The build time is measured from this click to the wall's appearance.
        float buildStart = Time.time;
        Game.WaitUntil(() => Build.LeftFortificationList.Count == 1, 2);
        float buildTime = Time.time - buildStart;

        Assert.False(Game.Shown("Fight/Canvas/StopWatch"));
        // The stopwatch is hidden at first and shown near the end of rage. Its mask fills as the
        // time runs out: with 2 s remaining it reads (3 - 2) / 3, about 0.33.
        Game.Wait(5.5f);
        Assert.True(Game.Shown("Fight/Canvas/StopWatch"));
        float remain = Battle.Rolegroup.RageTimer_.GetRemain();
        Assert.Equal((3 - remain) / 3, Game.At("Fight/Canvas/StopWatch/Mask").components_.OfType<Image>().First().fillAmount, 2);

        // Rage ends within 2.5 s more, and the normal root and fire rates return.
        Game.WaitUntil(() => !Battle.Rolegroup.IsRage_, 2.5f);
        Assert.NotNull(Game.At("Fight/2D/SceneRoot/Root_1(Clone)"));
        Assert.Null(Game.At("Fight/2D/SceneRoot/Root_Rage(Clone)"));
        Assert.Equal(0.6f, LeftHero.PlayerAttackFrequency, 3);
        Assert.Equal(0.5f, RightHero.PlayerAttackFrequency, 3);

        Game.Click("Fight/Canvas/Fury");
        // The 50 left after the wall is short of the 100 that rage needs, so the press is refused
        // and nothing is charged.
        Assert.Equal("Not enough resources", Dialog());
        Assert.False(Battle.Rolegroup.IsRage_);
        Assert.Equal(50, Build.Resource);
        Game.Wait(2.1f);
        Assert.False(Game.Shown("Fight/Canvas/StopWatch"));
        Assert.InRange(buildTime, 0.5f, 1.5f); // a wall takes 2 s, less in rage
    }

    [Fact]
    public void BombHitsEveryEnemyOneSecondAfterUseAndCoolsDown()
    {
        // Two of item 1 are given before Play, and the button shows 2.
        Play(6, 6, () => PlayerSys.Instance.ChangeItemNum(1, 2));
        Assert.Equal("2", Game.Text(Bomb + "/Num/Text"));
        Game.Wait(5.1f);
        // By 5.1 s both side groups of level 6 have spawned, two enemies each.
        Enemy[] enemies = Battle.LeftEnemys.Concat(Battle.RightEnemys).ToArray();
        Assert.Equal(4, enemies.Length);

        Game.Click(Bomb);
        Assert.Equal("1", Game.Text(Bomb + "/Num/Text"));
        Assert.Equal(1, PlayerSys.Instance.GetItemNum(1));
        Assert.True(Game.Shown(Bomb + "/StopWatch"));
        // The bomb waits 1 s. At 0.9 s every enemy is at full HP; at 1.1 s each has lost 200 and
        // all are gone.
        Game.Wait(0.9f);
        Assert.All(enemies, e => Assert.Equal(e.EnemyInfo.HP, e.NowHP));
        Game.Wait(0.2f);
        Assert.All(enemies, e => Assert.Equal(e.EnemyInfo.HP - 200, e.NowHP));
        Assert.Empty(Battle.LeftEnemys.Concat(Battle.RightEnemys));

        // A second use 1.1 s after the first is refused and costs nothing. By 5.7 s the cooldown
        // has ended, and the last bomb can be used.
        Game.Click(Bomb);
        Assert.Equal(1, PlayerSys.Instance.GetItemNum(1));
        Game.Wait(4.6f);
        Assert.False(Game.Shown(Bomb + "/StopWatch"));
        Game.Click(Bomb);
        Assert.Equal("0", Game.Text(Bomb + "/Num/Text"));
    }

    [Fact]
    public void TappingAnAirEnemyMakesItTheSidesTargetAndTappingAgainClearsIt()
    {
        Play(8, 8);
        // By 6.1 s of level 8 the one right enemy, an air enemy, has spawned.
        Game.Wait(6.1f);
        Enemy flyer = Battle.RightEnemys.Single();
        Assert.Equal(EnemyType.AirForce, flyer.EnemyInfo.EnemyType);
        PlayerGroup.Towards facing = Battle.Rolegroup.NowToward;
        // Tapping an enemy marks it as its side's target without turning the heroes. A second tap
        // unmarks it, and a third marks it again.
        Game.TapOn(flyer.EnemyGameobject.transform.position);
        Assert.Same(flyer, Battle.RightChoiceEnemy);
        Assert.True(flyer.IsChoice);
        Assert.Equal(facing, Battle.Rolegroup.NowToward);
        Game.TapOn(flyer.EnemyGameobject.transform.position);
        Assert.Null(Battle.RightChoiceEnemy);
        Assert.False(flyer.IsChoice);
        Game.TapOn(flyer.EnemyGameobject.transform.position);
        Assert.Same(flyer, Battle.RightChoiceEnemy);

        // Once the marked flyer dies, the target is cleared within 0.1 s.
        Game.WaitUntil(() => flyer.NowHP <= 0, 6);
        Game.Wait(0.1f);
        Assert.Null(Battle.RightChoiceEnemy);

        // Marking a second flyer on the same side unmarks the first, so the first one's death
        // leaves the second one the target.
        Play(8, 8);
        TapLeftHalf(); // nobody shoots the right side
        Game.WaitUntil(() => Battle.NowWavesNum == 3, 24);
        Enemy first = Battle.RightEnemys.First(e => e.EnemyInfo.EnemyType == EnemyType.AirForce);
        Enemy second = Battle.RightEnemys.Last(e => e.EnemyInfo.EnemyType == EnemyType.AirForce);
        Game.TapOn(first.EnemyGameobject.transform.position);
        // Waits until the second flyer's screen x is below 1200 before tapping it.
        Game.WaitUntil(() => GameHost.ScreenPoint(second.EnemyGameobject.transform.position).x < 1200, 12);
        Game.TapOn(second.EnemyGameobject.transform.position);
        Assert.Same(second, Battle.RightChoiceEnemy);
        Assert.False(first.IsChoice);
        // Killing the first flyer directly must not clear the target, since it is no longer
        // marked.
        first.ChangeHp(-first.NowHP);
        Game.Wait(0.1f);
        Assert.Same(second, Battle.RightChoiceEnemy);
    }

    [Fact]
    public void PauseMenuStopsTheBattleAndContinuesRestartsOrLeaves()
    {
        Play(3, 5);
        Game.Wait(4);
        Enemy brute = Battle.RightEnemys.Single();
        Game.Click("Fight/Canvas/BackButton");
        Assert.True(Game.Shown("Fight/Canvas/PausePanel"));
        // The pause menu sets the time scale to 0: the brute does not move in 2 s, and the rage
        // button is ignored.
        Assert.Equal(0, Time.timeScale);
        float x = X(brute);
        Game.Wait(2);
        Assert.Equal(x, X(brute));
        Game.Click("Fight/Canvas/Fury");
        Assert.False(Battle.Rolegroup.IsRage_);

        Game.Click("Fight/Canvas/PausePanel/Continue");
        Assert.False(Game.Shown("Fight/Canvas/PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Game.Wait(1);
        // Right-side enemies walk towards smaller x, so a lower x shows the brute moving again.
        Assert.True(X(brute) < x);

        Game.Click("Fight/Canvas/BackButton");
        // Try again returns to the ready screen of the same level. The time scale is back to 1,
        // the resource is reset to 200 and no enemies are left.
        Game.Click("Fight/Canvas/PausePanel/TryAgain");
        Game.Wait(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.Shown("Fight/CanvasHUD/Play"));
        Assert.Equal("3", Game.Text("Fight/CanvasHUD/Level/level"));
        Assert.Equal(FightService.Status.Ready, Battle.FightStatus);
        Assert.Equal(200, Build.Resource);
        Assert.Empty(Battle.RightEnemys);

        Game.Click("Fight/CanvasHUD/Play");
        Game.Click("Fight/Canvas/BackButton");
        // Leaving from the pause menu unloads the fight and shows the start screen, with the time
        // scale restored.
        Game.Click("Fight/Canvas/PausePanel/BackBtn");
        Game.Wait(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Game.At("Fight"));
        Assert.NotNull(Game.At("Start"));
    }

    [Fact]
    public void ClearingEveryWaveWinsButNotWhileAWaveIsPending()
    {
        // Level 1 has two waves; clearing the first leaves the fight running with the counter at
        // 1/2.
        Play(1, 2);
        int gold = PlayerSys.Instance.GetGoldNum();
        Game.Wait(3.1f);
        Game.WaitUntil(() => Battle.LeftEnemys.Count == 0, 10);
        Game.Wait(1);
        Assert.Equal(FightService.Status.Fight, Battle.FightStatus);
        Assert.Equal("1/2", Game.Text("Fight/Canvas/Wave/Wave"));

        Game.WaitUntil(() => Battle.NowWavesNum == 2, 5);
        // After the second wave is cleared, the end screen loads with Win shown and 30 gold added
        // to the player's total.
        Game.WaitUntil(() => Game.At("End") != null, 15);
        Game.Wait(0.1f);
        Assert.True(Battle.LastFightIsVictory);
        Assert.True(Game.Shown("End/Canvas/Win"));
        Assert.False(Game.Shown("End/Canvas/Lose"));
        Assert.Equal(gold + 30, PlayerSys.Instance.GetGoldNum());

        // Level 6's last entry spawns its right side, then its left side 2 s later: a bomb that
        // clears the field in between does not win.
        Play(6, 6, () => PlayerSys.Instance.ChangeItemNum(1, 1));
        Game.WaitUntil(() => Battle.NowWavesNum == 3, 16);
        Game.Click(Bomb);
        // The field is empty here, yet the fight stays on until the pending left group arrives.
        Game.WaitUntil(() => Battle.LeftEnemys.Count + Battle.RightEnemys.Count == 0, 1.5f);
        Game.Wait(0.1f);
        Assert.Equal((FightService.Status.Fight, false), (Battle.FightStatus, Battle.LastFightIsVictory));
        Game.WaitUntil(() => Battle.LeftEnemys.Count == 2, 1);
    }

    [Fact]
    public void AHeroAtZeroHpLosesTheBattle()
    {
        Play(4, 4);
        TapRightHalf(); // the left side is left open
        // The left hero is given up to 60 s to be worn down. The end screen then shows Lose, and
        // the time scale is 1.
        Game.WaitUntil(() => Game.At("End") != null, 60);
        Game.Wait(0.1f);
        Assert.True(LeftHero.PlayerNowHp <= 0);
        Assert.False(Battle.LastFightIsVictory);
        Assert.True(Game.Shown("End/Canvas/Lose"));
        Assert.False(Game.Shown("End/Canvas/Win"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void WavesSpawnAtTheirTimesOnTheSideTheTimeSpanPicksFirst()
    {
        Play(6, 6);
        // Level 6 has two entries, each spawning two side groups, so four waves in all;
        // NowTrueWavesNum counts the entries.
        Assert.Equal(4, Battle.AllWavesNum);
        Assert.Equal("0/4", Game.Text("Fight/Canvas/Wave/Wave"));
        // The first group is due at 3 s: there is none at 2.9 s and two at 3.1 s.
        Game.Wait(2.9f);
        Assert.Empty(Battle.LeftEnemys);
        Game.Wait(0.2f);
        // entry 1: time span 2 spawns the left group first and the right one 2 s later
        Assert.Equal(2, Battle.LeftEnemys.Count);
        Assert.Empty(Battle.RightEnemys);
        Assert.Equal("1/4", Game.Text("Fight/Canvas/Wave/Wave"));
        Game.Wait(1.8f);
        Assert.Empty(Battle.RightEnemys);
        Game.Wait(0.2f);
        Assert.Equal(2, Battle.RightEnemys.Count);
        Assert.Equal("2/4", Game.Text("Fight/Canvas/Wave/Wave"));

        // entry 2 comes 12 s after entry 1, right side first (time span -2)
        Game.Wait(9.8f);
        // At 14.9 s only two waves have come. At 15.1 s the third has, 12 s after the first
        // entry's 3 s.
        Assert.Equal(2, Battle.NowWavesNum);
        Game.Wait(0.2f);
        Assert.Equal(3, Battle.NowWavesNum);
        // Each group appears beyond its side's edge: right ones past x 7, left ones past x -7.
        Assert.Equal(2, Battle.RightEnemys.Count(e => X(e) > 7));
        Game.Wait(2);
        Assert.Equal("4/4", Game.Text("Fight/Canvas/Wave/Wave"));
        Assert.Equal(2, Battle.LeftEnemys.Count(e => X(e) < -7));
        Assert.Equal(2, Battle.NowTrueWavesNum);
    }

    [Theory]
    [InlineData(1, 0.2f, 130, 130)] // rifle: slow to half, no damage over time
    [InlineData(2, 0.4f, 115, 100)] // venom: 10% of the brute's 150 HP each second
    public void AWeaponBuffActsForThreeSecondsThenEnds(int weaponGroup, float slowSpeed, int hpAfterOneSecond, int hpAfterTwoSeconds)
    {
        // The weapon group is unlocked and equipped before Play.
        Play(3, 5, () =>
        {
            PlayerSys.Instance.UnLockWeapon(weaponGroup);
            PlayerSys.Instance.SetNowWeaponGroupId(weaponGroup);
        });
        TapLeftHalf(); // the right hero turns away
        // With the right hero turned away for 9 s, the brute arrives untouched at 150 HP.
        Game.Wait(9);
        Enemy brute = Battle.RightEnemys.Single();
        Assert.Equal(150, brute.NowHP);

        // turn back for a single shot
        TapRightHalf();
        // Turning away again as soon as the attack animation starts lets exactly one shot land,
        // taking the brute from 150 to 130.
        Game.WaitUntil(() => RightHero.modelDefine_.Animatior.state_ == Def.AnimationName.ATTACK, 1);
        TapLeftHalf();
        Game.WaitUntil(() => brute.NowHP < 150, 1);
        Assert.Equal(130, brute.NowHP);
        Assert.Equal(slowSpeed, brute.NowMoveSpeed, 3);
        Game.Wait(1.1f);
        Assert.Equal(hpAfterOneSecond, brute.NowHP);
        Game.Wait(1);
        Assert.Equal(hpAfterTwoSeconds, brute.NowHP);
        // 3.6 s after the shot the buff is over: the speed is back to 0.4 and the HP holds.
        Game.Wait(1.5f);
        Assert.Equal(0.4f, brute.NowMoveSpeed, 3);
        float hp = brute.NowHP;
        Game.Wait(2);
        Assert.Equal(hp, brute.NowHP);
    }

    [Fact]
    public void ShotgunSplashHurtsNeighboursWithinOneUnit()
    {
        Play(4, 4, () =>
        {
            PlayerSys.Instance.UnLockWeapon(2);
            PlayerSys.Instance.SetNowWeaponGroupId(2);
        });
        Game.Wait(3.1f);
        Enemy first = Battle.LeftEnemys[0], second = Battle.LeftEnemys[1];
        // the second grunt spawns a random 0-3 units further out: put it 0.8 behind the first
        second.EnemyGameobject.transform.position = first.EnemyGameobject.transform.position + new Vector3(-0.8f, 0, 0);
        Game.WaitUntil(() => first.NowHP < 60, 10);
        // The first grunt takes the full 30, going from 60 to 30. The second, 0.8 away, takes 30%
        // of that, which is 9, leaving 51.
        Assert.Equal(30, first.NowHP);
        Assert.Equal(51, second.NowHP); // 30% of the shotgun's 30

        // At 1.5 units the second grunt is out of the splash and keeps 51.
        second.EnemyGameobject.transform.position = first.EnemyGameobject.transform.position + new Vector3(-1.5f, 0, 0);
        Game.WaitUntil(() => first.NowHP < 30, 2);
        Assert.Equal(51, second.NowHP);
    }

    [Fact]
    public void SeaweedSlowsOnlySlowGroundEnemiesUntilItEndsAndStoneKnocksBack()
    {
        Play(15, 15, UnlockTraps);
        float start = Time.time;
        TapRightHalf(); // nobody shoots the left side
        Game.Click(Card("Left", 3));
        // The seaweed card is placed at the start. After 6.3 s the grunt walks at 0.25, half its
        // normal 0.5.
        Game.Wait(6.3f);
        Enemy grunt = Battle.LeftEnemys.Single(e => e.EnemyInfo.ID == 1);
        Enemy runner = Battle.LeftEnemys.Single(e => e.EnemyInfo.ID == 3);
        Assert.Equal(0.25f, grunt.NowMoveSpeed, 3);
        // The stone card goes down. The runner, not slowed by the seaweed, keeps 0.9 and is
        // between x -6.6 and -2.6 1.7 s later.
        Game.Click(Card("Left", 2));
        Game.Wait(1.7f);
        Assert.InRange(X(runner), -6.6f, -2.6f);
        Assert.Equal(0.9f, runner.NowMoveSpeed, 3);

        // Waits until 10.8 s after the seaweed click, records the state just before its 10 s end,
        // then checks it again at 11.3 s.
        Game.Wait(start + 10.8f - Time.time);
        int seaweedsBeforeTheEnd = Build.LeftDefenceList[FortificationType.Seaweed].Count;
        float gruntSpeedBeforeTheEnd = grunt.NowMoveSpeed;
        Game.Wait(0.5f);
        Assert.Empty(Build.LeftDefenceList[FortificationType.Seaweed]);
        Assert.Equal(0.5f, grunt.NowMoveSpeed, 3);

        // the runner bumps into the stone every 1.5 s or so: each bump costs the stone 4 HP
        Fortification stone = Build.LeftDefenceList[FortificationType.Stone].Single();
        int stoneHp = stone.NowHP;
        Game.WaitUntil(() => stone.NowHP < stoneHp, 2);
        Assert.Equal(stoneHp - 4, stone.NowHP);
        float furthest = X(runner);
        // Tracks the furthest point the runner is pushed back to over 15 frames. This is the
        // smallest x, since left-side enemies walk towards larger x.
        for (int frame = 0; frame < 15; frame++, Game.Wait(GameHost.Step)) furthest = Math.Min(furthest, X(runner));
        Assert.InRange(furthest, -3.75f, -3.6f);

        // the runner walked over the seaweed: it still lasts its 10 s
        Assert.Equal(1, seaweedsBeforeTheEnd);
        Assert.Equal(0.25f, gruntSpeedBeforeTheEnd, 3);
    }

    [Fact]
    public void SpikeTrapHurtsGroundEnemiesInReachEverySecond()
    {
        Play(15, 15, UnlockTraps);
        TapLeftHalf(); // nobody shoots the right side
        // By 5.1 s the right group of level 15 has spawned: one flyer and one grunt.
        Game.Wait(5.1f);
        Enemy flyer = Battle.RightEnemys.Single(e => e.EnemyInfo.ID == 4);
        Enemy grunt = Battle.RightEnemys.Single(e => e.EnemyInfo.ID == 1);
        Game.Wait(2.9f);
        // The peg is placed 8 s into the battle.
        Game.Click(Card("Right", 1));

        // The peg takes 15 a second from a ground enemy in reach. The grunt goes from 60 to 45 to
        // 30 while standing between x 3.6 and 5.6.
        Game.WaitUntil(() => grunt.NowHP < 60, 9);
        Assert.InRange(X(grunt), 3.6f, 5.6f);
        Assert.Equal(45, grunt.NowHP);
        Game.Wait(1.1f);
        float afterTwoTicks = grunt.NowHP;
        Game.WaitUntil(() => X(flyer) < 3.6f, 5);
        // The flyer passes through the peg's reach and keeps its full 50.
        Assert.Equal(50, flyer.NowHP);
        // the grunt walked onto the peg: it still ticks
        Assert.Equal(30, afterTwoTicks);
    }
}

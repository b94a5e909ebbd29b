/*
 * Runs a single fight as a lazily created singleton, from loading the level to the win or loss
 * slow-motion and the scene change. StartFightReady resets state, counts the non-empty enemy sides
 * in the level and moves to the fight scene. Fighting then starts NextFight, which spawns one wave
 * entry per run by raising CreateEnemysEvent. Each later run is started by MaxNextFightTimer,
 * which ThereIsEnemyInGunShotRange polls. Enemies register through AddEnemy and RemoveEnemy, and
 * RemoveEnemy calls Win once every entry is spawned and both lists are empty. Role shots, traps
 * and items read the same two enemy lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LCFramwork;

public class FightService
{
    /// <summary>
    /// Added to Level * 0.04 to give the seaweed speed threshold: a level 3 seaweed gives 0.63, so
    /// only enemies whose MoveSpeed is below 0.63 are slowed.
    /// </summary>
    private const float Limit_Speed = 0.51f;

    /// <summary>
    /// ClearInformation sets Invalid, and Invalid stays if the level cannot be loaded;
    /// StartFightReady sets Ready and Fighting sets Fight.
    /// </summary>
    public enum Status
    {
        Invalid,        //不是合法的状态
        Ready,          //已经准备好关卡，可以开始战斗
        Fight,          //正在战斗中
        End             //战斗结束
    }

    private static FightService Instance_;

    public Status           FightStatus;            //战斗状态
    public GameDef.LevelDefine    NowLevel;               //当前战斗关卡信息

    /// <summary>
    /// Index into NowLevel.EnemyGroupID of the next entry NextFight will spawn; it equals Count
    /// once every entry has started.
    /// </summary>
    public int              NowTrueWavesNum;        //当前怪物波数编号
    /// <summary>
    /// One count for each LeftID or RightID that is not 0; NowWavesNum must reach it before
    /// RemoveEnemy can declare victory.
    /// </summary>
    public int              AllWavesNum;            //怪物波数总数
    public int              NowWavesNum;            //现在打了怪物波数总数

    public List<Enemy>      LeftEnemys = new List<Enemy>();
    public List<Enemy>      RightEnemys = new List<Enemy>();

    public PlayerGroup      Rolegroup;
    /// <summary>
    /// Preferred targets for roles facing each side; FindEnemyTarget uses them while they are set
    /// and alive, before searching for the nearest enemy.
    /// </summary>
    public Enemy            LeftChoiceEnemy;
    public Enemy            RightChoiceEnemy;

    /// <summary>
    /// Started with the next entry's Time after each wave spawns; once it is over,
    /// ThereIsEnemyInGunShotRange starts the next NextFight.
    /// </summary>
    public Timer            MaxNextFightTimer = new Timer();

    private Task            NextWaveTask_;
    /// <summary>
    /// Non-null once a loss animation has started, so Lose runs the animation only once until
    /// ClearInformation resets it.
    /// </summary>
    private Task            DeadTask_;

    #region StayInformation
    /// <summary>
    /// ClearInformation does not reset these, so the result of a fight outlives the rest of its
    /// state until Fighting calls ClearStayInformation.
    /// </summary>
    public bool             LastFightIsVictory;
    public int              LastFightLevel;
    #endregion

    #region Events
    public System.Action<PlayerGroup>   CreatePlayersEvent;
    /// <summary>
    /// Raised by CreateNextEnemy with the enemy definitions for one side of a wave entry and that
    /// side.
    /// </summary>
    public System.Action<List<GameDef.EnemyDefine>, Def.Direction>    CreateEnemysEvent;
    #endregion

    /// <summary>
    /// Created on first access and never replaced, so every caller shares the same lists and
    /// counters.
    /// </summary>
    public static FightService Instance
    {
        get
        {
            if (Instance_ == null)
            {
                Instance_ = new FightService();
                return Instance_;
            }
            return Instance_;
        }
    }

    #region Fight Stauts
    //战斗准备 - 初始化这次需要战斗的关卡数据
    public void StartFightReady(int levelId)
    {
        // Runs first so that AllWavesNum starts at zero before it is counted, and so that any
        // earlier level's enemies and timer are gone.
        ClearInformation();
        NowLevel = GlobalConfig.GetProtoLevelById(levelId);

        // On a missing level or one with no entries, the method returns with status Invalid, no
        // resources set and no scene change.
        if (NowLevel == null || NowLevel.EnemyGroupID.Count <= 0)
            return;

        // For 3 entries where one has RightID 0, AllWavesNum becomes 5.
        for (int i = 0; i < NowLevel.EnemyGroupID.Count; i++)
        {
            if (NowLevel.EnemyGroupID[i].LeftID != 0)
                AllWavesNum++;
            if (NowLevel.EnemyGroupID[i].RightID != 0)
                AllWavesNum++;
        }
        BuildService.Instance.ChangeResource(NowLevel.BaseResourceNum);
        FightStatus = Status.Ready;

        SceneControl.ChangeScene(SceneControl.SceneStatus.Fight);
    }
    #endregion

    //战斗
    public void Fighting()
    {
        //创建我左右方的角色
        Rolegroup = new PlayerGroup(PlayerSys.Instance.GetNowRoleGroupId());

        // The previous fight's result is cleared only here, when a new fight actually starts.
        ClearStayInformation();

        LastFightLevel = NowLevel.ID;
        FightStatus = Status.Fight;
        // Only the first wave is started directly; every later wave is started by
        // MaxNextFightTimer through ThereIsEnemyInGunShotRange.
        NextWaveTask_ = new Task(NextFight(), Task.Type.Local, true);
    }

    //前进到下一个回合
    private IEnumerator NextFight()
    {
        // This branch is reached only when NextFight runs again after the last entry has already
        // started.
        if (NowTrueWavesNum >= NowLevel.EnemyGroupID.Count)
        {
            Win();
            yield break;
        }

        //创建新的怪的时候需要等待一段时间 给都城堡做建造的时间
        GameDef.EnemyWaveDefine ememyWaveDefine = NowLevel.EnemyGroupID[NowTrueWavesNum];

        // Only the first entry waits for its own Time before spawning, which gives time to build.
        // Each later entry's Time is used as the timer length instead.
        if (NowTrueWavesNum == 0)
            yield return new WaitForSeconds(ememyWaveDefine.Time);

        // The index is advanced before any yield, so the timer below reads the following entry and
        // a second NextFight started during the wait does not spawn this entry again.
        NowTrueWavesNum++;

        // With 3 entries, after entry 0 the timer gets entry 1's Time; after entry 2 the index is
        // 3 and the timer is disabled.
        if (NowTrueWavesNum < NowLevel.EnemyGroupID.Count)
            MaxNextFightTimer.Startup(NowLevel.EnemyGroupID[NowTrueWavesNum].Time);
        else
            MaxNextFightTimer.Disable();

        // The sign of TimeSpan sets the order. A value of 2 spawns left, waits 2 seconds, then
        // spawns right. A value of -2 spawns right first and waits 2 seconds; 0 spawns both at
        // once, right first.
        if (ememyWaveDefine.TimeSpan > 0)
        {
            CreateNextEnemy(Def.Direction.Left, ememyWaveDefine);
            yield return new WaitForSeconds(ememyWaveDefine.TimeSpan);
            CreateNextEnemy(Def.Direction.Right, ememyWaveDefine);
        }
        else
        {
            CreateNextEnemy(Def.Direction.Right, ememyWaveDefine);
            yield return new WaitForSeconds(-ememyWaveDefine.TimeSpan);
            CreateNextEnemy(Def.Direction.Left, ememyWaveDefine);
        }
    }

    /// <summary>
    /// Spawns nothing for a side whose id is 0; such sides were also left out of AllWavesNum.
    /// </summary>
    private void CreateNextEnemy(Def.Direction direction,GameDef.EnemyWaveDefine ememyWaveDefine)
    {
        int id;

        if (direction == Def.Direction.Left)
            id = ememyWaveDefine.LeftID;
        else
            id = ememyWaveDefine.RightID;

        if (id != 0)
        {
            // Counted before the group lookup, so a side whose group is missing still counts
            // toward reaching AllWavesNum.
            NowWavesNum++;
            //添加生成敌人事件
            GameDef.EnemyGroupDefine enemyGroupDefine = GlobalConfig.GetProtoEnemyGroupById(id);
            if (enemyGroupDefine == null)
            {
                Debugger.LogError("没有怪物组数据："+id);
                return;
            }
            List<int> enemyid = enemyGroupDefine.EnemyID;
            List<GameDef.EnemyDefine> enemyDefineList = new List<GameDef.EnemyDefine>();

            for (int i = 0; i < enemyid.Count; i++)
            {
                GameDef.EnemyDefine enemyDefine = GlobalConfig.GetProtoEnemyById(enemyid[i]);
                // Unknown enemy ids are skipped, so the event can carry a shorter or empty list.
                if (enemyDefine == null)
                {
                    continue;
                }
                enemyDefineList.Add(enemyDefine);
            }

            if (CreateEnemysEvent != null)
                CreateEnemysEvent(enemyDefineList, direction);
        }
    }

    //战斗胜利
    public void Win()
    {
        //引导
        // A guide at its last step is completed when the fight is won.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild && GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.FinishLevel)
            GuideSys.Instance.EndGuide();
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Fury && GuideSys.Instance.Step == (int)GuideSys.Fury.FinishLevel)
            GuideSys.Instance.EndGuide();
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Stone && GuideSys.Instance.Step == (int)GuideSys.Stone.FinishLevel)
            GuideSys.Instance.EndGuide();
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Seaweed && GuideSys.Instance.Step == (int)GuideSys.Seaweed.FinishLevel)
            GuideSys.Instance.EndGuide();
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Poison && GuideSys.Instance.Step == (int)GuideSys.Poison.FinishLevel)
            GuideSys.Instance.EndGuide();

        // Kept after ClearInformation for use once the fight has ended.
        LastFightIsVictory = true;
        AudioControl.Instance.QuickStopMusic();
        new Task(Victory(), Task.Type.Local, true);
    }

    private IEnumerator Victory()
    {
        // This gives the number of 0.01-second steps in the death animation. With
        // DeadAnimationTime 2 there are 200 steps, the mask alpha rises by 0.005 per step for a
        // total of 1, and timeScale falls by 4 * 0.004 = 0.016 per step.
        float alpha = 1.0f / (Rolegroup.LeftRole.modelDefine_.DeadAnimationTime / 0.01f);

        float timeScaleStep = 0.8f / (Rolegroup.LeftRole.modelDefine_.DeadAnimationTime / 0.01f);

        for (float i = 0; i < Rolegroup.LeftRole.modelDefine_.DeadAnimationTime; i += 0.01f)
        {
            // Time scale drops each step but is clamped so it never goes below Def.ToEndTimeScale.
            if (Time.timeScale - timeScaleStep * 4 >= Def.ToEndTimeScale)
                Time.timeScale -= timeScaleStep * 4;
            else
                Time.timeScale = Def.ToEndTimeScale;

            Fight.Instance.DeadMask.alpha += alpha;
            // WaitForSeconds uses scaled time, so each step takes longer in real time as timeScale
            // falls.
            yield return new WaitForSeconds(0.01f);
        }
        SceneControl.ChangeScene(SceneControl.SceneStatus.End);
    }

    //战斗失败
    public void Lose()
    {
        // Repeated calls while the animation runs, or after it, start nothing new.
        if (DeadTask_ == null)
            DeadTask_ = new Task(DeadAnimator(), Task.Type.Local, true);
    }

    private IEnumerator DeadAnimator()
    {
        float alpha = 1.0f / (Rolegroup.LeftRole.modelDefine_.DeadAnimationTime / 0.01f);

        float timeScaleStep = 0.8f / (Rolegroup.LeftRole.modelDefine_.DeadAnimationTime / 0.01f);

        // Set before the slowdown, giving physics a smaller fixed step during the slow-motion
        // loss.
        Time.fixedDeltaTime = 0.001f;
        for (float i = 0; i < Rolegroup.LeftRole.modelDefine_.DeadAnimationTime; i += 0.01f)
        {
            if (Time.timeScale - timeScaleStep * 4 >= Def.ToEndTimeScale)
                Time.timeScale -= timeScaleStep * 4;
            else
                Time.timeScale = Def.ToEndTimeScale;

            Debugger.Log("timeScale:" + Time.timeScale);

            Fight.Instance.DeadMask.alpha += alpha;
            yield return new WaitForSeconds(0.01f);
        }
        SceneControl.ChangeScene(SceneControl.SceneStatus.End);
    }


    #region Enemy Operaion
    /// <summary>
    /// 添加敌人 由Enemy调用 加入敌人列表
    /// </summary>
    public void AddEnemy(Enemy newEnemy)
    {
        // Any direction other than Left goes to the right list; RemoveEnemy uses the same rule.
        if (newEnemy.Dir == Def.Direction.Left)
            LeftEnemys.Add(newEnemy);
        else
            RightEnemys.Add(newEnemy);
    }


    /// <summary>
    /// 敌人死亡回调 清楚数组内的敌人
    /// </summary>
    public void RemoveEnemy(Enemy delEnemy)
    {
        if (delEnemy.Dir == Def.Direction.Left)
            LeftEnemys.Remove(delEnemy);
        else
            RightEnemys.Remove(delEnemy);

        // The MoveAndBuild guide moves past its WaitNoEnemy step only when both sides are clear.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild &&
            GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.WaitNoEnemy &&
            LeftEnemys.Count <= 0 &&
            RightEnemys.Count <= 0)
        {
            GuideSys.Instance.FinishOneStep();
        }

        //添加判断结束
        if (NowTrueWavesNum >= NowLevel.EnemyGroupID.Count && NowWavesNum >= AllWavesNum &&
            LeftEnemys.Count <= 0 && RightEnemys.Count <= 0)
        {
            // Victory needs every entry spawned on both its sides and both lists empty. It is
            // checked on each removal.
            Win();
        }
    }
    #endregion

    #region Gun
    /// <summary>
    /// 创建子弹 发射子弹
    /// </summary>
    public void Gun(Role role)
    {
        Enemy target;

        target = FindEnemyTarget(role);
        if (target == null)
            return;

        // Targets are found first; no shot is fired from a side whose BuildService reports it is
        // building.
        switch (role.Dir)
        {
            case Def.Direction.Left:
                {
                    if (BuildService.Instance.LeftIsBuilding == false)
                        Fight.Instance.StartCoroutine(AddBullet(role, target));
                    break;
                }
            case Def.Direction.Right:
                {
                    if (BuildService.Instance.RightIsBuilding == false)
                        Fight.Instance.StartCoroutine(AddBullet(role, target));
                    break;
                }
        }
    }

    private IEnumerator AddBullet(Role role, Enemy target)
    {
        // Both positions are read before the delay; the end point is used if the target dies while
        // the bullet is pending.
        Vector2 startPosition = role.GetAttackPoint().transform.position;

        Vector2 backupEndPosition = target.GetHitPoint().transform.position;

        role.PlayAttackAnimation();
        role.ShowAttackEffect();

        // While the role group is enraged, the bullet delay is skipped.
        if (!Rolegroup.IsRage_)
            yield return new WaitForSeconds(role.WeaponInst.modelDefine_.AttackBulletDelay);

        // The bullet comes from the pool keyed by the weapon's bullet prefab, placed at the attack
        // point with the prefab's own rotation.
        GameObject bulletObject = GameObjectPool.Instance.GetGameObject(role.WeaponInst.modelDefine_.Bullet, startPosition,
            role.WeaponInst.modelDefine_.Bullet.transform.rotation, false);

        GameObject bulletCollider = bulletObject.transform.Find("Bullet").gameObject;

        Bullet bullet=null;

        // The Bullet component is added to the child named "Bullet" the first time that pooled
        // object is used and reused afterwards.
        if (!bulletCollider.GetComponent<Bullet>())
            bullet = bulletCollider.AddComponent<Bullet>();
        else
            bullet = bulletCollider.GetComponent<Bullet>();
        
        // A living target is aimed at its current hit point; a dead one at the point captured
        // before the delay.
        if(!target.IsDead())
            bullet.SetInformation(bulletObject, role, target.GetHitPoint().transform.position);
        else
            bullet.SetInformation(bulletObject, role, backupEndPosition);

    }

    private Enemy FindEnemyTarget(Role role)
    {
        Enemy target=null;
        // The role's facing (NowToward) picks the side; FindNearestEnemy measures distance by
        // role.Dir.
        if (role.NowToward == Role.Towards.Left)
        {
            if (LeftChoiceEnemy != null && !LeftChoiceEnemy.IsDead())
                target = LeftChoiceEnemy;
        }
        else
        {
            if (RightChoiceEnemy != null && !RightChoiceEnemy.IsDead())
                target = RightChoiceEnemy;
        }
        if (target == null)
            target = FindNearestEnemy(role, role.NowToward != Role.Towards.Left ? RightEnemys : LeftEnemys);
        return target;
    }

    /// <summary>
    /// Returns the living enemy with the smallest distance within the weapon's AttackRange, or
    /// null. An enemy exactly at AttackRange is accepted, and on equal distances the earlier one in
    /// the list is kept.
    /// </summary>
    private Enemy FindNearestEnemy(Role role, List<Enemy> enemys)
    {
        Enemy target = null;

        for (int i = 0; i < enemys.Count; ++i)
        {
            if (enemys[i].IsDead())
                continue;

            if (enemys[i].GetDistance(role.Dir) > role.WeaponInst.WeaponInfo.AttackRange)
                continue;
            if (target == null)
                target = enemys[i];
            else if (enemys[i].GetDistance(role.Dir) < target.GetDistance(role.Dir))
                target = enemys[i];
        }
        return target;
    }

    #endregion

    public void TrapTakeEffect(Fortification fortification)
    {
        // Only Peg, Stone and Seaweed start an effect; any other type does nothing here.
        switch (fortification.FortificationInfo.Type)
        {
            case GameDef.FortificationType.Peg:
                Fight.Instance.StartCoroutine(AttackInRadiusCorourine(fortification));
                break;
            case GameDef.FortificationType.Stone:
                Fight.Instance.StartCoroutine(NoAttackInRadiusCorourine(fortification));
                break;
            case GameDef.FortificationType.Seaweed:
                Fight.Instance.StartCoroutine(SlowDownInRadiusCorourine(fortification));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs each frame until the duration times out or the trap dies, then calls Dead on it.
    /// </summary>
    private IEnumerator AttackInRadiusCorourine(Fortification fortification)
    {
        while (!fortification.DurationTimer.IsTimeOut() && !fortification.IsDead())
        {
            
            // Remaining time divided by DurationTime, falling from 1 toward 0, drives the trap's
            // progress mask.
            Fight.Instance.RefreshFortificationMaskProcess(fortification.FortificationInfo.Type, fortification.Dir, fortification.DurationTimer.GetRemain() / fortification.FortificationInfo.DurationTime);

            // Damage is applied only on AttackTimer ticks, not every frame.
            if (fortification.AttackTimer.ToNextTime())
            {
                List<Enemy> enemys = fortification.Dir == Def.Direction.Left ? LeftEnemys : RightEnemys;

                for (int i = 0; i < enemys.Count; i++)
                {
                    // Air enemies are ignored; ground enemies take damage when their x distance
                    // from the trap is below AttackRange.
                    if(enemys[i].EnemyInfo.EnemyType!=GameDef.EnemyType.AirForce)
                    if (Mathf.Abs(enemys[i].EnemyGameobject.transform.position.x - fortification.GetGameObjectX()) < fortification.FortificationInfo.AttackRange)
                    {
                        enemys[i].ShowHitEffect();
                        enemys[i].ChangeHp(-fortification.FortificationInfo.AttackPower);
                    }
                }
            }
            yield return null;
        }
        fortification.Dead();
    }

    /// <summary>
    /// Only the progress mask is updated; this coroutine does nothing to enemies.
    /// </summary>
    private IEnumerator NoAttackInRadiusCorourine(Fortification fortification)
    {
        while (!fortification.DurationTimer.IsTimeOut() && !fortification.IsDead())
        {
            Fight.Instance.RefreshFortificationMaskProcess(fortification.FortificationInfo.Type, fortification.Dir, fortification.DurationTimer.GetRemain() / fortification.FortificationInfo.DurationTime);
            yield return null;
        }
        fortification.Dead();
    }

    private IEnumerator SlowDownInRadiusCorourine(Fortification fortification)
    {
        // The list is read once, but it is the same List object that AddEnemy fills, so enemies
        // spawned later are still checked.
        List<Enemy> enemys = fortification.Dir == Def.Direction.Left ? LeftEnemys : RightEnemys;

        while (!fortification.DurationTimer.IsTimeOut() && !fortification.IsDead())
        {
            Fight.Instance.RefreshFortificationMaskProcess(fortification.FortificationInfo.Type, fortification.Dir, fortification.DurationTimer.GetRemain() / fortification.FortificationInfo.DurationTime);
            for (int i = 0; i < enemys.Count; i++)
            {
                // Ground enemies that are in range and slower than Level * 0.04 + Limit_Speed are
                // slowed. Any enemy that fails one of these tests has its slowdown undone.
                if (enemys[i].EnemyInfo.EnemyType != GameDef.EnemyType.AirForce
                    && Mathf.Abs(enemys[i].EnemyGameobject.transform.position.x - fortification.GetGameObjectX()) < fortification.FortificationInfo.AttackRange
                    && enemys[i].EnemyInfo.MoveSpeed < fortification.FortificationInfo.Level * 0.04 + Limit_Speed)
                {
                    // Bit 4 of FortificationEffectMark records that seaweed has slowed this enemy,
                    // so the slowdown is applied only once and undone only once.
                    if (!Utility.CompareBinary(enemys[i].FortificationEffectMark, 4))
                    {
                        // A MoveSpeed at or below Def.FloatZero is passed as -1 to MoveSlow and
                        // MoveQuick.
                        if (fortification.FortificationInfo.MoveSpeed <= Def.FloatZero)
                            enemys[i].MoveSlow(-1f);
                        else
                            enemys[i].MoveSlow(fortification.FortificationInfo.MoveSpeed);

                        enemys[i].FortificationEffectMark = Utility.AddBinary(enemys[i].FortificationEffectMark, 4);
                    }
                }
                else
                    if (Utility.CompareBinary(enemys[i].FortificationEffectMark, 4))
                    {
                        if (fortification.FortificationInfo.MoveSpeed <= Def.FloatZero)
                            enemys[i].MoveQuick(-1f);
                        else
                            enemys[i].MoveQuick(fortification.FortificationInfo.MoveSpeed);

                        enemys[i].FortificationEffectMark = Utility.DeleteBinary(enemys[i].FortificationEffectMark, 4);
                    }
            }
            yield return null;
        }

        // When the trap ends, every enemy still marked gets its speed back before the trap dies.
        for (int i = 0; i < enemys.Count; i++)
        {
            if (Utility.CompareBinary(enemys[i].FortificationEffectMark, 4))
            {
                if (fortification.FortificationInfo.MoveSpeed <= Def.FloatZero)
                    enemys[i].MoveQuick(-1f);
                else
                    enemys[i].MoveQuick(fortification.FortificationInfo.MoveSpeed);

                enemys[i].FortificationEffectMark = Utility.DeleteBinary(enemys[i].FortificationEffectMark, 4);
            }
        }
        fortification.Dead();
    }

    /// <summary>
    /// Also advances the waves: each call checks MaxNextFightTimer and starts the next NextFight
    /// once it is over.
    /// </summary>
    public bool ThereIsEnemyInGunShotRange(Role role)
    {
        if (MaxNextFightTimer.TimeOver())
            NextWaveTask_ = new Task(NextFight(), Task.Type.Local, true);
        if (role.NowToward == Role.Towards.Left)
        {
            for (int i = 0; i < LeftEnemys.Count; ++i)
            {
                // Enemies without an active game object are ignored. Unlike FindNearestEnemy, an
                // enemy exactly at AttackRange does not count. A facing other than Left or Right
                // returns false.
                if (LeftEnemys[i].EnemyGameobject == null || LeftEnemys[i].EnemyGameobject.activeSelf == false)
                    continue;

                if (LeftEnemys[i].GetDistance(role.Dir) < role.WeaponInst.WeaponInfo.AttackRange)
                    return true;

            }
        }
        else if (role.NowToward == Role.Towards.Right)
        {
            for (int i = 0; i < RightEnemys.Count; ++i)
            {
                if (RightEnemys[i].EnemyGameobject == null || RightEnemys[i].EnemyGameobject.activeSelf == false)
                    continue;
                if (RightEnemys[i].GetDistance(role.Dir) < role.WeaponInst.WeaponInfo.AttackRange)
                    return true;
            }
        }
        return false;
    }

    public void UseItem(int itemId)
    {
        GameDef.ItemDefine itemDefine = GlobalConfig.GetProtoItemById(itemId);
        if (itemDefine == null)
            return;

        GameDef.SkillDefine skillDefine = GlobalConfig.GetProtoSkillById(itemDefine.SkillID);

        if (skillDefine == null)
            return;
        // Only the FullScreenEnemy skill type has an effect; unknown items or skills return
        // without doing anything.
        switch (skillDefine.skillType)
        {
            case GameDef.SkillType.FullScreenEnemy:
                new Task(AttackFullScreen(skillDefine.AttackPower), Task.Type.Local, true);
                break;
            default:
                break;
        }
    }

    private IEnumerator AttackFullScreen(int num)
    {
        // The effect is taken from the pool at the origin, and the camera shake and damage follow
        // 1 second later.
        GameObject destroyEffect = GameObjectPool.Instance.GetGameObject(Resources.Load<GameObject>("Effects/AttackFullScreen"), Vector3.zero, Quaternion.identity);
        Fight.Instance.SetParent(destroyEffect, Fight.GameObjectType.Effect);

        yield return new WaitForSeconds(1f);

        AudioControl.Instance.PlaySound(AudioControl.SounType.Item);

        Camera.main.GetComponent<CameraShake>().Shake();

        // Every enemy in both lists, air enemies included, loses AttackPower hit points.
        for (int i = 0; i < LeftEnemys.Count; i++)
        {
            LeftEnemys[i].ChangeHp(-num);
        }

        for (int i = 0; i < RightEnemys.Count; i++)
        {
            RightEnemys[i].ChangeHp(-num);
        }

        yield return new WaitForSeconds(2f);

        // The pooled effect is destroyed instead of released; GetGameObject later removes
        // destroyed entries from its list.
        UnityEngine.Object.Destroy(destroyEffect);
    }

    //清除战斗信息
    private void ClearInformation()
    {
        MaxNextFightTimer.Disable();
        AllWavesNum = 0;
        NowWavesNum = 0;
        NowTrueWavesNum = 0;
        NowLevel = null;
        LeftEnemys.Clear();
        RightEnemys.Clear();

        // Building state is reset together with the fight.
        BuildService.Instance.ClearInformation();

        Rolegroup = null;

        LeftChoiceEnemy = null;
        RightChoiceEnemy = null;

        FightStatus = Status.Invalid;
        // Clearing this lets Lose start a new loss animation in the next fight.
        DeadTask_ = null;
    }

    /// <summary>
    /// Resets only the result fields that ClearInformation keeps.
    /// </summary>
    private void ClearStayInformation()
    {
        LastFightLevel = 0;
        LastFightIsVictory = false;
    }
}

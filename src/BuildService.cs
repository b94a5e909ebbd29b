/*
 * Runs fortification construction for two sides of a fight, left and right, and each side builds
 * one thing at a time. A caller checks CanBuildingNow first. Build then spends resources, starts
 * that side's timer and effect, and runs the Building coroutine on Fight.Instance. When the timer
 * runs out, the coroutine raises CreateFortificationsEvent, and FinishBuilding files the result
 * and clears the side's busy flag. Finished buildings queue per side: the head takes ground hits
 * in BeStriken and gives enemies their target x, while other types sit in per-type lists, and
 * Resource is one pool shared by both sides.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using GameDef;
using UnityEngine;
using Common;

public class BuildService
{
    /// <summary>
    /// Single shared instance, created on first access through Instance; the constructor is
    /// private, so no other instance can be made.
    /// </summary>
    private static BuildService Instance_;
    /// <summary>
    /// Cap on finished buildings per side: CanBuildingNow refuses a new Building once a side's
    /// queue holds 3. Other fortification types are limited to one per type instead.
    /// </summary>
    private const int MaxBuilding = 3;

    /// <summary>
    /// Finished Building-type fortifications per side, in completion order; the head is the one
    /// that takes ground attacks and sets enemies' target x.
    /// </summary>
    public Queue<Fortification> LeftFortificationList = new Queue<Fortification>();
    public Queue<Fortification> RightFortificationList = new Queue<Fortification>();
    /// <summary>
    /// Finished non-Building fortifications per side, grouped by type. A key can remain with an
    /// empty list after removals, and CanBuildingNow treats that like a missing key.
    /// </summary>
    public Dictionary<FortificationType, List<Fortification>> LeftDefenceList = new Dictionary<FortificationType, List<Fortification>>();
    public Dictionary<FortificationType, List<Fortification>> RightDefenceList = new Dictionary<FortificationType, List<Fortification>>();

    /// <summary>
    /// Per-side countdown that Build starts and the Building coroutine polls once per frame.
    /// </summary>
    Timer LeftBuildTimer = new Timer();
    Timer RightBuildTimer = new Timer();
    /// <summary>
    /// Set by Build and cleared only by FinishBuilding or ClearInformation; while it is set, Build
    /// returns early and CanBuildingNow refuses.
    /// </summary>
    public bool LeftIsBuilding = false;
    private GameObject LeftBuildEffect_;
    public bool RightIsBuilding = false;
    private GameObject RightBuildEffect_;

    public int Resource = 0;

    /// <summary>
    /// Raised by the Building coroutine when a side's timer runs out; that side stays busy until
    /// FinishBuilding is called with the fortification.
    /// </summary>
    public Action<Fortification> CreateFortificationsEvent;
    public Action ResourceChangeEvent;

    private BuildService() { }

    public static BuildService Instance
    {
        get
        {
            if (Instance_ == null)
            {
                Instance_ = new BuildService();
                return Instance_;
            }
            return Instance_;
        }
    }

    /// <summary>
    /// Checks only the busy flag, not Resource or the per-side caps, so callers are expected to
    /// pass CanBuildingNow first. On a busy side it returns before any resource is spent or effect
    /// shown.
    /// </summary>
    public void Build(int fortificationId, Def.Direction direction)
    {
        Fortification fortification = new Fortification(fortificationId, direction);
        if (fortification.Dir == Def.Direction.Left)
        {
            if (LeftIsBuilding)
            {
                return;
            }
            LeftIsBuilding = true;
            LeftBuildTimer.Startup(fortification.FortificationInfo.BuildSpeed);
        }
        else
        {
            if (RightIsBuilding)
            {
                return;
            }
            RightIsBuilding = true;
            RightBuildTimer.Startup(fortification.FortificationInfo.BuildSpeed);
        }
        // The effect is placed before FinishBuilding adds the new entry, so the current queue
        // count points at the next free slot.
        ShowEffect(direction);
        // The cost is taken when construction starts, not when it completes.
        ChangeResource(-fortification.FortificationInfo.SpendResourceNum);
        // BuildService is not a MonoBehaviour, so the coroutine has to be started on the Fight
        // component.
        Fight.Instance.StartCoroutine(Building(fortification));
    }

    /// <summary>
    /// Takes a build effect from the pool at the side's next slot: x is -FORTIFICATIONX on the left
    /// and +FORTIFICATIONX on the right, and y is FORTIFICATIONY + count × FORTIFICATIONY_INCR.
    /// With two buildings already queued, y is FORTIFICATIONY + 2 × FORTIFICATIONY_INCR.
    /// </summary>
    void ShowEffect(Def.Direction direction)
    {
        switch (direction)
        {
            case Def.Direction.Left:
                LeftBuildEffect_ = EffectPool.Instance.GetGameObject(Resources.Load<GameObject>("Effects/build"), new Vector2(-Fight.FORTIFICATIONX, Fight.FORTIFICATIONY + LeftFortificationList.Count * Fight.FORTIFICATIONY_INCR));
                Fight.Instance.SetParent(LeftBuildEffect_, Fight.GameObjectType.Effect);
                break;
            case Def.Direction.Right:
                RightBuildEffect_ = EffectPool.Instance.GetGameObject(Resources.Load<GameObject>("Effects/build"), new Vector2(Fight.FORTIFICATIONX, Fight.FORTIFICATIONY + RightFortificationList.Count * Fight.FORTIFICATIONY_INCR));
                Fight.Instance.SetParent(RightBuildEffect_, Fight.GameObjectType.Effect);
                break;
        }
    }

    /// <summary>
    /// Hands the side's effect back to the pool by switching off its emission; the field keeps
    /// pointing at it until the next ShowEffect replaces it.
    /// </summary>
    public void EndBuildEffect(Def.Direction direction)
    {
        switch (direction)
        {
            case Def.Direction.Left:
                EffectPool.Instance.ReleaseGameObject(LeftBuildEffect_);
                break;
            case Def.Direction.Right:
                EffectPool.Instance.ReleaseGameObject(RightBuildEffect_);
                break;
        }
    }

    /// <summary>
    /// The first failing check shows its dialog and returns false. Resource is checked first
    /// (dialog 18). For Building type, the MaxBuilding cap (15) comes before the busy flag (13);
    /// for other types, the busy flag (13) comes before the one-per-type rule (15). So a busy left
    /// side that already has 3 buildings shows 15, not 13.
    /// </summary>
    public bool CanBuildingNow(int fortificationId, Def.Direction direction)
    {
        FortificationDefine fortificationInfo = GlobalConfig.GetProtoFortificationById(fortificationId);
        if (Resource >= fortificationInfo.SpendResourceNum)
        {
            if (fortificationInfo.Type == FortificationType.Building)
            {
                if (direction == Def.Direction.Left)
                {
                    if (LeftFortificationList.Count >= MaxBuilding)
                    {
                        Global.Instance.ShowDialog(15);
                        return false;
                    }
                    else
                    {
                        if (LeftIsBuilding)
                        {
                            Global.Instance.ShowDialog(13);
                            return false;
                        }
                    }
                }
                else
                {
                    if (RightFortificationList.Count >= MaxBuilding)
                    {
                        Global.Instance.ShowDialog(15);
                        return false;
                    }
                    else
                    {
                        if (RightIsBuilding)
                        {
                            Global.Instance.ShowDialog(13);
                            return false;
                        }
                    }
                }
            }
            else
            {
                if (direction == Def.Direction.Left)
                {
                    if (LeftIsBuilding)
                    {
                        Global.Instance.ShowDialog(13);
                        return false;
                    }
                    else
                    {
                        // Only a non-zero count blocks, so a type whose list was emptied by
                        // RemoveBuildingFromList can be built again.
                        if (LeftDefenceList.ContainsKey(fortificationInfo.Type) && LeftDefenceList[fortificationInfo.Type].Count > 0)
                        {
                            Global.Instance.ShowDialog(15);
                            return false;
                        }
                    }
                }
                else
                {
                    if (RightIsBuilding)
                    {
                        Global.Instance.ShowDialog(13);
                        return false;
                    }
                    else
                    {
                        if (RightDefenceList.ContainsKey(fortificationInfo.Type) && RightDefenceList[fortificationInfo.Type].Count > 0)
                        {
                            Global.Instance.ShowDialog(15);
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        Global.Instance.ShowDialog(18);
        return false;
    }

    /// <summary>
    /// Polls the side's timer once per frame through yield return null and raises
    /// CreateFortificationsEvent when it runs out; it never touches the busy flag.
    /// </summary>
    IEnumerator Building(Fortification fortification)
    {
        if (fortification.Dir == Def.Direction.Left)
        {
            while (!LeftBuildTimer.TimeOver())
            {
                if (Fight.Instance != null && FightService.Instance.Rolegroup.IsRage_)
                {
                    // While rage is on, an extra deltaTime × (1 − 1/Rage.BuildSpeed) is taken off
                    // the timer each frame. With Rage.BuildSpeed 2 and a 0.02 s frame that is 0.01
                    // s; with 1 it is zero.
                    LeftBuildTimer.DecInterval(Time.deltaTime - Time.deltaTime / GlobalConfig.Rage.BuildSpeed, float.MaxValue);
                }
                yield return null;
            }
        }
        else
        {
            while (!RightBuildTimer.TimeOver())
            {
                if (Fight.Instance != null && FightService.Instance.Rolegroup.IsRage_)
                {
                    RightBuildTimer.DecInterval(Time.deltaTime - Time.deltaTime / GlobalConfig.Rage.BuildSpeed, float.MaxValue);
                }
                yield return null;
            }
        }
        if (CreateFortificationsEvent != null)
        {
            CreateFortificationsEvent(fortification);
        }
    }

    /// <summary>
    /// Files a finished fortification by side and type and frees that side to build again. A new
    /// type key gets an empty list first, so Add has a target.
    /// </summary>
    public void FinishBuilding(Fortification fortification)
    {
        if (fortification.Dir == Def.Direction.Left)
        {
            if (fortification.FortificationInfo.Type == FortificationType.Building)
            {
                LeftFortificationList.Enqueue(fortification);
                LeftIsBuilding = false;
            }
            else
            {
                if (!LeftDefenceList.ContainsKey(fortification.FortificationInfo.Type))
                {
                    LeftDefenceList.Add(fortification.FortificationInfo.Type, new List<Fortification>());
                }
                LeftDefenceList[fortification.FortificationInfo.Type].Add(fortification);
                LeftIsBuilding = false;
            }
        }
        else
        {
            if (fortification.FortificationInfo.Type == FortificationType.Building)
            {
                RightFortificationList.Enqueue(fortification);
                RightIsBuilding = false;
            }
            else
            {
                if (!RightDefenceList.ContainsKey(fortification.FortificationInfo.Type))
                {
                    RightDefenceList.Add(fortification.FortificationInfo.Type, new List<Fortification>());
                }
                RightDefenceList[fortification.FortificationInfo.Type].Add(fortification);
                RightIsBuilding = false;
            }
        }
    }

    /// <summary>
    /// Ground enemies hit the head of their side's building queue. Air force units, or any enemy
    /// when the side has no buildings, hit that side's role instead, and only while its HP is above
    /// zero. Defence-list fortifications are never hit here.
    /// </summary>
    public void BeStriken(Enemy enemy)
    {
        if (enemy.Dir == Def.Direction.Left)
        {
            if (LeftFortificationList.Count > 0 && enemy.EnemyInfo.EnemyType != EnemyType.AirForce)
            {
                Fortification temp = LeftFortificationList.Peek();
                temp.ChangeHp(-enemy.EnemyInfo.AttackPower);
            }
            else
            {
                if (FightService.Instance.Rolegroup.LeftRole.PlayerNowHp > 0)
                {
                    FightService.Instance.Rolegroup.LeftRole.ChangeHp(-enemy.EnemyInfo.AttackPower);
                }
            }
        }
        else
        {
            if (RightFortificationList.Count > 0 && enemy.EnemyInfo.EnemyType != EnemyType.AirForce)
            {
                Fortification temp = RightFortificationList.Peek();
                temp.ChangeHp(-enemy.EnemyInfo.AttackPower);
            }
            else
            {
                if (FightService.Instance.Rolegroup.RightRole.PlayerNowHp > 0)
                {
                    FightService.Instance.Rolegroup.RightRole.ChangeHp(-enemy.EnemyInfo.AttackPower);
                }
            }
        }
    }

    /// <summary>
    /// For Building type it dequeues the head, whichever instance is passed, which matches
    /// BeStriken damaging only the head. For other types the exact instance is removed from its
    /// type list, and the key stays.
    /// </summary>
    public void RemoveBuildingFromList(Fortification fortification, Def.Direction direction)
    {
        if (direction == Def.Direction.Left)
        {
            if (fortification.FortificationInfo.Type == FortificationType.Building)
            {
                // Queue.Dequeue throws InvalidOperationException on an empty queue, hence the
                // count check.
                if (LeftFortificationList.Count > 0)
                {
                    LeftFortificationList.Dequeue();
                }
            }
            else
            {
                if (LeftDefenceList.ContainsKey(fortification.FortificationInfo.Type))
                {
                    LeftDefenceList[fortification.FortificationInfo.Type].Remove(fortification);
                }
            }
        }
        else
        {
            if (fortification.FortificationInfo.Type == FortificationType.Building)
            {
                if (RightFortificationList.Count > 0)
                {
                    RightFortificationList.Dequeue();
                }
            }
            else
            {
                if (RightDefenceList.ContainsKey(fortification.FortificationInfo.Type))
                {
                    RightDefenceList[fortification.FortificationInfo.Type].Remove(fortification);
                }
            }
        }
    }

    /// <summary>
    /// Adds num (negative to spend) with no lower bound, then notifies listeners.
    /// </summary>
    public void ChangeResource(int num)
    {
        Resource += num;
        if (ResourceChangeEvent != null)
        {
            ResourceChangeEvent();
        }
    }

    /// <summary>
    /// Returns the x of the front building on the enemy's side, or a fixed -0.75 (left) or 0.75
    /// (right) when that side has none. Defence fortifications play no part.
    /// </summary>
    public float GetNearestFortificationX(Enemy enemy)
    {
        float distance = 0f;
        if (enemy.Dir == Def.Direction.Left)
        {
            if (LeftFortificationList.Count > 0)
            {
                distance = LeftFortificationList.Peek().GetGameObjectX();
            }
            else
            {
                distance = -0.75f;
            }
        }
        else
        {
            if (RightFortificationList.Count > 0)
            {
                distance = RightFortificationList.Peek().GetGameObjectX();
            }
            else
            {
                distance = 0.75f;
            }
        }
        return distance;
    }

    /// <summary>
    /// Empties both queues and defence lists, clears both busy flags and sets Resource to 0 without
    /// raising ResourceChangeEvent. Timers, effect fields and running coroutines are not touched.
    /// </summary>
    public void ClearInformation()
    {
        LeftFortificationList.Clear();
        RightFortificationList.Clear();
        LeftDefenceList.Clear();
        RightDefenceList.Clear();
        LeftIsBuilding = false;
        RightIsBuilding = false;
        Resource = 0;
    }
}

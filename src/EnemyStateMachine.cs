/*
 * Drives an enemy each frame through walking, striking, dizzy and death states, and lets a tap
 * mark an air enemy as its side's priority target. OnUpdate checks death first, then zero speed,
 * then distance to the nearest fortification. Each branch switches only when the state differs, so
 * OnEnter does not re-run every frame. The mark lives in both the enemy's IsChoice flag and
 * FightService's per-side field, and the code keeps the two in step.
 */
using UnityEngine;

public class EnemyStateMachine : StateMachine<Enemy>
{
    protected override State<Enemy> ReturnDefaultState()
    {
        return WalkingState.Instance;
    }

    protected override void OnUpdate()
    {
        if (Owner_.NowHP <= 0)
        {
            // A dead enemy gives up its mark, so the side's field no longer points at it.
            if (Owner_.IsChoice)
            {
                Owner_.IsChoice = false;
                if (Owner_.Dir == Def.Direction.Left)
                {
                    FightService.Instance.LeftChoiceEnemy = null;
                }
                else
                {
                    FightService.Instance.RightChoiceEnemy = null;
                }
            }
            if (CurrentState != DeathState.Instance)
            {
                ChangeState(DeathState.Instance);
            }
            return;
        }

        // Buffs are applied only to living enemies, and before the speed test.
        Owner_.BuffEffect();
        if (Owner_.NowMoveSpeed <= 0)
        {
            // Guarded like the other branches, so DizzyState is entered once while speed stays at
            // or below zero.
            if (CurrentState != DizzyState.Instance)
            {
                ChangeState(DizzyState.Instance);
            }
            return;
        }

        // The returned value is an X coordinate. The enemy strikes once its horizontal gap to it
        // is under AttackRange. For example, an enemy at 5.0 and a fortification at 3.5 with range
        // 2 have a gap of 1.5, which selects StrikeState.
        float distance = BuildService.Instance.GetNearestFortificationX(Owner_);
        if (Mathf.Abs(this.transform.position.x - distance) < Owner_.EnemyInfo.AttackRange)
        {
            if (CurrentState != StrikeState.Instance)
            {
                ChangeState(StrikeState.Instance);
            }
        }
        else if (CurrentState != WalkingState.Instance)
        {
            ChangeState(WalkingState.Instance);
        }
    }

    protected override void MouseUpAsButton()
    {
        // Only air-force enemies can be marked; taps on others are ignored.
        if (Owner_.EnemyInfo.EnemyType != GameDef.EnemyType.AirForce)
        {
            return;
        }

        if (Owner_.Dir == Def.Direction.Left)
        {
            // Tapping the already-marked enemy clears the mark; tapping another replaces the
            // side's target and clears the old enemy's IsChoice flag.
            if (FightService.Instance.LeftChoiceEnemy != null && FightService.Instance.LeftChoiceEnemy == Owner_)
            {
                Owner_.IsChoice = false;
                FightService.Instance.LeftChoiceEnemy = null;
            }
            else
            {
                if (FightService.Instance.LeftChoiceEnemy != null)
                {
                    FightService.Instance.LeftChoiceEnemy.IsChoice = false;
                }
                Owner_.IsChoice = true;
                FightService.Instance.LeftChoiceEnemy = Owner_;
            }
        }
        else
        {
            if (FightService.Instance.RightChoiceEnemy != null && FightService.Instance.RightChoiceEnemy == Owner_)
            {
                Owner_.IsChoice = false;
                FightService.Instance.RightChoiceEnemy = null;
            }
            else
            {
                if (FightService.Instance.RightChoiceEnemy != null)
                {
                    FightService.Instance.RightChoiceEnemy.IsChoice = false;
                }
                Owner_.IsChoice = true;
                FightService.Instance.RightChoiceEnemy = Owner_;
            }
        }

        // A tap during the priority-attack guide's point-enemy step hides the hint and ends that
        // guide, whether the tap marked or unmarked the enemy.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.PriorityAttack
    && GuideSys.Instance.Step == (int)GuideSys.PriorityAttack.PointEnemy)
        {
            Global.Instance.HintGuideHand();
            Global.Instance.HintGuideText(false);
            GuideSys.Instance.EndGuide();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Any 2D trigger contact knocks the enemy back, passing the touching object and the
        // enemy's side.
        Owner_.BeatBack(collision.gameObject, Owner_.Dir);
    }
}

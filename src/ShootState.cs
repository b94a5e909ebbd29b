/*
 * Role state that fires through FightService each time the shoot timer reaches its next tick.
 */
using UnityEngine;

/// <summary>
/// 玩家状态机-射击状态
/// </summary>
public class ShootState : State<Role>
{
    public static ShootState Instance = new ShootState();

    public override void OnEnter(Role owner)
    {
        // Coming from BuildState, the animation switches to idle. The timer restarts at the attack
        // frequency on every entry.
        if (owner.playerFightStateMachine.CurrentState == BuildState.Instance)
        {
            owner.PlayIdleAnimation();
        }
        owner.ShootTimer.Startup(owner.PlayerAttackFrequency);
    }

    public override void OnUpdate(Role owner)
    {
        if (owner.ShootTimer.ToNextTime())
        {
            FightService.Instance.Gun(owner);
        }
    }
}

/*
 * Default role state. On entry it plays the idle animation only when coming from BuildState,
 * because CurrentState still holds the old state during OnEnter.
 */
using UnityEngine;

/// <summary>
/// FSM:空闲状态
/// </summary>
public class IdleState : State<Role>
{
    public static IdleState Instance = new IdleState();

    public override void OnEnter(Role owner)
    {
        if(owner.playerFightStateMachine.CurrentState == BuildState.Instance)
        {
            owner.PlayIdleAnimation();
        }
    }

}

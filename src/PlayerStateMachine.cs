/*
 * Picks the role's state each frame. Building on its side wins over shooting, and shooting wins
 * over idle when an enemy is in gun range. A switch happens only on a change, and the rage
 * position updates every frame afterwards.
 */
using UnityEngine;

/// <summary>
/// 玩家状态机
/// </summary>
public class PlayerStateMachine: StateMachine<Role>
{
    protected override State<Role> ReturnDefaultState()
    {
        return IdleState.Instance;
    }

    protected override void OnUpdate()
    {
        bool isBuilding = false;
        // A direction other than Left or Right leaves isBuilding false.
        switch (Owner_.Dir)
        {
            case Def.Direction.Left:
                isBuilding = BuildService.Instance.LeftIsBuilding;
                break;
            case Def.Direction.Right:
                isBuilding = BuildService.Instance.RightIsBuilding;
                break;
        }
        
        if (isBuilding)
        {
            if(CurrentState != BuildState.Instance)
            {
                ChangeState(BuildState.Instance);
            }
        }
        else if(FightService.Instance.ThereIsEnemyInGunShotRange(Owner_))
        {
            if (CurrentState != ShootState.Instance)
            {
                ChangeState(ShootState.Instance);
            }
        }
        else 
        {
            if(CurrentState != IdleState.Instance)
            {
                ChangeState(IdleState.Instance);
            }
        }

        Owner_.RagePositionUpdate();
    }
    
}

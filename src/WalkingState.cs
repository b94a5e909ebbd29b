using UnityEngine;

/// <summary>
/// Default enemy state that plays the move animation on entry and moves every frame.
/// </summary>
public class WalkingState : State<Enemy>
{
    public static WalkingState Instance = new WalkingState();
    public override void OnUpdate(Enemy owner)
    {
        owner.Move();
    }

    public override void OnEnter(Enemy owner)
    {
        owner.PlayMoveAnimation();
    }
}

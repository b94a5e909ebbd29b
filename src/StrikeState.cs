/*
 * Enemy state that plays the idle animation on entry and attacks every frame.
 */
using UnityEngine;

public class StrikeState : State<Enemy>
{
    public static StrikeState Instance = new StrikeState();

    public override void OnEnter(Enemy owner)
    {
        owner.PlayIdelAnimation();
    }

    public override void OnUpdate(Enemy owner)
    {
        owner.Attack();
    }
}

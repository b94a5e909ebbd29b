/*
 * Role state that starts the build animation once, on entry.
 */
using UnityEngine;

public class BuildState : State<Role>
{
    public static BuildState Instance = new BuildState();

    public override void OnEnter(Role owner)
    {
        owner.PlayBuildAnimation();
    }

}

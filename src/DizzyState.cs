/*
 * Shared enemy state that plays the owner's idle animation on entry.
 */
using UnityEngine;

public class DizzyState : State<Enemy> {
    public static DizzyState Instance = new DizzyState();
    public override void OnEnter(Enemy owner) {
        owner.PlayIdelAnimation();
    }
}

/// <summary>
/// Shared enemy state whose entry simply calls the owner's Dead method.
/// </summary>
public class DeathState : State<Enemy> {
    public static DeathState Instance = new DeathState();

    public override void OnEnter(Enemy owner) {
        owner.Dead();
    }
}

/*
 * Pairs a left and a right Role built from a role-group config and turns them as one team. The
 * orientation moves through three states: Left (both face left), Both (back to back) and Right
 * (both face right). ChangeToNextState and ChangeToLastState step one state at a time without
 * wrapping. ConnectGameObject must run before orientation or rage calls, since it binds both roles
 * to their objects, creates RageTimer_ and sets the start facing to Both. Rage spends resources,
 * starts the timer and switches both roles into rage; it does not end rage by itself, and EndRage
 * must be called to clear the flag and restore both roles.
 */
using UnityEngine;

/// <summary>
/// 玩家队伍，玩家可以操控这支队伍
/// </summary>
public class PlayerGroup {
    public Role LeftRole; //队伍中左边的角色
    public Role RightRole; //队伍中右边的角色
    public Towards NowToward; //当前队伍朝向
    /// <summary>
    /// Invalid is the enum default, so NowToward stays Invalid until ConnectGameObject sets Both.
    /// </summary>
    public enum Towards : int{
        Invalid,
        Left,
        Both,
        Right
    }

    ////////////////////怒气相关
    public bool IsRage_; //开启怒气状态
    public Timer RageTimer_; //怒气计时器



	public PlayerGroup(int playerGroupId) {
        GameDef.RoleGroupDefine roleGroup = GlobalConfig.GetProtoRoleGroupByID(playerGroupId);
        if (roleGroup == null) {
            Debugger.Log("playerGroup是空的,playerGroupId" + playerGroupId);
        }
        // The left and right roles get Direction Left and Right, which later decide which weapon
        // each one loads.
        LeftRole = new Role(GlobalConfig.GetProtoRoleById(roleGroup.LeftID), Def.Direction.Left);
        RightRole = new Role(GlobalConfig.GetProtoRoleById(roleGroup.RightID), Def.Direction.Right);

    }

    /// <summary>
    /// 绑定gameobject
    /// </summary>
    /// <param name="leftPeople">Left people.</param>
    /// <param name="rightPeople">Right people.</param>
    public void ConnectGameObject(GameObject leftPeople, GameObject rightPeople) {
        LeftRole.ConnectGameObject(leftPeople);
        RightRole.ConnectGameObject(rightPeople);
        RageTimer_ = new Timer();

        ChangeOrientation(Towards.Both);
    }
    /// <summary>
    /// 控制方向前移
    /// </summary>
    public void ChangeToNextState(){
        switch (NowToward) {
            case Towards.Left:
                ChangeOrientation(Towards.Both);
                break;
            case Towards.Both:
                ChangeOrientation(Towards.Right);
                break;
        }
    }
    /// <summary>
    /// 改变队伍的朝向
    /// </summary>
    public void ChangeToLastState() {
        switch (NowToward) {
            case Towards.Both:
                ChangeOrientation(Towards.Left);
                break;
            case Towards.Right:
                ChangeOrientation(Towards.Both);
                break;
        }
    }


    /// <summary>
    /// 改变队伍朝向
    /// </summary>
    /// <param name="towards">Towards.</param>
    public void ChangeOrientation(Towards towards) {
        switch (towards) {
            case Towards.Left:
                LeftRole.ChangeOrientation(Role.Towards.Left);
                RightRole.ChangeOrientation(Role.Towards.Left);
                NowToward = Towards.Left;
                break;
            case Towards.Both:
                // In Both the roles face away from each other, the left role to the left and the
                // right role to the right.
                LeftRole.ChangeOrientation(Role.Towards.Left);
                RightRole.ChangeOrientation(Role.Towards.Right);
                NowToward = Towards.Both;
                break;
            case Towards.Right:
                LeftRole.ChangeOrientation(Role.Towards.Right);
                RightRole.ChangeOrientation(Role.Towards.Right);
                NowToward = Towards.Right;
                break;
        }
    }

    /// <summary>
    /// 抬起
    /// </summary>
    /// <param name="direction">Direction.</param>
    public void Rise(Def.Direction direction) {
        // Any direction other than Left raises the right role.
        if (direction == Def.Direction.Left) {
            LeftRole.Rise();
        }
        else {
            RightRole.Rise();
        }
    }
    //开启怒气
    public void Rage() {
        AudioControl.Instance.PlaySound(AudioControl.SounType.Rage);
        // Starts the rage countdown, sets the flag and deducts the resource cost before both roles
        // switch into rage.
        RageTimer_.Startup(GlobalConfig.Rage.EffectiveTime);
        IsRage_ = true;
        BuildService.Instance.ChangeResource(-GlobalConfig.Rage.SpendResourceNum);
        LeftRole.Rage();
        RightRole.Rage();

    }
    //结束怒气
    public void EndRage(){
        IsRage_ = false;
        LeftRole.EndRage();
        RightRole.EndRage();
    }




}

/*
 * A player fighter that holds HP, a weapon, a shot timer and its model, and serves bullets as an
 * IFighter. The constructor only stores data. ConnectGameObject must follow: it builds the weapon
 * for this side, caches the model components and attaches a PlayerStateMachine. The rage flag
 * changes the attack animation, skips the attack-effect delay, picks the rage sound and divides
 * the attack interval. When HP reaches zero or below, physics throws the body and
 * FightService.Instance.Lose is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 玩家角色
/// </summary>
public class Role:IFighter {
    /// <summary>
    /// Bullet hit checks use this side to decide which role can be hit.
    /// </summary>
    public Def.Direction Dir; //方向必须用来判断阵营
    public Towards NowToward; //朝向（指左边朝左，右边朝右还是一起朝右一起朝左）

    ////////////////////////////////////////////////////////////////
    //游戏里可以改变的人
    public GameDef.RoleDefine PlayerInfo;
    public Weapon WeaponInst;
    //以下为游戏里面的变量
    public float PlayerAttackFrequency;
    public float PlayerNowHp;
    ////////////////////////////////////////////////////////////////
    //对应的gameobject
    public GameObject PlayerGameObject;

    public Timer ShootTimer; //攻击间隔时间计时器
    private const float RISE_HEIGHT = 0.72f; //角色抬起高度

    public PlayerStateMachine playerFightStateMachine;

    public Role(GameDef.RoleDefine playerDef,Def.Direction toward) {
        PlayerInfo = playerDef;
        Dir = toward;
        // HP starts at the definition's full value and goes down only through ChangeHp.
        PlayerNowHp = playerDef.HP;
    }

    /// <summary>
    /// 绑定gameobject，绑定weapon
    /// </summary>
    /// <param name="peopleGameobject">People gameobject.</param>
    public void ConnectGameObject(GameObject peopleGameobject) {
        PlayerGameObject = peopleGameobject;
        // The weapon loads the left or right weapon of the current weapon group according to Dir.
        WeaponInst = new Weapon(Dir);
        WeaponInst.SetParent(peopleGameobject);
        // Starts at the VIP-adjusted interval; Rage and EndRage change it later.
        PlayerAttackFrequency = WeaponInst.VipAttackFrequency;
        ShootTimer = new Timer();
        modelDefine_ = peopleGameobject.GetComponent<RoleModelDefine>();
        playerFightStateMachine = PlayerGameObject.AddComponent<PlayerStateMachine>();
        playerFightStateMachine.SetOwner(this);
    }
    /// <summary>
    /// 改变方向朝向
    /// </summary>
    /// <param name="towards">Towards.</param>
    public void ChangeOrientation(Towards towards) {
        switch (towards) {
            case Towards.Left:
                // Facing left needs both the REVERSE rotation and the SCALE_BACK scale; facing
                // right resets both.
                PlayerGameObject.transform.eulerAngles = Def.REVERSE;
                PlayerGameObject.transform.localScale = Def.SCALE_BACK;
                NowToward = Towards.Left;
                break;
            case Towards.Right:
                PlayerGameObject.transform.eulerAngles = Vector2.zero;
                PlayerGameObject.transform.localScale = Vector3.one;
                NowToward = Towards.Right;
                break;
        }
    }
    /// <summary>
    /// 抬起
    /// </summary>
    public void Rise() {
        // Each call adds 0.72 to y, so repeated calls keep raising the role.
        PlayerGameObject.transform.position =
            new Vector2(PlayerGameObject.transform.position.x,
                        PlayerGameObject.transform.position.y + RISE_HEIGHT);
    }

    public enum Towards {
        Left,
        Right
    }



    /////////////////////重构后的代码

    public RoleModelDefine modelDefine_;

    /// <summary>
    /// 播放攻击动画
    /// </summary>
    public void PlayAttackAnimation() {
        if (IsRage_) {
            modelDefine_.Animatior.Play(Def.AnimationName.RAGE_ATTACK);
        }
        else {
            modelDefine_.Animatior.Play(Def.AnimationName.ATTACK);
        }
    }
    /// <summary>
    /// 播放idle动画
    /// </summary>
    public void PlayIdleAnimation() {
        modelDefine_.Animatior.Play(Def.AnimationName.STANDARD);
    }

    public void PlayBuildAnimation() {
        AudioControl.Instance.PlaySound(modelDefine_.BuildAudio);
        modelDefine_.Animatior.Play(Def.AnimationName.BUILD);
    }

    /// <summary>
    /// 显示攻击时特效
    /// </summary>
    public void ShowAttackEffect() {
        // Role is not a MonoBehaviour, so the coroutine runs on Fight.
        Fight.Instance.StartCoroutine(ShowEffect());
    }

    IEnumerator ShowEffect() {
        // The weapon's effect delay is skipped during rage, so the effect appears at once.
        if(!IsRage_){ //如果不是怒气，则要有肉夹馍动画
            yield return new WaitForSeconds(
            WeaponInst.modelDefine_.AttackEffectDelay);    

        }
        GameObject AttackEffectGameobject = GameObjectPool.Instance.GetGameObject(
            WeaponInst.modelDefine_.AttackEffect, WeaponInst.modelDefine_.AttackPoint.transform.position, Quaternion.identity,false);
        // The effect is turned to match the role's facing.
        switch (NowToward) {
            case Towards.Left:
                AttackEffectGameobject.transform.eulerAngles = Def.REVERSE;
                break;
            case Towards.Right:
                AttackEffectGameobject.transform.eulerAngles = Vector2.zero;
                break;
        }

        Fight.Instance.SetParent(AttackEffectGameobject, Fight.GameObjectType.Effect);


        //播放攻击音效
        if (WeaponInst.modelDefine_.AttackAudio != null) {
            if(IsRage_){
                AudioControl.Instance.PlaySound(WeaponInst.modelDefine_.RageAttackAudio);
            }
            else{
                AudioControl.Instance.PlaySound(WeaponInst.modelDefine_.AttackAudio);
            }
            
        }
        // A follow-type effect is moved to the muzzle every frame until it is deactivated.
        while (WeaponInst.modelDefine_.Follow && AttackEffectGameobject.activeSelf) { // 如果是跟随型特效
            AttackEffectGameobject.transform.position = WeaponInst.modelDefine_.AttackPoint.transform.position;
            yield return null;
        }
    }


    private bool IsRage_;
    private GameObject RageEffect_;
    private GameObject RageEffect2_;
    /// <summary>
    /// 开启怒气专属
    /// </summary>
    public void Rage(){
        RageEffect_ = EffectPool.Instance.GetGameObject(
            Resources.Load<GameObject>("Effects/RageFire"),
                                           PlayerGameObject.transform.position);
        Fight.Instance.SetParent(RageEffect_, Fight.GameObjectType.Effect);
        RageEffect2_ = EffectPool.Instance.GetGameObject(
            Resources.Load<GameObject>("Effects/RageLight"),
                                           PlayerGameObject.transform.position);
        Fight.Instance.SetParent(RageEffect2_, Fight.GameObjectType.Effect);
        IsRage_ = true;
        // E.g. VipAttackFrequency 0.5 with Rage.AttackSpeed 2 gives a 0.25 interval. ShootTimer
        // restarts so the new interval applies at once.
        PlayerAttackFrequency = WeaponInst.VipAttackFrequency / GlobalConfig.Rage.AttackSpeed;
        ShootTimer.Startup(PlayerAttackFrequency);
    }

    public void EndRage(){
        // Both effects go back to the pool, and the interval is restored to the VIP-adjusted
        // value.
        EffectPool.Instance.ReleaseGameObject(RageEffect_);
        EffectPool.Instance.ReleaseGameObject(RageEffect2_);
        IsRage_ = false;
        PlayerAttackFrequency = WeaponInst.VipAttackFrequency;
        ShootTimer.Startup(PlayerAttackFrequency);
    }

    /// <summary>
    /// Keeps both rage effects on the player's position; it does nothing when not in rage.
    /// </summary>
    public void RagePositionUpdate(){
        if(IsRage_){
            if(RageEffect_ != null){
                RageEffect_.transform.position = PlayerGameObject.transform.position;
            }
            if(RageEffect2_ != null){
                RageEffect2_.transform.position = PlayerGameObject.transform.position;
            }
        }
   
    }







    private enum SoundType{
        Attack,
        RageAttack,
        Dead,
        Build
    }
    /////////////////////IFighter接口函数
    /// <summary>
    /// 获取发射点坐标
    /// </summary>
    /// <returns>The attack position.</returns>
    public GameObject GetAttackPoint() {
        return WeaponInst.modelDefine_.AttackPoint;
    }
    /// <summary>
    /// 获取被命中坐标
    /// </summary>
    /// <returns>The damage position.</returns>
    public GameObject GetHitPoint() {
        return modelDefine_.HitPoint;
    }
    /// <summary>
    /// 获取被击中时要播放的动画
    /// </summary>
    /// <returns>The hit effect.</returns>
    public GameObject GetHitEffect() {
        return WeaponInst.modelDefine_.HitEffect;
    }
    /// <summary>
    /// 获取攻击力
    /// </summary>
    /// <returns>The attack power.</returns>
    public int GetAttackPower() {
        // The VIP-adjusted power is what bullets read as their damage.
        return WeaponInst.VipAttackPower;
    }
    /// <summary>
    /// 获得当前血量
    /// </summary>
    /// <returns>The now hp.</returns>
    public float GetNowHp() {
        return PlayerNowHp;
    }
    /// <summary>
    /// 改变血量
    /// </summary>
    /// <param name="num">Number.</param>
    public void ChangeHp(float num) {
        // Damage is passed as a negative number. At zero or below, the animator stops and the body
        // is thrown away from its side by physics.
        PlayerNowHp += num;
        if (PlayerNowHp <= 0) {
            AudioControl.Instance.PlaySound(modelDefine_.DeadAudio);
            modelDefine_.Animatior.enabled = false;
            Rigidbody2D rigidbody2D_ = PlayerGameObject.GetComponent<Rigidbody2D>();
            // The left role is pushed right and up (700, 600) with negative torque; the right role
            // is pushed the mirror way.
            rigidbody2D_.AddForce(new Vector2(Dir == Def.Direction.Left ? 700 : -700, 600));
            rigidbody2D_.AddTorque(Dir == Def.Direction.Left ? -200 : 200);
            FightService.Instance.Lose();
            

        }
    }
    /// <summary>
    /// 获得目标类型
    /// </summary>
    /// <returns>The target type.</returns>
    public Def.FighterType GetFighterType() {
        return Def.FighterType.Role;
    }

    public Def.Direction GetFighterDirection() {
        return Dir;
    }
}

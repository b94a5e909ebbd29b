/*
 * Drives one projectile, which is taken from and returned to GameObjectPool. SetInformation must
 * run first: it fixes the start point, a unit direction, the damage and the sprite rotation. After
 * that, Update moves the bullet each frame until it leaves the play bounds or hits a valid target,
 * and either way it goes back to the pool. Role bullets look for enemies only in the side list
 * that matches their horizontal direction; enemy bullets can hit only the role on that side. When
 * a role bullet hits, the firing side's weapon skill adds a buff, and Grapeshot or GiveMoney
 * skills also splash damage onto up to four nearby enemies of the same type.
 */
using UnityEngine;
using System;

public class Bullet: MonoBehaviour {
    private const float HORIZON = -1.2f; //子弹限制Y距离
    private const float BulletFarX = 8f; //子弹限制X距离
    /// <summary>
    /// Compared against an int hit counter in Grapeshot; the loop stops after the fourth splash
    /// hit.
    /// </summary>
    private const float GrapeNum = 4f; //小弹网有效范围内的敌人数量

    /// <summary>
    /// Static, so changing it alters the speed of every bullet, including ones already in flight.
    /// </summary>
    public static float MoveCoefficient = 6.8f; //子弹移动速度，只要能看清就行了

    /// <summary>
    /// Splash damage is attack power times 0.3, e.g. an attack power of 50 deals 15 to each extra
    /// enemy.
    /// </summary>
    private const float GrapeshotAttenuation = 0.3f; //小弹网的衰减系数

    private Vector2 StartPosition; //子弹出发点
    private Vector3 Dir; //子弹方向,手动矫正
    private GameObject BulletObject; //子弹的游戏物体
    private Def.Direction AttackerDirection_; //攻击者的属性
    private IFighter Attacker_; //攻击者

    private IFighter BeCollidedGameObject; //碰撞对象
    /// <summary>
    /// Taken once when the bullet is fired, so a later change to attack power does not affect it.
    /// </summary>
    private int Damage; //子弹伤害

    private Def.FighterType attackerType_; //攻击者的类型，以判断玩家拿到怪物还是怪物碰到玩家

    /// <summary>
    /// 初始化子弹gameobject
    /// </summary>
    /// <param name="bulletObject">子弹的GameObject</param>
    /// <param name="attacker">攻击者.</param>
    /// <param name="endPosition">角色给予攻击者点击点.</param>
    public void SetInformation(GameObject bulletObject, IFighter attacker, Vector2 endPosition) {
        Attacker_ = attacker;
        BulletObject = bulletObject;
        AttackerDirection_ = attacker.GetFighterDirection();

        // The start point is the world position of the attacker's muzzle object, not the
        // attacker's own position.
        StartPosition = attacker.GetAttackPoint().transform.position;
        // Vector2 subtraction, then widened to Vector3 with z set to 0; the result is normalized
        // next, e.g. (3,4) becomes (0.6,0.8).
        Dir = endPosition - StartPosition;
        Dir.Normalize(); //计算单位向量

        Damage = attacker.GetAttackPower(); //获取伤害
        attackerType_ = attacker.GetFighterType(); //为了获取子弹打击目标

        Fight.Instance.SetParent(BulletObject, Fight.GameObjectType.Bullets);

        Vector2 BulletDir = Dir; //计算单位向量
        // 开始矫正方向
        bulletObject.transform.rotation = Quaternion.identity;

        bulletObject.transform.Rotate(Dir.x > 0 ? Def.REVERSE : Vector3.zero);
        // The z of this cross product has the sign of the direction's y, so it tells whether the
        // bullet points above or below the horizontal.
        Vector3 normal = Vector3.Cross(Vector3.right, BulletDir); //计算法线
        // Measured from the horizontal axis on the same side as the travel, so the angle stays
        // between 0 and 90 degrees. E.g. Dir (0.6,0.8): the x>0 flip is applied, the angle is
        // about 53.13, normal.z is 0.8, and the sprite is rotated by -53.13.
        float angle = Vector2.Angle(Dir.x > 0 ? Vector2.right : Vector2.left, BulletDir);
        bulletObject.transform.Rotate(Vector3.forward, normal.z > 0 ? -angle : angle);
    }

    private void Update() {
        UpdatePosition();
    }

    /// <summary>
    /// 子弹运动位置和判断是否碰壁，碰壁摧毁物体
    /// </summary>
    public void UpdatePosition() {
        // Movement scales with the frame time, e.g. 6.8 × (1/60 s) is about 0.113 units per frame.
        BulletObject.transform.position += Dir * MoveCoefficient * Time.deltaTime;
        if (IsOverBorder()) {
            // A bullet that leaves the bounds still spawns the hit effect where it stopped, before
            // it is released.
            ShowHurtEffect();
            Destroy();
        }
    }

    //子弹打出去命中播放特效
    private void ShowHurtEffect() {
        // Only role bullets spawn a hit effect; the effect is flipped the same way as the bullet
        // sprite for rightward travel.
        if (attackerType_ == Def.FighterType.Role) { //判断攻击者是用来
            GameObject hitEffect = GameObjectPool.Instance.GetGameObject(Attacker_.GetHitEffect(),
                                           BulletObject.transform.position,
                                           Quaternion.Euler(Dir.x > 0 ? Def.REVERSE : Vector3.zero),
                                                                             false);

            Fight.Instance.SetParent(hitEffect, Fight.GameObjectType.Effect);

        }
    }
    /// <summary>
    /// 超过边界
    /// </summary>
    /// <returns><c>true</c> if this instance is over the specified pos; otherwise, <c>false</c>.</returns>
    private bool IsOverBorder() {
        Vector3 pos = BulletObject.transform.position;
        // Out of bounds means below y -1.2 or more than 8 units from x = 0 on either side.
        return pos.y < HORIZON || Mathf.Abs(BulletObject.transform.position.x) > BulletFarX;
    }

    /// <summary>
    /// 子弹碰撞事件。
    /// </summary>
    /// <param name="collision">Collision.</param>
    public void OnTriggerEnter2D(Collider2D collision) {
        IFighter collidedGameObject_ = null;
        if (attackerType_ == Def.FighterType.Role) { //如果是角色的子弹，那么只会打击到敌人，所以只判断敌人
            // A purely vertical shot (x = 0) is treated as rightward and searches RightEnemys.
            if (Dir.x >= 0) { //向右是right，左
                for (int i = 0; i < FightService.Instance.RightEnemys.Count; i++) {
                    if (FightService.Instance.RightEnemys[i].EnemyGameobject == collision.gameObject) {
                        collidedGameObject_ = FightService.Instance.RightEnemys[i];

                        // The skill comes from the weapon on the firing role's side, not from the
                        // side of the enemy that was hit.
                        if (AttackerDirection_ == Def.Direction.Left) {
                            // A SkillID of 0 means the weapon has no skill, so the hit does only
                            // plain damage with no buff or splash.
                            if (FightService.Instance.Rolegroup.LeftRole.WeaponInst.WeaponInfo.SkillID != 0) {
                                GameDef.SkillDefine skillDefine = GlobalConfig.GetProtoSkillById(
                                    FightService.Instance.Rolegroup.LeftRole.WeaponInst.WeaponInfo.SkillID);
                                if (skillDefine.skillType == GameDef.SkillType.Grapeshot || skillDefine.skillType == GameDef.SkillType.GiveMoney) { //是否是霰弹
                                    Grapeshot(FightService.Instance.RightEnemys[i], skillDefine);
                                }
                                // The buff is added on every hit, whether or not Grapeshot ran.
                                FightService.Instance.RightEnemys[i].AddBuff(FightService.Instance.Rolegroup.LeftRole.WeaponInst);
                            }
                        }
                        else {
                            if (FightService.Instance.Rolegroup.RightRole.WeaponInst.WeaponInfo.SkillID != 0) {
                                GameDef.SkillDefine skillDefine = GlobalConfig.GetProtoSkillById(
                                    FightService.Instance.Rolegroup.RightRole.WeaponInst.WeaponInfo.SkillID);
                                if (skillDefine.skillType == GameDef.SkillType.Grapeshot || skillDefine.skillType == GameDef.SkillType.GiveMoney) { //是否是霰弹
                                    Grapeshot(FightService.Instance.RightEnemys[i], skillDefine);
                                }
                                FightService.Instance.RightEnemys[i].AddBuff(FightService.Instance.Rolegroup.RightRole.WeaponInst);
                            }
                        }
                        // Stops at the first enemy whose GameObject matches.
                        break;
                    }
                }
            }
            else {
                for (int i = 0; i < FightService.Instance.LeftEnemys.Count; i++) {
                    if (FightService.Instance.LeftEnemys[i].EnemyGameobject == collision.gameObject) {
                        collidedGameObject_ = FightService.Instance.LeftEnemys[i];

                        if (AttackerDirection_ == Def.Direction.Left) {
                            if (FightService.Instance.Rolegroup.LeftRole.WeaponInst.WeaponInfo.SkillID != 0) {
                                GameDef.SkillDefine skillDefine = GlobalConfig.GetProtoSkillById(
                                    FightService.Instance.Rolegroup.LeftRole.WeaponInst.WeaponInfo.SkillID);
                                if (skillDefine.skillType == GameDef.SkillType.Grapeshot || skillDefine.skillType == GameDef.SkillType.GiveMoney) {
                                    Grapeshot(FightService.Instance.LeftEnemys[i], skillDefine);
                                }
                                FightService.Instance.LeftEnemys[i].AddBuff(FightService.Instance.Rolegroup.LeftRole.WeaponInst);
                            }
                        }
                        else {
                            if (FightService.Instance.Rolegroup.RightRole.WeaponInst.WeaponInfo.SkillID != 0) {
                                GameDef.SkillDefine skillDefine = GlobalConfig.GetProtoSkillById(
                                    FightService.Instance.Rolegroup.RightRole.WeaponInst.WeaponInfo.SkillID);
                                if (skillDefine.skillType == GameDef.SkillType.Grapeshot || skillDefine.skillType == GameDef.SkillType.GiveMoney) {
                                    Grapeshot(FightService.Instance.LeftEnemys[i], skillDefine);
                                }
                                FightService.Instance.LeftEnemys[i].AddBuff(FightService.Instance.Rolegroup.RightRole.WeaponInst);
                            }
                        }
                        break;
                    }
                }
            }
        }
        else if (attackerType_ == Def.FighterType.Enemy) {
            // Enemy bullets moving right can only hit the left role, and bullets moving left only
            // the right role.
            if (Dir.x >= 0) {
                if (collision.gameObject == FightService.Instance.Rolegroup.LeftRole.PlayerGameObject) {
                    collidedGameObject_ = FightService.Instance.Rolegroup.LeftRole;
                }
            }
            else {
                if (collision.gameObject == FightService.Instance.Rolegroup.RightRole.PlayerGameObject) {
                    collidedGameObject_ = FightService.Instance.Rolegroup.RightRole;
                }
            }
        }

        //选择是怪物打玩家，还是人物打怪物
        BeCollidedGameObject = collidedGameObject_;
        // No match, e.g. a collider that belongs to neither side, returns early so the bullet
        // keeps moving.
        if (BeCollidedGameObject == null) {
            return;
        }
        ShowHurtEffect();
        BeCollidedGameObject.ChangeHp(-Damage);

        // Returned to the pool right after dealing damage, so one bullet hits at most one main
        // target.
        Destroy();
    }

    /// <summary>
    /// 霰弹枪
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="skillDefine">Skill define.</param>
    private void Grapeshot(Enemy target, GameDef.SkillDefine skillDefine) {
        int count = 0;//敌人数
        // The list is chosen by the target's Dir, so only enemies on the target's side can be
        // splashed.
        if (target.Dir == Def.Direction.Right) {
            for (int i = 0; i < FightService.Instance.RightEnemys.Count; i++) {
                if (FightService.Instance.RightEnemys[i].EnemyGameobject == target.EnemyGameobject) { //如果是目标本身则抛过去
                    continue;
                }
                if (FightService.Instance.RightEnemys[i].EnemyInfo.EnemyType != target.EnemyInfo.EnemyType) { //如果类型不一样就抛过去
                    continue;
                }

                Vector3 targetPosition = FightService.Instance.RightEnemys[i].EnemyGameobject.transform.position;
                Vector3 pos = target.EnemyGameobject.transform.position;
                float x = targetPosition.x - pos.x;
                // Only the x distance is checked, inclusive at both ends. E.g. AttackRange 1.5,
                // target at x 2.0, candidate at x 3.2: the distance is 1.2, so it is hit.
                if (-skillDefine.AttackRange <= x && skillDefine.AttackRange >= x) {
                    // Uses the attacker's current attack power rather than the Damage stored when
                    // the bullet was fired.
                    FightService.Instance.RightEnemys[i].ChangeHp(-(Attacker_.GetAttackPower() * GrapeshotAttenuation));
                    count++;
                }
                // The counter only grows on a hit, so out-of-range enemies do not use up the
                // four-hit limit.
                if (count >= GrapeNum) {
                    break;
                }
            }
        }
        else {
            for (int i = 0; i < FightService.Instance.LeftEnemys.Count; i++) {
                if (FightService.Instance.LeftEnemys[i].EnemyGameobject == target.EnemyGameobject) {
                    continue; //如果是目标本身则抛过去
                }
                if (FightService.Instance.LeftEnemys[i].EnemyInfo.EnemyType != target.EnemyInfo.EnemyType) {
                    continue;  //如果类型不一样就抛过去

                }
                Vector3 targetPosition = FightService.Instance.LeftEnemys[i].EnemyGameobject.transform.position;
                Vector3 pos = target.EnemyGameobject.transform.position;
                float x = targetPosition.x - pos.x;
                if (-skillDefine.AttackRange <= x && skillDefine.AttackRange >= x) {
                    FightService.Instance.LeftEnemys[i].ChangeHp(-(Attacker_.GetAttackPower() * GrapeshotAttenuation));
                    count++;
                }
                if (count >= GrapeNum) {
                    break;
                }
            }
        }
    }

    //子弹删除 
    private void Destroy() {
        // Goes back to the pool instead of being destroyed, which is why SetInformation resets the
        // rotation.
        GameObjectPool.Instance.ReleaseGameObject(BulletObject);
    }
}

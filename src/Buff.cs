/*
 * Runs a timed skill effect on one enemy. SetInforMation binds the enemy and skill, starts a
 * duration timer and a tick timer, and applies any slow at once. RefreshBuff must then be called
 * repeatedly: while the duration lasts, each tick may deal percent damage, and once it has run out
 * RemoveBuff detaches the buff and undoes the slow. GiveMoney gets both the slow and the damage.
 */
using UnityEngine;

public class Buff {
    public GameDef.SkillType Type_;
    private Timer DuringTimer_; //维持总时间
    private Timer AttackTimer_; //维持单次时间

    private Enemy Enemy_;
    public GameDef.SkillDefine Skill_;

	public Buff() {
        DuringTimer_ = new Timer();
        AttackTimer_ = new Timer();
    }

    /// <summary>
    /// Must run before RefreshBuff, since Enemy_, Skill_ and both timers are only set here.
    /// </summary>
    public void SetInforMation(Enemy enemy, GameDef.SkillDefine skill){
        Enemy_ = enemy;
        Skill_ = skill;
        Type_ = skill.skillType;
        DuringTimer_.Startup(skill.EffectiveTime);
        AttackTimer_.Startup(skill.AttackSpeed);
        InitEffect();

    }

    private void InitEffect() {
        // GiveMoney falls through to the ReduceSpeed case, so it also slows the enemy.
        switch (Type_) {
            case GameDef.SkillType.ReduceSpeed:
            case GameDef.SkillType.GiveMoney:
                Enemy_.MoveSlow(Skill_.ReduceSpeedByPercent);
                break;
            default:
                break;
        }
    }

    public void RefreshBuff() {
        if (!DuringTimer_.IsTimeOut()) { //生命时间不超过的情况来走这里
            if (AttackTimer_.ToNextTime()) {
                switch (Type_) {
                    case GameDef.SkillType.Dot:
                    case GameDef.SkillType.GiveMoney:
                        // Damage is a fraction of EnemyInfo.HP, e.g. HP 200 with HurtByPercent
                        // 0.05 gives ChangeHp(-10) on each tick.
                        Enemy_.ChangeHp(-Enemy_.EnemyInfo.HP*Skill_.HurtByPercent);
                        break;

                    default:
                        break;
                }
            }
        }
        else {
            RemoveBuff();
        }
    }

    public void RemoveBuff() {
        Enemy_.RemoveBuff(Skill_.ID);
        switch (Type_) {
            case GameDef.SkillType.ReduceSpeed:
            case GameDef.SkillType.GiveMoney:
                // Reverses the same ReduceSpeedByPercent that InitEffect applied, so the two
                // switches must list the same skill types.
                Enemy_.MoveQuick(Skill_.ReduceSpeedByPercent);
                break;

            default:
                break;
        }
    }


}

/*
 * Builds one side's weapon. It picks the left or right weapon of the player's current weapon group
 * and applies the VIP multiplier: attack power is multiplied, the attack interval is divided. E.g.
 * power 20, interval 1.0 and PropertyAdd 1.2 give 24 and about 0.833. SetParent then creates the
 * weapon model under the hand bone and caches its WeaponModelDefine.
 */
using UnityEngine;

/// <summary>
/// 武器类
/// </summary>
public class Weapon {
    /// <summary>
    /// Every role prefab must have a bone at this path, because SetParent looks it up.
    /// </summary>
    public const string Path = "root/bone_spine/bone_armR/bone_arm02R/GunPos";
    public GameDef.WeaponDefine WeaponInfo; //武器信息
    public int VipAttackPower; //VIP加成后的伤害
    public float VipAttackFrequency; //VIP加成后的攻击间隔

    public WeaponModelDefine modelDefine_;

    public Weapon(Def.Direction dir) {
        GameDef.WeaponGroupDefine weaponGroup = GlobalConfig.GetProtoWeaponGroupDefineById(PlayerSys.Instance.GetNowWeaponGroupId());
        if (dir == Def.Direction.Left) {
            WeaponInfo = GlobalConfig.GetProtoWeaponDefineById(weaponGroup.LeftID);
        }
        else {
            WeaponInfo = GlobalConfig.GetProtoWeaponDefineById(weaponGroup.RightID);
        }

        GameDef.VIPDefine vipDefine = GlobalConfig.GetProtoVipInfoByLevel(PlayerSys.Instance.GetVipLevel());
        VipAttackPower = WeaponInfo.AttackPower;
        VipAttackFrequency = WeaponInfo.AttackFrequency;
        // With no VIP entry, the base values are kept.
        if(vipDefine != null && vipDefine.PropertyAdd >= Def.FloatZero) {
            // The cast truncates toward zero, e.g. 7 × 1.2 = 8.4 becomes 8.
            VipAttackPower = (int)(WeaponInfo.AttackPower * vipDefine.PropertyAdd);
            VipAttackFrequency = WeaponInfo.AttackFrequency / vipDefine.PropertyAdd;
        }
    }
    /// <summary>
    /// 设置武器父母
    /// </summary>
    /// <param name="gameObject">Game object.父亲</param>
    public void SetParent(GameObject gameObject) {
        GameObject weapon = MonoBehaviour.Instantiate<GameObject>(
            Resources.Load<GameObject>("Roles/Gun/" + this.WeaponInfo.WeaponResource));
        GameObject Hand = gameObject.transform.Find(Path).gameObject;
        Utility.AddChild(Hand, weapon, false);

        // Role reads the attack point, effects and audio from this component.
        modelDefine_ = weapon.GetComponent<WeaponModelDefine>();
    }
}

using UnityEngine;

/// <summary>
/// 武器模型上在编辑器里设置的内容
/// </summary>
public class WeaponModelDefine : MonoBehaviour
{
    public GameObject AttackPoint;
    public GameObject Bullet;
    public GameObject AttackEffect;
    public GameObject HitEffect;
    public GameObject DebuffEffect;
    public AudioClip AttackAudio;
    public AudioClip RageAttackAudio;
    public float AttackBulletDelay;
    public float AttackEffectDelay;
    public bool Follow;
}

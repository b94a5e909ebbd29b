/*
 * Public fields on an enemy model component: its animator, anchor points, bullet and effect
 * objects, sounds and delays. GameHost.Boot sets Bullet to null on the Runner prefab.
 */
using UnityEngine;

/// <summary>
/// 敌人模型上在编辑器里设置的内容
/// </summary>
public class EnemyModelDefine : MonoBehaviour
{
    public Animator Animatior;
    public GameObject AttackPoint;
    public GameObject HitPoint;
    public GameObject HPPoint;
    public GameObject DebuffPoint;
    public GameObject Bullet;
    public GameObject AttackEffect;
    public GameObject HitEffect;
    public AudioClip AttackAudio;
    public AudioClip DeadAudio;
    public float AttackEffectDelay;
    public float AttackBulletDelay;
    public bool Follow;
    public float DeadAnimationTime;
}

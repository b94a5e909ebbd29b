/*
 * Public fields on a hero model component: its animator, hit point, two sounds and death-animation
 * time.
 */
using UnityEngine;

/// <summary>
/// 角色模型上在编辑器里设置的内容
/// </summary>
public class RoleModelDefine : MonoBehaviour
{
    public Animator Animatior;
    public GameObject HitPoint;
    public AudioClip BuildAudio;
    public AudioClip DeadAudio;
    public float DeadAnimationTime;
}

/*
 * Birth and death animation times for a trap model, set in the editor.
 */
using UnityEngine;

/// <summary>
/// 陷阱模型上在编辑器里设置的动画时间
/// </summary>
public class TrapDefine : MonoBehaviour
{
    public float BornAnimationTime;
    public float DeadAnimationTime;
}

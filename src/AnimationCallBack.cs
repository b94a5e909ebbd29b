/*
 * Sets the Animator's "Random" float to a fresh 0 to 1 value on each state entry.
 */
using UnityEngine;

public class AnimationCallBack : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetFloat("Random", Random.value);
    }
}

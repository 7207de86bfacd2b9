/*
 * While its animator state updates, sets the animator's playback speed from the Speed parameter,
 * and restores normal speed 1 when the state is left.
 */
using UnityEngine;
/// <summary>
/// Установка скорости анимации
/// </summary>
public class MotionSpeedSMB : StateMachineBehaviour
{

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = animator.GetFloat("Speed");
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1;
    }
}

/*
 * On entering its state, sends Method1 to the animator's object, where a component with that
 * method, such as AnimationEventRef, receives it. On exit it clears the DamageTaken trigger.
 */
using UnityEngine;

/// <summary>
/// Выполнение метода для атаки
/// при смене состояния аниматора
/// </summary>
public class NPCAttackSMB : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SendMessage("Method1");
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger("DamageTaken");
    }
}

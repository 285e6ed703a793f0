/*
 * Animator state behaviour storing two positions and a transition time; its update hook is empty.
 */
using UnityEngine;

public class IllegalMotion : StateMachineBehaviour
{
	public Vector3 initialPosition;
	public Vector3 finalPosition;
	public float transitionTime;
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}

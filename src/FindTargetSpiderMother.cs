/*
 * Walks the spider mother along z toward spawnPosZ. Once it is within 0.2 units, it faces its
 * target, swaps isFindTarget for isSpawn and enters Spawn; the SpiderMother is fetched lazily from
 * the animator's parent.
 */
using UnityEngine;

public class FindTargetSpiderMother : StateMachineBehaviour {
	private SpiderMother target;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			target = animator.transform.parent.GetComponent<SpiderMother> ();
		}
		// Only the z component is set, so the facing is just the sign of the remaining z distance.
		target.Rotate (new Vector3 (0, 0, target.spawnPosZ - target.curTransform.position.z));
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateType.FindTarget){
			return;
		}
		if (Mathf.Abs (target.curTransform.position.z - target.spawnPosZ) <= 0.2f) {
			target.LookTarget ();
			target.isFindTarget = false;
			target.isSpawn = true;
			target.ChangeState (Enemy.StateType.Spawn);
		} else {
			// When SetFindSpring returns true, this frame's move is skipped.
			if (target.SetFindSpring (target.spawnBoard)) {
				return;
			}

			target.moveSpeed = target.runSpeed;
			target.DoMove (target.moveSpeed);
		}
	}

}

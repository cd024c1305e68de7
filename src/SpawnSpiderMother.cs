/*
 * Holds the spider mother in Spawn and starts Call states. canSpawnNum is recomputed on enter and
 * then at most once per second. A Call starts only when canSpawnNum is positive and isCanCall is
 * set; that flag is then cleared until callTm, which SpiderMother.SubUpdate checks.
 */
using UnityEngine;

public class SpawnSpiderMother : StateMachineBehaviour {
	private SpiderMother target;
	private float checkTm;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			target = animator.transform.parent.GetComponent<SpiderMother> ();
		}
		checkTm = Time.time + 1;
		// With 3 or fewer blewSpiders the value is 3, otherwise 6 minus the count: 5 gives 1, and
		// 7 gives -1, which blocks calls.
		target.canSpawnNum = target.blewSpiders.Count <= 3 ? 3 : 6 - target.blewSpiders.Count;
		target.Rotate (Vector3.back);
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateType.Spawn){
			return;
		}
		if (target.isPlayerDead || target.isPlayerBite) {
			return;
		}

        if (Time.time > checkTm) {
			checkTm = Time.time + 1;
			target.canSpawnNum = target.blewSpiders.Count <= 3 ? 3 : 6 - target.blewSpiders.Count;
		}

		if (target.canSpawnNum > 0 && target.isCanCall) {
			target.isCanCall = false;
			target.callTm = Time.time + target.callCD;
			target.ChangeState (Enemy.StateType.Call);
		}
	}
}

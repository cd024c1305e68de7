/*
 * Runs Birdon's diving flight attack. On entry it stores the vertical offset and horizontal
 * distance to the player as move speeds, and takes the third configured attack. Each update drives
 * animator speed from that attack's curve over normalized time and moves the boss until 80% of the
 * clip. Once the clip completes, it returns to Fly.
 */
using UnityEngine;

public class FlyAttackBirdon : StateMachineBehaviour {
	private BirdonBoss target;
	float speedY;
	float speedZ;
	private NormalSkill attack;

	public GameObject attackEffect;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) {
			target = animator.transform.parent.GetComponent<BirdonBoss> ();
		}
		Vector3 distance = target.target.curTransform.position - target.curTransform.position;
		speedY = distance.y;
		speedZ = Mathf.Abs (distance.z);
		attack = target.attacks [2];
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateType.FlyAttack) {
			return;
		}
		animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
		if (stateInfo.normalizedTime <= 0.8f) {
			target.DomoveY (speedY);
			target.DoMove (speedZ);
		}
		if (stateInfo.normalizedTime >= 1.0f) {
			target.ChangeState (Enemy.StateType.Fly);
		}
	}
}

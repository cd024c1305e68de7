/*
 * Runs an enemy's attack animation state. On entry it finds the Enemy on the animator's parent and
 * enables the NormalSkill picked by CurAttack. It also faces the player and records the attack
 * point. Each update scales animator speed from the skill's curve, and when the clip finishes it
 * hands off to AfterAttack to choose the next state. Subclasses hook in through StateEnter,
 * FlyShootMove and AfterAttack.
 */
using UnityEngine;

public class AttackNormalEnemy : StateMachineBehaviour
{
	protected Enemy target;
	private NormalSkill attack;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
		// CurAttack indexes target.attacks, so it must be a valid index on entry; the same index
		// also forms the state name checked in update.
		attack = target.attacks[target.CurAttack];
		attack.gameObject.SetActive(true);
		if (target.enemyType != EnemyType.QiJieLa)
		{
			target.LookTarget();
		}
		// The player's position is taken once on entry, so later player movement does not shift
		// attackPoint during this attack.
		target.attackPoint = target.target.curTransform.position;
		StateEnter(animator, stateInfo, layerIndex);
	}

	protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateType.Attack)
		{
			return;
		}
		FlyShootMove(animator, stateInfo, layerIndex);
		// Acts only while the current state is named "Attack" plus the index, e.g. Attack2 for
		// CurAttack 2.
		if (stateInfo.IsName("Attack" + target.CurAttack))
		{
			animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
			// normalizedTime 1 means one full play of the clip; speed is reset so following states
			// are not left at the curve's last value.
			if (stateInfo.normalizedTime >= 1f)
			{
				animator.speed = 1f;
				target.curSkillCD += 2f;
				AfterAttack();
			}
		}
	}

	protected virtual void FlyShootMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Exit disables the skill object only if it is still active.
		if (attack.gameObject.activeSelf)
		{
			attack.gameObject.SetActive(false);
		}
	}

	protected virtual void AfterAttack()
	{
		// With isIgnoreCd the enemy chains straight into another attack. It turns round only when
		// the player is more than 90 degrees off its forward, then picks the next attack, clears
		// the attack cooldown and returns to MoveToAttack.
		if (target.isIgnoreCd)
		{
			if (Vector3.Angle(target.target.curTransform.position - target.curTransform.position, target.curTransform.forward) > 90f)
			{
				target.LookTarget();
			}
			target.ChoseNextAttack();
			target.curAttackCD = 0f;
			target.ChangeState(Enemy.StateType.MoveToAttack);
		}
		else
		{
			// Otherwise, when closer than mutexDistance, it retreats for backStateTime; farther
			// away it leaves the choice to SetBack.
			if (Mathf.Abs(target.DistanceToPlayer) < target.mutexDistance)
			{
				target.backTime = target.backStateTime;
				target.ChangeState(Enemy.StateType.Back);
			}
			else
			{
				target.SetBack();
			}
		}
	}
}

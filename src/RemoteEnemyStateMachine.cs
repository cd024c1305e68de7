/*
 * Animator state behaviours for RemoteEnemy and BlewSpider. Each one finds its enemy through the
 * animator's parent transform on first enter, or via its first update if enter was missed. The
 * update handlers act only while the enemy's curStateType matches the state they serve. The
 * RemoteEnemy behaviours route formation members after a skill, walk a member to its formation
 * target and let spread members land. The BlewSpider behaviours cycle through idle, move, jump and
 * hurt; walking within explosion range on the player's board leads to Explosion, which deals
 * damage late in its clip.
 */
using UnityEngine;

public class SkillRemoteEnemy : SkillNormalEnemy {
	RemoteEnemy remoteEnemy;
	/// <summary>
	/// Only caches the RemoteEnemy; AfterSkill depends on this having run first.
	/// </summary>
	protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(!remoteEnemy) {
			remoteEnemy = animator.transform.parent.GetComponent<RemoteEnemy>();
		}
	}

	protected override void AfterSkill() {
		// After a skill, formation slot 0 goes back to moving along the bottom and the other slots
		// to idling above; outside a formation the base handling applies.
		if(remoteEnemy.isFormation) {
			if(remoteEnemy.index == 0) {
				remoteEnemy.ChangeState(Enemy.StateType.MoveBottom);
			}
			else {
				remoteEnemy.ChangeState(Enemy.StateType.IdleAbove);
			}
		}
		else {
			base.AfterSkill();
		}
	}
}

public class SpreadRemoteEnemy : StateMachineBehaviour {
	private RemoteEnemy target;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			target = animator.transform.parent.GetComponent<RemoteEnemy>();
		}
		target.LookTarget();
		// Scale is reset to one for the spread, and the member switches to Back once it is on the
		// ground.
		target.curTransform.localScale = Vector3.one;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateType.Spread) {
			return;
		}
		if(target.isGround) {
			target.ChangeState(Enemy.StateType.Back);
		}
	}
}

public class ToFormationRemoteEnemy : StateMachineBehaviour {
	private RemoteEnemy target;
	float rotateTm;
	/// <summary>
	/// While walking, the enemy re-aims at most once per this many seconds.
	/// </summary>
	float rotateCD = 1;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			target = animator.transform.parent.GetComponent<RemoteEnemy>();
		}
		// Turns along z toward the formation target and clears board and path targets so the walk
		// goes straight.
		target.Rotate(new Vector3(0, 0, target.formationTarget.curTransform.position.z - target.curTransform.position.z));
		target.moveSpeed = target.runSpeed;
		target.targetBoard = null;
		target.targetPath = null;
		rotateTm = Time.time + rotateCD;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateType.ToFormation) {
			return;
		}
		// Within 0.2 units on z, slot 0 becomes the formation base idling at the bottom. Other
		// slots start climbing and leave isReachTarget unset here.
		if(Mathf.Abs(target.formationTarget.curTransform.position.z - target.curTransform.position.z) <= 0.2f) {
			if(target.index == 0) {
				target.isReachTarget = true;
				target.isFormation = true;
				target.isIdleBottom = true;
				target.ChangeState(Enemy.StateType.IdleBottom);
			}
			else {
				target.isClimbing = true;
				target.ChangeState(Enemy.StateType.ClimbStart);
			}
		}
		else {
			if(Time.time >= rotateTm) {
				rotateTm = Time.time + rotateCD;
				target.Rotate(new Vector3(0, 0, target.formationTarget.curTransform.position.z - target.curTransform.position.z));
			}
			target.DoMove(target.moveSpeed);
		}
	}
}

public class ExplosionBlewSpider : StateMachineBehaviour {
	private BlewSpider target;
	public GameObject effectPrefab;
	public Vector3 effectPos;
	Transform effect;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			target = animator.transform.parent.GetComponent<BlewSpider>();
		}
		//创建一个爆炸特效在爆炸点
		Vector3 pos = target.curTransform.position;
		// effectPos is a local offset turned into world space by the enemy's orientation; the
		// effect itself spawns unrotated.
		pos += target.curTransform.TransformDirection(effectPos);
		if(effectPrefab) {
			effect = ResourcePool.Instance.Spawn(effectPrefab, pos, Quaternion.identity);
		}

	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateType.Explosion) {
			return;
		}
		// From 70% of the clip on, ExplosionHurt is called on every update of this state.
		if(stateInfo.normalizedTime >= 0.7f) {
			target.ExplosionHurt();
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(effect) {
			effect.gameObject.SetActive(false);
		}
	}
}

public class HurtBlewSpider : HurtNormalEnemy {
	protected override void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// The hurt state ends only on the ground, leading to Dead at zero HP or Move otherwise.
		if(!target.isGround) {
			return;
		}
		if(target.curHp <= 0) {
			target.ChangeState(Enemy.StateType.Dead);
		}
		else {
			target.ChangeState(Enemy.StateType.Move);
		}
	}
}

public class IdleBlewSpider : StateMachineBehaviour {
	protected BlewSpider target;
	float idleCd = 1;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			target = animator.transform.parent.GetComponent<BlewSpider>();
		}
		// Each entry overwrites the field's initial 1, so idle lasts about 0.3 s before Move.
		idleCd = 0.3f;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateType.Idle) {
			return;
		}
		if(target.curHp <= 0) {
			target.ChangeState(Enemy.StateType.Dead);
		}
		else {
			idleCd -= Time.deltaTime;
			if(idleCd <= 0) {
				target.ChangeState(Enemy.StateType.Move);
			}
		}
	}
}

public class JumpBlewSpider : StateMachineBehaviour {
	private BlewSpider target;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			target = animator.transform.parent.GetComponent<BlewSpider>();
		}
		target.DoJump();
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateType.Jump) {
			return;
		}
		target.DoMove(target.jumpSpeedZ);
		// The jump ends when landing while falling, or when the clip finishes.
		if((target.isGround && target.curSpeedY < 0) || stateInfo.normalizedTime >= 1) {
			target.ChangeState(Enemy.StateType.Move);
		}
	}

}

public class MoveBlewSpider : StateMachineBehaviour {
	protected BlewSpider target;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			target = animator.transform.parent.GetComponent<BlewSpider>();
		}
		target.isBorned = true;
		target.LookTarget();
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if(target.curStateType != Enemy.StateType.Move) {
			return;
		}
		if(target.isPlayerDead || target.isPlayerBite) {
			return;
		}
		if(target.isCollideWall) {
			// On a wall hit, the spider turns away from the collider, for example to Left when its
			// z is below the collider's.
			if(target.curTransform.position.z < target.colliderTF.position.z) {
				target.Rotate(Vector3.back);
				target.moveMode = Enemy.MoveMode.Left;
			}
			else {
				target.Rotate(Vector3.forward);
				target.moveMode = Enemy.MoveMode.Right;
			}
		}
		target.SetRotationToTarget();
		target.moveSpeed = target.walkSpeed;
		target.DoMove(target.moveSpeed);
		// The explosion check runs after moving; if it does not trigger, the spider looks for a
		// spring toward the target's board.
		if(SetExplosion()) {
			return;
		}
		target.SetFindSpring(target.target.curGroundBoard);
	}

	bool SetExplosion() {
		// Explodes only within explosionRadius and on the same board as the player.
		if(Mathf.Abs(target.DistanceToPlayer) < target.explosionRadius) {
			if(!target.IsOnSameBoard(target.target.curGroundBoard)) {
				return false;
			}
			target.ChangeState(Enemy.StateType.Explosion);
			//播放爆炸前摇动画
			return true;
		}
		return false;
	}
}

/*
 * Steers an AfterEnemy while it walks on the lower level. On entry it sets the down flag, shows
 * the walk effect and, outside a formation, flips a coin for whether to chase into a skill. Each
 * update walks it toward its formation slot, toward a point beside the player before casting the
 * skill, or toward the player until within search range. Touching a wall turns it toward the
 * farther door and switches to DownUp. Exit hides the effect, clears the flag and unregisters
 * formation members.
 */
using UnityEngine;

public class DownWalkAfterEnemy : StateMachineBehaviour {
	protected AfterEnemy target;

	/// <summary>
	/// Random.Range(0, 10) &lt; 5 makes this a 50% pick on each entry outside a formation. In
	/// formation it keeps whatever value the previous entry left.
	/// </summary>
	private bool isAfterSkill;
	private Vector3 lastPlayerPos = Vector3.zero;
	private Vector3 targetPoint = Vector3.zero;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) {
			target = animator.transform.parent.GetComponent<AfterEnemy> ();
		}
		target.isDownState = true;
		if (!target.isFormation) {
			isAfterSkill = Random.Range (0, 10) < 5 ? true : false;
		}
		target.downWalkEffect.SetActive (true);
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateType.DownWalk) {
			return;
		}
		if (target.isPlayerDead || target.isPlayerBite) {
			return;
		}
		if (target.isCollideWall) {
			CheckWall ();
			return;
		}
		if (target.isFormation) {
			FormationAction (target.formationTarget.z);
		} else {
			if (isAfterSkill) {
				AfterAttack ();
			} else {
				MoveToPlayer ();
			}
		}
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		target.downWalkEffect.SetActive (false);
		target.isDownState = false;
		if (target.isFormation) {
			target.UnRegister ();
		}
	}

	/// <summary>
	/// 检查门
	/// </summary>
	private void CheckWall () {
		// When door 0 is farther than door 1 in z, it faces back and moves left; otherwise it
		// faces forward and moves right.
		if (Mathf.Abs (target.curTransform.position.z - target.doorTFs [0].position.z) > Mathf.Abs (target.curTransform.position.z - target.doorTFs [1].position.z)) {
			target.Rotate (Vector3.back);
			target.moveMode = Enemy.MoveMode.Left;
		} else {
			target.Rotate (Vector3.forward);
			target.moveMode = Enemy.MoveMode.Right;
		}
		target.ChangeState (Enemy.StateType.DownUp);
	}

	/// <summary>
	/// 阵型
	/// </summary>
	/// <param name="targetZ">目标位置</param>
	private void FormationAction (float targetZ) {
		if (IsReachTarget (targetZ)) {
			// The flag makes the turn toward the player happen only once, on the first frame it
			// reaches its slot.
			if (!target.isReachTarget) {
				target.isReachTarget = true;
				SetRotationToTarget (target.target.curTransform.position.z);
			}
		} else {
			SetRotationToTarget (targetZ);
			target.moveSpeed = target.walkSpeed;
			target.DoMove (2f * target.moveSpeed);
		}
	}

	/// <summary>
	/// 跟随攻击
	/// </summary>
	private void AfterAttack () {
		// The aim point is only recomputed after the player has moved 2 or more units in z since
		// the last pick, so small steps do not retarget it.
		if (target.target.curTransform.position.z - lastPlayerPos.z >= 2 || target.target.curTransform.position.z - lastPlayerPos.z <= -2) {
			lastPlayerPos = target.target.curTransform.position;
			targetPoint = target.target.curTransform.position;
			// With the player's rotation at zero the point goes 3 units below the player's z,
			// otherwise 3 above; player at z 10 gives 7 or 13.
			if (target.target.curTransform.eulerAngles == Vector3.zero) {
				targetPoint.z -= 3f;
			} else {
				targetPoint.z += 3f;
			}
			targetPoint.z = CorrectPointZ (targetPoint.z);
		}
		if (Mathf.Abs (targetPoint.z - target.curTransform.position.z) <= 0.2f) {
			SetRotationToTarget (target.target.curTransform.position.z);
			target.ChangeState (Enemy.StateType.Skill);
		} else {
			SetRotationToTarget (targetPoint.z);
			target.moveSpeed = target.walkSpeed;
			target.DoMove (target.moveSpeed);
		}
	}
	private float CorrectPointZ (float pointZ) {
		float correctZ = pointZ;
		// A point within 2 units of the nearer door is moved 6 units: plus 6 near door 0, minus 6
		// near door 1. With door 0 at z 0, a point at 1 becomes 7.
		if (Mathf.Abs (pointZ - LevelManger.Instance.doorTFs [0].position.z) <=  Mathf.Abs (LevelManger.Instance.doorTFs [1].position.z - pointZ)) {
			if (pointZ - LevelManger.Instance.doorTFs [0].position.z <= 2) {
				correctZ = pointZ + 6f;
			}
		} else {
			if (LevelManger.Instance.doorTFs [1].position.z - pointZ <= 2) {
				correctZ = pointZ - 6f;
			}
		}
		return correctZ;
	}
	/// <summary>
	/// 移动到玩家
	/// </summary>
	private void MoveToPlayer () {
		if (Mathf.Abs (target.target.curTransform.position.z - target.curTransform.position.z) <= target.maxSearchTargetDistance) {
			target.ChangeState (Enemy.StateType.DownUp);
			return;
		}
		SetRotationToTarget (target.target.curTransform.position.z);
		target.moveSpeed = target.walkSpeed;
		target.DoMove (target.moveSpeed);
	}

	private void SetRotationToTarget (float targetZ) {
		// Inside 1 unit no turn is made, so the enemy does not flip back and forth around the
		// target.
		if (Mathf.Abs (targetZ - target.curTransform.position.z) < 1f) {
			return;
		}
		if (targetZ - target.curTransform.position.z < 0) {
			if (target.IsLookRight) {
				target.Rotate (Vector3.back);
			}
		} else {
			if (!target.IsLookRight) {
				target.Rotate (Vector3.forward);
			}
		}
	}
	private bool IsReachTarget (float targetZ) {
		return Mathf.Abs (targetZ - target.curTransform.position.z) <= 0.2f;
	}
}

/*
 * Runs a RemoteEnemy's ground hurt reaction. Entry shows its bottom hurt skill object, turns it
 * toward its target, adds a combo and calls SetHurtAC. Each frame applies the forced move and
 * allows one screen-edge rebound. Once the clip has finished and the enemy is grounded, it either
 * dies or backs off. Exit hides the skill object again.
 */
using UnityEngine;
using ResoureceLoad;

public class HurtBottomRemoteEnemy : StateMachineBehaviour
{
	private RemoteEnemy target;
	/// <summary>
	/// Reset on each entry, so BoundRebound fires at most once per hurt.
	/// </summary>
	private bool isBoundced = false;

	NormalSkill hurtSkill;

	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) 
		{
			target = animator.transform.parent.GetComponent<RemoteEnemy>();
		}

		isBoundced = false;

		if(target.bottomHurtSkill != null)
		{
			hurtSkill = target.bottomHurtSkill;
			hurtSkill.gameObject.SetActive(true);
		}

		target.LookTarget();

		LevelManger.Instance.SetAddCombo();

		target.SetHurtAC();
	}

	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) 
		{
			OnStateEnter(animator,stateInfo,layerIndex);
			return;
		}
		
		if (target.curStateType != Enemy.StateType.HurtBottom) 
		{
			return;
		}

		target.DoForceMove();

		if (!isBoundced && target.isBoundced&& Camera.main != null) 
		{
			// A rebound triggers when the next position falls within 4 pixels of the left or right
			// screen edge.
			if (Camera.main.WorldToScreenPoint(target.nextPosition).x > Screen.width - 4 
			    || Camera.main.WorldToScreenPoint(target.nextPosition).x < 4) 
			{
				target.BoundRebound();
				isBoundced = true;			
			}
		}

		if (stateInfo.normalizedTime >= 1) 
		{
			// If the enemy is still airborne after the clip ends, this check repeats on later
			// frames until it lands.
			if (target.isGround) 
			{
				if (target.curHp <= 0) 
				{
					target.ChangeState(Enemy.StateType.Dead);
				}
				else
				{
					target.SetBack();
				}

			}
		}
	}

	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(hurtSkill !=null && hurtSkill.gameObject.activeSelf)
		{
			hurtSkill.gameObject.SetActive(false);
		}
	}

}

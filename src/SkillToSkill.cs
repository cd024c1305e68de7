using UnityEngine;

/// <summary>
/// 怪链怪用，释放技能的途中直接接技能
/// </summary>
public class SkillToSkill : StateMachineBehaviour
{
	#region Field Variables
	private Enemy target;
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		
		if(target.curStateType != Enemy.StateType.SkillToSkill)
			return;

		// The name check means the chain fires only in the animator state called "SkillToSkill".
		if(stateInfo.IsName("SkillToSkill"))
		{
			// This always chains into the last skill in the array. The array must not be empty, or
			// the index becomes -1.
			target.CurSkill = target.skills.Length - 1;
			// Cooldown and radius are loaded from that skill before the switch, so Skill starts
			// with them.
			target.curSkillCD = target.skills[target.CurSkill].MidSkill.skillCd;
			target.skillRadius = target.skills[target.CurSkill].MidSkill.skillRadius;
			target.ChangeState(Enemy.StateType.Skill);
		}
	}

	#endregion
}

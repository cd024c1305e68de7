/*
 * Runs a pet skill from an Animator state. On entry it reads the active skill index from the
 * PetSkill component on the animator's parent and switches on that skill's MidSkill object. While
 * the state runs, it sets playback speed from the skill's curve. Once the skill object switches
 * itself off, or the state exits, it turns gravity back on and resets speed to 1.
 */
using UnityEngine;

public class AnimatorPetSkill : StateMachineBehaviour
{
	NormalSkill curSkill;

	bool beInterrupt;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateEnter(animator, stateInfo, layerIndex);

		int actSkill = animator.transform.parent.GetComponent<PetSkill>().CurSkill;
		
		curSkill = animator.transform.parent.GetComponent<PetSkill>().skills[actSkill].MidSkill;
		
		curSkill.gameObject.SetActive(true);
		
		beInterrupt = false;
	}
	
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo,int layerIndex)
	{
		base.OnStateUpdate(animator,stateInfo,layerIndex);
		
		if (!beInterrupt&&curSkill.interruptAnima>0)
		{
			if (curSkill.interruptAnima < stateInfo.normalizedTime)
			{
				beInterrupt = true;
			}
		}
		animator.speed = curSkill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
		
		if(!(curSkill.gameObject.activeSelf))
		{
			animator.transform.parent.GetComponent<PetSkill>().isGravity = true;
			
			animator.speed = 1f;
		}
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		base.OnStateExit(animator, stateInfo, layerIndex);
		
		animator.transform.parent.GetComponent<PetSkill>().isGravity = true;
		
		animator.speed = 1f;
	}
}

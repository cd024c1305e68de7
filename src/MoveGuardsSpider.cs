/*
 * On entering Move, registers the guard spider with the spider mother. This happens only if the
 * spider is born and a mother exists. It runs after the base enter logic.
 */
using UnityEngine;
using DG.Tweening;

public class MoveGuardsSpider : MoveNormalEnemy
{
	private GuardsSpider guardSpider;
	protected override void StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.StateEnter (animator, stateInfo, layerIndex);
		if (guardSpider == null) 
		{
			guardSpider = animator.transform.parent.GetComponent<GuardsSpider> ();
		}
        if (guardSpider.isBorned && LevelManger.Instance.spiderMother!=null)
        {
            LevelManger.Instance.spiderMother.AddToGuards(guardSpider);
        }
	}
}

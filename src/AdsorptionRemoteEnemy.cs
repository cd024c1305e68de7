/*
 * On entering, an index-0 enemy that is in formation calls RemoteEnemyManager's OverFormation;
 * other enemies pass unchanged.
 */
using UnityEngine;
using ResoureceLoad;

public class AdsorptionRemoteEnemy : AdsorptionNormalEnemy
{
	private RemoteEnemy remoteEnemy;

	protected override void  StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (remoteEnemy == null)
		{
			// Looked up once on the animator's parent, then cached.
			remoteEnemy = animator.transform.parent.GetComponent<RemoteEnemy>();
		}

		if (remoteEnemy.isFormation && remoteEnemy.index == 0)
		{
			RemoteEnemyManager.mInstance.OverFormation(remoteEnemy.index);
		}
	}
}

/*
 * Plays an enemy's entrance animation. Entry plays the come sound and faces the screen or the
 * player. For bosses it starts the boss camera; for other enemies it decides at once whether they
 * already stand on their track, while bosses make that decision only when the clip ends. A boss
 * entrance can be interrupted once at animatorInterputTm to show the boss name. At the end,
 * AfterCome picks Move or MoveToTrack from isBorned.
 */
using UnityEngine;

public class ComeNormalEnemy : StateMachineBehaviour
{
	protected Enemy target;
	public bool isFaceScreen;
	public bool isHaveInterput;

	[VisibilityWithBool("isHaveInterput", true)]
	public float animatorInterputTm;

	[VisibilityWithBool("isHaveInterput", true)]
	public float interputTm;
	public float hideTm;
	private bool isInterput;
	public bool isShowCG;

	[VisibilityWithBool("isShowCG", true)]
	public float delayCG;

	[VisibilityWithBool("isShowCG", true)]
	public int showCGChapterI;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
		// Casting a Unity object to bool is false for null or destroyed objects, so the sound
		// plays only when one is assigned.
		if ((bool)target.comeAC)
		{
			SoundManager.self.SetPlaySpeakAC(target.comeAC);
		}
		StateEnter(animator, stateInfo, layerIndex);
		if (target.roleBaseType == RoleBaseType.Boss)
		{
			target.SetBossComeCamera();
		}
		if (target.roleBaseType != RoleBaseType.Boss)
		{
			// On track, the enemy stands still with Forward 0 and counts as born. Otherwise
			// Forward 1 plays the walk-in, and isBorned false later routes AfterCome to
			// MoveToTrack.
			if (target.GetIsOnTrack())
			{
				target.isBorned = true;
				target.isOnTrack = true;
				target.moveMode = Enemy.MoveMode.Stop;
				target.animator.SetFloat("Forward", 0f);
			}
			else
			{
				target.isBorned = false;
				target.animator.SetFloat("Forward", 1f);
			}
		}
		isInterput = false;
	}

	protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (isFaceScreen)
		{
			target.Rotate(Vector3.right);
		}
		else
		{
			target.LookTarget();
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateType.Come)
		{
			return;
		}
		// isInterput makes this fire once per entry; with animatorInterputTm 0.5 it fires on the
		// first update at or past half the clip.
		if (isHaveInterput && target.roleBaseType == RoleBaseType.Boss && !isInterput && stateInfo.normalizedTime >= animatorInterputTm)
		{
			isInterput = true;
			Singleton<UIManager>.mInstance.panelGame.BossName(target.enemyType, interputTm, hideTm);
			target.SetInterrupt(interputTm, true);
			target.comeCameraAnimator.enabled = false;
		}
		// Bosses get here the track check that other enemies did on entry.
		if (stateInfo.normalizedTime >= 1f)
		{
			if (target.roleBaseType == RoleBaseType.Boss)
			{
				if (target.GetIsOnTrack())
				{
					target.isBorned = true;
					target.isOnTrack = true;
					target.moveMode = Enemy.MoveMode.Stop;
					target.animator.SetFloat("Forward", 0f);
				}
				else
				{
					target.isBorned = false;
					target.animator.SetFloat("Forward", 1f);
				}
			}
			if (target.roleBaseType == RoleBaseType.Boss && (bool)target.comeCamera)
			{
				target.comeCamera.SetActive(false);
			}
			// Enemies that still have to walk to their track keep their current facing.
			if (target.isBorned)
			{
				target.LookTarget();
			}
			AfterCome(animator, stateInfo, layerIndex);
		}
	}

	protected virtual void AfterCome(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target.isBorned)
		{
			target.ChangeState(Enemy.StateType.Move);
		}
		else
		{
			target.ChangeState(Enemy.StateType.MoveToTrack);
		}
	}
}

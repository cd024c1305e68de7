using UnityEngine;

/// <summary>
/// 怪链用，吞噬玩家，按间隔持续造成伤害
/// </summary>
public class SwallowGijiela : StateMachineBehaviour
{
	#region Field Variables
	private Enemy target;

	public AnimaPoint damage;

	public float attackCD;
	private float attackTm;

	private AttackParam attackParam;
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}

		// Built once per entry and reused for every damage tick.
		attackParam = new AttackParam(target, damage);
		// If the struggle tip is already shown, this setup is skipped. attackTm then keeps its old
		// value, and the speed and camera are not reset.
		if(!Singleton<UIManager>.mInstance.panelGame.objStruggleTip.activeSelf)
		{
			// The first tick lands attackCD seconds after the grab. For example, attackCD 0.5
			// gives ticks at 0.5, 1.0 and 1.5 s.
			attackTm = Time.time + attackCD;
			Singleton<UIManager>.mInstance.panelGame.SetStruggleTip(true);
			if(target.specialAttackCameraGoTf != null)
			{
				target.specialAttackCameraGoTf.gameObject.SetActive(true);
			}
			Player.Instance.SpawnTimeReduce();
			target.specialStateSpeed = 1f;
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
		
		if(target.curStateType != Enemy.StateType.Swallow)
			return;
		
		animator.speed = target.specialStateSpeed;

		if(Time.time >= attackTm)
		{
			// The next tick is scheduled from the current time, so a long frame delays ticks
			// instead of firing several at once.
			attackTm = Time.time + attackCD;
			//玩家收到伤害
			target.target.ReceiveAttack(attackParam, null);
		}
	}

	#endregion
}

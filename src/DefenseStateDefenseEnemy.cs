/*
 * Animator behaviour for the defense state of a DefenseEnemy: entering arms the defense unless it
 * is already active, and the first update in DefenseIdle spawns the shield. After that, each
 * DefenseIdle update tries an attack, then a skill.
 */
using UnityEngine;

public class DefenseStateDefenseEnemy : StateMachineBehaviour {
    public GameObject defensePrefab;
    public Vector3 pos;
    public float defenseTime;

    private bool isSpawnShield;
    private DefenseEnemy target;

    override
    public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<DefenseEnemy>();
        }
        // Re-entering while already defending keeps the current shield life and timer and spawns
        // no second shield.
        if (!target.isDefenseState)
        {
            target.isDefenseState = true;
            target.isCanSetDefense = false;
            target.isEnterDefenseState = true;
            target.curDefenseLife = target.shieldValue;
            target.curDefenseTime = defenseTime;
            isSpawnShield = true;
            target.LookTarget();
        }
    }

    override
    public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // Acts as a late entry when OnStateEnter has not run; this frame does nothing more.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateType.DefenseState)
        {
            return;
        }
        // With the player dead or biting, no shield is spawned and no attack starts.
        if (target.isPlayerDead || target.isPlayerBite)
        {
            if (stateInfo.IsName("DefenseIdle"))
            {
                animator.SetInteger("StateI", -1);
            }
            return;
        }
        if (stateInfo.IsName("DefenseIdle"))
        {
            animator.SetInteger("StateI", -1);
            if (isSpawnShield)
            {
                isSpawnShield = false;
                target.isEnterDefenseState = false;
                // Shield position: local offset pos in world space, adjusted by GetPoint, with x
                // pinned to the first layer's x.
                Vector3 tempPos = target.curTransform.TransformPoint(pos);
                tempPos = target.GetPoint(tempPos);
                tempPos.x = LevelManger.Instance.layerXs[0];
                target.defenseObj = ResourcePool.Instance.Spawn(defensePrefab, tempPos, Quaternion.Euler(target.curTransform.eulerAngles));
                if (target.showAC != null)
                {
                    SoundManager.self.SetEffectAC(target.showAC);
                }
            }
            // Re-enabled each frame because hurt animations switch it off.
            target.defenseEffect.SetActive(true);
            if (target.SetAttack())
            {
                return;
            }
            if (target.SetSkill())
            {
                return;
            }
        }
    }
}

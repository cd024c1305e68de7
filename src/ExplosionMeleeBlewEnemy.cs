/*
 * Animator state behaviour for the self-destruct of a MeleeBlewEnemy. Entry spawns an optional
 * effect from the pool at effectPos, offset from the enemy. Once the state passes 70 percent of
 * its normalized time, each update spawns the explosion, links it to the enemy, plays the
 * explosion clip if one is set, and deactivates the enemy. Exit hides the entry effect.
 */
using UnityEngine;

public class ExplosionMeleeBlewEnemy : StateMachineBehaviour
{
    private MeleeBlewEnemy target;
    public GameObject explosionEffect;
    public Vector3 pos;
    public GameObject effectPrefab;
    public Vector3 effectPos;
    private Transform effect;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<MeleeBlewEnemy>();

        }
        Vector3 objPos = target.curTransform.position;
        // TransformDirection turns the local offset into world space, so the effect follows the
        // enemy's facing.
        objPos = objPos + target.curTransform.TransformDirection(effectPos);
        if (effectPrefab)
        {
            this.effect = ResourcePool.Instance.Spawn(effectPrefab, objPos , Quaternion.identity);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            this.OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Explosion)
        {
            return;
        }
        // normalizedTime runs from 0 at entry to 1 at the end of one loop; from 0.7 on the
        // explosion is spawned.
        if (stateInfo.normalizedTime>=0.7f)
        {
            Vector3 objPos = target.curTransform.position;
            objPos = objPos + target.curTransform.TransformDirection(pos);
            explosion e = ResourcePool.Instance.Spawn(explosionEffect, objPos, Quaternion.identity).GetComponent<explosion>();
            e.SetParent(target);
            if (target.explosionAC)
            {
                SoundManager.self.SetEffectAC(target.explosionAC);
            }
            target.gameObject.SetActive(false);
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // effect stays null when no effectPrefab was set, so there is nothing to hide.
        if (effect)
        {
            effect.gameObject.SetActive(false);
        }
    }
}

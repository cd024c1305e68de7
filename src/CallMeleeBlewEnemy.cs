/*
 * Drives the Call animation state of the parent MeleeBlewEnemy, which summons XiaoDi minions. On
 * entry it works out how many minions are needed to bring the host's xiaoDis up to three. On each
 * update it spawns one pooled minion every spawnCd seconds once the clip passes animationStart,
 * then hands it to the host. The Back state begins when the clip ends.
 */
using UnityEngine;

public class CallMeleeBlewEnemy : StateMachineBehaviour {

    public GameObject xiaoDi;
    public float spawnCd = 0.2f;
    float curSpawnCd;
    [Range(0, 1)]
    public float animationStart;
    /// <summary>
    /// Minions still allowed this Call, set on entry and counted down per spawn.
    /// </summary>
    int canSpawnNum = 0;
    MeleeBlewEnemy target;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            target = animator.transform.parent.GetComponent<MeleeBlewEnemy>();
        }
        // Example: with one minion alive this gives 2; with three or more it is zero or negative
        // and nothing spawns.
        canSpawnNum = 3 - target.xiaoDis.Count;
        // Zero lets the first spawn happen on the first update past animationStart.
        curSpawnCd = 0;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // Entry also resets the spawn count and cooldown; this frame does nothing else.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // Spawning and the switch to Back only happen while the host is in Call.
        if (target.curStateType != Enemy.StateType.Call)
            return;
        curSpawnCd -= Time.deltaTime;
        if (stateInfo.normalizedTime >= animationStart && canSpawnNum > 0 && curSpawnCd <= 0)
        {
            curSpawnCd = spawnCd;
            canSpawnNum--;
            XiaoDi xiaoD = ResourcePool.Instance.Spawn(xiaoDi, target.curTransform.position, Quaternion.identity).GetComponent<XiaoDi>();
            EnemyClass enemyClass = new EnemyClass();
            // Each minion takes the host's level in all three slots, and its buff level below.
            enemyClass.enemyLevel = new int[] { target.level, target.level, target.level };
            enemyClass.enemyBuffLevel = new int[] { target.buffLevel, target.buffLevel, target.buffLevel };
            enemyClass.enemyCome = EnemyComeAnimation.ComeAnimation;
            enemyClass.isKeyEnemy = false;
            xiaoD.SpawnInit(enemyClass);
            xiaoD.SetHost(target);
            target.Add(xiaoD);            
        }
        // normalizedTime reaches 1 when the clip has played through once.
        if(stateInfo.normalizedTime >= 1)
        {
            target.backTime = target.backStateTime;
            target.ChangeState(Enemy.StateType.Back);
        }
    }
}

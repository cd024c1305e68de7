/*
 * Runs the mother's summon state. On entry it clears the spawn cooldown, saves her rotation and
 * turns her. After the animation passes animationStart, it launches a pooled BlewSpider every
 * spawnCd seconds while canSpawnNum lasts, at her level and buff level, linked to her and flung
 * randomly. At the clip's end it restores the rotation and switches to Spawn.
 */
using UnityEngine;

public class CallSpiderMother : StateMachineBehaviour
{
    public GameObject blewSpider;
    private float curSpawnCd;
    public float spawnCd = 0.2f;
    [Range(0f, 1f)]
    public float animationStart;
    private SpiderMother target;

    private Quaternion oriQua;

    public float maxY;
    public float minY;
    public float maxZ;
    public float minZ;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<SpiderMother>();
        }

        // Starting at zero lets the first spider appear on the first frame past animationStart.
        curSpawnCd = 0f;

        oriQua = target.curTransform.rotation;
        target.Rotate(Vector3.back);
    }

    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateType.Call)
        {
            return;
        }

        curSpawnCd -= Time.deltaTime;

        if (stateInfo.normalizedTime >= animationStart && target.canSpawnNum > 0 && curSpawnCd <= 0f)
        {
            // With spawnCd 0.2, at most one spider appears every 0.2 seconds until canSpawnNum
            // reaches zero.
            curSpawnCd = spawnCd;

            target.canSpawnNum--;

            Transform theObject = ResourcePool.Instance.Spawn(blewSpider, target.curTransform.position, Quaternion.identity);
            BlewSpider script = theObject.GetComponent<BlewSpider>();
            EnemyClass theEnemyClass = new EnemyClass();

            theEnemyClass = new EnemyClass();
            theEnemyClass.enemyLevel = new int[] { target.level, target.level, target.level };
            theEnemyClass.enemyBuffLevel = new int[] { target.buffLevel, target.buffLevel, target.buffLevel };
            theEnemyClass.enemyCome = EnemyComeAnimation.ComeAnimation;
            theEnemyClass.isKeyEnemy = false;               
            script.SpawnInit(theEnemyClass);

            script.SetHost(target);
            // Random.Range(1, 5) picks an integer from 1 to 4, so 1 and 2 give +z and 3 and 4 give
            // -z, an even split. The z size lies between minZ and maxZ, and the y size between
            // minY and maxY.
            script.AddForce(new Vector3(0f, Random.Range(minY, maxY), Random.Range(minZ, maxZ) * (Random.Range(1, 5) <= 2 ? 1 : -1)));
            target.AddToBlew(script);
        }

        if (stateInfo.normalizedTime >= 1f)
        {
            // Restoring the saved rotation undoes the turn made on entry.
            target.Rotate(oriQua);
            target.ChangeState(Enemy.StateType.Spawn);
        }
    }

}

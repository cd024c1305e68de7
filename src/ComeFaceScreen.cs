/*
 * Drives an enemy's entrance (Come) animation. On entry it places the enemy beside its target on x
 * and turns it toward the target; bosses also get the entrance camera, and the entrance voice clip
 * plays if one is set. During the clip, thresholds on normalized time fire one-shot events: a
 * QiJieLa destroys the level building and spawns a stone, and an optional interrupt shows the boss
 * name. The flags that guard these events are reset on every entry. When the clip ends, the enemy
 * is marked born and sent to Move.
 */
using UnityEngine;

public class ComeFaceScreen : StateMachineBehaviour
{
    Enemy target;

    /// <summary>
    /// Normalized clip time from 0 to 1 at which a QiJieLa destroys the level building; it fires
    /// once per entry.
    /// </summary>
    [Range(0, 1)]
    public float destoryBuilding;
    bool isDestroyBuilding = false;

    public GameObject stone;
    /// <summary>
    /// Offset in the enemy's local space; TransformPoint turns it into the world spawn point, so
    /// the stone follows the enemy's rotation and scale.
    /// </summary>
    public Vector3 addPos;
    private Vector3 spawnPos;
    [Range(0, 1)]
    public float showStoneTm;
    bool isShowStone = false;

    /// <summary>
    /// When set, the inspector shows the two fields below. animatorInterputTm is a normalized clip
    /// time, and interputTm and hideTm are passed to the boss name panel and to SetInterrupt.
    /// </summary>
    public bool isHaveInterput;
    [VisibilityWithBool("isHaveInterput", true)]
    public float animatorInterputTm;
    [VisibilityWithBool("isHaveInterput", true)]
    public float interputTm;
    bool isInterput;
    public float hideTm;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

        // set start position
        Vector3 pos = target.curTransform.position;
        // Puts the enemy 5 units toward -x from its target and keeps its y and z; a target at x 12
        // places the enemy at x 7.
        pos.x = target.target.curTransform.position.x - 5.0f;
        target.curTransform.position = pos;

        isDestroyBuilding = false;
        isShowStone = false;

        // Only the x difference is used, and after the placement above it is always 5, so the
        // enemy turns toward +x to face its target.
        target.Rotate(new Vector3(target.target.curTransform.position.x - target.curTransform.position.x, 0, 0));

        if (target.roleBaseType == RoleBaseType.Boss)
        {
            target.SetBossComeCamera();
        }

        if (target.comeAC)
        {
            SoundManager.self.SetPlaySpeakAC(target.comeAC);
        }

        isInterput = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        else if (target.curStateType != Enemy.StateType.Come)
        {
            return;
        }

        if (!isDestroyBuilding && target.enemyType == EnemyType.QiJieLa && stateInfo.normalizedTime >= destoryBuilding)
        {
            isDestroyBuilding = true;
            LevelManger.Instance.DestoryBuilding();
        }

        if (!isShowStone && target.enemyType == EnemyType.QiJieLa && stateInfo.normalizedTime >= showStoneTm)
        {
            isShowStone = true;
            // The flag is already set, so with no stone prefab this return only cuts short this
            // one frame's update, and the stone step is not tried again.
            if (stone == null)
            {
                return;
            }
            spawnPos = target.curTransform.TransformPoint(addPos);
            GameObject.Instantiate(stone, spawnPos, Quaternion.identity);
        }


        // Fires once when the clip passes animatorInterputTm: it shows the boss name, interrupts
        // the enemy for interputTm and stops the entrance camera's animator.
        if (isHaveInterput && !isInterput && stateInfo.normalizedTime >= animatorInterputTm)
        {
            isInterput = true;
            Singleton<UIManager>.mInstance.panelGame.BossName(target.enemyType, interputTm, hideTm);
            target.SetInterrupt(interputTm, true);
            target.comeCameraAnimator.enabled = false;
        }

        if (stateInfo.normalizedTime >= 1f)
        {
            target.isBorned = true;
            if (target.roleBaseType == RoleBaseType.Boss)
            {
                if(target.comeCamera)
                    target.comeCamera.SetActive(false);
            }
            target.ChangeState(Enemy.StateType.Move);

            // The pet-change tutorial is offered at the end of the entrance only in chapter index
            // 2 and only while that tutorial is still untaught.
            if (DataManager.Instance.selectChapterI == 2 && !DataManager.Instance.isTeachChangePet)
            {
                Singleton<UIManager>.mInstance.panelGame.SetChangePetTeach();
            }
        }
    }
}

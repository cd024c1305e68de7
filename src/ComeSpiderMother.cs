/*
 * Runs a spider mother's arrival. On entry it moves her to the target's x, faces the target, plays
 * the arrival sound if one is set and stops her movement. When the clip ends, she spawns if she is
 * near enough to a door. Otherwise she stores a spawn position and board and switches to
 * FindTarget.
 */
using UnityEngine;

public class ComeSpiderMother : StateMachineBehaviour
{
    private SpiderMother target;

    /// <summary>
    /// This is the largest z distance from a door that still allows spawning. With 4, a door at z
    /// 10 allows z from 6 to 14.
    /// </summary>
    public float spawnDistanceFormWall = 4f;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target== null)
        {
            target = animator.transform.parent.GetComponent<SpiderMother>();
        }
        var pos = target.curTransform.position;
        pos.x = target.target.curTransform.position.x;
        target.curTransform.position = pos;
        target.LookTarget();
        if (target.comeAC)
        {
            SoundManager.self.SetPlaySpeakAC(target.comeAC);
        }
        target.isBorned = true;
        target.moveMode = Enemy.MoveMode.Stop;
        target.animator.SetFloat("Forward", 0);
        target.isFindTarget=true;

        
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType!=Enemy.StateType.Come)
        {
            return;
        }
        if (stateInfo.normalizedTime>=1f)
        {
            if (GetIsCanSpawn())
            {
                target.LookTarget();
                target.isFindTarget = false;
                target.isSpawn=true;
                target.ChangeState(Enemy.StateType.Spawn);
            }
            else
            {
                target.spawnPosZ = target.GetSpawnPos();
                target.spawnBoard = target.GetTargetBoard();
                target.ChangeState(Enemy.StateType.FindTarget);
            }
        }
    }

    private bool GetIsCanSpawn()
    {
        // Only doorTFs entries 0 and 1 are checked, and only their z positions are compared.
        return Mathf.Abs(LevelManger.Instance.doorTFs[0].position.z - target.curTransform.position.z) <= spawnDistanceFormWall ||
               Mathf.Abs(LevelManger.Instance.doorTFs[1].position.z - target.curTransform.position.z) <= spawnDistanceFormWall;
    }
}

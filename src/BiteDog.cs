/*
 * Three animator state behaviours drive a Dog enemy through its bite sequence. BiteDog runs while
 * the dog is latched onto its target, and BiteHurtDog and BiteOverDog run the states that follow.
 * Each behaviour finds the Dog on the animator's parent once and caches it, then sets the dog's
 * mirroring from the way its target faces. On update, each one does nothing unless the dog's
 * current state matches the state it serves. BiteDog spawns a pooled effect on a clip-length
 * rhythm, damages the target every attackCD seconds, and turns the struggle UI, loop sound and
 * level notice on at enter and off at exit.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BiteDog : StateMachineBehaviour {
    /// <summary>
    /// Cached on the first enter and reused on later entries, since the behaviour keeps its fields
    /// between states.
    /// </summary>
    private Dog target;
    public GameObject biteEffect;
    private GameObject biteObj;
    public Vector3 addPos;
    /// <summary>
    /// World position taken once on enter from addPos in the dog's local space, so the effect stays
    /// put if the dog moves during the state.
    /// </summary>
    private Vector3 spawnPos;
    public float ShowTm;
    private bool isShowOnce;
    private float nextShowTm;
    /// <summary>
    /// Holds 1 second only until the first enter replaces it with stateInfo.length.
    /// </summary>
    private float animatorClipLength = 1;

    public AnimaPoint damage;
    private AttackParam attackParam;
    public float attackCD = 1;
    /// <summary>
    /// Reset to 0 on enter, so the first update after entering deals damage at once.
    /// </summary>
    private float nextAttackTm;

    public AudioClip biteAC;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (this.target == null) {
            this.target = animator.transform.parent.GetComponent<Dog>();
        }
        this.isShowOnce = false;
        this.spawnPos = this.target.curTransform.TransformPoint(this.addPos);
        this.animatorClipLength = stateInfo.length;
        // Built once per enter and reused for every damage tick of this bite.
        this.attackParam = new AttackParam(this.target, this.damage);
        this.nextAttackTm = 0;
        this.biteObj = null;

        //朝向
        if (Vector3.Angle(this.target.target.curTransform.forward, Vector3.forward) < 90/*目标的方向和我的方向*/) {
            this.target.Mirror(false);
        } else {
            this.target.Mirror(true);
        }

        if (this.biteAC) {
            SoundManager.self.SetPlayloopAC(this.biteAC);
        }
        // The struggle setup runs only when the tip is not already showing. A second entry while
        // the tip is active skips the camera, the time reduction, the notice and the speed reset.
        if (!UIManager.mInstance.panelGame.objStruggleTip.activeSelf) {
            UIManager.mInstance.panelGame.SetStruggleTip(true);
            if (this.target.specialAttackCameraGoTf != null) {
                this.target.specialAttackCameraGoTf.gameObject.SetActive(true);
            }
            Player.Instance.SpawnTimeReduce();
            if (!DataManager.Instance.isBeBite) {
                UIManager.mInstance.panelGame.SetDogBite();//提示键盘左右按
            }
            // OnStateUpdate copies specialStateSpeed into animator.speed, so resetting it here
            // starts each struggle at normal playback.
            this.target.specialStateSpeed = 1;
            LevelManger.Instance.NoticeEnemyBite(true);
        }
    }

    //动画节奏时的特效挂点
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Update can arrive before enter has set target; in that case enter runs here and this
        // frame does nothing else.
        if (this.target == null) {
            this.OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // Skips frames in which the dog has already left Bite, for example during the transition
        // out.
        if (this.target.curStateType != Enemy.StateType.Bite) {
            return;
        }
        animator.speed = this.target.specialStateSpeed;

        // Example: ShowTm 0.3 and a clip of 1.5 s. The first effect spawns when normalizedTime
        // reaches 0.3, say at Time.time 10.4, and the next ones at 11.9, 13.4 and so on. After the
        // first, timing follows game time, not normalizedTime.
        if (!this.isShowOnce) {
            if (stateInfo.normalizedTime >= this.ShowTm) {
                this.isShowOnce = true;
                this.nextShowTm = Time.time + this.animatorClipLength;
                this.ShowEffect();
            }
        } else {
            if (Time.time >= this.nextShowTm) {
                this.nextShowTm = Time.time + this.animatorClipLength;
                this.ShowEffect();
            }
        }

        // Example: attackCD 1. The first update, at time 5, hits because nextAttackTm is 0; the
        // next hit waits until time passes 6.
        if (Time.time > this.nextAttackTm) {
            this.nextAttackTm = Time.time + this.attackCD;
            this.target.target.ReceiveAttack(this.attackParam, null);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // biteObj holds only the most recently spawned effect, and that one is deactivated.
        if (this.biteObj != null) {
            this.biteObj.SetActive(false);
        }
        SoundManager.self.SetPlayloopAC(false);

        // The UI teardown, camera switch, time-reduce hide, speed restore and level notice run
        // only while the GamePanel UI object exists.
        if (UIManager.mInstance.GetUIObject(EnumUIType.GamePanel) != null) {
            UIManager.mInstance.panelGame.SetStruggleTip(false);
            if (this.target.specialAttackCameraBackTf != null) {
                this.target.specialAttackCameraBackTf.gameObject.SetActive(true);
            }
            Player.Instance.HideTimeReduce();
            animator.speed = 1;
            LevelManger.Instance.NoticeEnemyBite(false);
        }
    }

    /// <summary>
    /// Does nothing without a prefab. Otherwise it records the pooled instance so that exit can
    /// deactivate it.
    /// </summary>
    private void ShowEffect() {
        if (this.biteEffect == null) {
            return;
        }

        this.biteObj = ResourcePool.Instance.Spawn(this.biteEffect, this.spawnPos, Quaternion.identity).gameObject;
    }
}

/// <summary>
/// Handles the BiteHurt state, which pushes the dog away and then returns it to Move.
/// </summary>
public class BiteHurtDog : StateMachineBehaviour {
    private Dog target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (this.target == null) {
            this.target = animator.transform.parent.GetComponent<Dog>();
        }

        if (Vector3.Angle(this.target.target.curTransform.forward, Vector3.forward) < 90/*目标的方向和我的方向*/) {
            this.target.Mirror(false);
        } else {
            this.target.Mirror(true);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (this.target == null) {
            this.OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (this.target.curStateType != Enemy.StateType.BiteHurt) {
            return;
        }
        // From 20% of the clip onward, DoForceMove is called on every update frame.
        if (stateInfo.normalizedTime >= 0.2f) {
            this.target.DoForceMove();
        }

        // Leaving needs both ground contact and a finished clip. A dog still airborne at clip end
        // stays in this state until it lands.
        if (this.target.isGround) {
            if (stateInfo.normalizedTime >= 1) {
                this.target.ChangeState(Enemy.StateType.Move);
            }
        }
    }

    /// <summary>
    /// Undoes the facing set on enter.
    /// </summary>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        this.target.SetMirrorNormal();
    }
}

/// <summary>
/// Handles the BiteOver state, which hands off to Provocative when its clip ends.
/// </summary>
public class BiteOverDog : StateMachineBehaviour {
    private Dog target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (this.target == null) {
            this.target = animator.transform.parent.GetComponent<Dog>();
        }

        if (Vector3.Angle(this.target.target.curTransform.forward, Vector3.forward) < 90/*目标的方向和我的方向*/) {
            this.target.Mirror(false);
        } else {
            this.target.Mirror(true);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (this.target == null) {
            this.OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (this.target.curStateType != Enemy.StateType.BiteOver) {
            return;
        }
        if (stateInfo.normalizedTime >= 1) {
            this.target.ChangeState(Enemy.StateType.Provocative);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        this.target.SetMirrorNormal();
    }
}

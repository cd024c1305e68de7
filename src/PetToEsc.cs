/*
 * Plays the pet's appearance and escape on a separate animated object. SetInit stores the pet and
 * skill index and plays "Idle", during which the body scales toward petScale over scaleTime. After
 * that it activates the real pet, starts the stored skill and hides itself. PlayEsc plays
 * "Escape", which moves the object backward once the clip passes aniStartMove and deactivates it
 * when the clip ends. Disabling restores the original scale.
 */
using DG.Tweening;
using UnityEngine;

public class PetToEsc : MonoBehaviour
{
    [Range(0,1)]public float aniStartMove; //逃跑动画播放到此进度时开始后退
    public float Speed = 3f; //逃跑时后退移动速度

    #region 出生、散去

    private Animator animator;
    private AnimatorStateInfo stateInfo;
    public Vector3 petScale;
    private Vector3 oriScale;
    public float scaleTime;
    private float curScaleTime;

    private PetSkill pet;
    private int skillIndex;
    private Vector3 reduceScale = Vector3.zero;

    #endregion

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        oriScale = animator.transform.localScale;
        // Per-second rate that reaches petScale after scaleTime; for example, 1 to 2 over 0.5
        // seconds gives 2 per second.
        reduceScale = (petScale - animator.transform.localScale) / scaleTime;
    }

    // Update is called once per frame
    void Update()
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName("Idle"))
        {
            animator.transform.localScale = animator.transform.localScale + reduceScale * Time.deltaTime;
            curScaleTime = curScaleTime + Time.deltaTime;
            if (curScaleTime > scaleTime)
            {
                // pet and skillIndex must have been set through SetInit before the Idle phase
                // completes.
                pet.gameObject.SetActive(true);
                pet.SetSkill(skillIndex);
                this.gameObject.SetActive(false);
            }
        }
        else if (stateInfo.IsName("Escape"))
        {
            if (stateInfo.normalizedTime >= aniStartMove)
            {
                // Moving along −forward in world space takes the object straight away from its
                // facing.
                transform.Translate(-transform.forward * Speed * Time.deltaTime, Space.World);
            }

            if (stateInfo.normalizedTime >= 1)
            {
                gameObject.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        animator.transform.localScale = oriScale;
    }

    public void SetInit(PetSkill petSkill,int skillIndex)
    {
        pet = petSkill;
        this.skillIndex = skillIndex;
        curScaleTime = 0;
        animator.Play("Idle", -1, 0);
    }

    public void PlayEsc()
    {
        animator.Play("Escape", -1, 0);
    }
}

/*
 * Drives the pet's big-form animation in the select preview. OnEnable plays ComeIn and restarts
 * two timers; in Idle, the body timer leads to ChageToMan and the skill timer leads to Show with
 * the effect objects on. When Show ends it goes back to Idle, hides the effects and restarts the
 * skill timer, and when ChageToMan ends it tells curUiRole to switch back from the wolf body.
 */
using UnityEngine;

public class UiPetSkill : RoleBase
{
    public UIRole curUiRole;
    public Animator petBigAni;

    public Transform skillEffect;
    public NormalSkill effectSkill;

    public float bodyStayTm;        // 停留时间
    public float setSkillTm;        // 开启技能时间

    float curBodyStayTm;            // 现在停留时间
    float curSetSkillTm;            // 现在开启技能时间

    AnimatorStateInfo animaInfo;    // Ani的状态

    void OnEnable()
    {
        petBigAni.Play("ComeIn");
        curBodyStayTm = bodyStayTm;
        curSetSkillTm = setSkillTm;
    }

    void Update()
    {
        // Reads layer 0 only; the names below must match the controller's state names.
        animaInfo = petBigAni.GetCurrentAnimatorStateInfo(0);

        // Counts down in every state, including ComeIn and Show, so time spent there also shortens
        // the stay.
        curBodyStayTm -= Time.deltaTime;
        if (animaInfo.IsName("Idle"))
        {
            // The body timer wins: once it has run out, Idle goes to ChageToMan and no further
            // Show starts.
            if (curBodyStayTm <= 0f)
            {
                petBigAni.Play("ChageToMan");
            }
            else
            {
                // The skill timer only runs in Idle, e.g. setSkillTm 4 plays Show after about 4 s
                // there.
                curSetSkillTm -= Time.deltaTime;
                if (curSetSkillTm <= 0f)
                {
                    petBigAni.Play("Show");
                    if (skillEffect != null)
                    {
                        skillEffect.gameObject.SetActive(true);
                    }
                    if (effectSkill != null)
                    {
                        effectSkill.gameObject.SetActive(true);
                    }
                }
            }
        }
        else if(animaInfo.IsName("Show") && animaInfo.normalizedTime >= 1f)
        {
            curSetSkillTm = setSkillTm;
            petBigAni.Play("Idle");
            if (skillEffect != null)
            {
                skillEffect.gameObject.SetActive(false);
            }
            if (effectSkill != null)
            {
                effectSkill.gameObject.SetActive(false);
            }
        }
        else if (animaInfo.IsName("ChageToMan") && animaInfo.normalizedTime >= 1f)
        {
            curUiRole.SetChangeWolf(false);
        }
    }

    void OnDisable()
    {
        if (skillEffect != null)
        {
            skillEffect.gameObject.SetActive(false);
        }
        if (effectSkill != null)
        {
            effectSkill.gameObject.SetActive(false);
        }
        // Zeroed on disable; OnEnable sets both timers again.
        curBodyStayTm = 0f;
        curSetSkillTm = 0f;
    }
}

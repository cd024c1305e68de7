/*
 * Runs the KO skill. On entry it enables the current KO skill object, destroys nearby dynamic
 * buildings within the skill radius and shows the KO text. Each update of the FatalSkill state may
 * set one attack interrupt and drives the animator speed from the skill's speed curve. It returns
 * to Move once the skill object has deactivated. Exit hides the KO text if the game panel exists.
 */
using UnityEngine;

public class AnimatorPlayerFatalSkill : StateMachineBehaviour
{
    private float ConstSpeedMoveTime = -1;
    /// <summary>
    /// Lets SetInterrupt run once per entry; OnStateEnter resets it.
    /// </summary>
    private bool beInterrupt = false;
    private NormalSkill FatalSkill;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.FatalSkill;
        FatalSkill = Player.Instance.curKOSkill.normalSkill;
        FatalSkill.gameObject.SetActive(true);
        beInterrupt = false;
        //1.进入KO后销毁周围建筑物。
        var tempDynamicBuilding = new System.Collections.Generic.List<DynamicBuilding>(Player.Instance.dynamicBuildings);
        // The loop walks a copy of the player's dynamicBuildings list, not the live list.
        for (var i = 0; i < tempDynamicBuilding.Count; ++i)
        {
            tempDynamicBuilding[i].DestoryBuilding(FatalSkill.skillRadius);
        }
        tempDynamicBuilding.Clear();

        //设置打击感
        Singleton<UIManager>.mInstance.panelGame.KOWord();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName("FatalSkill"))
            return;

        // The interrupt fires on the first update after normalizedTime passes interruptAnima, and
        // a value of 0 or less disables it. Example: interruptAnima 0.6 fires on the first update
        // with normalizedTime above 0.6.
        if (!beInterrupt && Player.Instance.curKOSkill.normalSkill.interruptAnima>0
            && Player.Instance.curKOSkill.normalSkill.interruptAnima < stateInfo.normalizedTime)
        {
            beInterrupt = true;
            //设置攻击打断时间
            Player.Instance.SetInterrupt(Player.Instance.curKOSkill.normalSkill.interruptTime, true);

        }
        // Speed is sampled from the skill's curve at the current normalized time every frame, so
        // the curve shapes playback across the clip.
        animator.speed = Player.Instance.curKOSkill.normalSkill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
		//判断技能是否播放完成
		if (!FatalSkill.gameObject.activeSelf)
		{
			Player.Instance.SetAnimation(PlayerStateType.Move);
			if(LevelManger.Instance.isCurUseFatalSkill)
			{
				LevelManger.Instance.isCurUseFatalSkill = false;
			}
		}
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null)
        {
            Singleton<UIManager>.mInstance.panelGame.HideKoWorld();
        }
    }
}

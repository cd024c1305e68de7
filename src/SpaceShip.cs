/*
 * A guarded ship that stays active only in chapters whose first goal is Guard. On enable it sets
 * hit points from its level, registers with LevelManger and idles. Damage turns on hurt effects at
 * thresholds and switches every skin to its hurt material at death, while disabling restores the
 * materials and hides all effects. SetWin plays Fly and shows the win camera, which Update hides
 * once Fly has played through.
 */
using UnityEngine;
using GemParticle;

public class SpaceShip : RoleBase {
	/// <summary>
	/// Pairs a renderer with the material shown on death and the one restored on disable.
	/// </summary>
	[System.Serializable]
	public class SkinAbout
	{
		public MeshRenderer bodyskinnes;
		public Material	normalMaterial;
		public Material	hurtMaterial;
	}
	CharacterController moveControl;

	public float baseHp=10000;
	public float hpAddWithLv=5000;
	public Transform[] hurtEffects=new Transform[2];
	public int shipLevel;
	public SkinAbout[]	skinAbout;
	public GameObject winCamera;
	AnimatorStateInfo stateInfo;
	
	void Awake(){
		curTransform = this.transform;
		if(moveControl==null)
			moveControl=GetComponent<CharacterController>();
		animator = GetComponentInChildren<Animator>();
		// Controller sizes are scaled by localScale.x alone; y and z scale are not used.
		characterControllerCenter = moveControl.center*curTransform.localScale.x;
		characterControllerHeight = moveControl.height*curTransform.localScale.x;
		characterControllerRadius = moveControl.radius*curTransform.localScale.x;
	}

	void Update(){

		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// A normalizedTime of 1 or more means Fly has played through at least once.
		if(stateInfo.IsName("Fly")&&stateInfo.normalizedTime >= 1){
			if(winCamera)
				winCamera.gameObject.SetActive(false);
		}
	}
	void OnEnable(){
		if(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].chapterGoalType!=ChapterGoalType.Guard){
			gameObject.SetActive(false);
			return;
		}
		
		// With baseHp 10000, hpAddWithLv 5000 and shipLevel 2, HP is 20000.
		HP = baseHp+shipLevel*hpAddWithLv;
		curHp = HP;	
		LevelManger.Instance.spaceShip = this;
		animator.Play("Idle");
		isDead=false;
	}

	public override void ReceiveAttack(AttackParam attackParam, SpecialAttack specialAttack = null)
	{
		if (isDead){
			return;
		}
		curHp    -= attackParam.damage;
		 // At most one effect turns on per hit. With HP 20000, a hit down to 8000 turns on only
		 // the first effect, and a later hit to 7000 turns on the second.
		 if(curHp<=HP*0.8f&&!hurtEffects[0].gameObject.activeSelf){
				hurtEffects[0].gameObject.SetActive(true);
			}else if(curHp<=HP*0.5f&&!hurtEffects[1].gameObject.activeSelf){
				hurtEffects[1].gameObject.SetActive(true);
			}
		if(curHp <= 0)
		{
			isDead=true;
			// Death uses hurtEffects[2] when the array holds a third entry.
			if(hurtEffects.Length>2)
				hurtEffects[2].gameObject.SetActive(true);

			for(int i=0;i<skinAbout.Length;i++)
			{
			skinAbout[i].bodyskinnes.material=skinAbout[i].hurtMaterial;
			}
		}
	}
	void OnDisable(){

		for(int i=0;i<skinAbout.Length;i++)
		{
			skinAbout[i].bodyskinnes.material=skinAbout[i].normalMaterial;
		}
		
		for(int j=0;j<hurtEffects.Length;j++){
				// Hides every effect, including a third one if the array has it.
				hurtEffects[j].gameObject.SetActive(false);
		}
	}
	public void SetWin(){
		animator.Play("Fly");

		if(winCamera){

			winCamera.gameObject.SetActive(true);

		}
	}
}

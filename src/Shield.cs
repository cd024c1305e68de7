/*
 * Shield that orients its model by facing, shows alternating hit effects, spawns a destroy effect
 * on request and knocks the player back once per activation. Until it has pushed, each frame it
 * tests whether the player's position lies within the box collider's z extent plus half the player
 * radius, and within its y extent plus the player height. On overlap it sends the player a
 * zero-damage attack with force (0, 3, ±1), then stops checking until it is re-enabled.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
    public Vector3 lookRRotation;   //玩家向右看的时候盾牌的朝向
    public Vector3 lookLRotation;  //玩家向左看的时候盾牌的朝向
    public GameObject dun; //盾牌预制体
    private Transform myTF; //自己的tf
    private BoxCollider myBoxCollider;
    public Transform[] hurtPoints = new Transform[2];//挨打位置
    public GameObject hurtEffect;
    int hurtI;
    public GameObject destoryEffect;//特效
    bool isSetForceToPlayer;//头盾是否已经把玩家反弹
    void Awake()
    {
        myTF = transform;
        myBoxCollider = GetComponentInChildren<BoxCollider>();
    }
    void OnEnable()
    {
        hurtI = 0;
        if (hurtEffect)
        {
            hurtEffect.SetActive(false);
        }
        // An angle under 90 degrees to world forward means the shield faces +Z, so the
        // right-facing rotation is used.
        if (Vector3.Angle(myTF.forward, Vector3.forward) < 90)
        {
            dun.transform.localEulerAngles = lookRRotation;
        }
        else
        {            
            dun.transform.localEulerAngles = lookLRotation;
        }
        isSetForceToPlayer = false;
    }

    void OnDisable()
    {
        // Parks the model below the scene at y −5 while the shield is disabled.
        dun.transform.position = new Vector3(0, -5, 0);
    }

    //显示受击特效
    public void SetHurtEffect()
    {
        if (hurtEffect == null) { return; }
        hurtEffect.SetActive(true);
        // hurtI % 2 alternates between the two hurt points on successive hits.
        hurtEffect.transform.position = hurtPoints[hurtI%2].position;
        hurtI++;
    }

    //出现特效
    public void ShowDestory()
    {
        if (destoryEffect)
        {
            ResourcePool.Instance.Spawn(destoryEffect, transform.position,Quaternion.identity);

        }
    }

    void Update()
    {
        if (!isSetForceToPlayer)
        {
            SetPlayerForce();
        }
    }

    //控制玩家反弹
    void SetPlayerForce()
    {
        // Both signs depend on the rotation equalling zero; any other rotation, such as a yaw of
        // 180, gives −1.
        int xDir = myTF.eulerAngles == Vector3.zero ? 1 : -1;
        float zDir = myTF.eulerAngles == Vector3.zero ? 1 : -1;
        // For example, shield z 10 with centre z 0.5 and facing zero gives 10.5. Scale 1, size 2
        // and player radius 0.4 give a limit of 1.2, so a player at z 9.3 to 11.7 passes.
        if(Mathf.Abs((Player.Instance.curTransform.position.z) - (myTF.position.z+xDir*myBoxCollider.center.z)) <=(myTF.lossyScale.z*myBoxCollider.size.z* 0.5f+Player.Instance.characterControllerRadius*0.5f))
        {
            if (Mathf.Abs((Player.Instance.curTransform.position.y) - (myTF.position.y+myBoxCollider.center.y)) <= (myTF.lossyScale.y * myBoxCollider.size.y * 0.5f + Player.Instance.characterControllerHeight))
            {
                // Set before the attack is sent, so the push happens only once per activation.
                isSetForceToPlayer = true;
                AttackParam attackParam = new AttackParam();
                attackParam.setBound(false);
                attackParam.SetForce(new Vector3(0, 3, zDir));
                attackParam.setAttackBuff(AttackBuff.None);
                attackParam.SetHurtType(HurtType.NormalHurt);
                attackParam.SetDamage(0);
                attackParam.SetIsSkill(false);
                attackParam.SetIsAttackDown(false);
                attackParam.SetBuffLevel(0);
                attackParam.SetHurtEffectType(HurtEffectType.None);
                Player.Instance.ReceiveAttack(attackParam);
            }
        }
    }
}

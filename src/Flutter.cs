/*
 * Spawned one-shot attack from a biting enemy. It works as a hit-once hitbox with dodge reporting,
 * and on touching the player it also decides whether the hit starts a bite. The bite is kept only
 * when all of these hold: no ground wall on either side of the player, no pet in use, the player
 * not already bitten or rush-attacking, and the attacker a boss or super elite. In every other
 * case the special attack is dropped and a plain hit is delivered. A hitbox disabled without
 * hitting reports a successful dodge.
 */
using UnityEngine;

public class Flutter : RoleSpawn
{

    //不重复伤害
    bool isAttackOnce = false;
    AttackParam attackParam;
    Player playerTem;
    Enemy dog;
    protected override void SubInit()
    {
        attackParam = new AttackParam(spawnParent, damagePoint);
        isAttackOnce = false;
        playerTem = target.GetComponent<Player>();
        if (playerTem != null)
        {
            playerTem.SetDodge(false, spawnParent, 0);
        }

        dog = specialAttack.specialObj.GetComponent<Enemy>();
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == ConstData.PlayerLayer)
        {
            if (isAttackOnce)
            { return; }
            else
            { isAttackOnce = true; }

            // Setting specialAttack to null makes ReceiveAttack treat this as an ordinary hit with
            // no bite.
            if (!GetIsCanBite(other.transform) || LevelManger.Instance.CurIsUsePet || Player.Instance.curSpecialType == SpecialType.BeBitten || Player.Instance.stateType == PlayerStateType.RushAttack)
            {
                specialAttack = null;
            }
            else if (dog.roleBaseType == RoleBaseType.Boss || dog.isSuperElite)
            {
                spawnParent.GetComponent<Dog>().SetBite();
            }
            else
            {
                specialAttack = null;
            }
            target.ReceiveAttack(attackParam, specialAttack);
            if (playerTem != null)
            {
                playerTem.SetDodgeSuccess(false, spawnParent);
            }
            this.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        if (!isAttackOnce && playerTem != null)
        {
            playerTem.SetDodgeSuccess(true, spawnParent);
        }
    }

    bool GetIsCanBite(Transform tf)
    {          
        // Casts from one unit above the player, forward and backward along the attacker's facing,
        // for the attacker's collider radius plus 0.5. A ground-layer hit on either side blocks
        // the bite.
        if(Physics.Raycast(tf.position + Vector3.up, spawnParent.curTransform.forward, spawnParent.characterControllerRadius + 0.5f, ConstData.GroundLayerMask) ||
            Physics.Raycast(tf.position + Vector3.up, -spawnParent.curTransform.forward, spawnParent.characterControllerRadius + 0.5f, ConstData.GroundLayerMask))
        {
        return false;
        }
        return true;
    }

}

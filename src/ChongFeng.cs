/*
 * Spawned attack hitbox that strikes its target at most once. On init it builds the attack
 * parameters and tells a Player target that a dodge is pending. On first contact with the player
 * layer, or with the pet layer when the current chapter has the player riding a pet, it delivers
 * the attack, reports the dodge as failed and deactivates itself. If it is disabled without having
 * hit, OnDisable reports the dodge as successful.
 */
using UnityEngine;

public class ChongFeng : RoleSpawn
{
    //不重复伤害
    bool isAttackOnce = false;
    AttackParam attackParam;
    Player playerTem;
    protected override void SubInit()
    {
        attackParam = new AttackParam(spawnParent, damagePoint);
        isAttackOnce = false;
        playerTem = target.GetComponent<Player>();
        if (playerTem != null)
        {
            playerTem.SetDodge(false, spawnParent, 0);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == ConstData.PlayerLayer ||(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].bePlayerOnPet &&other.gameObject.layer==ConstData.PetLayer))
        {
            if (isAttackOnce)
            { return; }
            else
            { isAttackOnce = true; }

            // The attack goes to the stored target even when the collider that entered was the
            // pet.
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
}

/*
 * Hits the parent enemy's target once, when SetParent is called, if it stands within
 * attackDistance of this object. Damage grows with the parent's level. The hit carries the
 * configured bound, force, buff and hurt type, plus the parent's buff level.
 */
using UnityEngine;
using ResoureceLoad;
public class explosion : MonoBehaviour
{
        public bool isBound = false;
        public int demageBase = 10;
        public int demageAddWithLevel = 50;

        public Vector3 force = Vector3.zero;
        public AttackBuff attackBuff;
        public HurtType hurtType;
        public float attackDistance;
        Enemy parent;
        void SetExplosion()
        {
                if (Vector3.Distance(parent.target.curTransform.position, transform.position) <= attackDistance)
                {
					// With the defaults 10 and 50, a level 3 parent deals 10 + 3 * 50 = 160.
					float  demage = demageBase + parent.level * demageAddWithLevel;	
					AttackParam temParam = new AttackParam();
					temParam.setBound(isBound);
					temParam.SetForce(force);
					temParam.setAttackBuff(attackBuff);
					temParam.SetHurtType(hurtType);
					temParam.SetDamage(demage);
					temParam.SetBuffLevel(parent.buffLevel);
					
						parent.target.ReceiveAttack(temParam, null);
                }
        }
		
        public void SetParent(Enemy enemy)
        {
                parent = enemy;
                SetExplosion();
        }
}

/*
 * Delayed strike at the player. Init places a marker effect at the target's ground position. Each
 * frame the marker follows the player on the ground plane while delay counts down. When it
 * expires, the target is hit unless it is a Player in the air, which counts as a dodge. The attack
 * prefab then spawns at the marker, and this object disables itself, which also hides the marker.
 */
using UnityEngine;
using ResoureceLoad;

public class TrackPlayer : RoleSpawn
{

    public GameObject effectPrefab;
    private GameObject effect;
    public float delay;
    private float curDelay;

    public GameObject attackPrefab;

	private Vector3 playerPos = Vector3.zero;
    protected override void SubInit()
    {
        playerPos.x = target.curTransform.position.x;
        // The marker sits at y = 0, not at the target's height.
        playerPos.y = 0f;
        playerPos.z = target.curTransform.position.z;
        effect = ResourcePool.Instance.Spawn(effectPrefab, playerPos, Quaternion.identity).gameObject;
        curDelay = delay;
    }

    void Update()
    {
        // Tracking runs before the countdown, so the strike lands at the player's latest position.
        Track();
        curDelay -= Time.deltaTime;
        if (curDelay <= 0)
        {
            Player p = target.GetComponent<Player>();
            if (p != null)
            {
                p.SetDodge(false, spawnParent);

				// An airborne player takes no damage and is reported as having dodged.
				if(p.isGround){
					AttackParam temAttack = new AttackParam(spawnParent,damagePoint);

					// Keeps the special effect with probability specialTypeRate, e.g. 0.3 keeps it
					// when the roll is 0 to 29. The shared specialAttack object is restored
					// after the hit.
					SpecialType savedType = specialAttack.type;
					if(Random.Range(0,100) >= specialAttack.specialTypeRate * 100)
					{
						specialAttack.type = SpecialType.None;
					}

					target.ReceiveAttack(temAttack,specialAttack);	
					specialAttack.type = savedType;
					p.SetDodgeSuccess(false,spawnParent);
				}else{
					p.SetDodgeSuccess(true,spawnParent);
				}

            }
            else
            {
                // Non-player targets are always hit, with the same special-effect roll as above.
                AttackParam temAttack = new AttackParam(spawnParent,damagePoint);
                SpecialType savedType = specialAttack.type;
				if(Random.Range(0,100) >= specialAttack.specialTypeRate * 100)
				{
					specialAttack.type = SpecialType.None;
				}
                target.ReceiveAttack(temAttack,specialAttack);
                specialAttack.type = savedType;
            }

            ResourcePool.Instance.Spawn(attackPrefab, effect.transform.position, Quaternion.identity);

            gameObject.SetActive(false);
        }
    }

    private void Track()
    {
        Vector3 pos = Player.Instance.curTransform.position;
        pos.y = 0f;
        effect.transform.position = pos;
    }

    void OnDisable()
    {
        if (effect != null && effect.gameObject.activeSelf)
        {
            effect.gameObject.SetActive(false);
        }
    }
}

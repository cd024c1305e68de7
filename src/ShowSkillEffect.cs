/*
 * Shows groups of effects when enabled, each group either at once or after its own delay. OnEnable
 * reads the target from a parent Enemy, spawns the zero-delay groups immediately and arms
 * countdowns for the others. Update ticks the countdowns and fires each group once. SetSpawn works
 * out a position from the role or the target, optionally moved to the ground, adds a scaled
 * offset, and then either switches on an existing effect or spawns a prefab from ResourcePool.
 */
using UnityEngine;

public class ShowSkillEffect : MonoBehaviour
{

    Transform thisTF;

    //被生成器
    public Spawn[] spawns;

    [System.Serializable]
    public class EffectNeedShow
    {
        /// <summary>
        /// When set, effectTF, an already existing object, is switched on. Otherwise Obj is spawned
        /// as a prefab from the pool.
        /// </summary>
        public bool isAlreadCreatWithRoleBase;
        [VisibilityWithBool("isAlreadCreatWithRoleBase", false)]
        public GameObject Obj;
        [VisibilityWithBool("isAlreadCreatWithRoleBase", true)]
        public Transform effectTF;
    }

    [System.Serializable]
    public class Spawn
    {
        public EffectNeedShow[] EffectNeedShows;

        public float delayTime;

        [System.NonSerialized]
        public float curDelayTime;

        public bool isOnGround;
        public Vector3 addPointLocalV3;

        public bool isChangeRotate;

        public CreatPoint startPoint;
    }

    //生成要产生特效的位置
    public enum CreatPoint
    {
        Self,
        Target
    }

    protected RoleBase roleBase;
    float curFireTime;

    RoleBase target;

    void Awake()
    {
        thisTF = this.transform;

        roleBase = GetComponentInParent<RoleBase>();
    }

    void OnEnable()
    {

        // Only an Enemy parent supplies a target. Otherwise target keeps its previous value.
        Enemy enemy = GetComponentInParent<Enemy>();
        if (enemy != null)
        {
            target = enemy.target;
        }


        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].delayTime > 0)
            {
                spawns[i].curDelayTime = spawns[i].delayTime;
            }
            else
            {
                SetSpawn(spawns, i);
            }
        }

        roleBase.SetObjInRole(this.gameObject);
    }

    void SetCheckDelaySpawn()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            // After a group fires, its curDelayTime is at or below zero, so each group fires once
            // per enable.
            if (spawns[i].curDelayTime > 0)
            {
                spawns[i].curDelayTime -= Time.deltaTime;

                if (spawns[i].curDelayTime <= 0)
                {
                    SetSpawn(spawns, i);
                }
            }
        }
    }

    void SetCheckSkilled()
    {
        curFireTime -= Time.deltaTime;

        if (curFireTime <= 0)
        {
            this.gameObject.SetActive(false);
        }
    }

    void SetSpawn(Spawn[] spawns, int index)
    {
        Vector3 spawnPoint;
        if (spawns[index].startPoint == CreatPoint.Self)
        {
            spawnPoint = roleBase.transform.position;
        }
        else
        {
            spawnPoint = getTargetPosition();
        }

        RaycastHit hit;
        // The ground ray is cast straight down from the role's own position, up to 100 units. With
        // startPoint Target, a hit replaces the target point with the ground under the role. A
        // miss keeps the earlier point.
        if (spawns[index].isOnGround && Physics.Raycast(roleBase.transform.position, -Vector3.up, out hit, 100, ConstData.GroundLayerMask))
        {
            spawnPoint = hit.point;
        }
        // The offset is rotated into the role's axes and scaled by this object's x lossyScale. For
        // example, (0,1,2) at a scale of 0.5 becomes (0,0.5,1) before rotation.
        spawnPoint += roleBase.transform.TransformDirection(spawns[index].addPointLocalV3 * thisTF.lossyScale.x);


        for (int i = 0; i < spawns[index].EffectNeedShows.Length; i++)
        {
            if (spawns[index].EffectNeedShows[i].isAlreadCreatWithRoleBase)
            {
                spawns[index].EffectNeedShows[i].effectTF.gameObject.SetActive(true);
                roleBase.SetObjInRole(spawns[index].EffectNeedShows[i].effectTF.gameObject);
            }
            else
            {
                // With isChangeRotate set, the prefab copies the role's rotation. Otherwise it
                // uses identity.
                ResourcePool.Instance.Spawn(spawns[index].EffectNeedShows[i].Obj, spawnPoint,
                                                     spawns[index].isChangeRotate ? Quaternion.Euler(roleBase.transform.eulerAngles) : Quaternion.identity);
            }
        }
    }

    Vector3 getTargetPosition()
    {
        // A Player owner gets Vector3.zero. Any other owner gets the target's position, which
        // relies on OnEnable having set target.
        if (roleBase.GetComponent<Player>() != null)
        {
        }
        else
        {
            return target.curTransform.position;
        }
        return Vector3.zero;
    }

    void Update()
    {
        SetCheckDelaySpawn();
    }
}

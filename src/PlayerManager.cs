/*
 * Holds the character, pet and pet-skill prefab references in a singleton that survives scene
 * loads, and places pet skill effects around the player. Start publishes the instance and
 * initialises ResourcePool. SetWithPetSkill takes a pet-skill object from that pool, offsets and
 * turns it by the player's facing, then activates it. InitPetSkillObj separately prebuilds four
 * hidden copies of each pet prefab, and ReleasePetSkill hides objects found among those copies and
 * destroys any other.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家管理器
/// </summary>
public class PlayerManager : MonoBehaviour {
    public static PlayerManager Instance;
    /// <summary>
    /// 角色预制体列表
    /// </summary>
    public GameObject[] rolePrefabs;
    /// <summary>
    /// 精灵预制体
    /// </summary>
    public GameObject[] petPrefabs;
    /// <summary>
    /// 精灵
    /// </summary>
    public FollowPet[] FollowPets;
    /// <summary>
    /// 精灵技能预制体
    /// </summary>
    public GameObject[] PetSkillPrefabs;
    /// <summary>
    /// 精灵技能单例列表
    /// </summary>
    public List<List<GameObject>> petSkillPrefabs = new List<List<GameObject>>();

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Instance = this;
        ResourcePool.Instance.init();
    }

    public void InitPetSkillObj()
    {
        petSkillPrefabs.Clear();
        // Empty root that groups one child holder per pet; each call creates a new root, while
        // Clear above only empties the list.
        GameObject nullPetObj = new GameObject();
        nullPetObj.name = "PetSkillObj";
        for (int i = 0; i < petPrefabs.Length; i++)
        {
            GameObject go = new GameObject();
            go.name = "PetSkillObj" + (i + 1);
            go.transform.SetParent(nullPetObj.transform);
            List<GameObject> pets=new List<GameObject>();
            for (int j = 0; j < 4; j++)
            {
                GameObject go1 =Instantiate(petPrefabs[i]) as GameObject;
                go1.SetActive(false);
                pets.Add(go1);
                // The name gets a 1-based suffix because Count is read after Add, e.g. the third
                // copy ends in 3.
                go1.name += pets.Count;
                go1.transform.SetParent(go.transform);
            }
            petSkillPrefabs.Add(pets);
        }
    }

    /// <summary>
    ///  获取精灵技能对象
    /// </summary>
    /// <returns></returns>
    private GameObject GetPetSkillObj(int petId)
    {
        // Spawned at the player's position and hidden at once; SetWithPetSkill decides where it
        // goes and whether it is shown.
        GameObject go = ResourcePool.Instance.Spawn(PetSkillPrefabs[petId], Player.Instance.curTransform.position,Quaternion.identity).gameObject;
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// 释放精灵技能
    /// </summary>
    /// <param name="petId"></param>
    /// <param name="obj"></param>
    public void ReleasePetSkill(int petId,GameObject obj)
    {
        // Objects among the prebuilt copies for this pet are only hidden so they can be reused;
        // anything else is destroyed.
        if (petSkillPrefabs[petId].Contains(obj))
        {
            obj.SetActive(false);
        }
        else
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// 释放精灵技能
    /// </summary>
    /// <param name="skillIndex"></param>
    /// <param name="petDir"></param>
    /// <param name="isPetQStart">是否是主角Q技能时候召唤带起的精灵技能</param>
    public void SetWithPetSkill(int skillIndex, PetDir petDir,bool isPetQStart)
    {
        // The pet comes from DataManager's current pet index, not from skillIndex, which only
        // selects the offset and the skill to play.
        GameObject go=GetPetSkillObj(DataManager.Instance.curPetI);
        PetSkill ps = go.gameObject.GetComponent<PetSkill>(); 
        Vector3 tempPos = Player.Instance.curTransform.position;
        // Facing decides the sign of z and x is always added: with the player at (0,0,5) and
        // skillPos (2,0,3), facing right gives (2,0,8) and facing left gives (2,0,2).
        if (Player.Instance.isLookRight)
        {
            tempPos.x += ps.skillPos[skillIndex].x;
            tempPos.z += ps.skillPos[skillIndex].z;
            if (petDir== PetDir.Normal)
            {
                ps.transform.rotation = Quaternion.LookRotation(Vector3.back);
            }else if (petDir == PetDir.SameDirWithPlayer)
            {
                ps.transform.rotation = Quaternion.LookRotation(Vector3.forward);
            }
            else if (petDir == PetDir.FaceToScreen)
            {
                // FaceToScreen ignores facing: the effect looks along +x and its z is moved to the
                // camera's z.
                ps.transform.rotation = Quaternion.LookRotation(Vector3.right);
                tempPos.z = CameraManager.Instance.MainCamera.transform.position.z;
            }
        }
        else
        {
            tempPos.x += ps.skillPos[skillIndex].x;
            tempPos.z -= ps.skillPos[skillIndex].z;
            if (petDir == PetDir.Normal)
            {
                ps.transform.rotation = Quaternion.LookRotation(Vector3.forward);
            }
            else if (petDir == PetDir.SameDirWithPlayer)
            {
                ps.transform.rotation = Quaternion.LookRotation(Vector3.back);
            }
            else if (petDir == PetDir.FaceToScreen)
            {
                ps.transform.rotation = Quaternion.LookRotation(Vector3.right);
                tempPos.z = CameraManager.Instance.MainCamera.transform.position.z;
            }
        }
        ps.transform.position = tempPos;
        // For a Q-skill summon the object is positioned and rotated but left inactive.
        if (!isPetQStart)
        {
            ps.gameObject.SetActive(true);
            ps.SetSkill(skillIndex);
        }
        else
        {
        }
    }
    [System.Serializable]
    public class FollowPet
    {
        public GameObject followPet;
        public int petId;
    }
}

/*
 * On the first qualifying trigger entry, activates each configured scene enemy and initialises it
 * from its EnemyProperty settings. It then enables the EnemyCreat component, marking it when there
 * were scene enemies.
 */
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// 场景怪物脚本
/// </summary>
[RequireComponent(typeof(SetEnemyCreate))]
public class SceneEnemyCreat : MonoBehaviour
{
    [System.Serializable]
    public class EnemyProperty
    {
        public Enemy enemy;
        public int[] enemyLevel;
        public int[] enemyBufflevel;
        public IdleType idleType;
        public bool isElite;
        public bool isKeyEnemy;
    }

    /// <summary>
    /// 场景怪物
    /// </summary>
    public EnemyProperty[] SceneEnemys;

    /// <summary>
    /// 是否触发过
    /// </summary>
    bool isTriggle;


    void OnTriggerEnter(Collider other)
    {
        if (isTriggle)
        {
            return;
        }

        // && binds tighter than ||, so a Player tag always qualifies. A Pet tag qualifies only
        // when a chapter is selected and its level has bePlayerOnPet. The selectChapterI >= 0 test
        // comes first, so a negative index never reaches levelInfors.
        if (other.CompareTag("Player") || DataManager.Instance.selectChapterI >= 0 && LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].bePlayerOnPet && other.CompareTag("Pet"))
        {
            ShowEnemy();

            isTriggle = true;
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    private void ShowEnemy()
    {
        // One EnemyClass object is reused and overwritten on each pass.
        EnemyClass enemyClass = new EnemyClass();

        for (int i = 0; i < SceneEnemys.Length; i++)
        {
            enemyClass.enemyLevel = SceneEnemys[i].enemyLevel;
            enemyClass.enemyBuffLevel = SceneEnemys[i].enemyBufflevel;

            enemyClass.isElite = SceneEnemys[i].isElite;
            enemyClass.isKeyEnemy = SceneEnemys[i].isKeyEnemy;
            
            enemyClass.enemyCome = EnemyComeAnimation.DefaultIdle;

            enemyClass.idleType = SceneEnemys[i].idleType;

            SceneEnemys[i].enemy.gameObject.SetActive(true);

            SceneEnemys[i].enemy.SpawnInit(enemyClass);
        }

        if (SceneEnemys.Length > 0)
        {
            GetComponent<EnemyCreat>().isHaveSceneEnemy = true;
        }

        // EnemyCreat is enabled even with no scene enemies; only isHaveSceneEnemy depends on the
        // count.
        GetComponent<EnemyCreat>().enabled = true;
    }

    void Awake()
    {
    }

    /// <summary>
    /// Calls to this method are compiled only in editor builds.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    void CheckEnemySet()
    {
        if (SceneEnemys.Length == 0)
        {
            UnityEngine.Debug.LogError("屌丝，如果没有场景怪物的话，不要挂SceneEnemyCreat和SetEnemyCreate脚本，并把EnemyCreat脚本勾上");
        }
    }
}

/*
 * A serializable spawn entry for one enemy, set in the inspector. Many fields carry attributes
 * tied to the value of spawnPointType, enemyCome or isElite, so what a field applies to depends on
 * those three selectors.
 */
using UnityEngine;

[System.Serializable]
public class EnemyClass {
  public GameObject Obj;
  public float NextTime;
  public SpawnPointType spawnPointType;
  [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.SkyDemoPosition)]
  public Vector3 spawnPoint = new Vector3(100, 100, 0);
  [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.SkyDemoPosition)]
  public Vector3 targetPoint = new Vector3(100, 100, 0);
  [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.AutoPosition, (int)SpawnPointType.GroundPosition)]
  public Transform CreatPos;
  [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.GroundPosition, (int)SpawnPointType.FallingPosition)]
  public float CreatPositionOfView = 1F;
  [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.GroundPosition, (int)SpawnPointType.FallingPosition)]
  public bool IsLeft = false;
  public int[] enemyLevel;
  public int[] enemyBuffLevel;
  
  /// <summary>
  /// The second argument is false here, while the other spawnPointType conditions pass true.
  /// </summary>
  [VisibilityWithEnum("spawnPointType", false, (int)SpawnPointType.SkyDemoPosition)]
  public EnemyComeAnimation enemyCome;
  [VisibilityWithEnum("enemyCome", true, (int)EnemyComeAnimation.Idle)]
  public IdleType idleType;
  public bool isElite = false;
  [VisibilityWithBool("isElite", true)]
  public Vector3 eliteScale = Vector3.one;
  [VisibilityWithBool("isElite", true)]
  public float hpAdd = 1;
  [VisibilityWithBool("isElite", true)]
  public float attackAdd = 1;
  public bool isStartTeam;
  [VisibilityWithEnum("spawnPointType", true, (int)SpawnPointType.SkyDemoPosition)]
  public bool isTeam;

  public bool isKeyEnemy;
}

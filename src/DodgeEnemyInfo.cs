using UnityEngine;

/// <summary>
/// What is needed to dodge one enemy: the progress flags, the enemy and the required radius.
/// </summary>
public class DodgeEnemyInfo{

    /// <summary>
    /// 是否开始躲避动作
    /// </summary>
    public bool beDodgeActionStart;
    /// <summary>
    /// 躲避动作是否成功
    /// </summary>
    public bool beDodgeActionSuccess;
    /// <summary>
    /// 是否开始计算躲避时间
    /// </summary>
    public bool beStartDodgeTime;

    public Enemy dodgeTargetEnemy;

    public float needDodgeR;
}

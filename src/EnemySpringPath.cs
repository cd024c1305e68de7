using UnityEngine;

/// <summary>
/// Spring on a GroundBoard that enemies walk to (MoveToSpring) to jump to the next board.
/// </summary>
public class EnemySpringPath : MonoBehaviour
{
    [System.NonSerialized]
    public Transform thisTF;

    void Awake()
    {
        thisTF = transform;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only an enemy heading for this spring jumps; others walk over it.
        Enemy enemy = other.GetComponent<Enemy>();
        if (enemy != null && enemy.targetPath == this && enemy.curStateType == Enemy.StateType.MoveToSpring)
        {
            enemy.ChangeState(Enemy.StateType.Jump);
        }
    }
}

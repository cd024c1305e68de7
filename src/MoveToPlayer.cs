/*
 * When the object is enabled, pushes the enemy so that it covers the gap to a point near its
 * attackPoint within moveTm seconds. Update then calls ConstSpeedMove every frame.
 */
using UnityEngine;

public class MoveToPlayer : MonoBehaviour {
    private float speedY;//垂直速度
    private float speedZ;//水平速度

    public float moveTm;

    public Vector3 addPos;

    public Enemy enemy;


    private Vector3 targetPos;
    private void OnEnable()
    {
        targetPos.y = enemy.attackPoint.y + addPos.y;

        if (enemy.curTransform.position.y - targetPos.y < 0)
        {
            speedY = 0;
        }
        else
        {
            // For example, an enemy at y 5 with a target y of 1 and moveTm 2 gives speedY 2,
            // applied downward. An enemy already below the target gets 0.
            speedY = (enemy.curTransform.position.y - targetPos.y) / moveTm;
        }

        // The target Z stops addPos.z short of attackPoint, on the enemy's side.
        targetPos.z = enemy.attackPoint.z - enemy.curTransform.position.z  > 0 ? enemy.attackPoint.z - addPos.z : enemy.attackPoint.z + addPos.z;

        // No horizontal push is applied when the enemy is already within addPos.z of the point.
        if (Mathf.Abs(enemy.attackPoint.z - enemy.curTransform.position.z)  < addPos.z)
        {
            speedZ = 0;
        }
        else
        {
            speedZ = Mathf.Abs(targetPos.z - enemy.curTransform.position.z) / moveTm;
        }

        Vector3 pos = enemy.curTransform.forward *speedZ + Vector3.down * speedY;
        enemy.AddForce(pos);
    }

    void Update () {
        enemy.ConstSpeedMove();
	}
}

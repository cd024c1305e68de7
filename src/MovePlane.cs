/*
 * Moves moveTf to a local goal after delayTm, optionally carrying the player along. With
 * isSetPlayerMove, SetMove parents the player and ResourcePool under moveTf, switches the level to
 * the moving attack plane and raises the doors. The tween's completion callback then reverses each
 * of those steps.
 */
using DG.Tweening;
using UnityEngine;

public class MovePlane : MonoBehaviour
{
    public enum MoveType { XMove, YMove ,ZMove}

    public Transform[] movePlaneDoors;

	public Transform moveTf;

	public Vector3 GoalPositon;

	public MoveType moveType;

	public float moveTm;

	public float delayTm;

	public bool isSetPlayerMove;

	bool isCanMove = false;

	public void SetMove()
	{
		if (isSetPlayerMove)
		{
			LevelManger.Instance.curAttackPlane = AttackPlane.MovePlane;

			Player.Instance.curTransform.SetParent(moveTf);

			Player.Instance.movePlaneTF = moveTf;

            ResourcePool.Instance.transform.SetParent(moveTf);

            SetDoor(true);
		}

		Tool.SetCoroutine(this, () =>
		{
			isCanMove = true;

			if(isSetPlayerMove)
				Player.Instance.isOnMovePlane = true;

			// GoalPositon is a local position, reached over moveTm seconds.
			moveTf.DOLocalMove(GoalPositon, moveTm).OnComplete(() =>
			{
				if (isSetPlayerMove)
				{
					isCanMove = false;

					Player.Instance.isOnMovePlane = false;

					if (isSetPlayerMove)
					{
						Player.Instance.curTransform.SetParent(null);

						Player.Instance.movePlaneTF = null;

                        ResourcePool.Instance.transform.SetParent(GameManager.Instance.transform);

						LevelManger.Instance.curAttackPlane = AttackPlane.StaticPlane;

						SetDoor(false);
					}
				}
			});
		}, delayTm);
	}

	private void SetDoor(bool isTrue)
    {
        if (isTrue)
        {
            for (int i = 0; i < movePlaneDoors.Length; i++)
            {
                movePlaneDoors[i].gameObject.SetActive(true);
            }
        }
        else
        {
            // Arrival lowers only the second door, so movePlaneDoors needs at least two entries;
            // raising covers all of them.
            movePlaneDoors[1].gameObject.SetActive(false);
        }
    }

    private void Update()
	{
	}
}

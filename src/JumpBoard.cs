/*
 * Links jump boards into rows through left and right references and numbers each row.
 */
using UnityEngine;

public class JumpBoard : MonoBehaviour { 
    public JumpBoard left; 
    public JumpBoard right;
    public int Hight;
    public Transform leftPoint;
    public Transform rightPoint;
    public EnemySpringPath springPathLeft;
    public EnemySpringPath springPathRight;
    public int index;
    public bool isTop;


    void Awake()
    {
        // A height-1 board with no left neighbour starts a row; walking right sets index 1, 2, 3,
        // and so on.
        if (Hight == 1 && left == null)
        {
            JumpBoard board = this;
            int temIndex = 1;
            while (board)
            {
                board.index = temIndex;
                temIndex++;
                board = board.right;
            }
        }
    }
}

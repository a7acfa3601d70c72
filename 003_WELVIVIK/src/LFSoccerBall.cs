/*
 * BallHit stores the hit strength and direction and sets the destination to position + dir *
 * attackPoint. For example, at (0,0,0) with dir (1,0,0) and attackPoint 5, the destination is
 * (5,0,0). Update calls Move every frame, and Move returns at once until a hit has set isMove.
 */
using UnityEngine;

public class LFSoccerBall : MonoBehaviour
{
    private int currentAttackPoint;
    private Vector3 currentMoveDir;
    private Vector3 destPosition;
    private bool isMove;
    
    public void BallHit(int attackPoint, Vector3 dir)
    {
        this.currentAttackPoint = attackPoint;
        this.currentMoveDir = dir;
        this.destPosition = this.transform.position + dir * (float)attackPoint;
        this.isMove = true;
    }

    private void Update()
    {
        this.Move();
    }

    private void Move()
    {
        if (!this.isMove)
        {
            return;
        }
    }
}

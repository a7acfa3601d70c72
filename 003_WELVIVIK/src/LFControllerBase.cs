/*
 * Empty virtual hooks for pad press, drag and release, plus a game-start flag that subclasses set.
 */
using UnityEngine;

public class LFControllerBase : MonoBehaviour
{
    protected bool isGameStart;

    public virtual void StartMove(Vector3 pos)
    {
    }

    public virtual void Moving(Vector3 pos)
    {
    }

    public virtual void FinishMove()
    {
    }
}

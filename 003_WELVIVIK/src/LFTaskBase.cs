/*
 * Work unit: TaskFunc runs on the worker thread, endTaskDelegate on the main thread.
 */
using UnityEngine;

public class LFTaskBase
{
    public delegate void OnEndTaskDelegate(LFTaskBase task);

    public OnEndTaskDelegate endTaskDelegate;

    public virtual void TaskFunc() { }
}

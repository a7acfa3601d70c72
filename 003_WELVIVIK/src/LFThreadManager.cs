/*
 * Runs LFTaskBase jobs one at a time on a single background thread and hands each finished job
 * back to Unity's Update for its completion callback. StartThread enqueues into a static wait
 * queue and starts a worker if none is running. The worker drains the queue, moves each finished
 * task to the end queue and exits once the queue is empty. lockObject guards both queues and the
 * thread field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

public class LFThreadManager : MonoBehaviour
{
    private static LFThreadManager mInstance = null;
    private static LFThreadManager instance
    {
        get
        {
            // Uses an existing scene instance if there is one; otherwise creates a persistent one
            // that survives scene loads.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(LFThreadManager)) as LFThreadManager;

                if (mInstance == null)
                {
                    mInstance = new GameObject("LFThreadManager").AddComponent<LFThreadManager>();
                    DontDestroyOnLoad(mInstance.gameObject);
                }
            }
            return mInstance;
        }
    }

    private object lockObject = new object();
    private Thread thread;

    private static Queue<LFTaskBase> waitTaskQueue = new Queue<LFTaskBase>();
    private static Queue<LFTaskBase> endTaskQueue = new Queue<LFTaskBase>();

    void Awake()
    {
        if (mInstance == null) mInstance = this;
    }

    void Start()
    {
        lock (lockObject)
        {
            if (thread == null)
            {
                thread = new Thread(RunThread);
                thread.Start();
            }
        }
    }

    void Update()
    {
        // Callbacks run here on the main thread, in the order the tasks finished.
        while (endTaskQueue.Count > 0)
        {
            LFTaskBase task = null;
            lock (lockObject)
            {
                task = endTaskQueue.Dequeue();
            }

            if (task != null && task.endTaskDelegate != null)
            {
                task.endTaskDelegate(task);
            }
        }
    }

    private void RunThread()
    {
        while (true)
        {
            LFTaskBase task = null;

            lock (lockObject)
            {
                if (waitTaskQueue.Count > 0)
                {
                    task = waitTaskQueue.Dequeue();
                }
                else
                {
                    // The thread field is cleared under the same lock as the empty check, so the
                    // next BeginThread starts a new worker.
                    thread = null;
                }
            }

            if (task != null)
            {
                try
                {
                    task.TaskFunc();
                }
                catch (System.Exception e)
                {
                    // A failing task is logged and still queued, so its callback still runs.
                    Debug.LogException(e);
                }
                lock (lockObject)
                {
                    endTaskQueue.Enqueue(task);
                }
            }
            else
            {
                break;
            }
        }
    }

    public static void StartThread(LFTaskBase task)
    {
        instance.BeginThread(task);
    }

    private void BeginThread(LFTaskBase task)
    {
        lock (lockObject)
        {
            waitTaskQueue.Enqueue(task);

            // The check is inside the lock, so a worker exiting at the same moment cannot leave a
            // task queued.
            if (thread == null)
            {
                thread = new Thread(RunThread);
                thread.Start();
            }
        }
    }

    void Die()
    {
        mInstance = null;
        Destroy(gameObject);
    }

	void OnApplicationQuit()
	{
		mInstance = null;
	}
}

/*
 * Drives one ring of fence items through its warning and closing phases from game time events.
 * Init maps fenceLevel to the matching pair of time events and prepares every child
 * LFMapFenceItem, raising level-zero fences at once. On the warning event, OnTimeEvent starts a
 * blinking coroutine and reports the warning area. On the active event it raises every item,
 * reports the fenced area, shakes the camera and hides the listed objects. Both areas start as
 * (-1000, -1000, 1000, 1000) and are narrowed by each item's AdjustValidBounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LFMapFence : MonoBehaviour
{
    public int fenceLevel;
    public List<GameObject> deactiveObjLists;

    private LFGameTimeEvent activeEvent = LFGameTimeEvent.Block1;
    private LFGameTimeEvent warningEvent = LFGameTimeEvent.Block1Warning;
    private Coroutine warningCoroutine;
    private List<LFMapFenceItem> fenceItemLists = new List<LFMapFenceItem>();

    public void Init()
    {
        if (fenceLevel > 0)
        {
            // Relies on the Block and BlockWarning events being consecutive per level: fenceLevel
            // 3 gives Block1 + 2 and Block1Warning + 2.
            activeEvent = LFGameTimeEvent.Block1 + (fenceLevel - 1);
            warningEvent = LFGameTimeEvent.Block1Warning + (fenceLevel - 1);
        }

        LFMapFenceItem[] itemLists = GetComponentsInChildren<LFMapFenceItem>();
        // Appends without clearing, so calling Init twice lists each item twice.
        fenceItemLists.AddRange(itemLists);

        for (int i = 0; i < fenceItemLists.Count; ++i)
        {
            fenceItemLists[i].Init();

            if (fenceLevel <= 0)
            {
                // A negative delay raises the fence immediately, without animation.
                fenceItemLists[i].ActiveFence(-1f);
            }
        }
    }

    public void OnTimeEvent(LFGameTimeEvent timeEvent)
    {
        if (fenceLevel <= 0) return;

        if (timeEvent == warningEvent)
        {
            // Restarting the coroutine keeps a single blink running if the warning event repeats.
            if( warningCoroutine != null ) StopCoroutine(warningCoroutine);
            warningCoroutine = StartCoroutine( WarningCo(10f) );

            Vector4 warningArea = new Vector4(-1000, -1000, 1000, 1000);
            for (int i = 0; i < fenceItemLists.Count; ++i)
            {
                warningArea = fenceItemLists[i].AdjustValidBounds(warningArea);
            }

            LFMapComponent.instance.SetWarningArea(true, warningArea);
        }
        else if (timeEvent == activeEvent)
        {
            if (warningCoroutine != null) StopCoroutine(warningCoroutine);
            warningCoroutine = null;

            Vector4 fenceArea = new Vector4(-1000, -1000, 1000, 1000);
            for (int i = 0; i < fenceItemLists.Count; ++i)
            {
                fenceItemLists[i].ActiveFence(0.1f);

                fenceArea = fenceItemLists[i].AdjustValidBounds(fenceArea);
            }

            LFMapComponent.instance.SetWarningArea(false, fenceArea);
            LFMapComponent.instance.SetFenceArea(true, fenceArea);

            // camera shake
            LFCameraFollow2D cameraFollow = Camera.main.GetComponent<LFCameraFollow2D>();
            if (cameraFollow != null)
            {
                cameraFollow.OnShakeCamera(0.5f,0.2f,0.5f,0.5f);
            }

            // 맵임무 도달 후 펜스 올라가는 연출
            for (int i = 0; i < deactiveObjLists.Count; ++i)
            {
                deactiveObjLists[i].SetActive(false);
            }
        }
    }

    IEnumerator WarningCo(float duration)
    {
        float curTime = 0f;
        float anispeed = 2f;
        bool dir = false;
        float alpha = 0f;

        for (int i = 0; i < fenceItemLists.Count; ++i)
        {
            fenceItemLists[i].StartWarning();
        }

        while( curTime < duration )
        {
            curTime += UnityEngine.Time.deltaTime;

            if (dir == false)
            {
                // Alpha ping-pongs between 0 and 1. It starts at 2 per second, so the first rise
                // takes 0.5 s, and each completed cycle adds 1 to the speed, up to 8.
                alpha += UnityEngine.Time.deltaTime * anispeed;
                if (alpha >= 1.0f)
                {
                    alpha = 1.0f;
                    dir = true;
                }
            }
            else
            {
                alpha -= UnityEngine.Time.deltaTime * anispeed;
                if (alpha <= 0)
                {
                    alpha = 0;
                    dir = false;
                    anispeed = Mathf.Min(8f, anispeed + 1);
                }
            }

            for (int i = 0; i < fenceItemLists.Count; ++i)
            {
                // Halved, so the red overlay peaks at half opacity.
                fenceItemLists[i].DoWarning(alpha/2f);
            }

            yield return null;
        }

        warningCoroutine = null;
    }
}

/*
 * One timed rule event: its type, its due time in elapsed seconds, its parameters, and two flags
 * that LFGameRule uses to send it once and to run it once.
 */
using UnityEngine;

public class LFGameRuleTimeEventData
{
    public LFGameTimeEvent mTimeEvent;
    public float mEventTime;
    public bool mEventFinish;
    public object[] mParam;


    public bool mIsSended;
    public LFGameRuleTimeEventData(LFGameTimeEvent timeEvent, float eventTime,params object[] param )
    {
        mTimeEvent = timeEvent;
        mEventTime = eventTime;
        mParam = param;
        mIsSended = false;
        mEventFinish = false;
    }
    /// <summary>
    /// Due when unfinished and strictly past its time, and in a room also unsent. For example, 30
    /// against an elapseTime of 30.02 is due.
    /// </summary>
    public bool CheckEvent(float elapseTime)
    {
        if (!PhotonNetwork.inRoom)
        {
            return (!mEventFinish && mEventTime < elapseTime);
        }
        return (!mEventFinish && mEventTime < elapseTime && !mIsSended);
    }
    
    public void EventStart()
    {
        mEventFinish = true;
    }

    public void EventSendStart()
    {
        mIsSended = true;
    }


}

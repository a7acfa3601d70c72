/*
 * Spawns power-up items at one map spot and tracks the single item there by its view ID, where 0
 * means the spot is empty. Offline, every spot spawns 7 seconds after Init. After RemoveItem,
 * TYPE1 spots spawn again 10 seconds later, while TYPE2 spots spawn on the Block1 to Block5 rule
 * time events. Online none of these timers run in this class. SpawnItem refuses when the spot is
 * disabled or already holds an item, so a spot holds at most one item. SetItem stores the placed
 * item's ID, and disabling the spot removes that item.
 */
using UnityEngine;

public class LFMapItemSpawnTrigger : LFTrigger
{
    public enum TYPE
    {
        TYPE1,
        TYPE2,
    }

    public TYPE spawnType;
    private bool enableTrigger;
	private int itemViewID = 0;
    public int posIndex = 0;
    
    public bool isEnableTrigger()
    {
        return enableTrigger;
    }

    public void SetEnableTrigger(bool enable)
    {
        this.enableTrigger = enable;
        Collider collider = GetComponent<Collider>();
        if (collider != null)
            collider.enabled = enable;

        // Disabling also removes the current item and clears the ID, so that re-enabling lets
        // SpawnItem place a new one.
        if(!enable && itemViewID > 0)
        {
            LFMapItemManager.instance.RemoveItem(itemViewID);
            itemViewID = 0;
        }
    }

	public override void Init(LFMapTrigger maptrigger)
	{
		base.Init(maptrigger);

		// Any first parameter other than "type1" gives TYPE2; the second parameter must parse as
		// an integer or int.Parse throws.
		spawnType = maptrigger.triggerParams[0] == "type1" ? TYPE.TYPE1 : TYPE.TYPE2;
        posIndex = int.Parse(maptrigger.triggerParams[1]);

		this.enableTrigger = true;

		this.itemViewID = 0;

		LFMapItemManager.instance.AddSpawnTrigger(this);
		
        Collider collider = GetComponent<Collider>();
        if (collider != null)
            collider.enabled = true;

        if (!PhotonNetwork.inRoom)
            Invoke("SpawnItem", 7);

        mapTriggerType = MapTriggerType.ITEMSPAWN;
	}

	public void SetItem(int viewid)
	{
		this.itemViewID = viewid;
	}

	public void RemoveItem()
	{
		itemViewID = 0;
        
		switch(spawnType)
        {
        case TYPE.TYPE1:
            if (!PhotonNetwork.inRoom)
                Invoke("SpawnItem", 10);
            break;
        }
	}

    public void OnRuleTimeEvent(LFGameTimeEvent timeEvent)
    {
        if (PhotonNetwork.inRoom)
            return;

        switch (spawnType)
        {
            case TYPE.TYPE2:
                {
                    // Only the five block events spawn; any other time event leaves a TYPE2 spot
                    // unchanged.
                    if (timeEvent == LFGameTimeEvent.Block1 || timeEvent == LFGameTimeEvent.Block2 || timeEvent == LFGameTimeEvent.Block3 || timeEvent == LFGameTimeEvent.Block4 || timeEvent == LFGameTimeEvent.Block5)
                    {
                        if (!PhotonNetwork.inRoom)
                            SpawnItem();
                    }
                }

                break;
        }
    }

    public void SpawnItem()
    {
        if (!this.enableTrigger)
            return;

        if (itemViewID > 0)
            return;

        // Random.Range with integers excludes the upper bound, so this picks an enum value from 0
        // to 5.
        LFMapItem.TYPE type = (LFMapItem.TYPE)UnityEngine.Random.Range(0, 6);

        switch (LFGameManager.Instance.currentScene)
        {
            case LFGameManager.CurrentScene.Tutorial:
                type = LFMapItem.TYPE.SPEEDUP;
                break;
            // In Squad, BOMB becomes ATTACKUP and HPRECOVERPLUS becomes SKILLRECOVER, while every
            // other type, SPEEDUP included, stays as rolled.
            case LFGameManager.CurrentScene.Squad:
                if (type == LFMapItem.TYPE.BOMB)
                    type = LFMapItem.TYPE.ATTACKUP;
                else if (type == LFMapItem.TYPE.SPEEDUP)
                    type = LFMapItem.TYPE.SPEEDUP;
                else if (type == LFMapItem.TYPE.HPRECOVERPLUS)
                    type = LFMapItem.TYPE.SKILLRECOVER;
                break;
        }

        LFMapItemManager.instance.CreateItem(type, this.uniqueID, this.transform.position);
    }


	public override string GetTriggerKey()
	{
		// D2 pads to two digits, so posIndex 3 gives "itemspawn03".
		return "itemspawn" + posIndex.ToString("D2");
	}
}

/*
 * Shared input blocker: the first setActive call instantiates the panel_block prefab under the
 * first UIRoot and keeps it and its "Sprite" child in static fields. Later calls only toggle the
 * blocker and its indicator.
 */
using UnityEngine;

public class LFPanelBlock : MonoBehaviour 
{
    static LFPanelBlock block = null;

    static GameObject indicator;

    public static void setActive(bool active, bool showIndicator = true)
    {
        if (block == null)
        {
            Transform parent = UIRoot.list[0].transform;

            GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/Popup/panel_block");

            GameObject obj = GameObject.Instantiate(prefab, parent) as GameObject;

            block = obj.GetComponent<LFPanelBlock>();

            indicator = block.transform.Find("Sprite").gameObject;
        }

        block.gameObject.SetActive(active);
        setIndicator(showIndicator);
    }

    /// <summary>
    /// Relies on setActive having run at least once, since that is where indicator is assigned.
    /// </summary>
    public static void setIndicator(bool show)
    {
        indicator.SetActive(show);
    }
}

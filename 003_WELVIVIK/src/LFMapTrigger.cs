/*
 * Holds the editor-set data for one map trigger: its type, id, size, team and two string
 * parameters. The parameter helpers check the index against MAXPARAM, which is 2, before reading
 * or writing triggerParams.
 */
using UnityEngine;

public class LFMapTrigger : MonoBehaviour {
    public enum TEAM {
        TEAM_NONE,
        TEAM_A,
        TEAM_B
    }

    public MapTriggerType triggerType;

    public int uniqueID;

    public float triggerWidth = 1;
    public float triggerHeight = 1;
    public TEAM triggerTeam = TEAM.TEAM_A;

    public string [] triggerParams = new string[2];

    [HideInInspector]
    public BoxCollider boxCollider;
    [HideInInspector]
    public CapsuleCollider capsuleCollider;

    const float PORTAL_RADIUS = 2;

    static bool isVisible = true;
	public static bool isGizmoShow = false;

    public enum VALUES {
        MAXPARAM = 2
    }

    public int GetParamInt(int index) {
        // For a bad index, -1 is returned, which looks the same as a stored "-1". int.Parse throws
        // if the string is null or not an integer.
        if(index < 0 || index >= (int)VALUES.MAXPARAM)
            return -1;
        return int.Parse(triggerParams[index]);
    }

    public void SetParam(int index, string param) {
        if(index < 0 || index >= (int)VALUES.MAXPARAM)
            return;

        triggerParams[index] = param;
    }
}

/*
 * Holds the map size, the block size and a flat array of block flags as serialized public fields.
 * Awake is empty, so nothing here fills or checks the blocks array.
 */
using UnityEngine;

public class LFMapBlockMarker: MonoBehaviour {
    /*****************************************************************/
    //  Attributes
    /*****************************************************************/
    // 맵 사이즈
    public int mapWidth;
    public int mapHeight;

    // 블럭 사이즈
    public int blockWidth = 32;
    public int blockHeight = 32;
    
    // 블럭 정보
    public bool[] blocks;

    /*****************************************************************/
    //  Functions
    /*****************************************************************/
    private void Awake() {
    }
}

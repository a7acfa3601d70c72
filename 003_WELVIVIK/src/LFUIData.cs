/*
 * Holds a string key and integer value set on a scene object.
 */
using UnityEngine;

public class LFUIData : MonoBehaviour {

    public string strkey;
    public int value;
}

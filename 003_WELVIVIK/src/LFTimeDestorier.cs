/*
 * Destroys its game object destroyTime seconds after Start runs.
 */
using UnityEngine;

public class LFTimeDestorier : MonoBehaviour
{
    public float destroyTime;

    void Start()
    {
        Destroy(this.gameObject, destroyTime);
    }
}

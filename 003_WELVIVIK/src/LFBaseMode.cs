/*
 * Empty MonoBehaviour component with only a no-argument constructor.
 */
using UnityEngine;

public class LFBaseMode : MonoBehaviour
{
    public LFBaseMode()
    {
    }

}

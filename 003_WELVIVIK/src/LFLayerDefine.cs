/*
 * Caches three layer indices by name once; NameToLayer gives -1 for undefined layers.
 */
using UnityEngine;

public class LFLayerDefine
{
    static public int Default = LayerMask.NameToLayer("Default");
    static public int front = LayerMask.NameToLayer("front");
    static public int NoRendering = LayerMask.NameToLayer("NoRendering");
}

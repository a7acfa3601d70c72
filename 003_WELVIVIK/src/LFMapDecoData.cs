/*
 * Serializable record of an atlas reference, its name and one sprite name.
 */
using System;
using UnityEngine;

[Serializable]
public class LFMapDecoData {
    public UIAtlas tileAtlas;
    public string tileAtlasName;
    public string spriteName;
}

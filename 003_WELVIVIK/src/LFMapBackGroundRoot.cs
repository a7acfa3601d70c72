/*
 * Empty marker component that declares no fields or methods.
 */
using UnityEngine;

public class LFMapBackGroundRoot: MonoBehaviour { }

/*
 * Lists four gizmo shapes: wire and solid forms of sphere and cube.
 */
using UnityEngine;

namespace ExitGames.Client.GUI
{
    public enum GizmoType
    {
        WireSphere,
        Sphere,
        WireCube,
        Cube
    }
}

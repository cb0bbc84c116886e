/*
 * Divides the knob's local offset by Radius; a knob at (Radius, 0) reads (1, 0).
 */
using UnityEngine;

public enum VirtualJoystickAxis
{
    X,
    Y
}

public class VirtualJoystick : MonoBehaviour
{
    public Transform Knob;
    public float Radius;

    public Vector2 Interpret()
    {
        return Knob.localPosition / Radius;
    }
}

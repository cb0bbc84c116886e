/*
 * Turns one arm joint a fixed step per press. At Start it registers an InputInterpreter with
 * InputController.obj, which must exist by then, and that interpreter ties the joint's key
 * (through Control) and its on-screen button to Turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmJoint : MonoBehaviour
{
    public const float STEP = 15;

    public string MappingID;
    public KeyCode Key;
    public ControlIndicator Indicator;
    public VirtualButton VirtualButton;

    void Start()
    {
        Control control = new Control(Key, Indicator);
        InputController.obj.InputInterpreters.Add(new InputInterpreter(MappingID,
            new List<KeyCode>() { control.GetKey() }, new List<KeyCode>(), new List<KeyCode>(), new List<KeyCode>(),
            new List<AxisInterpreter>(), new List<AxisInterpreter>(), new List<AxisInterpreter>(), new List<AxisInterpreter>(),
            new List<AxisData>(), new List<AxisData>(), new List<AxisData>(), new List<AxisData>(),
            new List<VirtualJoystick>(), VirtualJoystickAxis.X, new List<VirtualButton>() { VirtualButton },
            new List<System.Action<string>>() { Turn }, new List<System.Action<string, float>>(), new List<ControlIndicator>() { control.Indicator }));
    }

    /// <summary>
    /// Presses outside PLAYING are ignored, and every other press adds 15 degrees, so two taps of J
    /// give the base 30.
    /// </summary>
    void Turn(string button)
    {
        if (GameController.obj.GameState != GameStates.PLAYING)
        {
            return;
        }
        transform.Rotate(0, 0, STEP);
    }
}

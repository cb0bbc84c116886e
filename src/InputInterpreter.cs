using System.Collections.Generic;
using UnityEngine;

public class AxisInterpreter
{
    public string AxisName;
    public bool GreaterThan;
    public float Threshold;

    public AxisInterpreter(string axisName, bool greaterThan, float threshold)
    {
        AxisName = axisName;
        GreaterThan = greaterThan;
        Threshold = threshold;
    }

    public bool IsDown()
    {
        if (GreaterThan && Input.GetAxis(AxisName) >= Threshold)
        {
            return true;
        }
        else if (!GreaterThan && Input.GetAxis(AxisName) <= Threshold)
        {
            return true;
        }
        return false;
    }
}

public class InputInterpreter
{
    public string ID;

    public bool WasButtonDownLastFrame = false;
    public bool IsControlActive = false;

	public List<KeyCode> Buttons;
	public List<KeyCode> ButtonsWin;
	public List<KeyCode> ButtonsMac;
	public List<KeyCode> ButtonsLinux;

	public List<AxisInterpreter> ButtonAxis;
	public List<AxisInterpreter> ButtonAxisWin;
	public List<AxisInterpreter> ButtonAxisMac;
    public List<AxisInterpreter> ButtonAxisLinux;

	public List<AxisData> Axis;
	public List<AxisData> AxisWin;
	public List<AxisData> AxisMac;
	public List<AxisData> AxisLinux;

	public List<VirtualJoystick> VirtualJoysticks;
	public VirtualJoystickAxis VirtualJoystickAxis;
	public List<VirtualButton> VirtualButtons;

	public List<System.Action<string>> ButtonListeners;
    public List<System.Action<string, float>> AxisListeners;

    public InputInterpreter(string id,
		List<KeyCode> buttons, List<KeyCode> buttonsWin, List<KeyCode> buttonsMac, List<KeyCode> buttonsLinux,
        List<AxisInterpreter> buttonAxis, List<AxisInterpreter> buttonAxisWin, List<AxisInterpreter> buttonAxisMac, List<AxisInterpreter> buttonAxisLinux,
        List<AxisData> axis, List<AxisData> axisWin, List<AxisData> axisMac, List<AxisData> axisLinux,
        List<VirtualJoystick> virtualJoysticks, VirtualJoystickAxis virtualJoystickAxis, List<VirtualButton> virtualButtons,
        List<System.Action<string>> buttonListeners, List<System.Action<string, float>> axisListeners, List<ControlIndicator> MappingDisplays)
	{
        ID = id;

		Buttons = buttons;
		ButtonsWin = buttonsWin;
		ButtonsMac = buttonsMac;
		ButtonsLinux = buttonsLinux;

		ButtonAxis = buttonAxis;
		ButtonAxisWin = buttonAxisWin;
		ButtonAxisMac = buttonAxisMac;
        ButtonAxisLinux = buttonAxisLinux;

		Axis = axis;
		AxisWin = axisWin;
		AxisMac = axisMac;
		AxisLinux = axisLinux;

		VirtualJoysticks = virtualJoysticks;
		VirtualJoystickAxis = virtualJoystickAxis;
		VirtualButtons = virtualButtons;

		ButtonListeners = buttonListeners;
        AxisListeners = axisListeners;
        
        IsControlActive = InputController.MappingNames[id].MappingInUse;
        foreach (ControlIndicator indicator in MappingDisplays)
        {
            indicator.SetActive(IsControlActive);
            indicator.Setup(InputController.MappingNames[id].MappingName);
        }

        foreach (VirtualButton vb in VirtualButtons)
        {
            vb.SetUp(ButtonListeners, InputController.MappingNames[id].ButtonName, InputController.MappingNames[id].MappingInUse);
        }

        SetTouchInput(InputController.obj.TouchInputEnabled);
    }

    public void Interpret()
    {
        if (!IsControlActive) { return; }
        InterpretButton();
        InterpretAxis();
	}

    public void InterpretButton()
	{
		string buttonDown = GetKeyDown();
		if (string.IsNullOrEmpty(buttonDown))
		{
			buttonDown = GetAxisDown();
		}
		
		if (!string.IsNullOrEmpty(buttonDown)) 
		{
			if (!WasButtonDownLastFrame) 
			{
				WasButtonDownLastFrame = true;
				foreach (System.Action<string> listener in ButtonListeners)
				{
					listener.Invoke(buttonDown);
				}
			}
		} 
		else
		{
			WasButtonDownLastFrame = false;
		}
    }

    public void InterpretAxis()
	{
		float value = 0;
		string axisName = null;

        foreach (AxisData axisData in Axis)
        {
            float axisValue = Input.GetAxis(axisData.AxisName) * axisData.MultiplyFactor;
            if (Mathf.Abs(axisValue) > Mathf.Abs(value))
            {
                value = axisValue;
                axisName = axisData.AxisName;
            }
        }

#if UNITY_STANDALONE_WIN
        foreach (AxisData axisData in AxisWin)
#elif UNITY_STANDALONE_OSX
        foreach (AxisData axisData in AxisMac)
#else
        foreach (AxisData axisData in AxisLinux)
#endif
        {
            float axisValue = Input.GetAxis(axisData.AxisName) * axisData.MultiplyFactor;
            if (Mathf.Abs(axisValue) > Mathf.Abs(value))
            {
                value = axisValue;
                axisName = axisData.AxisName;
            }
        }

        foreach (VirtualJoystick joystick in VirtualJoysticks)
        {
            Vector2 joystickValue = joystick.Interpret();
            switch (VirtualJoystickAxis)
            {
                case VirtualJoystickAxis.X:
                    if (Mathf.Abs(joystickValue.x) > Mathf.Abs(value))
                    {
                        value = joystickValue.x;
                        axisName = joystick.name;
                    }
                    break;
                case VirtualJoystickAxis.Y:
                    if (Mathf.Abs(joystickValue.y) > Mathf.Abs(value))
                    {
                        value = joystickValue.y;
                        axisName = joystick.name;
                    }
                    break;
            }
        }

        if (Mathf.Abs(value) >= 0.0001f) 
		{
			foreach (System.Action<string, float> listener in AxisListeners)
			{
				listener.Invoke(axisName, value);
			}
		}
    }

	public string GetKeyDown()
	{
		foreach (KeyCode button in Buttons) 
		{
			if (Input.GetKeyDown(button))
			{
				return button.ToString();
			}
		}

#if UNITY_STANDALONE_WIN
		foreach (KeyCode button in ButtonsWin) 
#elif UNITY_STANDALONE_OSX
		foreach (KeyCode button in ButtonsMac) 
#else
		foreach (KeyCode button in ButtonsLinux) 
#endif
		{
			if (Input.GetKeyDown(button))
			{
				return button.ToString();
			}
		}

		return null;
	}

	public string GetAxisDown()
	{
		foreach (AxisInterpreter button in ButtonAxis) 
		{
			if (button.IsDown())
			{
				return button.AxisName;
			}
		}

#if UNITY_STANDALONE_WIN
        foreach (AxisInterpreter button in ButtonAxisWin)
#elif UNITY_STANDALONE_OSX
        foreach (AxisInterpreter button in ButtonAxisMac)
#else
        foreach (AxisInterpreter button in ButtonAxisLinux)
#endif
		{
			if (button.IsDown())
			{
				return button.AxisName;
			}
		}
		
		return null;
	}

    public void SetTouchInput(bool touch)
    {
        foreach (VirtualButton virtualButton in VirtualButtons)
        {
            virtualButton.gameObject.SetActive(touch);
        }
        foreach (VirtualJoystick joystick in VirtualJoysticks)
        {
            joystick.gameObject.SetActive(touch);
        }
    }
}

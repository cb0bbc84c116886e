using UnityEngine;

public class Control
{
    public string AxisName = "";
    public string AxisNameWin;
    public string AxisNameMac;
    public string AxisNameLinux;

    public KeyCode KeyCode = KeyCode.Help;
    public KeyCode KeyCodeWin;
    public KeyCode KeyCodeMac;
    public KeyCode KeyCodeLinux;

    public ControlIndicator Indicator;

    public Control(string axisName, ControlIndicator indicator)
    {
        AxisName = axisName;
        Indicator = indicator;
    }

    public Control(string axisNameWin, string axisNameMac, string axisNameLinux, ControlIndicator indicator)
    {
        AxisNameWin = axisNameWin;
        AxisNameMac = axisNameMac;
        AxisNameLinux = axisNameLinux;
        Indicator = indicator;
    }

    public Control(KeyCode keyCode, ControlIndicator indicator)
    {
        KeyCode = keyCode;
        Indicator = indicator;
    }

    public Control(KeyCode keyCodeWin, KeyCode keyCodeMac, KeyCode keyCodeLinux, ControlIndicator indicator)
    {
        KeyCodeWin = keyCodeWin;
        KeyCodeMac = keyCodeMac;
        KeyCodeLinux = keyCodeLinux;
        Indicator = indicator;
    }

    public string GetAxis()
    {
        if (AxisName != "")
        {
            return AxisName;
        }
        else
        {
#if UNITY_STANDALONE_WIN
            return AxisNameWin;
#elif UNITY_STANDALONE_OSX
            return AxisNameMac;
#else
            return AxisNameLinux;
#endif
        }
    }

    public KeyCode GetKey()
    {
        if (KeyCode != KeyCode.Help)
        {
            return KeyCode;
        }
        else
        {
#if UNITY_STANDALONE_WIN
            return KeyCodeWin;
#elif UNITY_STANDALONE_OSX
            return KeyCodeMac;
#else
            return KeyCodeLinux;
#endif
        }
    }
}

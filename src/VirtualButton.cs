/*
 * An on-screen button. SetUp labels its Text with the button name. A press while in use passes
 * that name to each stored listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VirtualButton : MonoBehaviour
{
    public List<System.Action<string>> Listeners;
    public string ButtonName;
    public bool InUse;

    public void SetUp(List<System.Action<string>> listeners, string buttonName, bool inUse)
    {
        // Stored by reference, so later edits to the caller's list change who gets notified.
        Listeners = listeners;
        ButtonName = buttonName;
        InUse = inUse;
        GetComponent<Text>().text = buttonName;
    }

    public void INPUT_Press()
    {
        if (!InUse) { return; }
        foreach (System.Action<string> listener in Listeners)
        {
            listener.Invoke(ButtonName);
        }
    }
}

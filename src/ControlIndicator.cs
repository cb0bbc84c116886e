/*
 * Shows or hides its own GameObject and writes a given mapping name into its Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlIndicator : MonoBehaviour
{
    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void Setup(string mappingName)
    {
        GetComponent<Text>().text = mappingName;
    }
}

using UnityEngine;

/// <summary>
/// The HUD's cruise control button.
/// </summary>
public class UICruiseControl : MonoBehaviour
{
    public bool isOn;

    public void CruiseOff()
    {
        isOn = false;
    }
}

using UnityEngine;

/// <summary>
/// The HUD's radio, playing through its audio source.
/// </summary>
public class UIRadio : MonoBehaviour
{
    public AudioSource radio;

    public void RadioOff()
    {
        radio.Stop();
    }
}

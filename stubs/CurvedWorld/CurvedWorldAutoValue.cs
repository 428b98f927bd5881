// Stand-in for Curved World's CurvedWorldAutoValue, a renderer setting: nothing is drawn, the world
// bend is kept as a switch.
using UnityEngine;

public class CurvedWorldAutoValue : MonoBehaviour
{
    /// <summary>The scene's one, or null.</summary>
    public static CurvedWorldAutoValue ins { get { return FindObjectOfType<CurvedWorldAutoValue>(); } }

    public bool bend = true;

    public void Disable() { bend = false; }
}

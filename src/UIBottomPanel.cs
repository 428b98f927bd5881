using UnityEngine;

/// <summary>
/// The HUD's bottom panel; UIGame only holds it.
/// </summary>
public class UIBottomPanel : MonoBehaviour
{
}

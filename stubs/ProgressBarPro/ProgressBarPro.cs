// Stand-in for Progress Bar Pro's ProgressBarPro: nothing is drawn; the shown fill follows Value,
// over frames while animateBar is on, at once otherwise.
using UnityEngine;

public class ProgressBarPro : MonoBehaviour
{
    public bool animateBar = true;
    /// <summary>Fill moved per second while animating.</summary>
    public float animationSpeed = 1;
    /// <summary>The fill shown now, 0 to 1.</summary>
    public float shownValue;
    [SerializeField] float value;

    public float Value
    {
        get { return value; }
        set
        {
            this.value = Mathf.Clamp01(value);
            if (!animateBar) shownValue = this.value;
        }
    }

    void Update() { shownValue = Mathf.MoveTowards(shownValue, value, animationSpeed * Time.deltaTime); }
}

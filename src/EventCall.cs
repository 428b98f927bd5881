using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Lets anything holding a reference fire the onCall listeners set in the inspector.
/// </summary>
public class EventCall : MonoBehaviour
{
    [SerializeField]
    public UnityEvent onCall;

    public void OnCall()
    {
        onCall.Invoke();
    }
}

using UnityEngine;

/// <summary>
/// One instance of T per scene. Awake records it; before that, ins finds the scene's one, which is
/// also how Singleton&lt;X&gt;.ins reaches a type that doesn't derive from this class.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T ins
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
        instance = this as T;
    }
}

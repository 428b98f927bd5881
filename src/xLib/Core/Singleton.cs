using UnityEngine;

namespace xLib
{
    /// <summary>
    /// The global Singleton under the xLib name; ins is the same instance.
    /// </summary>
    public class Singleton<T> : global::Singleton<T> where T : MonoBehaviour
    {
    }
}

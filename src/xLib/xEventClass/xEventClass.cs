using System;
using UnityEngine.Events;

namespace xLib.xEventClass
{
    /// <summary>
    /// Serializable UnityEvents for the Msn listeners, one per payload type.
    /// </summary>
    [Serializable] public class EventUnity : UnityEvent { }
    [Serializable] public class EventBool : UnityEvent<bool> { }
    [Serializable] public class EventFloat : UnityEvent<float> { }
    [Serializable] public class EventInt : UnityEvent<int> { }
    [Serializable] public class EventString : UnityEvent<string> { }
}

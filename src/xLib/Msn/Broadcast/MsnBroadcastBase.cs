/*
 * Base component holding the event key that the broadcaster subclasses send on.
 */
using UnityEngine;

namespace xLib.Msn.Broadcast
{
    public class MsnBroadcastBase : MonoBehaviour
    {
        public string key;
    }
}

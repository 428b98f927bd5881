/*
 * Sends a bool Messenger event on the stored key, carrying either the serialized value or a value
 * passed in at call time.
 */
using System;

namespace xLib.Msn.Broadcast
{
    public class MsnBroadcastBool : MsnBroadcastBase
    {
        public Boolean value;
        public void Broadcast()
        {
            Messenger<Boolean>.Broadcast(key, value);
        }
        public void BroadcastDynamic(Boolean valueDynamic)
        {
            Messenger<Boolean>.Broadcast(key, valueDynamic);
        }
    }
}

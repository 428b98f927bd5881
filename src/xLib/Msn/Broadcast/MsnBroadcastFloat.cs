/*
 * Sends a float Messenger event on the stored key, carrying the serialized value or one passed at
 * call time.
 */
namespace xLib.Msn.Broadcast
{
    public class MsnBroadcastFloat : MsnBroadcastBase
    {
        public float value;
        public void Broadcast()
        {
            Messenger<float>.Broadcast(key, value);
        }
        public void BroadcastDynamic(float valueDynamic)
        {
            Messenger<float>.Broadcast(key, valueDynamic);
        }
    }
}

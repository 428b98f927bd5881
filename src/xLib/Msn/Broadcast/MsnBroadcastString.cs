/*
 * Sends a string Messenger event on the stored key, carrying the serialized value or one passed at
 * call time.
 */
namespace xLib.Msn.Broadcast
{
    public class MsnBroadcastString : MsnBroadcastBase
    {
        public string value;
        public void Broadcast()
        {
            Messenger<string>.Broadcast(key, value);
        }
        public void BroadcastDynamic(string valueDynamic)
        {
            Messenger<string>.Broadcast(key, valueDynamic);
        }
    }
}

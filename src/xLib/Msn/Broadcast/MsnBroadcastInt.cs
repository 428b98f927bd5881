/*
 * Sends an int Messenger event on the stored key, carrying the serialized value or one given.
 */
namespace xLib.Msn.Broadcast
{
    public class MsnBroadcastInt : MsnBroadcastBase
    {
        public int value;
        public void Broadcast()
        {
            Messenger<int>.Broadcast(key, value);
        }
        public void BroadcastDynamic(int valueDynamic)
        {
            Messenger<int>.Broadcast(key, valueDynamic);
        }
    }
}

/*
 * Component that broadcasts a parameterless Messenger event under its stored key, or under a key
 * given at call time.
 */
namespace xLib.Msn.Broadcast
{
    public class MsnBroadcast : MsnBroadcastBase
    {
        public void Broadcast()
        {
            Messenger.Broadcast(key);
        }
        public void BroadcastDynamic(string keyDynamic)
        {
            Messenger.Broadcast(keyDynamic);
        }
    }
}

/*
 * Relays an int Messenger event on its key to a serialized EventInt, subscribing or unsubscribing
 * whenever the base class calls Register.
 */
using xLib.xEventClass;

namespace xLib.Msn.Listen
{
    public class MsnListenInt : MsnListenBase
    {
        public EventInt eventInt;
        private void OnCall(int value)
        {
            eventInt.Invoke(value);
        }
        protected override void Register(bool value)
        {
            if (value)
            {
                Messenger<int>.AddListener(key, OnCall);
            }
            else
            {
                Messenger<int>.RemoveListener(key, OnCall);
            }
        }
    }
}

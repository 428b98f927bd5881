/*
 * Relays a parameterless Messenger event on its key to a serialized EventUnity, subscribing or
 * unsubscribing whenever the base class calls Register.
 */
using xLib.xEventClass;

namespace xLib.Msn.Listen
{
    public class MsnListen : MsnListenBase
    {
        public EventUnity eventUnity;
        private void OnCall()
        {
            eventUnity.Invoke();
        }
        protected override void Register(bool value)
        {
            if (value)
            {
                Messenger.AddListener(key, OnCall);
            }
            else
            {
                Messenger.RemoveListener(key, OnCall);
            }
        }
    }
}

/*
 * Relays a string Messenger event on its key to a serialized EventString, subscribing or
 * unsubscribing whenever the base class calls Register.
 */
using xLib.xEventClass;

namespace xLib.Msn.Listen
{
    public class MsnListenString : MsnListenBase
    {
        public EventString eventString;
        private void OnCall(string value)
        {
            eventString.Invoke(value);
        }
        protected override void Register(bool value)
        {
            if (value)
            {
                Messenger<string>.AddListener(key, OnCall);
            }
            else
            {
                Messenger<string>.RemoveListener(key, OnCall);
            }
        }
    }
}

/*
 * Relays a bool Messenger event on its key to a serialized EventBool, subscribing or unsubscribing
 * whenever the base class calls Register.
 */
using xLib.xEventClass;

namespace xLib.Msn.Listen
{
    public class MsnListenBool : MsnListenBase
    {
        public EventBool eventBool;
        private void OnCall(bool value)
        {
            eventBool.Invoke(value);
        }
        protected override void Register(bool value)
        {
            if (value)
            {
                Messenger<bool>.AddListener(key, OnCall);
            }
            else
            {
                Messenger<bool>.RemoveListener(key, OnCall);
            }
        }
    }
}

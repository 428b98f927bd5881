/*
 * Relays a float Messenger event on its key to a serialized EventFloat, subscribing or
 * unsubscribing whenever the base class calls Register.
 */
using xLib.xEventClass;

namespace xLib.Msn.Listen
{
    public class MsnListenFloat : MsnListenBase
    {
        public EventFloat eventFloat;
        private void OnCall(float value)
        {
            eventFloat.Invoke(value);
        }
        protected override void Register(bool value)
        {
            if (value)
            {
                Messenger<float>.AddListener(key, OnCall);
            }
            else
            {
                Messenger<float>.RemoveListener(key, OnCall);
            }
        }
    }
}

/*
 * Base for components that subscribe to Messenger events under a key. They register on Awake and
 * OnEnable, unregister on OnDestroy, and unregister on OnDisable only when workDisabled is false.
 * The isRegistered flag ignores repeat calls, so a subclass's Register runs once per change of
 * state.
 */
using UnityEngine;

namespace xLib.Msn.Listen
{
    public abstract class MsnListenBase : MonoBehaviour
    {
        public string key;
        public bool workDisabled = true;
        private bool isRegistered;
        protected abstract void Register(bool value);

        private void Awake()
        {
            RegisterBase(true);
        }
        private void OnEnable()
        {
            RegisterBase(true);
        }
        private void OnDisable()
        {
            // With the default true, the component keeps listening while disabled.
            if(workDisabled)
            { return; }
            RegisterBase(false);
        }
        private void OnDestroy()
        {
            RegisterBase(false);
        }
        /// <summary>
        /// Invoke single one time. just Wake Up.
        /// </summary>
        /// <param name="value"></param>
        public void SetAwake(bool value)
        {
            // Calls the lifecycle handlers directly, so objects whose Awake has not yet run can
            // still be registered.
            if (value)
            {
                Awake();
            }
            else
            {
                OnDestroy();
            }
        }
        private void RegisterBase(bool value)
        {
            if(isRegistered == value)
            { return; }
            isRegistered = value;

            Register(value);
        }
    }
}

/*
 * On its own Awake, registers every MsnListenBase on this object and its children through
 * SetAwake, and unregisters them on destroy. Inactive children are included only when
 * registerInactive is set.
 */
using xLib.Msn.Listen;
using UnityEngine;

namespace xLib.Msn.Register
{
    public class MsnRegisterChild : MonoBehaviour
    {
        public bool registerInactive = true;

        private void Awake()
        {
            Register(true);
        }
        private void OnDestroy()
        {
            Register(false);
        }
        private void Register(bool value)
        {
            foreach (MsnListenBase item in GetComponentsInChildren<MsnListenBase>(registerInactive))
            {
                item.SetAwake(value);
            }
        }
    }
}

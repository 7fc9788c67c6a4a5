/*
 * Lists the PDU sizes a device communication interface may use: 240 bytes always, then 480 and 960
 * bytes when their device feature toggles are on. As an iterator it reads the toggles only when
 * enumerated, and reads them again on each enumeration.
 */
using System.Collections.Generic;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class VPDeviceCommunicationInterfaceExtensions
    {
        public static IEnumerable<EVPPduSize> ValidPduSizes(this IVPDeviceCommunicationInterface deviceCommunicationInterface)
        {
            yield return EVPPduSize.Bytes240;

            // Without a configuration or toggle manager, only 240 bytes is offered.
            if (VPManagement.VPBindingManager.Instance.ConfigurationManager != null &&
                VPManagement.VPBindingManager.Instance.ConfigurationManager.ToggleManager != null)
            {
                // Sizes are gathered in a list first because yield return cannot be used inside
                // the lambda passed to RunActionIfOn. A toggle that is not found is skipped by the
                // null-conditional call.
                var toggleOnPduSizes = new List<EVPPduSize>();

                var toggle = VPManagement.VPBindingManager.Instance.ConfigurationManager.ToggleManager.GetFeatureToggle("device", "pduSize480");
                toggle?.RunActionIfOn(() => { toggleOnPduSizes.Add(EVPPduSize.Bytes480); });

                toggle = VPManagement.VPBindingManager.Instance.ConfigurationManager.ToggleManager.GetFeatureToggle("device", "pduSize960");
                toggle?.RunActionIfOn(() => { toggleOnPduSizes.Add(EVPPduSize.Bytes960); });

                foreach (var pduSize in toggleOnPduSizes)
                {
                    yield return pduSize;
                }
            }
        }
    }
}

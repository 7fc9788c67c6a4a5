/*
 * Holds separate input and output lists of mapping information entries, each replaceable through
 * its setter.
 */
using System.Collections.ObjectModel;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPMcDeviceMappingInformations
    {
        Collection<IVPMcDeviceMappingInformationEntry> InputInformationEntries { get; set; }

        Collection<IVPMcDeviceMappingInformationEntry> OutputInformationEntries { get; set; }
    }
}

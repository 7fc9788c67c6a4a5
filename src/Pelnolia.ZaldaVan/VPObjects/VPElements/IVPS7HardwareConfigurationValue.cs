/*
 * Returned by IVPIElemS7HardwareConfiguration.GetParameter; exposes the value only as a settable
 * string.
 */
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPObjects.VPElements;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPS7HardwareConfigurationValue
    {
        string ValueAsString { get; set; }
    }
}

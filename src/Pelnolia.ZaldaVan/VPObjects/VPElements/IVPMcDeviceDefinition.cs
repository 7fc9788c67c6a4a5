/*
 * Describes a motion control device definition: type and info, input and output mapping lists,
 * parameter info, default settings and mapping information, plus a validity check.
 */
using System.Collections.ObjectModel;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPMcDeviceDefinition
    {
        int DeviceType { get; set; }

        string DeviceInfo { get; set; }

        Collection<IVPMcDeviceMappingDefinition> InputMappingDefinition { get; set; }

        Collection<IVPMcDeviceMappingDefinition> OutputMappingDefinition { get; set; }

        Collection<IVPMcDeviceParameterInfoDefinition> ParameterInfoDefinitions { get; set; }

        IVPMcDeviceDefaultSettings DeviceDefaultSettings { get; set; }

        IVPMcDeviceMappingInformations MappingInformations { get; set; }

        /// <summary>
        /// Checks the definition against a product code and vendor ID pair.
        /// </summary>
        bool IsValid(uint productCode, uint vendorId);
    }
}

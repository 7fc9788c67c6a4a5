/*
 * Describes one device parameter by name, index, sub-index, DsNumber and byte size.
 */
using System;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPMcDeviceParameterInfoDefinition
    {
        string Name { get; set; }

        int Index { get; set; }

        int SubIndex { get; set; }

        int DsNumber { get; set; }

        int ByteSize { get; set; }
    }
}

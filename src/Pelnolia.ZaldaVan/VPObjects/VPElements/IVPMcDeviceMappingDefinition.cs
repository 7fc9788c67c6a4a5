/*
 * Describes one mapping entry by name, index, sub-index, byte size and language key.
 */
namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPMcDeviceMappingDefinition
    {
        string Name { get; set; }

        int Index { get; set; }

        int SubIndex { get; set; }

        int ByteSize { get; set; }
        
        int LanguageKey { get; set; }
    }
}

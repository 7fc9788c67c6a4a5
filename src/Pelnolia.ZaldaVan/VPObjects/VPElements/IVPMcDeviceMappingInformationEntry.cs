/*
 * Pairs an integer Id with an integer Entry value.
 */
namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPMcDeviceMappingInformationEntry
    {
        int Id { get; set; }

        int Entry { get; set; }
    }
}

using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Enum specify the racktype.
    /// </summary>
    [ComVisible(false)]
    public enum VPComponentRackType
    {
        /// <summary>
        /// Unknown rack type.
        /// </summary>
        UNKNOW,

        /// <summary>
        /// VBUS rack structur.
        /// </summary>
        VBUS_STRUCTUR,

        /// <summary>
        /// Speed 7 bus rack.
        /// </summary>
        SPEED7_BUS_STRUCTUR,

        /// <summary>
        /// SLIO rack.
        /// </summary>
        SLIO_BUS_STRUKTUR,

        /// <summary>
        /// 200 V CPU.
        /// </summary>
        VBUS_200V_STRUCTUR,

        /// <summary>
        /// GSD Rack.
        /// </summary>
        GSD_BUS_STRUKTUR,

        /// <summary>
        /// ESI Rack.
        /// </summary>
        ESI_BUS_STRUKTUR,

        /// <summary>
        /// Local rack.
        /// </summary>
        LOCAL
    }
}

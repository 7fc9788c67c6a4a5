/*
 * Classifies a device as Plc, ExternDevice or Hmi, with Default = 0 as the value an unset field
 * holds.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPDeviceTypes
    {
        Default = 0x00,

        Plc = 0x01,

        ExternDevice = 0x02,

        Hmi = 0x03,
    }
}

/*
 * Physical axis models with explicit values 0x01 to 0x06 and NoneMotionAxis = 0xff; no member is
 * zero, so default(EVPMcAxisPhysicalType) has no name.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPMcAxisPhysicalType
    {
        V1000 =0x01,

        Sigma5 =0x02,

        Sigma7=0x03,

        VirtualAxis = 0x04,

        ExternalEncoder=0x05,

        RevolutionalAxis = 0x06,

        NoneMotionAxis = 0xff,
    }
}

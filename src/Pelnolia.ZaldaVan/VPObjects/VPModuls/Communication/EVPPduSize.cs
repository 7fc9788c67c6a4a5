/*
 * PDU sizes stored as ushort byte counts, each double the last; zero, the enum's default, is
 * NotApplicable.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication {
[ComVisible(false)]
    public enum EVPPduSize : ushort {
        NotApplicable = 0,
        Bytes240 = 240,
        Bytes480 = 480,
        Bytes960 = 960,
    }
}

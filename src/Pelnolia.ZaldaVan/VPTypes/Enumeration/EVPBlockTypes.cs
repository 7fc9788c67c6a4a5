/*
 * Names the S7 block types as byte values. Each value is the matching constant of
 * SVPBlockTypeConstants, so changing a constant changes the enum.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;
    using Pelnolia.ZaldaVan.VPTypes.Constants;

    /// <summary>
    /// S7 block types, with the codes of <see cref="SVPBlockTypeConstants"/>.
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum EVPBlockTypes : byte
    {
        /// <summary>
        /// Because the enum is based on byte, every constant used here must fit 0 to 255, or the
        /// code does not compile.
        /// </summary>
        UNKNOWN = SVPBlockTypeConstants.UNKNOWN,
        OB = SVPBlockTypeConstants.OB,
        DB = SVPBlockTypeConstants.DB,
        SDB = SVPBlockTypeConstants.SDB,
        FC = SVPBlockTypeConstants.FC,
        SFC = SVPBlockTypeConstants.SFC,
        FB = SVPBlockTypeConstants.FB,
        SFB = SVPBlockTypeConstants.SFB,
        UDT = SVPBlockTypeConstants.UDT,
        DI = SVPBlockTypeConstants.DI,
    }
}

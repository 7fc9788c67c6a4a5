/*
 * Message box buttons as Flags bits on a uint base, with named combinations.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System;
    using System.Runtime.InteropServices;

    [Flags()]
    [ComVisibleAttribute(false)]
    public enum EVPMessageButtons : uint
    {
        OkButton = 0x01,

        CancelButton = 0x02,

        NoButton = 0x04,

        YesButton    =  0x08,

        LoginButton  = 0x10,

        /// <summary>
        /// Combinations are ORs of single bits, e.g. YesNoCancel = 0x08 | 0x04 | 0x02 = 0x0E and
        /// LoginCancel = 0x10 | 0x02 = 0x12.
        /// </summary>
        OkCancelButton = 0x03,

        YesNoButton = 0x0C,

        YesNoCancelButton = 0x0E,

        LoginCancelButton = 0x12,
    }
}

/*
 * Dialog button identifiers on a uint base, which the user button values need because 0xf0000001
 * and up exceed int.MaxValue.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPDialogButtonTypes : uint
    {      
        /// <summary>
        /// Standard buttons are distinct single bits from 0x00001 to 0x00100, skipping 0x00010;
        /// there is no Flags attribute, so combinations have no names.
        /// </summary>
        None         = 0x00000,
        OkButton       = 0x00001,
        CancelButton  = 0x00002,
        NoButton       = 0x00004,
        YesButton      = 0x00008,
        PreviousButton    = 0x00020,
        NextButton   = 0x00040,
        DoneButton    = 0x00080,
        HelpButton    = 0x00100,
        /// <summary>
        /// User buttons are 0xf0000000 plus a running number, not bits: OR-ing UserButton1 and
        /// UserButton2 gives 0xf0000003, which is UserButton3.
        /// </summary>
        UserButton1    = 0xf0000001,
        UserButton2    = 0xf0000002,
        UserButton3    = 0xf0000003,
        UserButton4    = 0xf0000004,
        UserButton5    = 0xf0000005,
        UserButton6    = 0xf0000006,
        UserButton7    = 0xf0000007,
        UserButton8    = 0xf0000008,
        UserButton9    = 0xf0000009,
        UserButton10 = 0xf000000a,
        UserButton11 = 0xf000000b,
        UserButton12 = 0xf000000c,
        UserButton13 = 0xf000000d,
        UserButton14 = 0xf000000e,
        UserButton15 = 0xf000000f,
        UserButton16 = 0xf0000010,
        UserButton17 = 0xf0000011,
        UserButton18 = 0xf0000012,
        UserButton19 = 0xf0000013,
    }
}

/*
 * Permission identifiers on a uint base in two ranges: security rights counted up from
 * StartSecurityRightId = 0x00000000 and functional rights from StartFunctionalRightId =
 * 0x00010000.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPUserRightPermissionIdents : uint
    {
        
        #region Unused
        StartSecurityRightId = 0x00000000,

        #region AllPermissions
        #region ProjectPermissions

        /// <summary>
        /// Project rights run 0x00000001 to 0x00000008; the nested regions, Unused included, only
        /// group the source and still compile these members.
        /// </summary>
        AllowRolesCreate = 0x00000001,

        AllowProjectOpen = 0x00000002,

        AllowProjectDelete = 0x00000003,

        AllowTopologyEdit = 0x00000004,

        AllowSpsProjectEdit = 0x00000005,

        AllowProjectEdit = 0x00000006,

        AllowDebugging = 0x00000007,

        AllowDownload = 0x00000008,
        #endregion
        #endregion
        #endregion

        #region SVP 2400 REQ LIST
        #region REP_PM_SPS_63a_Persistency_User_rights
        StartFunctionalRightId = 0x00010000,

        /// <summary>
        /// Functional rights are the range start plus 1 to 7, e.g. Firmware = 0x00010000 + 7 =
        /// 0x00010007.
        /// </summary>
        DefaultLanguage = 0x00010001,

        AllLanguage = 0x00010002,

        FieldbusConfiguration = 0x00010003,

        FieldbusDiag = 0x00010004,

        HardwareConfiguration = 0x00010005,

        HardwareDiag = 0x00010006,

        Firmware = 0x00010007,
        #endregion
        #endregion
    }
}

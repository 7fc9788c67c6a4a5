/*
 * Gives each project message a numeric text id. The ids form one gapless range from 5000300 to
 * 5000325 and serve as keys for the message texts.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Text ids of the project messages, read through ZaldaVanLanguageManager.GetText
    /// (language file Pelnolia.ZaldaVan.xml).
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum EVPMessageTextIds
    {
        /// <summary>
        /// The ids rise by one per member. Changing an existing number makes it point to another
        /// text entry. A new message takes the next free number, 5000326.
        /// </summary>
        InsertDevice = 5000300,
        InsertDeviceData = 5000301,
        FailedLoadingAccessDeviceData = 5000302,
        LoadingDeviceData = 5000303,
        StartCreateDevice = 5000304,
        LogMessageDebugDeviceData = 5000305,
        DeviceData = 5000306,
        NothingLoaded = 5000307,
        InsertDone = 5000308,
        DeleteDevice = 5000309,
        DeletingDone = 5000310,
        DeleteFromProject = 5000311,
        DeviceDelete = 5000312,
        MayDeleteSelected = 5000313,
        WantDeleteDevice = 5000314,
        NoticeDeviceWillBeDelete = 5000315,
        InitProject = 5000316,
        FailedExchangeDevicedata = 5000317,
        FailedValidateDevices = 5000318,
        /// <summary>
        /// Ids 5000319 to 5000324 belong to compiling: start, messages, done, preparation and
        /// follow-up.
        /// </summary>
        Compile = 5000319,
        MessageCompile = 5000320,
        CompileDone = 5000321,
        PrepareCompile = 5000322,
        BeforeCompileDone = 5000323,
        FollowCompile = 5000324,
        FailedRenameProject = 5000325,
    }
}

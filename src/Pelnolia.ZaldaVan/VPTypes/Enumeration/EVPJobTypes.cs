/*
 * Job identifiers with explicit values in three bands, 0x1xxx, 0x2xxx and 0x3xxx, plus
 * CyclicReadValue = 0x00 and CheckCyclicState = 0x1. The regions group members by use, but the
 * number, not the order, identifies a job. Every value is distinct, so a new member needs an
 * unused number, or two names would compare equal.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System;
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPJobTypes
    {

        #region Client job types 
        Login = 0x1001,

        Logout = 0x1002,

        /// <summary>
        /// ReadFile = 0x2006 is declared before WriteFile = 0x2005, so values inside a band do not
        /// follow declaration order.
        /// </summary>
        ReadFile = 0x2006,     

        WriteFile = 0x2005,

        ReadValues = 0x2001,
        
        WriteValues = 0x2002,

        ChangeClientState = 0x1006,
    
        ChangeJobState = 0x100A,

        SendCmd = 0x2003,

        DeleteValuesFromList = 0x100B,

        ScanDevicesMpi = 0x1005,
        
        GetFileList = 0x2008,

        ServerError = 0x3001,

        ChangeDeviceState = 0x3002,

        GetDeviceState = 0x1004,

        DeleteFile = 0x2007,

        #endregion

        #region Scheduler job Types

        /// <summary>
        /// For internal use only
        /// </summary>
        [Obsolete("For internal use only", false)]
        CyclicReadValue = 0x00,

        #endregion

        #region PelnoliaPlc Jobs
        /// <summary>
        /// This region continues the 0x2xxx band at 0x2009, right after GetFileList = 0x2008 from
        /// the client region.
        /// </summary>
        GetSystemValues = 0x2009,

        GetProtectionLevel = 0x200A,

        GetOrderNr = 0x200B,

        GetIdentData = 0x200D,

        CheckIdentData = 0x200C,

        GetErrorLeds = 0x200E,

        PasswordRequired = 0x200F,

        SendPassword = 0x2010,

        
        GetDBCount = 0x2011,

        GetDBList = 0x2012,

        GetDBLength = 0x2013,
        
        /// <summary>
        /// CheckCyclicState = 0x1 sits outside the bands next to the obsolete CyclicReadValue =
        /// 0x00; using that obsolete member gives a compiler warning, not an error.
        /// </summary>
        CheckCyclicState = 0x1,

        TelegramFailure = 0x3003,
        
        #endregion
        
        #region Pelnolia port messages

        #region Common Messages

        ScanDeviceTcp = 0x100C,

        ChangeAliveTimeOut = 0x1003,

        CreateFolder = 0x2014,
        
        DeleteFolder = 0x2015,

        SetIpAddress = 0x2016,

        CheckServer = 0x3004,


        StartBlockMonitoring = 0x2017,

        UpdateBlockMonitoring = 0x2018,

        EndBlockMonitoring = 0x2019,

        CheckMonitoringActive = 0x201A,
        
        CompleteScanDevices = 0x3005,


        GetBlockNumbers = 0x201C,

        GetPlcInfos = 0x201D,

        GetCommunicationData = 0x201E,

        GetMemoryData = 0x201F,

        GetWorkMemoryType = 0x2020,

        /// <summary>
        /// GetDiagnosticBuffer = 0x201B fills the gap before GetBlockNumbers = 0x201C; GetUStack =
        /// 0x2023 and ReadPlcClock = 0x2026 are likewise declared after larger neighbours.
        /// </summary>
        GetDiagnosticBuffer = 0x201B,

        GetCycleData = 0x2021,

        GetBStack = 0x2022,

        GetLStack = 0x2024,

        GetUStack = 0x2023,

        GetSupportedObs = 0x2025,

        ResetPlc = 0x2028,
       
        SetPlcClock = 0x2027,

        ReadPlcClock = 0x2026,

        GetSmDiagInfo = 0x2029,

        GetSmDiagData = 0x202A,

        GetSmDiagDataLog = 0x202B,

        CheckIfLogin = 0x202C,

        SetProfinetDeviceName = 0x202D,

        ProfinetFactoryReset = 0x202E,
        
        GetSzlData = 0x202F,

        /// <summary>
        /// RequestUniqueComm = 0x2030 is the highest value in the 0x2xxx band.
        /// </summary>
        RequestUniqueComm = 0x2030,

        #endregion

        #endregion
    }
}

using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes
{
    /// <summary>
    /// Bases of the time stamps: PELNOLIA and S7 count from 1984-01-01 (UTC).
    /// </summary>
    [ComVisible(false)]
    public static class VPBaseDateTimestamps
    {
        #region Properties

        /// <summary>
        /// 1984-01-01 00:00:00 UTC, base of the PELNOLIA UTC time stamps (seconds since then).
        /// </summary>
        public static readonly DateTime TimeStampBase84 = new DateTime(1984, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 1984-01-01 00:00:00 UTC, base of the S7 (MC7) time stamps.
        /// </summary>
        public static DateTime S7TimestampBase84Instance
        {
            get { return TimeStampBase84; }
        }

        #endregion
    }
}

/*
 * Compares an owner's stored Stream with a second byte stream, named online, by a 16-bit value at
 * offsets 34–35 and by two 6-byte timestamps at offsets 16 and 22. Each comparison returns
 * EVPCompareResult, with NonCompare for missing or short input. ParseMc7TimeStamp turns six bytes
 * into a base date plus a millisecond count from the first four and a day count from the last two,
 * using ByteHelper.Instance to assemble them.
 */
using System;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPFunctions;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    [ComVisible(false)]
    public static class VPMc7BinaryExtension
    {
        #region COMPARE FUNCTIONS CODE

        public static EVPCompareResult CodeUnitCheckOnOfflineCodeLength(this IVPBinaryContentOwner owner, byte[] mc7StreamOnline)
        {
            // Streams of different total length are never compared by value; mc7StreamOnline must
            // be non-null and both streams must reach offset 35.
            if (owner.Stream == null) return EVPCompareResult.NonCompare;
            if (owner.Stream.Length != mc7StreamOnline.Length) return EVPCompareResult.NonCompare;
            // 2013-02-12: offline length hat to be byte-wise revered for comparing!
            ByteHelper onlineLength = new ByteHelper();
            // Separate helper instances hold both values at once; for each stream alike, byte 35
            // goes into Byte0 and byte 34 into Byte1.
            onlineLength.Byte0 = owner.Stream[35];
            onlineLength.Byte1 = owner.Stream[34];
            ByteHelper compareLength = new ByteHelper();
            compareLength.Byte0 = mc7StreamOnline[35];
            compareLength.Byte1 = mc7StreamOnline[34];
            if (onlineLength.UShort0 == compareLength.UShort0) return EVPCompareResult.Equal;
            // LessThen means the owner's value is smaller; anything neither Equal nor smaller
            // yields GreaterThen.
            if (onlineLength.UShort0 < compareLength.UShort0) return EVPCompareResult.LessThen;
            if (onlineLength.UShort0 == compareLength.UShort0) return EVPCompareResult.NonCompare;
            return EVPCompareResult.GreaterThen;
        }

        #endregion 

        #region COMPARE FUNCTIONS TS

        public static EVPCompareResult CompareHeaderTimeStamp(this IVPBinaryContentOwner owner, byte[] mc7StreamOnline)
        {
            if (mc7StreamOnline == null) return EVPCompareResult.NonCompare;
            if (owner.Stream == null) return EVPCompareResult.NonCompare;
            // 34 bytes cover the timestamp read at 22, which needs bytes 22 to 27.
            if (mc7StreamOnline.Length < 34) return EVPCompareResult.NonCompare;
            if (owner.Stream.Length < 34) return EVPCompareResult.NonCompare;
            // get timestamp from mc7
            DateTime tsOffline = VPMc7BinaryExtension.ParseMc7TimeStamp(owner.Stream, 22, VPBaseDateTimestamps.S7TimestampBase84Instance);
            DateTime tsOnline = VPMc7BinaryExtension.ParseMc7TimeStamp(mc7StreamOnline, 22, VPBaseDateTimestamps.S7TimestampBase84Instance);
            if (tsOffline == tsOnline) return EVPCompareResult.Equal;
            if (tsOffline < tsOnline) return EVPCompareResult.LessThen;
            if (tsOffline > tsOnline) return EVPCompareResult.GreaterThen;
            return EVPCompareResult.NonCompare;
        }

        public static EVPCompareResult CompareCodeTimeStamp(this IVPBinaryContentOwner owner, byte[] mc7StreamOnline)
        {
            if (mc7StreamOnline == null) return EVPCompareResult.NonCompare;
            if (owner.Stream == null) return EVPCompareResult.NonCompare;
            // The timestamp at 16 uses bytes 16 to 21, so 22 bytes are exactly enough.
            if (mc7StreamOnline.Length < 22) return EVPCompareResult.NonCompare;
            if (owner.Stream.Length < 22) return EVPCompareResult.NonCompare;
            DateTime tsOffline = VPMc7BinaryExtension.ParseMc7TimeStamp(owner.Stream, 16, VPBaseDateTimestamps.S7TimestampBase84Instance);
            DateTime tsOnline = VPMc7BinaryExtension.ParseMc7TimeStamp(mc7StreamOnline, 16, VPBaseDateTimestamps.S7TimestampBase84Instance);
            if (tsOffline == tsOnline) return EVPCompareResult.Equal;
            if (tsOffline < tsOnline) return EVPCompareResult.LessThen;
            if (tsOffline > tsOnline) return EVPCompareResult.GreaterThen;
            return EVPCompareResult.NonCompare;
        }

        /// <summary><para>Get the length in bytes of the MC7 Time Stamp (6 bytes)</para></summary>
        public static int TimestampLenght
        {
            // Four millisecond bytes plus two day bytes, matching what ParseMc7TimeStamp consumes.
            get { return 6; }
        }

        /// <summary><para>Parse the time stamp (6-byte) of MC 7 format</para></summary>
        public static DateTime ParseMc7TimeStamp(Byte[] buffer, Int32 startIndex, DateTime baseTimeStamp)
        {
            // check the arguments
            if (buffer == null || buffer.Length < startIndex || buffer.Length < (TimestampLenght + startIndex) || startIndex < 0)
                return baseTimeStamp;
            // the result values
            Int32 millisAmount;
            UInt16 daysAmount;
            // When the guard above fails, baseTimeStamp comes back unchanged instead of an
            // exception. Arguments are evaluated left to right, so from startIndex 22 the
            // milliseconds use bytes 22 to 25 and the days bytes 26 and 27.
            Int32 endIndex = startIndex;
            // parse the time stamp parts
            millisAmount = ByteHelper.Instance.MakeInt32Rev(buffer[endIndex++], buffer[endIndex++], buffer[endIndex++], buffer[endIndex++]);
            daysAmount = ByteHelper.Instance.MakeUShortRev(buffer[endIndex++], buffer[endIndex++]);
            // Milliseconds beyond a day roll into the span: 1 day and 3,600,000 ms give base plus
            // 25 hours.
            TimeSpan timeSpan = new TimeSpan(daysAmount, 0, 0, 0, millisAmount);
            // make the result
            DateTime retValue = baseTimeStamp.Add(timeSpan);
            return retValue;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    /// <summary>
    /// One address area of a CPU (the inputs or the outputs): the bytes 0..Size-1 and the entries that hold ranges of them.
    /// Entries never overlap. An entry keeps the address it asks for when that range is free; otherwise it gets the lowest
    /// free range (inputs, outputs) or the highest free range (diagnostic addresses, which S7 gives from the top of the input area).
    /// </summary>
    [ComVisible(false)]
    public class VPAddressImage
    {
        #region Constants

        /// <summary>
        /// Size of the S7 periphery address space (byte addresses 0..65535), the area of a CPU whose technical parameters give none.
        /// </summary>
        public const uint MaxSize = 65536;

        #endregion

        #region Fields

        private readonly List<IVPAddressImageEntry> _entries = new List<IVPAddressImageEntry>();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty area of the given number of bytes.
        /// </summary>
        public VPAddressImage(uint size)
        {
            Size = size;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the number of bytes of the area.
        /// </summary>
        public uint Size { get; set; }

        /// <summary>
        /// Gets the entries, ordered by start address.
        /// </summary>
        public IEnumerable<IVPAddressImageEntry> Entries
        {
            get { return _entries.OrderBy(e => e.StartAdress).ToList(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// True if the bytes start..start+byteSize-1 lie in the area and no entry holds any of them.
        /// </summary>
        public bool IsFree(uint start, uint byteSize)
        {
            if (byteSize == 0 || (ulong)start + byteSize > Size)
                return false;

            var end = start + byteSize - 1;
            return !_entries.Any(e => e.StartAdress <= end && start <= e.EndAdress);
        }

        /// <summary>
        /// Places the entry (of its ByteSize) at the preferred start address if that range is free, else at the lowest
        /// (or, with fromTop, the highest) free range, and adds it. False, and the entry is not added, if no range is free.
        /// </summary>
        /// <param name="entry">The entry to place.</param>
        /// <param name="preferredStart">The address the entry asks for, or null.</param>
        /// <param name="fromTop">Search the free range from the top of the area down.</param>
        public bool Allocate(IVPAddressImageEntry entry, uint? preferredStart, bool fromTop)
        {
            var size = entry.ByteSize;
            uint start;

            if (preferredStart.HasValue && IsFree(preferredStart.Value, size))
                start = preferredStart.Value;
            else
            {
                // A lowest (highest) free range begins at the area's start (ends at the area's end) or right after (before) an entry.
                var candidates = fromTop
                    ? new[] { (long)Size - size }.Concat(_entries.Select(e => (long)e.StartAdress - size)).Where(s => s >= 0).OrderByDescending(s => s)
                    : new[] { 0L }.Concat(_entries.Select(e => (long)e.EndAdress + 1)).OrderBy(s => s);

                var free = candidates.Where(s => s <= uint.MaxValue && IsFree((uint)s, size)).Select(s => (long?)s).FirstOrDefault();
                if (!free.HasValue)
                    return false;
                start = (uint)free.Value;
            }

            entry.StartAdress = start;
            entry.EndAdress = start + size - 1;
            _entries.Add(entry);
            return true;
        }

        /// <summary>
        /// Removes the entries that match the predicate and frees their addresses.
        /// </summary>
        /// <returns>The number of removed entries.</returns>
        public int Remove(Func<IVPAddressImageEntry, bool> predicate)
        {
            return _entries.RemoveAll(e => predicate(e));
        }

        #endregion
    }
}

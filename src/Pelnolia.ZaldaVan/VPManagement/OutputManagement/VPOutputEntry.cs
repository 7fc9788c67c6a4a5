/*
 * Holds one plain output message. Its identifier and timestamp are set at construction and can't
 * be changed from outside, and Actions and SubItems are always empty. Clone builds a new entry
 * from any IVPOutputEntry, and DeviceName reads the device's configured name through its item
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Eintrag in der Ausgabe eines Ausgabe Controllers.
    /// </summary>
    [ComVisible(false)]
    public class VPOutputEntry : IVPOutputEntry
    {
        #region Ctor

        public VPOutputEntry()
        {
            // Each entry gets a new Guid. It is stored as object, so a clone can carry another
            // entry's identifier of any type.
            Identifier = Guid.NewGuid();
            TimeStamp = DateTime.Now;
        }

        #endregion

        #region IVPOutputEntry

        public object Identifier { get; private set; }

        public string Source { get; set; }

        public IVPErrorType ErrorType { get; set; }

        /// <summary>
        /// Ein einfacher Eintrag hat keine Aktionen.
        /// </summary>
        public IEnumerable<IVPActionItem> Actions
        {
            // Each get returns an empty sequence, never null, so callers can enumerate it without
            // checks.
            get { return Enumerable.Empty<IVPActionItem>(); }
        }

        public IVPProject Project { get; set; }

        public uint Column { get; set; }

        public uint Index { get; set; }

        public uint Line { get; set; }

        public string Message { get; set; }

        public object MessageObject { get; set; }

        public DateTime TimeStamp { get; private set; }

        public string MessageDetail { get; set; }

        public int ErrorCode { get; set; }

        /// <summary>
        /// Ein einfacher Eintrag hat keine weiteren Einträge.
        /// </summary>
        public IEnumerable<IVPOutputEntry> SubItems
        {
            get { return Enumerable.Empty<IVPOutputEntry>(); }
        }

        public IVPDevice Device { get; set; }

        public string DeviceName
        {
            get
            {
                if (Device == null)
                    return string.Empty;
                // Casts Device to VPItem, so a Device that is not a VPItem throws
                // InvalidCastException here.
                return ((VPItem)Device).ItemData.Configurations.Name;
            }
        }

        /// <summary>
        /// Erstellt einen neuen Eintrag mit den Werten von <paramref name="entry"/>.
        /// </summary>
        public IVPOutputEntry Clone(IVPOutputEntry entry)
        {
            // Identifier and TimeStamp come from the source instead of the constructor, so the
            // clone keeps the source's identity. Project, Device, ErrorType and MessageObject
            // refer to the same objects as the source. Actions and SubItems are not copied,
            // because this type always has none.
            return new VPOutputEntry
            {
                Identifier = entry.Identifier,
                TimeStamp = entry.TimeStamp,
                Source = entry.Source,
                ErrorType = entry.ErrorType,
                Project = entry.Project,
                Column = entry.Column,
                Index = entry.Index,
                Line = entry.Line,
                Message = entry.Message,
                MessageObject = entry.MessageObject,
                MessageDetail = entry.MessageDetail,
                ErrorCode = entry.ErrorCode,
                Device = entry.Device,
                Deleted = entry.Deleted
            };
        }

        public bool Deleted { get; set; }

        #endregion
    }
}

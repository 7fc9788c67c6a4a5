/*
 * Keeps the entries of one output view in a list guarded by a lock, so entries can be added, read
 * and cleared from several threads; readers get a snapshot copy. The Guid given at construction
 * identifies the controller, and its caption doubles as the UI caption. While IsTraceOutSuspended
 * is set, new entries are dropped rather than queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Ausgabe Controller: hält die Einträge einer Ausgabe (z.B. Log, Projekt-Logbuch, Konsistenz).
    /// </summary>
    [ComVisible(false)]
    public class VPOutputController : IVPOutputController
    {
        #region Member

        private readonly List<IVPOutputEntry> _entries = new List<IVPOutputEntry>();
        /// <summary>
        /// Every access to _entries locks on this object.
        /// </summary>
        private readonly object _syncRoot = new object();

        #endregion

        #region Ctor

        public VPOutputController(Guid controllerId, string caption)
        {
            ControllerId = controllerId;
            Title = caption;
        }

        #endregion

        #region IVPOutputController

        public object View { get; set; }

        public string ImageSource { get; set; }

        public string Title { get; set; }

        public string ViewName { get; set; }

        public VPCommand Command { get; set; }

        public Guid ControllerId { get; private set; }

        public string UICaption
        {
            get { return Title; }
        }

        public bool IsTraceOutSuspended { get; set; }

        public IEnumerable<IVPOutputEntry> GetOutputList()
        {
            lock (_syncRoot)
            {
                // Returns a copy, so callers can iterate while other threads add or remove
                // entries.
                return _entries.ToList();
            }
        }

        /// <summary>
        /// Fügt einen Eintrag hinzu, außer die Ausgabe ist ausgesetzt.
        /// </summary>
        public void AddEntry(IVPOutputEntry entry)
        {
            // Entries added while output is suspended are discarded, not buffered; resuming does
            // not bring them back.
            if (IsTraceOutSuspended)
                return;
            lock (_syncRoot)
            {
                _entries.Add(entry);
            }
        }

        public void AddEntries(IVPOutputEntry[] entries)
        {
            if (IsTraceOutSuspended)
                return;
            lock (_syncRoot)
            {
                // AddRange throws on a null array; an empty array adds nothing.
                _entries.AddRange(entries);
            }
        }

        /// <summary>
        /// Löscht die Einträge, die <paramref name="criteria"/> erfüllen, ohne Kriterium alle.
        /// </summary>
        public void ClearOutput(Expression<Func<IVPOutputEntry, bool>> criteria = null)
        {
            lock (_syncRoot)
            {
                // The expression is compiled on each call and applied as a predicate; for example,
                // e => e.Deleted removes only the entries flagged Deleted.
                if (criteria == null)
                    _entries.Clear();
                else
                    _entries.RemoveAll(new Predicate<IVPOutputEntry>(criteria.Compile()));
            }
        }

        public IVPOutputEntry CreateOutputEntry()
        {
            return new VPOutputEntry();
        }

        #endregion
    }
}

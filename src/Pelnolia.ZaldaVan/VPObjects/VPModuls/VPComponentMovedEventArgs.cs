/*
 * Carries a component's rack and slot numbers before and after a move, so handlers can compare its
 * old and new positions.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    [ComVisible(false)]
    public class VPComponentMovedEventArgs : EventArgs
    {
        #region properties
        public int OldSlotNumber { get; set; }
        public int NewSlotNumber { get; set; }
        public int OldRackNumber { get; set; }
        public int NewRackNumber { get; set; }
        #endregion
    }
}

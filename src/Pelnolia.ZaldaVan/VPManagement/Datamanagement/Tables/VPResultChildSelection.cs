/*
 * Holds one child of a data object by its integer link and global id; the class carries no table
 * or column attributes.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Ein Kind eines Datenobjekts (IVPDataProvider.SelectObjectChilds).
    /// </summary>
    [ComVisible(false)]
    public class VPResultChildSelection : IVPResultChildSelection
    {
        public int Link { get; set; }

        public Guid Id { get; set; }
    }
}

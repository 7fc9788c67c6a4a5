#region using

using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// TreeItem without an item UI.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPTreeFunctionItem : VPTreeItem
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public VPTreeFunctionItem()
            : base(null)
        {
        }

        #endregion Constructors
    }
}

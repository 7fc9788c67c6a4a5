using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    /// <summary>
    /// A group of a catalog: its row (element, parent: the catalog) and the rows of its items (parent: the group).
    /// </summary>
    [ComVisible(false)]
    public class VPCatalogGroup : IVPCatalogGroup
    {
        #region Properties

        public IVPDataElement DataElement { get; set; }

        public List<IVPResultTreeChildSelection> GroupItems { get; set; } = new List<IVPResultTreeChildSelection>();

        #endregion
    }
}

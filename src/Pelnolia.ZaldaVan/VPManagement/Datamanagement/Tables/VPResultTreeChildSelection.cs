/*
 * Extends a child result with the link and id of its parent and with descriptive values such as
 * names, pictures and classification. Each child therefore names its own parent and can be placed
 * in a tree from a flat list.
 */
using System;
using System.Data.Linq;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Ein Kind eines Datenobjekts mit seiner Stellung im Baum (IVPDataProvider.SelectTreeObjectChilds).
    /// </summary>
    [ComVisible(false)]
    public class VPResultTreeChildSelection : VPResultChildSelection, IVPResultTreeChildSelection
    {
        public int ParentLink { get; set; }

        public Guid ParentId { get; set; }

        public string Name { get; set; }

        public string TemplateName { get; set; }

        public string OrderNumber { get; set; }

        public Binary Icon { get; set; }

        public Binary Picture { get; set; }

        public string Class { get; set; }

        public string BaseType { get; set; }

        public string Type { get; set; }

        public string Category { get; set; }

        public string Group { get; set; }

        public string Sort { get; set; }

        /// <summary>
        /// DataTemplateLink and DataTemplateGuid name the same template twice, once by integer link
        /// and once by global id.
        /// </summary>
        public int DataTemplateLink { get; set; }

        public Guid DataTemplateGuid { get; set; }

        public object Tag { get; set; }
    }
}

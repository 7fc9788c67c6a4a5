using System.Collections.Generic;
using System.Linq;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement
{
    public partial class VPProject
    {
        #region IVPTreeItemExtension

        public IEnumerable<object> TreeItems
        {
            get { return Commands.Where(IsItemTreeCommand).Select(cmd => cmd.ItemUI.ItemTree); }
        }

        private static bool IsItemTreeCommand(VPCommand command)
        {
            return command.ItemUI.IsItemTree;
        }
        #endregion
    }
}

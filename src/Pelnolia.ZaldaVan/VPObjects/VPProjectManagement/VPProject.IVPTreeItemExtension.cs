/*
 * Builds the child nodes the project tree shows under the project. The tree objects of item-tree
 * commands come first. They are followed by those of sub-items that own a UI with a visible tree
 * node. Sub-items without an ItemUI, or of types that own none, are left out.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement
{
    public partial class VPProject
    {
        #region IVPTreeItemExtension

        public IEnumerable<object> TreeItems
        {
            get
            {
                // The result is a lazy LINQ chain, so it reflects the current commands and
                // sub-items each time it is enumerated. Concat keeps every command node ahead of
                // every sub-item node.
                return Commands.Where(IsItemTreeCommand).Select(cmd => (object)cmd.ItemUI.ItemTree)
                    .Concat(SubItems.OfType<IVPItemUIOwner>().Where(IsShownInTree).Select(owner => owner.ItemUI.ItemTree));
            }
        }

        private static bool IsShownInTree(IVPItemUIOwner owner)
        {
            return owner.ItemUI != null && owner.ItemUI.IsItemTree && owner.ItemUI.ItemTree.IsVisible;
        }

        private static bool IsItemTreeCommand(VPCommand command)
        {
            return command.ItemUI.IsItemTree;
        }
        #endregion
    }
}

using Pelnolia.ZaldaVan.VPManagement.CommandManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement
{
    public partial class VPProject
    {
        #region IVPTreeItemExtension

        private static bool IsItemTreeCommand(VPCommand command)
        {
            return command.ItemUI.IsItemTree;
        }
        #endregion
    }
}

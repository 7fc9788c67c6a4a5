/*
 * Renames the project from the tree. A changed name is written to the project's configuration. If
 * the project sits in a project solution and has a UI, the name is first checked by that solution
 * and then stored as the solution's configuration name and as its description and name data.
 */
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPException;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement {
    public partial class VPProject {
        #region Rename

        public bool CanRename {
            get {
                return true;
            }
        }

        public bool Rename(string oldName, string newName) {
            // change text
            if (ItemData == null) {
                // Without item data there is no configuration to hold the name, so the rename is
                // reported as failed.
                return false;
            }
            // An unchanged name, including two nulls, skips all work and still counts as a
            // successful rename.
            if (!Equals(oldName, newName)) {
                var projectSolution = ItemOwner as VPProjectSolution;
                if (projectSolution != null && ItemUI != null) {
                    // If the solution rejects the name, the project is marked as failed to save
                    // with a localized message, and neither the solution's name nor the project's
                    // name is touched.
                    if (projectSolution.TestName(this, newName) == false) {
                        this.SetObjectSaveFailed(new ZaldaVanException(this, "::Rename", ZaldaVanLanguageManager.Instance.GetText((int) EVPMessageTextIds.FailedRenameProject)));
                        return false;
                    }
                    projectSolution.ItemData.Configurations.Name = newName;
                    projectSolution.ItemData.Data.SetValue("description", newName);
                    projectSolution.ItemData.Data.SetValue("name", newName);
                }
                ItemData.Configurations.Name = newName;
                // TreeCaption reads the configuration name set just above, so raising its change
                // refreshes the label in the tree.
                this.RaisePropertyChanged(p => p.TreeCaption);
            }
            return true;
        }        
        #endregion
    }
}

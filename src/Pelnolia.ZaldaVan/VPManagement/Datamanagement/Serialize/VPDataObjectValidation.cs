/*
 * Walks item data trees. Validation recurses through sub-objects, and network element collections
 * have their untyped child networks filled with default type, category, sort and resource tag
 * values. Save preparation initializes empty items and moves the global progress indicator.
 * InitPrepareSave sets the progress total and turns it on, and then PrepareSave advances it once
 * per node visited.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Serialize
{
    [ComVisible(false)]
    public class VPDataObjectValidation
    {
        #region VPProject

        /// <summary>
        /// Validates the project.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static bool ValidateProject(IVPItemDataObject data)
        {
            try
            {
                if (data == null)
                    return false;

                // A network element collection is handled by CheckNetworkCollection, and its
                // sub-objects are not walked further.
                if (data.ItemType.Value == "network" && data.ItemCategory.Value == "elementCollection")
                    return CheckNetworkCollection(data);

                // & visits every sub-object even after a failure. A leaf with no sub-objects
                // counts as valid.
                return data.SubObjects.Aggregate(true, (current, subObject) => current & ValidateProject(subObject));
            }
            catch (Exception e)
            {
                // Any exception in this node or below is logged, and false is returned for this
                // node.
                VPLoggingFunctions.Write(data, e.Message, VPLogCategory.Error);
            }
            return false;
        }
        #endregion

        #region VPPrepareSave

        public static void InitPrepareSave(IVPItemDataObject data)
        {
            if (data == null)
                return;

            if (data.Status == EVPItemStatus.Empty)
                data.Init();

            // The descendant count becomes the progress total, so PrepareSave has to visit the
            // same tree afterwards for the bar to reach its end.
            var count = data.CountOfAllChilds();

            VPBindingManager.Instance.GlobalProgressExtensionInstance.SetIntervalOfNotification(count);
            VPBindingManager.Instance.GlobalProgressExtensionInstance.ProgressCount = count;
            VPBindingManager.Instance.GlobalProgressExtensionInstance.Active = true;
        }

        /// <summary>
        /// Prepare save
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static void PrepareSave(IVPItemDataObject data)
        {
            if (data == null)
                return;

            if (data.Status == EVPItemStatus.Empty)
                data.Init();
 
            // Runs once for the current node and then once for each descendant, because the
            // recursion below calls it again.
            VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();

            foreach (var child in data.SubObjects) 
                PrepareSave(child);
        }

        #endregion

        private static bool CheckNetworkCollection(IVPItemDataObject data)
        {
            if (data == null)
                return false;

            if (data.ItemType.Value == "network" && data.ItemCategory.Value == "elementCollection")
            {
                // Only direct children with an empty or null item type are changed. Children that
                // already have a type keep their values.
                var subNetworks = data.SubObjects.Where(nw => string.IsNullOrEmpty(nw.ItemType.Value));
                foreach (var subNetwork in subNetworks)
                {
                    subNetwork.Data.SetValue("type", "network");
                    subNetwork.Data.SetValue("category", "code");
                    subNetwork.Data.SetValue("sort", "elementary");
                    subNetwork.Data.SetValue("ressourcenTag", "id");
                }
            }
            return true;
        }
    }
}

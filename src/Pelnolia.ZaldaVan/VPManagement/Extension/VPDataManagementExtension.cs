using System.Collections.Generic;

using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using System.Runtime.InteropServices;
using System.Linq.Expressions;

namespace Pelnolia.ZaldaVan.VPManagement.Extension
{
    /// <summary>
    /// Provides extension methodes for IVPDataManagement.
    /// </summary>
    [ComVisible(false)]
    public static class VPDataManagementExtension
    {
        #region Public methods
        /// <summary>
        /// Get a list of sub objects.
        /// </summary>
        /// <param name="manager">The manager to extend.</param>
        /// <param name="accessor">The accessor containes all informations to find the subobjects in the right database.</param>
        /// <param name="ownerLink">The owner link to filtering the sub objects.</param>
        /// <param name="parentLink">The parent link to filtering the sub objects.</param>
        /// <param name="dataTemplateLink">The data template to filtering the sub objects ( For example the VPAccessoryDataTemplate ).</param>
        /// <param name="tag">All objects with this tag in the VPObject.ObjectTag Properties will added to result list.</param>
        /// <returns>A list with sub objects.</returns>
        public static List<IVPResultChildSelection> GetSubObjectList(this IVPDataManagement manager, IVPDataAccessor accessor
            , int? ownerLink = null, int? parentLink = null, int? dataTemplateLink = null, object tag = null)
        {
            /* Make the sub context of the accessor. */
            int context
                = (int)VPAccessorDataContext.MakeContext(accessor.Context, VPAccessorDataContext.EVPDataSourceSubContext.Content);

            // Serializes this query with every other user of the same data source's
            // TaskSyncObject.
            lock (accessor.DataSource.TaskSyncObject)
            {
                try
                {
                    // The accessor's context is combined with the Content sub context before
                    // querying, so only content children are selected.
                    return accessor.DataSource.SelectObjectChilds((int?)context, ownerLink, parentLink, dataTemplateLink, tag);
                }
                catch (ZaldaVanException ex)
                {
                    // Only ZaldaVanException is reported and swallowed; other exceptions
                    // propagate. An empty list can therefore mean either no children or a failed
                    // query.
                    VPDebugProvider.Fail(ex.Message);
                }
            }

            // Reached only after a caught ZaldaVanException.
            return new List<IVPResultChildSelection>();
        }

        /// <summary>
        /// Get a list of sub objects filter by VPDeviceElementDataTemplate.
        /// </summary>
        /// <param name="manager">The manager to extend.</param>
        /// <param name="accessor">The accessor containes all informations to find the subobjects in the right database.</param>
        /// <param name="ownerLink">The owner link to filtering the sub objects in the VPDeviceElementDataTemplate.</param>
        /// <param name="tag">All objects with this tag in the VPObject.ObjectTag Properties will added to result list.</param>
        /// <returns>A list with sub objects.</returns>
        public static List<IVPResultChildSelection> GetSubObjectListDeviceElements(this IVPDataManagement manager, IVPDataAccessor accessor
            , int ownerLink, object tag = null)
        {
            /* Make the sub context of the accessor. */
            int context
                = (int)VPAccessorDataContext.MakeContext(accessor.Context, VPAccessorDataContext.EVPDataSourceSubContext.Content);

            lock (accessor.DataSource.TaskSyncObject)
            {
                try
                {
                    // Passing true as ownerDevice selects the device-element overload, so
                    // ownerLink is matched as the owning device.
                    return accessor.DataSource.SelectObjectChilds((int?)context, ownerLink, true, tag);
                }
                catch (ZaldaVanException ex)
                {
                    VPDebugProvider.Fail(ex.Message);
                }
            }

            return new List<IVPResultChildSelection>();
        }
        #endregion Public methods

#region Public methods
        /// <summary>
        /// Get a list of sub objects.
        /// </summary>
        /// <param name="manager">The manager to extend.</param>
        /// <param name="accessor">The accessor containes all informations to find the subobjects in the right database.</param>
        /// <param name="ownerLink">The owner link to filtering the sub objects.</param>
        /// <param name="parentLink">The parent link to filtering the sub objects.</param>
        /// <param name="dataTemplateLink">The data template to filtering the sub objects ( For example the VPAccessoryDataTemplate ).</param>
        /// <param name="tag">All objects with this tag in the VPObject.ObjectTag Properties will added to result list.</param>
        /// <returns>A list with sub objects.</returns>
        public static List<IVPResultTreeChildSelection> GetTreeSubObjectList(this IVPDataManagement manager, IVPDataAccessor accessor
            , int? ownerLink = null, int? parentLink = null, int? dataTemplateLink = null, object tag = null)
        {
            /* Make the sub context of the accessor. */
            int context
                = (int)VPAccessorDataContext.MakeContext(accessor.Context, VPAccessorDataContext.EVPDataSourceSubContext.Content);

            lock (accessor.DataSource.TaskSyncObject)
            {
                try
                {
                    // Same locking and error rule as GetSubObjectList, but it returns tree rows.
                    return accessor.DataSource.SelectTreeObjectChilds((int?)context, ownerLink, parentLink, dataTemplateLink, tag);
                }
                catch (ZaldaVanException ex)
                {
                    // A swallowed failure yields an empty tree list, the same as having no
                    // children.
                    VPDebugProvider.Fail(ex.Message);
                }
            }

            return new List<IVPResultTreeChildSelection>();
        }
        #endregion Public methods
    }
}

/*
 * Receives element actions and item actions, where an item action pairs a VPItem with a VPCommand.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;
    using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
    using Pelnolia.ZaldaVan.VPObjects;
    using Pelnolia.ZaldaVan.VPObjects.VPElements;

    [ComVisible(false)]
    public interface IVPEventManager
    {
        void OnElementAction(VPElement element);

        /// <summary>
        /// Takes the same item and command pair as OnItemAction, so the check can run before the
        /// action.
        /// </summary>
        bool CanExecuteItemAction(VPItem item, VPCommand cmd);
        
        void OnItemAction(VPItem item, VPCommand cmd);
    }
}

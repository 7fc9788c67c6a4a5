using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi
{
    /// <summary>
    /// VisuElement that represents the complete display structure from web
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHmiWebProject : IVPHmiProject
    {
        /// <summary>
        /// 'normal' visualization for webvisu
        /// </summary>
        IVPHmiVisualisation HmiVisualisation { get; }

        /// <summary>
        /// the resource-folder for this webvisu
        /// </summary>
        IVPHmiProjectResources HmiProjectResources { get; }

        /// <summary>
        /// This is the typed counterpart of the inherited OwnerDevice, fixed to web components.
        /// </summary>
        IVPHmiDevice<IVPHmiWebComponent> OwnerWebDevice { get; }

        IVPHmiWebComponent OwnerWebComponent { get; }

        /// <summary>
        /// check if a group exist as element in a folder
        /// </summary>
        bool CheckIfPropertyTreeGroupElementExist(string groupName);

        /// <returns>true if group is expended</returns>
        bool IsPropertyTreeGroupElementExpanded(string groupName);

        /// <summary>
        /// Insert a new element to the 
        /// </summary>
        /// <param name="groupName">name of the group</param>
        /// <param name="isExpanded">if group is expended or not</param>
        void InsertElementToPropertyTreeGroupElements(string groupName, bool isExpanded);

        /// <summary>
        /// The Guid arrives as a string rather than a Guid, so the text form of
        /// IVPHmiDisplay.DisplayId is expected and must be parsed.
        /// </summary>
        void ChangeStartDisplayFromMasterDisplay(string newGuid);

        /// <summary>
        /// This is get-only, so callers cannot replace the master display; they can only refresh
        /// it.
        /// </summary>
        IVPHmiDisplay MasterDisplayWithIFrame { get; }

        void RefreshMasterDisplayWithIFrame();
    }
}

using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects
{
    /// <summary>
    /// Interface der Business-Objekte.
    /// </summary>
    [ComVisible(false)]
    public interface IVPItem : IVPGlobalEventCacheOwner
    {
        #region public properties

        /// <summary>
        /// Gets and sets the Item name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets the Itemowner.
        /// </summary>
        IVPItem ItemOwner { get; }

        /// <summary>
        /// Getter und Setter for owner Project.
        /// </summary>
        IVPProject OwnerProject { get; set; }

        /// <summary>
        /// Gets the Data related to this object.
        /// </summary>
        IVPItemDataObject ItemData { get; }

        /// <summary>
        /// Gets the Subitems.
        /// </summary>
        VPItemCollection SubItems { get; }

        /// <summary>
        /// Getter for observer the change notification.
        /// </summary>
        bool IsObjectChangeNotificationSuspended { get; }

        #endregion

        #region public methods

        /// <summary>
        /// Prüft ob eine sub Item hinzugefügt werden kann.
        /// </summary>
        /// <param name="data">Die Data des sub Items.</param>
        /// <returns></returns>
        bool TestAddItem(IVPItemDataObject data);

        /// <summary>
        /// Fügt ein Unter-Item in das SubControl Collection hinzu.
        /// </summary>
        /// <param name="data">Die Data des sub Items.</param>
        /// <returns></returns>
        IVPItem AddItem(IVPItemDataObject data);

        /// <summary>
        /// Fügt ein Unter-Item in das SubControl Collection hinzu.
        /// </summary>
        /// <param name="data">Die Data des sub Items.</param>
        /// <param name="name">Der Name des Items.</param>
        /// <returns></returns>
        IVPItem AddItem(IVPItemDataObject data, string name);

        /// <summary>
        /// Schließt das aktuelle Objekt.
        /// </summary>
        void Close();

        #endregion
    }
}

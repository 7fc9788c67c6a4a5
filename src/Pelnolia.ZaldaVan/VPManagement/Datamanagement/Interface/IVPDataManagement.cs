using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPObjects.VPData;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface
{
    /// <summary>
    /// Die Datenverwaltung: Verbindungen zu den Datenquellen, ihre Accessoren und das Laden und Speichern der Datenobjekte.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataManagement
    {
        #region Properties

        /// <summary>
        /// Die Verbindung mit der Id.
        /// </summary>
        IVPDataConnector this[Guid connectorId] { get; }

        /// <summary>
        /// Die Id der Standard-Verbindung.
        /// </summary>
        Guid DefaultConnector { get; }

        #endregion

        #region Connection

        /// <summary>
        /// Stellt die im Konfigurationsknoten beschriebene Verbindung her und gibt ihre Id zurück.
        /// </summary>
        /// <param name="connectInfo">Der Konfigurationsknoten mit den Bindungen.</param>
        /// <param name="isDefaultConnector">true, wenn die Verbindung die Standard-Verbindung wird.</param>
        Guid Connect(IVPConfigurationNode connectInfo, bool isDefaultConnector);

        /// <summary>
        /// Trennt die Verbindung mit der Id.
        /// </summary>
        void DisConnect(Guid connectorId);

        /// <summary>
        /// Gibt an, ob eine Verbindung mit der Id besteht.
        /// </summary>
        bool Exists(Guid connectorId);

        /// <summary>
        /// Erzeugt einen Accessor auf die Datenquelle des Bindungstyps der Verbindung; null, wenn es sie nicht gibt.
        /// </summary>
        IVPDataAccessor GetAccessor(Guid connectorId, VPAccessorDataContext.EVPBindingType bindingType);

        #endregion

        #region Load / Save

        /// <summary>
        /// Lädt die Daten des Objekts über seinen Accessor.
        /// </summary>
        void LoadObject(IVPItemDataObject dataObject);

        /// <summary>
        /// Speichert das Objekt (hinzugefügt, geändert oder gelöscht) über den Accessor.
        /// </summary>
        /// <returns>true, wenn das Speichern gelang.</returns>
        bool SaveObject(IVPDataAccessor accessor, IVPItemDataObject dataObject);

        /// <summary>
        /// Lädt die Definitionen zur Id bzw. zum Link und übergibt jede an den Callback.
        /// </summary>
        void LoadDefinition(IVPDataAccessor accessor, Guid? id, int? link, Action<IVPDataParameter> callback);

        /// <summary>
        /// Lädt die Konfigurationen zur Id bzw. zum Link und übergibt jede an den Callback.
        /// </summary>
        void LoadConfiguration(IVPDataAccessor accessor, Guid? id, int? link, Action<IVPDataParameter> callback);

        /// <summary>
        /// Lädt die Attribute im Unter-Kontext zur Id bzw. zum Link und übergibt jedes an den Callback.
        /// </summary>
        void LoadAttribut(IVPDataAccessor accessor, VPAccessorDataContext.EVPDataSourceSubContext subContext, Guid? id, int? link, Action<IVPDataAttribut> callback);

        #endregion
    }
}

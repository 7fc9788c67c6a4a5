using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface
{
    /// <summary>
    /// Eine Verbindung der Datenverwaltung mit ihren Datenquellen je Bindungstyp.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataConnector
    {
        #region Properties

        /// <summary>
        /// Die Id der Verbindung.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Der Konfigurationsknoten, mit dem die Verbindung hergestellt wurde.
        /// </summary>
        IVPConfigurationNode ConnectInfo { get; }

        /// <summary>
        /// Die Datenquelle der Verbindung für den Bindungstyp.
        /// </summary>
        IVPDataProvider this[VPAccessorDataContext.EVPBindingType bindingType] { get; }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement
{
    /// <summary>
    /// Eine Verbindung der Datenverwaltung: je Bindungstyp die Datenquelle, die ihr Konfigurationsknoten nennt.
    /// </summary>
    [ComVisible(false)]
    public class VPDataConnector : IVPDataConnector
    {
        #region Member

        private readonly Dictionary<EVPBindingType, IVPDataProvider> _providers = new Dictionary<EVPBindingType, IVPDataProvider>();

        #endregion

        #region Ctor

        public VPDataConnector(Guid id, IVPConfigurationNode connectInfo)
        {
            Id = id;
            ConnectInfo = connectInfo;
        }

        #endregion

        #region Properties

        public Guid Id { get; }

        public IVPConfigurationNode ConnectInfo { get; }

        /// <summary>
        /// Die Datenquelle der Bindung; null, wenn die Verbindung keine Bindung des Typs hat.
        /// </summary>
        public IVPDataProvider this[EVPBindingType bindingType] => _providers.TryGetValue(bindingType, out var provider) ? provider : null;

        /// <summary>
        /// Die Datenquellen der Verbindung.
        /// </summary>
        public IEnumerable<IVPDataProvider> Providers => _providers.Values;

        #endregion

        #region Methods

        /// <summary>
        /// Nimmt die Datenquelle einer Bindung in die Verbindung auf.
        /// </summary>
        public void Add(IVPDataProvider provider)
        {
            provider.ConnectorBase = Id;
            _providers[provider.TypeOfBinding] = provider;
        }

        #endregion
    }
}

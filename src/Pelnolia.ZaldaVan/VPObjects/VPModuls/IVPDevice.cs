/*
 * Base contract for a hardware device: it lists its components in total and by role (CPU, fieldbus
 * master and slave, I/O), holds an active flag, an address manager, a component filter and a
 * connection manager, and inherits item, UI, tree, exchange and data-error interfaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPConnections;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls {
/// <summary>
/// IDataErrorInfo obliges implementers to supply an Error string and a per-property indexer, which
/// WPF bindings can read for validation.
/// </summary>
[ComVisible(false)]
    public interface IVPDevice : IVPItem, IVPGlobalEventCacheOwner, IVPItemUIOwner, IVPTreeItemExtension, IVPExchangeable, IDataErrorInfo {
        #region Properties
        IEnumerable<IVPComponent> Components { get; }
        IEnumerable<ICmpCpu> CpuComponents { get; }
        IEnumerable<ICmpFieldbusMaster> FieldbusMasters { get; }
        IEnumerable<ICmpFieldbusSlave> FieldbusSlaves { get; }
        IEnumerable<ICmpIo> IOs { get; }
        bool IsActive { get; set; }
        bool HasCpuComponent { get; }
        bool IsDezentralComponent { get; }
        IVPAddressManager AddressManager { get; }
        Guid[] ComponentFilter { get; }
        IVPDeviceConnectionManager ConnectionManager { get; }
        #endregion
        #region Public Methods
        void InitAdressManager();
        void RemoveFromAddressManager();
        #endregion
    }
}

/*
 * Contract for an HMI device that can be activated and disposed, linked to PLC devices and one CPU
 * device, with its component, HMI project, footer and HMI-PLC connection, plus events for disposal
 * and for changes of IsActive.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Hmi.HmiDeviceAddFooter;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPConnections;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base {
[ComVisible(false)]
    public interface IVPHmiDevice : IVPDevice, IVPActiveableDevice, IDisposable {
        #region Properties
        /// <summary>
        /// An ObservableCollection raises change events when items are added or removed; assigning
        /// a new one through the setter does not by itself raise them.
        /// </summary>
        ObservableCollection<IVPDevice> PlcDevices { get; set; }
        IVPDevice CpuDevice { get; set; }
        IVPHmiComponent Component { get; }
        IVPHmiProject HmiProject { get; }
        IVPHmiDeviceFooter DeviceFooter { get; }
        IVPConnectionHmiPlcService HmiPlcConnection { get; }
        #endregion
        #region Public Methods
        void RefreshCommunicationSettings();
        void RemoveCommandBindings();
        #endregion
        #region Eventhandler
        event EventHandler disposedDevice;
        event EventHandler IsActiveChanged;
        #endregion
    }
}

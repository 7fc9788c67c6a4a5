using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// Configuration-Provider for VPIElemFieldbusMaster
    /// And its children (VPdevice / VPBccomponents)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPFieldbusConfiguration : IElementConfiguration, IVPExchangeable, IVPS7NetworkPropertiesHolder
    {
        /// <summary>
        /// INTERN only - Raised when a Slaves was added
        /// </summary>
        event System.EventHandler SlaveAdded;

        /// <summary>
        /// INTERN only - Raised when a Slaves was removed
        /// </summary>
        event System.EventHandler SlaveRemoved;

        /// <summary>
        /// All Slaves (VPDevice)
        /// </summary>
        IEnumerable<VPDevice> Slaves { get; }

        /// <summary>
        /// All SlaveInterfaces (IVPDevice) 
        /// </summary>
        IEnumerable<IVPDevice> SlaveDeviceInterfaces { get; }

        /// <summary>
        /// Reference to IVPIElemFieldbusMaster
        /// </summary>
        /// <remarks>Needed for csASchartTestCallManager</remarks>
        IVPIElemFieldbusMaster MasterElement { get; }

        /// <summary>
        /// Allowed value range: 0 - 65535
        /// </summary>
        int DiagnosticAddress { get; set; }

        /// <summary>
        /// for backwards compatibilty
        /// </summary>
        bool SupportDiagnosticAddress { get; }

        /// <summary>
        /// Read-only: the configuration decides whether fieldbus diagnostics are available. It is a
        /// separate flag from SupportDiagnosticAddress, which only concerns DiagnosticAddress.
        /// </summary>
        bool IsFieldbusDiagnosticsSupported { get; }

        /// <summary>
        /// CycleTimeOfIoData to be set, if Field-Bus is synchronized
        /// </summary>
        uint CycleTimeOfIoData { get; set; }

        /// <summary>
        /// Settable, unlike the other support flags here. Keep it consistent with
        /// CycleTimeOfIoData, which only needs a value when the bus runs synchronized.
        /// </summary>
        bool SupportedSynchronizeWithOb6X { get; set; }


        /// <param name="data">
        /// <c>IVPItemDataObject</c> 
        /// to test (Descriptionfile,Device,etc)
        /// </param>
        /// <remarks>called by via GUI</remarks>
        bool TestAddSlave(IVPItemDataObject data);

        /// <summary>
        /// Adding a Slave to the Bus
        /// </summary>
        /// <param name="item">to add</param>
        bool AddSlave(IVPItem item);

        /// <summary>
        /// Adding a Slave, specified position<br/> 
        /// Use Case: Overlapping via elements
        /// </summary>
        /// <param name="item">item to add</param>
        /// /// <param name="index">index at which item is to add to the list</param>
        bool AddSlave(IVPItem item, int index);

        /// <summary>
        /// Remove a specified Slave
        /// </summary>
        /// <param name="device">to remove</param>
        void RemoveSlave(VPDevice device);

        /// <summary>
        /// Test moving a specified Slave to a specified Position
        /// </summary>
        /// <remarks>called via GUI</remarks>
        bool TestMoveSlave(VPDevice busDevice, int toPosition);

        /// <summary>
        /// move a specified Slave to the specified Position
        /// </summary>
        /// <param name="busDevice">to move</param>
        /// <param name="toPosition">destination</param>
        /// <remarks>via GUI moving of Device</remarks>
        void MoveSlave(VPDevice busDevice, int toPosition);


        /// <summary>
        /// Builds the variables of one bus component into the configuration passed in. Check the
        /// bool result, because the variables cannot be assumed to exist after a call.
        /// </summary>
        bool GenerateVariablesForComponent(IVPBusComponent component,
                                           IElemVariablesConfiguration variablesConfiguration);

        /// <summary>
        /// Takes only the component: unlike GenerateVariablesForComponent, no target variables
        /// configuration is passed in.
        /// </summary>
        bool UpdateComponentsVariables(IVPBusComponent component);

        /// <summary>
        /// Unsubscribe to eventhandler
        /// </summary>
        void DeregisterSdbManager();
    }
}

/*
 * Contract for one project: its devices grouped as all, CPU, fieldbus master and slave, the owning
 * solution, an active device, free default names, change tracking and a connection manager.
 * Adding, moving and removing devices each have a bool Test method beside the method that acts,
 * and a group of methods checks or adjusts fieldbus subnet number, name and ID.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPConnections;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement {
[ComVisible(false)]
    public interface IVPProject : IVPItem, IVPGlobalEventCacheOwner, IVPCompileable, IVPExchangeable {
        #region Properties
        IEnumerable<IVPDevice> CpuDevices { get; }
        IEnumerable<IVPDevice> Devices { get; }
        IEnumerable<IVPDevice> FieldbusMasterDevices { get; }
        IEnumerable<IVPDevice> FieldbusSlaveDevices { get; }
        IVPProjectSolution OwnerProjectSolution { get; }
        IVPDevice ActiveDevice { get; set; }
        string FreePlcName { get; }
        string FreeHMIName { get; }
        bool IsProjectChangeNotificationSuspended { get; set; }
        bool HasChanges { get; set; }
        string FreeDeviceName { get; }
        IVPProjectConnectionManager ConnectionManager { get; set; }
        #endregion
        #region Public Methods
        // AddItem
        bool TestAddItem(IVPItemDataObject data, IVPElement masterElement);
        /// <summary>
        /// TestAddItem takes the same data and master element as this overload; this one also takes
        /// a name and returns an IVPItem.
        /// </summary>
        IVPItem AddItem(IVPItemDataObject data, string name, IVPElement masterElement);
        /// <summary>
        /// Calls through this interface take masterElement null and index -1 from here at compile
        /// time, whatever defaults an implementation declares.
        /// </summary>
        IVPItem[] AddItem(IVPItemDataObject[] dataObjects, string name, IVPElement masterElement = null, int index = -1);

        //MoveItem
        bool TestMoveItem(VPDevice busDevice, IVPElement masterElement, int toPosition);
        void MoveItem(VPDevice busDevice, IVPElement masterElement, int toPosition);

        //AddItemAndUpdateUi
        void AddItemAndUpdateUiAsync(IVPItemDataObject dataObject);
        void UpdateUserInterface();

        //RemoveItem
        bool TestRemoveItem(VPDevice device);
        /// <summary>
        /// withQuestion defaults to true here and on RemoveItem; this method takes a whole
        /// collection and returns one bool for it.
        /// </summary>
        bool RemoveItems(ICollection<VPDevice> deviceList, bool withQuestion = true);
        VPDevice CreateDevice(IVPItemDataObject dataObject);
        bool AppendDevice(VPDevice device, IVPElement masterElement = null, string name = null, int index = -1);
        /// <summary>
        /// All three CheckAndAdjust methods take IVPS7NetworkPropertiesHolder, which
        /// IVPDeviceCommunicationInterface also inherits.
        /// </summary>
        void CheckAndAdjustSubNetNumber(IVPS7NetworkPropertiesHolder fieldbus);
        void CheckAndAdjustSubNetName(IVPS7NetworkPropertiesHolder fieldbus);
        void CheckAndAdjustSubNetId(IVPS7NetworkPropertiesHolder fieldbus);
        /// <summary>
        /// The subnet ID arrives as two strings, high and low word, and the fieldbus as
        /// IVPFieldbusConfiguration, unlike the name and number checks.
        /// </summary>
        bool IsFieldbusSubNetIdFree(string subnetIdHiWord, string subnetIdLoWord, IVPFieldbusConfiguration fieldbus);
        bool IsFieldbusNameFree(string nameOfBussystem, IVPS7NetworkPropertiesHolder fieldbus);
        bool IsFieldbusNumberFree(int numberOfBussystem, IVPS7NetworkPropertiesHolder fieldbus);

        //Uncategorized
        IVPElementCpEthernet GetEthernetConnection(IVPDevice device);

        //Remove
        bool RemoveItem(VPDevice device, bool withQuestion = true);
        #endregion
    }
}

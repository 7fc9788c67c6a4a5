using System;
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPConnections
{
  /// <summary>
  /// Links an HMI device to one PLC of type VPCpu300Device. ActiveConnectedDevice stays null until
  /// a device has been set, so check it before use.
  /// </summary>
  [ComVisible(false)]
  public interface IVPConnectionHmiPlcService
  {
    /// <summary>
    /// Gets the currently connected device or <c>null</c> if no device is yet connected.
    /// </summary>
    VPCpu300Device ActiveConnectedDevice { get; }

    /// <summary>
    /// Sets the active connected device.
    /// </summary>
    /// <param name="newDeviceToSet">The new device to set.</param>
    /// <param name="isSetDeviceFromDB">if set to <c>true</c> [is set device from db].</param>
    /// <param name="moviconExist">if set to <c>true</c> [movicon exist].</param>
    /// <exception cref="ArgumentNullException">Throws an <see cref="ArgumentNullException"/> if the new device to set (param 1) is null.</exception>
    /// <exception cref="ArgumentException">Throws an <see cref="ArgumentException"/> if the new device is not part of the plc connection interface or the new device is null.</exception>
    /// <exception cref="ArgumentException">Throws an <see cref="ArgumentException"/> if the name of the device has changed since the last connect.</exception>
    /// <exception cref="InvalidOperationException">Throws an <see cref="InvalidOperationException" /> if no plc is connected to this hmi device.</exception>
    void SetActiveConnectedDevice(VPCpu300Device newDeviceToSet, bool isSetDeviceFromDB = false, bool moviconExist = false);

    /// <summary>
    /// IP address of the connected PLC. Its value while no PLC is connected is left to
    /// implementations.
    /// </summary>
    string ConnectedPlcIP { get; }
    /// <summary>
    /// Gets all PLC devices.
    /// </summary>
    IEnumerable<VPCpu300Device> AllPLCs { get; }

    /// <summary>
    /// Deletes the connection.
    /// </summary>
    /// <exception cref="System.InvalidOperationException">Throws an <see cref="System.InvalidOperationException"/> if the Device is not connected to a Plc.</exception>
    void DeleteConnection();

    /// <summary>
    /// Gets or sets a value indicating whether this instance is connected with hmi.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is connected; otherwise, <c>false</c>.
    /// </value>
    bool IsConnected { get; set; }
    /// <summary>
    /// Has no parameters and no result, so a caller cannot learn whether a compile was already
    /// flagged.
    /// </summary>
    void SetCompileRequired();
  }
}

using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using System;
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPConnections
{
  /// <summary>
  /// Device-level manager. Besides AddConnection and RemoveConnection, it has separate add and
  /// remove pairs for undefined nodes and for one-sided remote nodes. Each pair rejects a null node
  /// with ArgumentNullException. It rejects a node added twice, or removed twice, with
  /// ArgumentException. Save and Load are typed on the base VPItemDataConfiguration, but each
  /// throws ArgumentException for a wrong type. The required subtype is therefore checked only at
  /// run time, not by the compiler.
  /// </summary>
  [ComVisible(false)]
  public interface IVPDeviceConnectionManager : IVPConnectionManager
  {
    /// <summary>
    /// Gets the s7 connections.
    /// </summary>
    /// <value>
    /// The connections.
    /// </value>
    IReadOnlyList<IVPConnectionNode> S7Connections { get; }

    /// <summary>
    /// Gets the onboard S7 connections.
    /// </summary>
    /// <value>
    /// The onboard s7 connections.
    /// </value>
    IReadOnlyList<IVPConnectionNode> OnboardS7Connections { get; }

    /// <summary>
    /// Adds an undefined connection node.
    /// </summary>
    /// <param name="connectionNode">The node.</param>
    /// <exception cref="ArgumentNullException">Throws an <see cref="ArgumentNullException" /> if no node is given.</exception>
    /// <exception cref="ArgumentException">Throws an <see cref="ArgumentException" /> if <paramref name="connectionNode" /> is invalid or already registered.</exception>
    void AddUndefinedConnection(IVPConnectionNode connectionNode);

    /// <summary>
    /// Removes the undefined connection node.
    /// </summary>
    /// <param name="connectionNode">The node.</param>
    /// <exception cref="ArgumentNullException">Throws an <see cref="ArgumentNullException" /> if no node is given.</exception>
    /// <exception cref="ArgumentException">Throws an <see cref="ArgumentException" /> if <paramref name="connectionNode" /> is already removed.</exception>
    void RemoveUndefinedConnection(IVPConnectionNode connectionNode);

    /// <summary>
    /// Adds the one sided remote connection node.
    /// </summary>
    /// <param name="connectionNode">The node.</param>
    /// <exception cref="ArgumentNullException">Throws an <see cref="ArgumentNullException" /> if no node is given.</exception>
    /// <exception cref="ArgumentException">Throws an <see cref="ArgumentException" /> if <paramref name="connectionNode" /> is invalid or already registered.</exception>
    void AddOneSidedRemoteConnection(IVPConnectionNode connectionNode);

    /// <summary>
    /// Removes the one sided remote connection node.
    /// </summary>
    /// <param name="connectionNode">The node.</param>
    /// <exception cref="ArgumentNullException">Throws an <see cref="ArgumentNullException" /> if no node is given.</exception>
    /// <exception cref="ArgumentException">Throws an <see cref="ArgumentException" /> if <paramref name="connectionNode" /> is already removed.</exception>
    void RemoveOneSidedRemoteConnection(IVPConnectionNode connectionNode);

    /// <summary>
    /// Clears the connections.
    /// </summary>
    void ClearConnections();

    /// <summary>
    /// Saves this instance.
    /// </summary>
    /// <param name="configuration">The configuration.</param>
    /// <exception cref="ArgumentException">Throws an <see cref="ArgumentException"/> if <paramref name="configuration"/> has the wrong type.</exception>
    void Save(VPItemDataConfiguration configuration);

    /// <summary>
    /// Loads from given configuration.
    /// </summary>
    /// <param name="configuration">The configuration.</param>
    /// <exception cref="ArgumentException">Throws an <see cref="ArgumentException" /> if <paramref name="configuration" /> has the wrong type.</exception>
    void Load(VPItemDataConfiguration configuration);
  }
}

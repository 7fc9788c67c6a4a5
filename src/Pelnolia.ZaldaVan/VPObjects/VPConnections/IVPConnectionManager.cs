using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPConnections
{
  /// <summary>
  /// Add and Remove reject a null node with ArgumentNullException, and a node added twice or
  /// removed twice with ArgumentException.
  /// </summary>
  [ComVisible(false)]
  public interface IVPConnectionManager
  {
    /// <summary>
    /// Gets the connections.
    /// </summary>
    /// <value>
    /// The connections.
    /// </value>
    IReadOnlyList<IVPConnectionNode> Connections { get; }

    /// <summary>
    /// These are read-only lists, so callers change the set of nodes through AddConnection and
    /// RemoveConnection, not through the lists.
    /// </summary>
    IReadOnlyList<IVPConnectionNode> AllConnections { get; }
    IReadOnlyList<IVPConnectionNode> VisualisableConnections { get; }

    /// <summary>
    /// Adds and store the connection node.
    /// </summary>
    /// <param name="connectionNode">The node.</param>
    /// <exception cref="ArgumentNullException">Throws an <see cref="ArgumentNullException" /> if no node is given.</exception>
    /// <exception cref="ArgumentException">Throws an <see cref="ArgumentException" /> if <paramref name="connectionNode" /> is invalid or already registered.</exception>
    /// <exception cref="InvalidOperationException">No valid data id exists.</exception>
    void AddConnection(IVPConnectionNode connectionNode);

    /// <summary>
    /// Removes the connection node.
    /// </summary>
    /// <param name="connectionNode">The node.</param>
    /// <param name="withQuestion">if set to true the question 'Are you sure....' before the deletion is executed, otherwise false.</param>
    /// <exception cref="ArgumentNullException">Throws an <see cref="ArgumentNullException" /> if no node is given.</exception>
    /// <exception cref="ArgumentException">Throws an <see cref="ArgumentException" /> if <paramref name="connectionNode" /> is already removed.</exception>
    void RemoveConnection(IVPConnectionNode connectionNode, bool withQuestion = false);
  }
}

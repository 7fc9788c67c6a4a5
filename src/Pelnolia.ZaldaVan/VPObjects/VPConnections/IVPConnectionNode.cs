using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using System;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPConnections
{
  [ComVisible(false)]
  public interface IVPConnectionNode
  {
    /// <summary>
    ///   Occurs when [node changed].
    /// </summary>
    event EventHandler Changed;

    /// <summary>
    ///   Gets the serialization unique identifier.
    /// </summary>
    Guid SerializationGuid{ get; }
    /// <summary>
    /// Serialization guid of the remote node. It is kept beside the settable RemoteNode reference.
    /// </summary>
    Guid RemoteNodeSerializationGuid{ get; }
    IVPDevice Device{ get; }
    EVPConnectionType Type{ get; }
    string Caption{ get; }
    /// <summary>
    /// Id is a byte, so it holds at most 256 distinct values, 0 to 255.
    /// </summary>
    byte Id { get; }
    string Name{ get; }
    int CpSlotNumber{ get; }
    int CpStartAddress{ get; }
    bool IsActive{ get; }
    string Address{ get; }
    byte[] AccessPoint{ get; }
    IVPConnectionNode RemoteNode{ get; set;}

    /// <summary>
    /// Serializes this node.
    /// </summary>
    /// <returns>Returns node as serialized string.</returns>
    string Serialize();
    void Store();
    /// <summary>
    ///   Remove the node from the device.
    /// </summary>
    /// <param name="withQuestion">if set to true the question 'Are you sure....' before the deletion is executed, otherwise false.</param>
    void Remove(bool withQuestion = false);
  }
}

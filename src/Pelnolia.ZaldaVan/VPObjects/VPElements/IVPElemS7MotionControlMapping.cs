using System;
using System.Collections.ObjectModel;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
  /// <summary>
  /// Motion-control mapping, holding the bus and mapping type, profile version, cycle time, and
  /// input and output entry collections. Collection allows adding and removing, so callers can
  /// change those collections in place.
  /// </summary>
  [ComVisible(false)]
  public interface IVPElemS7MotionControlMapping
  {
    /// <summary>
    /// Gets or sets the type of the bus.
    /// </summary>
    /// <value>
    /// The type of the bus.
    /// </value>
    EVPMotionBusType BusType { get; set; }

    /// <summary>
    /// Gets or sets the type of the mapping.
    /// </summary>
    /// <value>
    /// The type of the mapping.
    /// </value>
    EVPMotionMappingType MotionMappingType { get; set; }

    /// <summary>
    /// Gets or sets the profil version.
    /// </summary>
    /// <value>
    /// The profile version.
    /// </value>
    UInt32 ProfileVersion { get; set; }

    /// <summary>
    /// Gets or sets the cycle time.
    /// </summary>
    /// <value>
    /// The cycle.
    /// </value>
    UInt32 CycleTime { get; set; }

    /// <summary>
    /// Gets the input mapping.
    /// </summary>
    /// <value>
    /// The input mapping.
    /// </value>
    Collection<IVPElemS7MotionControlMappingEntry> InputMapping { get; }

    /// <summary>
    /// Gets the output mapping.
    /// </summary>
    /// <value>
    /// The output mapping.
    /// </value>
    Collection<IVPElemS7MotionControlMappingEntry> OutputMapping { get; }


    /// <summary>
    /// The slave address and the lower slave data address are unsigned, so negative values cannot
    /// be set.
    /// </summary>
    UInt32 SlaveAddress { get; set; }

    UInt32 LowerSlaveDataAddress { get; set; }



  }
}

using System;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
  /// <summary>
  /// Entry data is read-only except for the address offset and the UI caption and visibility, which
  /// callers may set. MappingByteLenght is unsigned, so a length is never negative.
  /// </summary>
  [ComVisible(false)]
  public interface IVPElemS7MotionControlMappingEntry
  {
    /// <summary>
    /// Gets the name of the mapping entry.
    /// </summary>
    /// <value>
    /// The name of the mapping entry.
    /// </value>
    string MappingEntryName { get; }

    /// <summary>
    /// Gets the mapping S7 address.
    /// </summary>
    /// <value>
    /// The mapping S7 address.
    /// </value>
    string MappingS7Address { get; }

    /// <summary>
    /// Gets the length of the mapping byte.
    /// </summary>
    /// <value>
    /// The length of the mapping byte.
    /// </value>
    UInt32 MappingByteLenght { get; }

    /// <summary>
    /// Gets the info.
    /// </summary>
    /// <value>
    /// The info.
    /// </value>
    string Info { get; }

    /// <summary>
    /// Gets the mapping S7 address offset.
    /// </summary>
    /// <value>
    /// The mapping for a motion.
    /// </value>
    UInt32 MappingS7AddressOffset { get; set; }

    string UiCaption { get; set; }

    bool UiVisible { get; set; }
  }
}

using Pelnolia.ZaldaVan.VPTypes;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.CompilerManagement
{
  /// <summary>
  /// Represents disassembled data.
  /// </summary>
  /// <typeparam name="TType">The type of the disassembled object</typeparam>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class VPCompilerDisassembleSource<TType> where TType : IVPDisassembleTarget {
    /// <summary>
    /// Gets or sets binary cache.
    /// </summary>
    public byte[] BinaryCache { get; set; }
    /// <summary>
    /// Gets or sets the type of the code block to disassembling.
    /// </summary>
    public byte BlockType { get; set; }
    /// <summary>
    /// Gets or sets (2 byte) index of the code block to disassembling.
    /// </summary>
    public ushort BlockNumber { get; set; }
    /// <summary>
    /// Gets or sets the disassembled object.
    /// </summary>
    public TType DisassembleInstance { get; set; }
    /// <summary>
    /// Gets or sets status of the allow to overwrite cache.
    /// </summary>
    public bool IsOverwrite { get; set; }
    /// <summary>
    /// Gets or sets information about error.
    /// </summary>
    public Pelnolia.ZaldaVan.VPTypes.Interfaces.IVPException Error { get; set; }
  }
}

using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.CompilerManagement
{
    /// <summary>
    /// Object that disassembled code is written to (VPCompilerDisassembleSource.DisassembleInstance).
    /// </summary>
    [ComVisible(false)]
    public interface IVPDisassembleTarget
    {
    }
}

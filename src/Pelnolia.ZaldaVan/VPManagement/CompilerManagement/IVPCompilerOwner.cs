using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.CompilerManagement
{
    /// <summary>
    /// Owner of a compiler (IVPCompiler.CompilerOwner).
    /// </summary>
    [ComVisible(false)]
    public interface IVPCompilerOwner
    {
    }
}

/*
 * Declares the argument passed to a compiler's Connect and Call; it carries a settable error, the
 * item that is the error source and a context handle.
 */
#region Imports

using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPTypes.Interfaces; 

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.CompilerManagement
{
    // Interface for arguments provided to compiler
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPCompilerArgument
    {
        #region Properties

        IVPException Error {get; set;}

        IVPItem ErrorSource { get;}

        int ContextHandle { get; set; }

        #endregion
    }

    #endregion
}

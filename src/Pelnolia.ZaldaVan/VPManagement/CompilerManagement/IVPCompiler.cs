#region Imports

using System;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPTypes.Interfaces; 

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.CompilerManagement
{
    #region Interfaces

    /// <summary>
    /// General interface for implemnting a compiler
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCompiler : IDisposable
    {
        #region Properties

        IVPCompilerOwner CompilerOwner { get; set; }

        /// <summary>
        /// Link to the global library pool
        /// </summary>
        IVPCompilerManager CompilerManager { get; }

        /// <summary>
        /// Name of our compiler used as key for collecting in manager.
        /// </summary>
        String TagName { get; set; }

        /// <summary>
        /// Every compiler has to have a specific handle for our commands!
        /// </summary>
        int Handle { get; }

        #endregion

        #region Functions

        void InvokeCompilerMessage(IVPException error);

        /// <summary>
        /// Connect and Call take the same argument type and return whether they succeeded;
        /// Disconnect reports nothing.
        /// </summary>
        Boolean Connect(IVPCompilerArgument arg);

        void Disconnect();
 
        Boolean Call(IVPCompilerArgument arg);
                        
        String GetOutputCaption(IVPItem source);
        #endregion
    }

    #endregion
}

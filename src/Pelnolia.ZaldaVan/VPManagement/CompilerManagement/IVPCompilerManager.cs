#region Imports

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.CompilerManagement
{
    #region Interfaces

    // Interface for compiler host allowig several ports with their specific CompilerManager each
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IVPCompilerManagerHolder
    {
        #region Properties

        // Get our global compiler manager instance<=>(COMPILER_MANAGER)CompilerManager
        IVPCompilerManager this[Guid id] { get; }

        // Get the unique identifier of or compile manager
        Guid Id { get; set; }

        #endregion

        #region Functions

        bool IsRegistered(Guid id);

        /// <summary>
        /// Returns the Guid under which the manager is kept; pass it to the indexer, IsRegistered
        /// and UnRegisterCompilerManager.
        /// </summary>
        Guid RegisterCompilerManager(IVPCompilerManager manager);

        bool UnRegisterCompilerManager(Guid id);

        #endregion
    }

    #endregion
}

namespace Pelnolia.ZaldaVan.VPManagement.CompilerManagement
{
    // Interface for accessing a compiler manager
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPCompilerManager
    {
        #region Properties

        // Get the unique identifier of or compile manager
        Guid Id { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// Managers are keyed by the owning VPItem: it is added by Register and removed by
        /// Unregister.
        /// </summary>
        bool IsRegistered(VPItem owner);

        bool Register(VPItem owner);

        /// <summary>
        /// This overload also takes a configuration node for the library along with the owner.
        /// </summary>
        bool Register(VPItem owner, IVPConfigurationNode libary);

        // If the e.g. project manager want to unregister
        bool Unregister(VPItem project);

        /// <summary>
		/// Provides the device dependent Pelnolia-PLC compiler.
		/// </summary>
        IVPCompiler GetCompileControllerByType(VPItem owner, int type);

		#endregion
    }

    #endregion
}

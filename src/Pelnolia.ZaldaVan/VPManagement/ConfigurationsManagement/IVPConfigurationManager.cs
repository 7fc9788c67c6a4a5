#region Imports

using System;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
    // Interface meeded for implementing a VirtualPlan global configuration management!
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPConfigurationManager
    {
        #region Properties

        // Get our Pelnolia global framework configuration!
        IVPConfiguration FrameworkConfiguration { get; }

        // Get our Pelnolia global syntax configuration!
        IVPS7SyntaxConfiguration SyntaxConfiguration { get; }

        // Get our Pelnolia global compiler configuration!
        IVPConfiguration CompilerConfiguration { get; }

        // Get our Pelnolia global compiler wrapper configuration!
        IVPConfiguration CompilerWrapperConfiguration { get; }

        // Get a specific configuration definition or description
        IVPConfiguration this[Guid id] { get; }

        #endregion

        #region Functions

        /// <summary>
        /// VPCommandManager calls this before using the indexer and reads a configuration only when
        /// it returns true.
        /// </summary>
        bool IsRegistered(Guid id);

        IVPFeatureToggleManager ToggleManager { get; }

        /// <summary>
        /// The returned Guid is the key for the indexer, IsRegistered and UnRegisterConfiguration.
        /// </summary>
        Guid RegisterConfiguration(IVPConfiguration configuration);

        bool UnRegisterConfiguration(Guid id);

        IVPConfigurationNode CreateConfigurationNode();

        IVPConfigurationNode CreateConfigurationNode(String nodeType);

        #endregion
    }

    #endregion
}

/*
 * Declares a factory that turns one item into its VPCommands set; the command manager exposes an
 * instance through its Factory property.
 */
#region Imports



using Pelnolia.ZaldaVan.VPObjects;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    #region Interfaces

    /// <summary>
    /// Interface fpr comand factory
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCommandFactory
    {
        #region Functions

        VPCommands GenerateCommands(IVPItem item);

        #endregion
    }

    #endregion
}

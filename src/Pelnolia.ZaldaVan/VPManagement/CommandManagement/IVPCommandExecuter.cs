#region Imports

using System;

using System.Security;
using System.Security.Principal;
using System.Windows.Controls;


using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Interfaces;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    #region Interfaces

    // Interface needed for implementing an executer for our commands forwarding canExecute and command events
    [ComVisibleAttribute(false)]
    public interface IVPCommandExecuter : IVPCommandExecuteProvider, IDisposable 
    {
        #region Properties

        // Get the command identifier for our command manager of our identifier generator
        VPCommand MainCommand { get; }

        // Get the command identifiers for our command manager of our identifier generator
        VPCommands Commands { get; }

        /// <summary>
        /// Get-only here; IVPCommandManager has its own settable IsCommandNotificationSuspended.
        /// </summary>
        bool IsObjectChangeNotificationSuspended { get; }

        #endregion
    }

    #endregion
}

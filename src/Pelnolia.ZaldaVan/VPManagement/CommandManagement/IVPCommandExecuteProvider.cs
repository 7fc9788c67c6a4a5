/*
 * Declares a disposable pair of handlers whose signatures match WPF routed-command CanExecute and
 * Executed events, so an implementation can be attached to command bindings.
 */
#region Imports

using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

using Pelnolia.ZaldaVan.VPManagement.CompilerManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPPlugins;
using Pelnolia.ZaldaVan.VPTypes;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
#endregion

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    #region Interfaces

    // To provide deakling with events such as canExecute and Executed o our commands
    [ComVisibleAttribute(false)]
    public interface IVPCommandExecuteProvider : IDisposable
    {
        #region Functions   
        
        /// <summary>
        /// Answers by setting CanExecute on the event args; WPF reads that flag to enable or
        /// disable the command source.
        /// </summary>
        void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e);

        void CommandExecuted(object sender, ExecutedRoutedEventArgs e);

        #endregion
    }

    #endregion
}

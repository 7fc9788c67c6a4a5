/*
 * Declares the command manager, which registers executers' commands as WPF command bindings for
 * the main window, floated windows and the active document window. IVPCommandManagerOwner is
 * handed over in Initialize and offers clear and append operations on bindings, with the same
 * optional window parameter. IVPUserControlCommand exposes one toolbar element.
 */
#region Imports

using System;

using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Effects;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPPlugins;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    #region Interfaces

    /// <summary>
    /// Command manager interface
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCommandManager
    {
        #region Events

        event EventHandler UpdateCommandBindingEvent;

        #endregion

        #region Properties

        /// <summary>
        /// This is a settable suspension flag. IVPCommandExecuter has its own read-only
        /// IsObjectChangeNotificationSuspended.
        /// </summary>
        bool IsCommandNotificationSuspended { get; set; }

        VPCommandGroups CommandGroups { get; set; }

        bool HasCommandGroupsChanged { get; }

        IVPCommandFactory Factory { get; }

        /// <summary>
        /// (Quasi)Read only collection=> Do not call methods like Add(), Remove() etc.
        /// </summary>
        IEnumerable<VPCommandGroup> UiCommandGroups { get; }

        /// <summary>
        /// A read-only sequence; AddFloatedWindow and RemoveFloatedWindow are the members this
        /// interface offers for changing the set of floated windows.
        /// </summary>
        IEnumerable<UIElement> FloatedWindows { get; }

        UIElement ActiveDocumentWindow { get; }

        bool IgnoreCheckEmptyRegisteredCommands { get; set; }

        #endregion

        #region Functions

        bool AppendCommands(VPPlugin plugin);

        bool RemoveCommands(VPPlugin plugin);

        bool Initialize(IVPCommandManagerOwner owner);

        bool Exists(VPCommandGroup commandGroup);

        /// <summary>
        /// The optional window argument defaults to null, the same default used by
        /// UpdateCommandBinding, UnregisterCommandBinding and the owner's binding methods.
        /// </summary>
        void RegisterCommands(IVPCommandExecuter cmdExecuter, UIElement ownerWindowContext = null);

        /// <summary>
        /// Takes the same executer as RegisterCommands but has no window argument.
        /// </summary>
        void UnregisterCommands(IVPCommandExecuter cmdExecuter);

        void UpdateCommandBinding(UIElement ownerWindowContext = null);

        VPCommandGroup GetCommandGroup(Object tag);

        VPCommand GetCommand(RoutedUICommand cmd);

        void OnActiveDeviceChanged();

        bool AppendCommand(VPCommand cmd, Int32 identifier);

        /// <summary>
        /// Here a command is addressed by its name string, while GetCommand takes a
        /// RoutedUICommand; commandParameter defaults to null.
        /// </summary>
        bool CanExecuteCommand(IVPCommandExecuter commandExecutor, string commandName, object commandParameter = null);

        void ExecuteCommand(IVPCommandExecuter commandExecutor, string commandName, object commandParameter = null);

        void CheckEmptyRegisteredCommands();

        void UnregisterCommandBinding(UIElement ownerWindowContext = null);

        void UpdateCommandBindingOfFloatedWindows();

        void AddFloatedWindow(UIElement ownerWindowContext);

        void RemoveFloatedWindow(UIElement ownerWindowContext);

        void ActualizeActiveDocumentWindow(UIElement documentWindow);

        void FloatedWindowsApplyEffect(Effect modalDialogEffect);

        #endregion
    }

    #endregion
}

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement 
{
	#region Interfaces

    // Interface needed to provide clearing enabling usage of command bindings.
    [ComVisibleAttribute(false)]
    public interface IVPCommandManagerOwner                
    {
        #region Functions

        void ClearCommandBindings(UIElement ownerWindowContext = null);                  

        /// <summary>
        /// The single and array overloads both default ownerWindowContext to null.
        /// </summary>
        void AppendCommandBinding(CommandBinding commandBinding, UIElement ownerWindowContext = null);

        void AppendCommandBinding(CommandBinding[] commandBindings, UIElement ownerWindowContext = null);               

        #endregion
    }

    #endregion
}

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    // To provide interface to dealing with object selection events
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPUserControlCommand
    {
        #region Properties

        // The completer control windows instance element!
        UIElement ToolbarControl { get; }

        #endregion
    }

    #endregion
}

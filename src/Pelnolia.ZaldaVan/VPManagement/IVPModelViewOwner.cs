/*
 * Contract for the object that owns the main WPF window. It inherits property change notification,
 * the two command interfaces and IDisposable. It exposes the owner Window and a Panel as the main
 * UI container, hosts modal dialogs, and opens and closes application documents. It also covers
 * user management initialization, visual effects and quick-command visibility.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Effects;

    using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
    using Pelnolia.ZaldaVan.VPObjects;
    using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
    using Pelnolia.ZaldaVan.VPPlugins;

    [ComVisible(false)]
    public interface IVPModelViewOwner : INotifyPropertyChanged, Pelnolia.ZaldaVan.VPManagement.CommandManagement.IVPCommandExecuter, Pelnolia.ZaldaVan.VPManagement.CommandManagement.IVPCommandExecuteProvider, IDisposable
    {
        #region    -----  Event  -----

        /// <summary>
        /// Plain EventHandler raised on project content changes, carrying no extra data.
        /// </summary>
        event System.EventHandler ProjectContentChange;
        #endregion -----  Event  -----

        #region    -----  Attributes  -----

        /// <summary>
        /// Settable status message for the project.
        /// </summary>
        VPProjectStatusMessage StatusMessage { get; set; }

        /// <summary>
        /// Read-only Panel used as the main UI container.
        /// </summary>
        Panel MainUiContainer { get; }

        Window OwnerWindow { get; }

        /// <summary>
        /// Public, so other code can raise PropertyChanged for a named property.
        /// </summary>
        void OnPropertyChanged(string propertyName);

        /// <summary>
        /// Closes the application from outside the window.
        /// </summary>
        void CloseApplication();

        /// <summary>
        /// Takes the window as object, not as Window.
        /// </summary>
        bool IsApplicationActiv(object window);
        #endregion -----  Attributes  -----

        #region    -----  Operations  -----

        #region    -----  Modal Dialog  -----

        /// <summary>
        /// ShowModalDialog and RemoveVisualChild both take a UIElement and form a pair.
        /// </summary>
        void ShowModalDialog(UIElement dlg);

        void RemoveVisualChild(UIElement dlg);
        #endregion -----  Modal Dialog  -----

        #region    -----  Editor  -----

        /// <summary>
        /// Editor hook for the HTML5 SVG HMI editor.
        /// </summary>
        void ReviewHmiSvgEditor();

        #endregion -----  Editor  -----

        #region    -----  Window Management  -----

        /// <summary>
        /// Returns object and takes the content control as object, so callers must cast.
        /// </summary>
        object ShowApplication(IVPItem mainModul, VPApplication application, object contentControl);

        /// <summary>
        /// Receives the newly active application.
        /// </summary>
        void OnChangeActiveApplication(VPApplication newApplication);

        /// <summary>
        /// CloseMainDocument and CloseDocument take the same IVPItem type but are separate calls.
        /// </summary>
        void CloseMainDocument(IVPItem item);

        void CloseDocument(IVPItem modul);

        /// <summary>
        /// Takes the content pane as object.
        /// </summary>
        void SelectApplication(object contentPane);
        #endregion -----  Window Management  -----
        
        #region    -----   User Management -----
        
        /// <summary>
        /// Same flag name as on the startup machine.
        /// </summary>
        bool IsUsermanagementInitialize { get; set; }

        void InitializeUserManagement();
        #endregion -----   User Management -----

        /// <summary>
        /// Unregisters the framework commands.
        /// </summary>
        void UnregisterFrameworkCommands();

        #region    -----  Visual Effects   -----

        /// <summary>
        /// Applies a WPF Effect.
        /// </summary>
        void ApplyEffect(Effect effect);
        #endregion -----  Visual Effects   -----

        #region    -----  Visual Effects   -----

        /// <summary>
        /// Two overloads set visibility: one takes a control object and a WPF Visibility, the other
        /// a whole command group.
        /// </summary>
        void ApplicationQuickCommandSetVisibility(object control, Visibility state);

        void ApplicationQuickCommandSetVisibility(VPCommandGroup commandGroup);
        #endregion -----  Visual Effects   -----

        #endregion -----  Operations  -----
    }
}

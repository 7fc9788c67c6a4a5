/*
 * Abstract base for plugins that open a view for an item and a command. It holds their
 * configuration list, interface XML, command groups, zoom level, status bar panel and output
 * controller. A plugin is prepared through Initialize and InitializeCommands. OnClose drops the
 * item, the status bar panel and the content, and disposes the content's data context when that
 * context is disposable. Most behaviour members are virtual no-ops, or return false, null or
 * Collapsed, for subclasses to override. The output controller is created on first request and
 * reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPPlugins
{
    [ComVisible(false)]
    public abstract class VPPlugin : VPObject, IVPPlugin
    {
        #region Felder

        private double _actualZoomValue = 1.0;
        private VPItem _item;
        private IVPOutputController _outPutController;
        private Panel _statusBarItemContent;

        protected VPPlugin()
        {
            VPLoggingFunctions.Debug(this, GetType().Name + " Constructor");
            // Going through the property rather than the field copies the value into ZoomFactor
            // and raises the change notification.
            ActualZoomValue = 1.0;
            XContainer = new XElement("Interfaces");
            Configurations = new List<IVPConfigurationNode>();
            // The status bar grid is created inside a delegate handed to BackgroundAction, not
            // directly, so the field is filled whenever that delegate runs.
            VPApplicationDispatcherContainer.BackgroundAction(() =>
            {
                _statusBarItemContent = new Grid();
            });
        }

        #endregion

        #region Eigenschaften

        public abstract VPCatalogFilterOptionContainer CatalogFilterOptions { get; }
        public string InstanceName { get; set; }
        public XElement XContainer { get; private set; }
        public IList<IVPConfigurationNode> Configurations { get; private set; }
        public Assembly AssemblyFile { get; set; }
        public string AssemblyFileName { get; set; }

        public VPItem Item
        {
            get { return _item; }
            set { _item = value; }
        }

        public VPCommand Command { get; set; }
        public object Content { get; set; }
        public VPCommandGroups CommandGroups { get; set; }

        public double ActualZoomValue
        {
            get { return _actualZoomValue; }
            set
            {
                _actualZoomValue = value;
                // Values at or below 0.1 are clamped: setting 0 or -2 stores 0.1, while 1.5 is
                // kept. The stored value is then copied into the overridable ZoomFactor before the
                // notification is raised.
                if (_actualZoomValue <= 0.1)
                {
                    _actualZoomValue = 0.1;
                }
                ZoomFactor = _actualZoomValue;
                this.RaisePropertyChanged(p => p.ActualZoomValue);
            }
        }

        public virtual double ZoomFactor { get; set; }

        public virtual Panel StatusBarItemContent
        {
            get { return _statusBarItemContent; }
            set { _statusBarItemContent = value; }
        }

        public virtual object CustomApplicationToolbarTray
        {
            get
            {
                return null;
            }
        }

        public virtual Visibility ZoomControlVisibility
        {
            get
            {
                return Visibility.Collapsed;
            }
        }

        #endregion

        #region Methoden

        public virtual void ExecuteItemAction(VPItem item, VPCommand cmd)
        {
        }

        /// <summary>
        /// The base returns false, so a plugin handles no item actions unless it overrides this.
        /// </summary>
        public virtual bool CanExecuteItemAction(VPItem item, VPCommand cmd)
        {
            return false;
        }

        public virtual void RegisterItemsForFactories()
        {
        }

        public virtual void Initialize(VPItem item, VPCommand cmd)
        {
            // The backing field is written directly, so no notification is raised for the new
            // item.
            _item = item;
            Command = cmd;
        }

        public virtual void InitializeCommands()
        {
            // Each call replaces CommandGroups with a new empty instance, discarding groups added
            // earlier.
            CommandGroups = new VPCommandGroups();
        }

        public virtual void OnChangeProjetContext()
        {
            VPLoggingFunctions.Debug(this, GetType().Name + " OnChangeProjetContext");
        }

        public virtual void OnClose()
        {
            _item = null;
            _statusBarItemContent = null;
            // Only a FrameworkElement's DataContext is disposed; other content is simply released.
            // Command, configurations and the output controller are kept.
            var element = Content as FrameworkElement;
            if (element != null)
            {
                var dispose = element.DataContext as IDisposable;
                dispose?.Dispose();
            }

            Content = null;
        }

        public virtual UIElement GetToolBarControl(VPCommand command)
        {
            return null;
        }

        public virtual IVPOutputController GetOutputController()
        {
            // The controller is created once with the log output controller id and cached, so
            // later calls return the same instance.
            return _outPutController ?? (_outPutController = VPBindingManager.Instance.OutputManager.CreateOutputController(SVPOutputControllerIds.LogOutputController, null));
        }

        public virtual void RegisterOutputController()
        {
            // When no OutputManager exists, registration is skipped and no controller is created.
            if (VPBindingManager.Instance.OutputManager != null)
            {
                VPBindingManager.Instance.OutputManager.RegisterOutputController(GetOutputController());
            }
        }
        
        public virtual void SetVisibilityOfView(Visibility visibility)
        {

        }

        public virtual void InitializeDocumentStatusBar(StatusBar statusBar)
        {
        }

        public virtual void UpdateLanguage()
        {
        }

        #endregion
    }
}

/*
 * Plugin contract: a plugin carries an assembly and its file name, an XML container, a current
 * item and command, content and data context, command groups, catalog filter options and a zoom
 * value. Its methods cover factory registration, initializing, checking and running item actions,
 * toolbar controls, closing and disposal, property-change and check events, an output controller,
 * view visibility, a document status bar and language updates.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPPlugins;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;

namespace Pelnolia.ZaldaVan.VPPlugins {
[ComVisible(false)]
    public interface IVPPlugin {
        #region Public properties
        XElement XContainer { get; }
        System.Reflection.Assembly AssemblyFile { get; set; }
        string AssemblyFileName { get; set; }
        VPItem Item { get; set; }
        VPCommand Command { get; set; }
        object Content { get; set; }
        VPCommandGroups CommandGroups { get; set; }
        VPCatalogFilterOptionContainer CatalogFilterOptions { get; }
        double ActualZoomValue { get; set; }
        object DataContext { get; set; }
        #endregion
        #region Public Methods
        void RegisterItemsForFactories();
        void Initialize(VPItem item, VPCommand cmd);
        void ExecuteItemAction(VPItem item, VPCommand cmd);
        bool CanExecuteItemAction(VPItem item, VPCommand cmd);
        void InitializeCommands();
        void OnChangeProjetContext();
        void OnClose();
        UIElement GetToolBarControl(VPCommand command);
        /// <summary>
        /// Dispose is a plain member; since IDisposable is not in the inheritance list, a using
        /// statement cannot take an IVPPlugin variable.
        /// </summary>
        void Dispose();
        #endregion
        #region Eventhandler
        event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName);
        event VPObject.VPCheckBoolEventHandler CheckBool;
        bool OnCheckBool();
        #endregion
   
        IVPOutputController GetOutputController();
        void RegisterOutputController();
        void SetVisibilityOfView(Visibility visibility);

        void InitializeDocumentStatusBar(StatusBar statusBar);
        void UpdateLanguage();
    }
}

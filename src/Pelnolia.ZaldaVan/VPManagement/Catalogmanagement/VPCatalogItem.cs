using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    /// <summary>
    /// An item of a catalog: a folder (a group of the catalog with its items as sub items) or an item that names
    /// its template (device, component, element or item template of the catalog database).
    /// </summary>
    [ComVisible(false)]
    public class VPCatalogItem : IVPCatalogItem, INotifyPropertyChanged
    {
        #region Member

        private readonly IVPDataManagement _dataManagement;
        private readonly Guid _connectorId;
        private IVPItemDataObject _dataObject;
        private bool _isExpanded;
        private bool _isSelected;

        #endregion

        #region Ctor

        /// <summary>
        /// Creates the item of the row of the catalog database.
        /// </summary>
        /// <param name="dataManagement">the data management that loads the template</param>
        /// <param name="connectorId">the connector of the catalog database</param>
        /// <param name="dataElement">the row of the item</param>
        /// <param name="treeChildDataElement">the row as a child of its group; null for a folder</param>
        public VPCatalogItem(IVPDataManagement dataManagement, Guid connectorId, IVPDataElement dataElement, IVPResultTreeChildSelection treeChildDataElement)
        {
            _dataManagement = dataManagement;
            _connectorId = connectorId;
            Id = dataElement.Id;
            DataElement = dataElement;
            TreeChildDataElement = treeChildDataElement;
            TranslationId = (uint)dataElement.InfoTagId;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public string AutomationId => "CatalogItem_" + Id;

        public Guid Id { get; set; }

        public ObservableCollection<IVPCatalogItem> SubItems { get; } = new ObservableCollection<IVPCatalogItem>();

        public IVPDataElement DataElement { get; set; }

        /// <summary>
        /// The context of the template (the context of its row); that of the catalog rows for a folder
        /// </summary>
        public EVPDataSourceBaseContext SubDataContext { get; set; }

        public IVPResultTreeChildSelection TreeChildDataElement { get; set; }

        /// <summary>
        /// Class, type, category, group of the template; null for a folder
        /// </summary>
        public IVPDataBaseInfo Template { get; private set; }

        /// <summary>
        /// The template loaded with all its sub objects (at the first call), the catalog item as its owner; null for a folder.
        /// </summary>
        public IVPItemDataObject DataObject => _dataObject ?? (_dataObject = CreateDataObject());

        public string TreeCaption => DataElement.Name;

        public IVPItemUI ItemUI { get; set; }

        public string ComponentKey { get; set; }

        public string Templatename { get; set; }

        public string OrderNumber { get; set; }

        public string PictureSource { get; set; }

        public int FontSize { get; set; }

        public uint TranslationId { get; set; }

        public bool HasTranslationId => TranslationId != 0;

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsExpanded)));
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }

        /// <summary>
        /// Set when <see cref="DataObject"/> has loaded the template
        /// </summary>
        public bool IsCompleteLoaded { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Takes the template row: its context, its name, order number and catalog id.
        /// </summary>
        internal void SetTemplate(IVPDataContent row, int context)
        {
            Template = (IVPDataBaseInfo)row;
            SubDataContext = (EVPDataSourceBaseContext)context;
            Templatename = row.Name;
            if (row is IVPDataComponent component)
            {
                OrderNumber = component.Order;
                ComponentKey = component.CatalogId;
            }
        }

        /// <summary>
        /// Accepts the filter option if its ids hold the id of the item or that of its group.
        /// </summary>
        public bool AcceptCatalogItemFilterOption(IVPCatalogItemFilterOption catalogItemFilterOption)
        {
            var ids = catalogItemFilterOption?.FilterId;
            return ids != null && (ids.Contains(Id) || TreeChildDataElement != null && ids.Contains(TreeChildDataElement.ParentId));
        }

        private IVPItemDataObject CreateDataObject()
        {
            if (Template == null)
                return null;

            var accessor = _dataManagement.GetAccessor(_connectorId, EVPBindingType.Catalogmanagement);
            if (accessor == null)
                return null;

            try
            {
                accessor.Context = SubDataContext;
                var data = VPItemDataObjectFactory.Instance.CreateDataObject(_dataManagement, accessor, TreeChildDataElement.DataTemplateGuid);
                data.OwnerItem = this;
                data.Init(-1);
                IsCompleteLoaded = true;
                return data;
            }
            catch (Exception exp)
            {
                accessor.AccessorException = accessor.AccessorException != null
                    ? new ZaldaVanException(this, "::CreateDataObject", exp.Message, accessor.AccessorException)
                    : new ZaldaVanException(this, "::CreateDataObject", exp.Message, exp);
                return null;
            }
        }

        public override string ToString()
        {
            return TreeCaption;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables;
using Pelnolia.ZaldaVan.VPManagement.Extension;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;
using Category = Pelnolia.ZaldaVan.VPObjects.VPData.VPItemCategoryAttribute.CategoryAttribute;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    /// <summary>
    /// A catalog of the catalog database: its row (element, context ElementGroup, class "catalog"), its groups
    /// (rows whose parent is the catalog) and their items (rows whose parent is the group, naming their template
    /// by data_template_guid). The tree shows a folder for each group with the group's items.
    /// </summary>
    [ComVisible(false)]
    public class VPCatalog : IVPCatalog
    {
        #region Member

        /// <summary>
        /// The contexts in whose tables a template is looked for
        /// </summary>
        private static readonly EVPDataSourceBaseContext[] TemplateContexts =
        {
            EVPDataSourceBaseContext.Template, EVPDataSourceBaseContext.Modul, EVPDataSourceBaseContext.Component,
            EVPDataSourceBaseContext.Element, EVPDataSourceBaseContext.Item,
        };

        private readonly IVPDataManagement _dataManagement;
        private VPCatalogFilterOptionContainer _filterOptions = new VPCatalogFilterOptionContainer();
        private bool _isFilterActive;
        private string _searchValue;

        #endregion

        #region Ctor

        public VPCatalog(IVPDataManagement dataManagement, IVPDataElement dataElement)
        {
            _dataManagement = dataManagement;
            DataElement = dataElement;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The row of the catalog
        /// </summary>
        public IVPDataElement DataElement { get; }

        public Guid Id => DataElement.Id;

        public string Caption => DataElement.Name;

        /// <summary>
        /// The groups of the catalog
        /// </summary>
        public List<IVPCatalogGroup> Groups { get; } = new List<IVPCatalogGroup>();

        public bool IsFilterActive
        {
            get { return _isFilterActive; }
            set
            {
                _isFilterActive = value;
                RefreshFilter();
            }
        }

        public IVPCatalogItem SelectedCatalogItem { get; set; }

        /// <summary>
        /// The items with a template that pass the active filter and the search value
        /// </summary>
        public ObservableCollection<IVPCatalogItem> FilteredCatalogItems { get; } = new ObservableCollection<IVPCatalogItem>();

        /// <summary>
        /// The tree: a folder for each group
        /// </summary>
        public ObservableCollection<IVPCatalogItem> CatalogItems { get; } = new ObservableCollection<IVPCatalogItem>();

        /// <summary>
        /// The items with a template, of all groups
        /// </summary>
        public Collection<IVPCatalogItem> BackgroundCatalogItems { get; } = new Collection<IVPCatalogItem>();

        public IVPDataAccessor DataAccessor { get; set; }

        public IEnumerable<IVPCatalogItem> TemplateItemsSingle => BackgroundCatalogItems;

        public IEnumerable<IVPCatalogItem> TemplateItemsSinglePLC => ItemsOfCategory(Category.CpuDevice);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleHMI => ItemsOfCategory(Category.HmiDevice);

        public IEnumerable<IVPCatalogItem> TemplateItemsSinglePeriphery => ItemsOfCategory(Category.SlioDevice, Category.CouplerDevice);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleGSD => ItemsOfCategory(Category.GsdDevice);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleESI => ItemsOfCategory(Category.EsiDevice);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleGSDML => ItemsOfCategory(Category.GsdmlDevice);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleDrive => ItemsOfCategory(Category.DriveDevice);

        public bool IsVisible { get; set; } = true;

        public bool IsWrappable { get; set; }

        public VPCatalogFilterOptionContainer FilterOptions
        {
            get { return _filterOptions; }
            set
            {
                _filterOptions = value;
                RefreshFilter();
            }
        }

        public string SearchValue
        {
            get { return _searchValue; }
            set
            {
                _searchValue = value;
                RefreshFilter();
            }
        }

        public bool IsActive { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the groups and their items from the Catalogmanagement binding of the connector (the default connector without one)
        /// and looks up the template of each item.
        /// </summary>
        /// <returns>false, if the connector has no Catalogmanagement binding or reading failed (AccessorException of the accessor).</returns>
        public bool Initialize(Guid? connectorId = null)
        {
            var connector = connectorId ?? _dataManagement.DefaultConnector;
            var accessor = _dataManagement.GetAccessor(connector, EVPBindingType.Catalogmanagement);
            if (accessor == null)
                return false;
            var templateAccessor = _dataManagement.GetAccessor(connector, EVPBindingType.Catalogmanagement);

            accessor.Context = EVPDataSourceBaseContext.ElementGroup;
            DataAccessor = accessor;
            Groups.Clear();
            CatalogItems.Clear();
            BackgroundCatalogItems.Clear();
            try
            {
                accessor.ReadData<IVPDataElement>(row => Groups.Add(new VPCatalogGroup { DataElement = row }),
                                                  new VPDataAccessorReadArguments { ParentLink = DataElement.DataLink });
                foreach (var group in Groups)
                {
                    var rows = new Dictionary<int, IVPDataElement>();
                    accessor.ReadData<IVPDataElement>(row => rows[row.DataLink] = row, new VPDataAccessorReadArguments { ParentLink = group.DataElement.DataLink });
                    group.GroupItems = _dataManagement.GetTreeSubObjectList(accessor, null, group.DataElement.DataLink);

                    var folder = new VPCatalogItem(_dataManagement, connector, group.DataElement, null) { SubDataContext = accessor.Context };
                    foreach (var child in group.GroupItems)
                    {
                        var item = new VPCatalogItem(_dataManagement, connector, rows[child.Link], child);
                        ReadTemplate(templateAccessor, item, child.DataTemplateGuid);
                        folder.SubItems.Add(item);
                        BackgroundCatalogItems.Add(item);
                    }
                    CatalogItems.Add(folder);
                }
            }
            catch (ZaldaVanException ex)
            {
                if (accessor.AccessorException == null)
                    accessor.AccessorException = ex;
                return false;
            }

            RefreshFilter();
            return true;
        }

        /// <summary>
        /// Finds the row of the template in the tables of the template contexts.
        /// </summary>
        private static void ReadTemplate(IVPDataAccessor accessor, VPCatalogItem item, Guid templateId)
        {
            var arg = new VPDataAccessorReadArguments(templateId);
            foreach (var context in TemplateContexts)
            {
                accessor.Context = context;
                if (context == EVPDataSourceBaseContext.Element || context == EVPDataSourceBaseContext.Item)
                    accessor.ReadData<IVPDataElement>(row => item.SetTemplate(row, ((VPDataElement)row).Context), arg);
                else
                    accessor.ReadData<IVPDataComponent>(row => item.SetTemplate(row, ((VPDataComponent)row).Context), arg);
                if (item.Template != null)
                    return;
            }
        }

        public void SetTreeIsExpanded(bool isExpanded)
        {
            foreach (var folder in CatalogItems)
                SetIsExpanded(folder, isExpanded);
        }

        private static void SetIsExpanded(IVPCatalogItem item, bool isExpanded)
        {
            item.IsExpanded = isExpanded;
            foreach (var subItem in item.SubItems)
                SetIsExpanded(subItem, isExpanded);
        }

        private IEnumerable<IVPCatalogItem> ItemsOfCategory(params string[] categories)
        {
            return BackgroundCatalogItems.Where(item => item is VPCatalogItem catalogItem && catalogItem.Template != null
                                                                                       && categories.Contains(catalogItem.Template.Category));
        }

        /// <summary>
        /// Fills <see cref="FilteredCatalogItems"/>: with an active filter the items that accept one of the item filter options
        /// (all items, if there is none), of these the items whose caption holds the search value.
        /// </summary>
        private void RefreshFilter()
        {
            var options = IsFilterActive && FilterOptions != null
                              ? FilterOptions.CatalogFilterOptions.SelectMany(option => option.CatalogItemFilterOptions).ToList()
                              : new List<VPCatalogItemFilterOptionBase>();

            FilteredCatalogItems.Clear();
            foreach (var item in BackgroundCatalogItems)
            {
                if (options.Count > 0 && !options.Any(item.AcceptCatalogItemFilterOption))
                    continue;
                if (!string.IsNullOrEmpty(SearchValue) && item.TreeCaption.IndexOf(SearchValue, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                FilteredCatalogItems.Add(item);
            }
        }

        public override string ToString()
        {
            return Caption;
        }

        #endregion
    }
}

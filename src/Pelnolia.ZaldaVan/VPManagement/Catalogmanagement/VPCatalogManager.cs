using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;
using BaseType = Pelnolia.ZaldaVan.VPObjects.VPData.VPItemBaseTypeAttribute.BaseTypeAttribute;
using ItemClass = Pelnolia.ZaldaVan.VPObjects.VPData.VPItemClassAttribute.ClassAttribute;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    /// <summary>
    /// The catalog manager: the catalogs of the catalog database (rows of class "catalog") with their groups and items,
    /// and the templates of their items by order number, name or id.
    /// </summary>
    /// <example>
    /// var catalogManager = new VPCatalogManager(VPBindingManager.Instance.DataManagement);
    /// catalogManager.InitializeCatalogs();
    /// VPBindingManager.Instance.CatalogManager = catalogManager;
    /// </example>
    [ComVisible(false)]
    public class VPCatalogManager : IVPCatalogManager
    {
        #region Constants

        /// <summary>
        /// The class of the catalog rows
        /// </summary>
        public const string CatalogClass = "catalog";

        /// <summary>
        /// The template id of the CPU 315-2 of the catalog (seed-catalog.sql, link 10)
        /// </summary>
        private static readonly Guid Cpu315Id = new Guid("111b375b-892e-a322-968a-30749dc56211");

        /// <summary>
        /// The template id of the SLIO coupler 053-1PN00 of the catalog (seed-catalog.sql, link 30)
        /// </summary>
        private static readonly Guid Slio053Id = new Guid("7bd0df89-069c-2346-9c17-45fcf56aa895");

        private static readonly string[] MoviconPanels =
        {
            BaseType.PanelProfessionalMovicon, BaseType.MoviconEcoPanel, BaseType.MoviconEcoStandardPanel, BaseType.MoviconEcoPlusPanel,
        };

        #endregion

        #region Member

        private readonly IVPDataManagement _dataManagement;

        #endregion

        #region Ctor

        public VPCatalogManager(IVPDataManagement dataManagement)
        {
            _dataManagement = dataManagement;
        }

        #endregion

        #region Properties

        public Guid Cpu315_2Ag12DpmGuid => Cpu315Id;

        public Guid Slio053_1Dp00Guid => Slio053Id;

        public ObservableCollection<IVPCatalog> Catalogs { get; } = new ObservableCollection<IVPCatalog>();

        /// <summary>
        /// The catalog whose tab is selected (IsActive)
        /// </summary>
        public IVPCatalog ActiveCatalog => Catalogs.FirstOrDefault(catalog => catalog.IsActive);

        /// <summary>
        /// The filter options of the active catalog
        /// </summary>
        public VPCatalogFilterOptionContainer ActiveFilterOptions => ActiveCatalog?.FilterOptions;

        /// <summary>
        /// Gives true, if a visible catalog shows items (after its filter)
        /// </summary>
        public bool HasVisibleCatalogItems => Catalogs.Any(catalog => catalog.IsVisible && catalog.FilteredCatalogItems.Count > 0);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingle => Catalogs.SelectMany(catalog => catalog.TemplateItemsSingle);

        public IEnumerable<IVPCatalogItem> TemplateItemsSinglePLC => Catalogs.SelectMany(catalog => catalog.TemplateItemsSinglePLC);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleHMI => Catalogs.SelectMany(catalog => catalog.TemplateItemsSingleHMI);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleWithoutMoviconHMI =>
            TemplateItemsSingleHMI.Where(item => !MoviconPanels.Contains(Template(item)?.Basetype));

        public IEnumerable<IVPCatalogItem> TemplateItemsSinglePeriphery => Catalogs.SelectMany(catalog => catalog.TemplateItemsSinglePeriphery);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleGSD => Catalogs.SelectMany(catalog => catalog.TemplateItemsSingleGSD);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleESI => Catalogs.SelectMany(catalog => catalog.TemplateItemsSingleESI);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleGSDML => Catalogs.SelectMany(catalog => catalog.TemplateItemsSingleGSDML);

        public IEnumerable<IVPCatalogItem> TemplateItemsSingleDrive => Catalogs.SelectMany(catalog => catalog.TemplateItemsSingleDrive);

        /// <summary>
        /// Expands or collapses the trees of all catalogs
        /// </summary>
        public bool IsExpandedCatalogTree
        {
            set
            {
                foreach (var catalog in Catalogs)
                    catalog.SetTreeIsExpanded(value);
            }
        }

        private IEnumerable<IVPCatalogItem> DeviceItems => TemplateItemsSingle.Where(item => Template(item)?.Class == ItemClass.Device);

        private IEnumerable<IVPCatalogItem> ComponentItems => TemplateItemsSingle.Where(item => Template(item)?.Class == ItemClass.Component);

        #endregion

        #region Catalogs

        public void AddCatalog(IVPCatalog catalog)
        {
            if (!Catalogs.Contains(catalog))
                Catalogs.Add(catalog);
        }

        public void RemoveCatalog(IVPCatalog catalog)
        {
            Catalogs.Remove(catalog);
        }

        /// <summary>
        /// Adds the catalogs of the catalog database (default connector) that are not yet added, initialises every catalog
        /// and makes the first one active if none is.
        /// </summary>
        public void InitializeCatalogs()
        {
            var accessor = _dataManagement.GetAccessor(_dataManagement.DefaultConnector, EVPBindingType.Catalogmanagement);
            if (accessor != null)
            {
                accessor.Context = EVPDataSourceBaseContext.ElementGroup;
                try
                {
                    var rows = new List<IVPDataElement>();
                    accessor.ReadData<IVPDataElement>(rows.Add, new VPDataAccessorReadArguments { Class = CatalogClass });
                    foreach (var row in rows.Where(row => Catalogs.All(catalog => catalog.Id != row.Id)))
                        AddCatalog(new VPCatalog(_dataManagement, row));
                }
                catch (ZaldaVanException ex)
                {
                    VPLoggingFunctions.Error(this, ex);
                }
            }

            foreach (var catalog in Catalogs.Where(catalog => !catalog.Initialize()))
                VPLoggingFunctions.Error(this, string.Format("The catalog {0} could not be loaded.", catalog.Caption));

            if (ActiveCatalog == null && Catalogs.Count > 0)
                Catalogs[0].IsActive = true;
        }

        #endregion

        #region Templates

        /// <summary>
        /// The component template with the order number that the catalog files under the system (the group of its catalog group).
        /// </summary>
        public IVPItemDataObject GetComponentTemplateByOrder(string order, string systemName = "SYSTEM300")
        {
            return ComponentItems.FirstOrDefault(item => item.OrderNumber == order && Catalogs.SelectMany(catalog => catalog.CatalogItems)
                                                             .Any(folder => folder.DataElement.Group == systemName && folder.SubItems.Contains(item)))?.DataObject;
        }

        /// <summary>
        /// The template of the first item (or sub item) that fulfils the predicate.
        /// </summary>
        public IVPItemDataObject CreateDeviceTemplate(IEnumerable<IVPCatalogItem> catalogs, Func<IVPCatalogItem, bool> wherePredicate)
        {
            return catalogs.SelectMany(WithSubItems).FirstOrDefault(wherePredicate)?.DataObject;
        }

        /// <summary>
        /// The device template with the name.
        /// </summary>
        public IVPItemDataObject CreateDeviceTemplate(string name)
        {
            return CreateDeviceTemplate(DeviceItems, item => item.Templatename == name);
        }

        /// <summary>
        /// The device template with the id.
        /// </summary>
        public IVPItemDataObject CreateDeviceTemplate(Guid deviceTemplateId)
        {
            return CreateDeviceTemplate(DeviceItems, item => item.TreeChildDataElement?.DataTemplateGuid == deviceTemplateId);
        }

        /// <summary>
        /// The component template with the id.
        /// </summary>
        public IVPItemDataObject GetComponentByGuid(Guid gsdModuleGuid)
        {
            return ComponentItems.FirstOrDefault(item => item.TreeChildDataElement?.DataTemplateGuid == gsdModuleGuid)?.DataObject;
        }

        private static IEnumerable<IVPCatalogItem> WithSubItems(IVPCatalogItem item)
        {
            return new[] { item }.Concat(item.SubItems.SelectMany(WithSubItems));
        }

        private static IVPDataBaseInfo Template(IVPCatalogItem item)
        {
            return (item as VPCatalogItem)?.Template;
        }

        #endregion
    }
}

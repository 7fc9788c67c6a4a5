/*
 * Represents a variables element that carries a variables configuration, and provides helpers to
 * create one under a component from a catalog template. A private creator, registered with the
 * element factory by RegisterCreator, builds the element for data whose item class is "element"
 * and whose base type or type is "variablesElement". AppendToComponent reads the template through
 * CreateTemplateItem and clones it as a new element record marked Added. It then has the item
 * factory build an item from that record and attaches the item to the component only if it is a
 * VPElementVariables. Exchange saves the configuration when one is set.
 */
using System;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// Defines the <see cref="VPElementVariables" />
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPElementVariables : VPElement, IElemVariables, IVPExchangeable
    {
        /// <summary>
        /// Assigned from outside through VariablesConfiguration; it stays null until then.
        /// </summary>
        private IElemVariablesConfiguration _variablesConfiguration;
        #region Methods

        /// <summary>
        /// The RegisterCreator
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public new static bool RegisterCreator()
        {
            // Returns the element factory's answer to registering a fresh creator instance.
            return VPElementFactory.Instance.RegisterCreator(new VPElementVariablesCreator());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the VariablesConfiguration
        /// </summary>
        public virtual IElemVariablesConfiguration VariablesConfiguration
        {
            get { return _variablesConfiguration; }
            set { _variablesConfiguration = value; }
        }
        #endregion

        #region Factory Class
        /// <summary>
        /// Defines the <see cref="VPElementVariablesCreator" />
        /// </summary>
        private class VPElementVariablesCreator : VPElementFactoryCreator
        {
            #region Methods

            /// <summary>
            /// The Create
            /// </summary>
            /// <param name="ownerDevice">The ownerDevice<see cref="IVPItemOwner"/></param>
            /// <param name="data">The data<see cref="IVPItemDataObject"/></param>
            /// <param name="ownerProject">The ownerProject<see cref="IVPProject"/></param>
            /// <returns>The <see cref="VPElement"/></returns>
            public override VPElement Create(IVPItemOwner ownerDevice, IVPItemDataObject data, 
                                             IVPProject ownerProject)
            {
                // Null data, another item class or another type all produce null, so no element is
                // built for them.
                if (data != null)
                {
                    if (data.ItemClass.Value == "element")
                    {
                        // Either the base type or the concrete type may name the variables
                        // element.
                        if (data.ItemBaseType.Value == "variablesElement" ||
                            data.ItemType.Value == "variablesElement")
                        {
                            return new VPElementVariables(ownerDevice, data, ownerProject);
                        }
                    }
                }
                return null;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="VPElementVariables"/> class.
        /// </summary>
        /// <param name="owner">The owner<see cref="IVPItemOwner"/></param>
        /// <param name="data">The data<see cref="IVPItemDataObject"/></param>
        /// <param name="ownerProject">The ownerProject<see cref="IVPProject"/></param>
        protected VPElementVariables(IVPItemOwner owner, IVPItemDataObject data,
                                     IVPProject ownerProject) :
            base(owner, data, ownerProject)
        {
        }

        /// <summary>
        /// Exchanges this instance.
        /// </summary>
        /// <returns><see cref="bool"/></returns>
        public bool Exchange()
        {
            // Reports success whether or not a configuration was set; what Save returns is not
            // used.
            if (VariablesConfiguration != null)
            {
                VariablesConfiguration.Save();
            }

            return true;
        }

        /// <summary>
        /// CreateTemplateItem
        /// </summary>
        /// <param name="ownerDataItem">Item</param>
        /// <returns>IVPItemDataObject</returns>
        internal static IVPItemDataObject CreateTemplateItem(IVPItemDataObject ownerDataItem)
        {
            var manager = VPBindingManager.Instance.DataManagement;
            // The accessor comes from the same connector as the owner's data source but is bound
            // to catalog management, where the template is read. Without such an accessor there is
            // no template and null is returned.
            var accessor = manager.GetAccessor(ownerDataItem.Accessor.DataSource.ConnectorBase,
                                              VPAccessorDataContext.EVPBindingType.Catalogmanagement);

            if (accessor == null) return null;

            // This context matters later: VPItemDataObjectFactory chooses the data object type
            // from the accessor's context and maps ElementTemplate to VPItemDataObjectElement.
            accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.ElementTemplate;
            const string itemBaseType = "variablesElement";
            const string nameParameter = "template";
            Guid templateId = Guid.Empty;
            const string tblParameter = "variablesElement";
            // Each call of this callback overwrites templateId, so after the read it holds the id
            // of the last element passed in, or Guid.Empty if none was.
            void ItemAction(IVPDataElement item)
            {
                templateId = item.Id;
            }

            ((IVPAccessorDataFactory)accessor).ReadData<IVPDataElement>(ItemAction,
                                              new VPDataAccessorReadArguments(tblParameter, null,
                                                                                 itemBaseType, null,
                                                                                 null, nameParameter));

            // Guid.Empty means the read delivered no matching template, so null is returned.
            if (templateId != Guid.Empty)
            {
                var item = VPItemDataObjectFactory.Instance.CreateDataObject(manager, accessor, templateId) as VPItemDataObject;
                if (item != null)
                {
                    item.Init(-1);

                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// AppendToComponent
        /// </summary>
        /// <param name="component"></param>
        internal static void AppendToComponent(IVPComponent component)
        {
            // Without a template nothing is appended and the component is left unchanged.
            IVPItemDataObject template = CreateTemplateItem(component.ItemData);
            if (template == null) return;
            // The clone is switched to the Element context and marked Added, which gives a new
            // element record rather than reusing the catalog template itself.
            IVPItemDataObject item = template.Clone(VPAccessorDataContext.EVPDataSourceBaseContext.Element, true);
            item.Status = VPTypes.Enumeration.EVPItemStatus.Added;

            VPItem subitem = VPItemFactory.Instance.CreateItem(component as IVPItemOwner, item, component.OwnerProject);

            // The item factory may build another item type from this data; only a
            // VPElementVariables is added to the component's sub-items.
            if (subitem is VPElementVariables)
            {
                component.SubItems.Add(subitem);
            }
        }
    }
}

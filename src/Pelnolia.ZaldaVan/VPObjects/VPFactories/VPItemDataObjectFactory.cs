/*
 * Builds VPItemDataObject instances whose concrete type depends on the data accessor's context. A
 * single shared Instance holds an ordered list of creators and consults the most recently
 * registered one first. CreateDataObject asks each creator for an object for the accessor's
 * context and takes the first non-null result. It gives that object the data manager and accessor,
 * and stores the object id in DataGuid, DataLink or Tag depending on the id's type. When no object
 * can be built it logs an error and returns a VPDefaultDataObject, so neither overload returns
 * null.
 */
using System;
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;
using Pelnolia.ZaldaVan.VPObjects.VPData;

namespace Pelnolia.ZaldaVan.VPObjects.VPFactories
{
    /// <summary>
    /// Defines the <see cref="VPItemDataObjectFactory" />
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemDataObjectFactory
    {
        #region Fields
        /// <summary>
        /// Searched front to back by CreateDataObject; the constructor seeds it with the default
        /// creator.
        /// </summary>
        private readonly List<VPItemDataObjectFactoryCreator> _creators;
        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="VPItemDataObjectFactory"/> class.
        /// </summary>
        public VPItemDataObjectFactory()
        {
            _creators = new List<VPItemDataObjectFactoryCreator>();
            RegisterCreator(new VPItemDataObjectFactoryCreator());
        }

        /// <summary>
        /// Registers the creator.
        /// </summary>
        /// <param name="creator">The creator<see cref="VPItemDataObjectFactoryCreator"/></param>
        /// <returns><see cref="bool"/></returns>
        internal bool RegisterCreator(VPItemDataObjectFactoryCreator creator)
        {
            // Contains uses Equals, which the shown creator class does not override. Only the very
            // same instance is rejected, so a new instance is always inserted.
            if (_creators.Contains(creator))
            {
                return false;
            }
            // Inserting at position 0 lets a creator registered later take precedence over earlier
            // ones.
            _creators.Insert(0, creator);
            return true;
        }

        /// <summary>
        /// Registers the creator.
        /// </summary>
        /// <returns><see cref="bool"/></returns>
        public bool RegisterCreator()
        {
            // Each call adds another default creator in front of the existing ones.
            return RegisterCreator(new VPItemDataObjectFactoryCreator());
        }

        /// <summary>
        /// Instance of factory
        /// </summary>
        public static VPItemDataObjectFactory Instance = new VPItemDataObjectFactory();

        /// <summary>
        /// Creates the data object.
        /// </summary>
        /// <param name="accessor">The accessor<see cref="IVPDataAccessor"/></param>
        /// <param name="objectId">The objectId<see cref="object"/></param>
        /// <returns><see cref="VPItemDataObject"/></returns>
        public VPItemDataObject CreateDataObject(IVPDataAccessor accessor, object objectId)
        {
            // A missing accessor yields a bare default object, with no logging and no manager or
            // accessor set.
            if (accessor == null)
            {
                return new VPItemDataObjectFactoryCreator.VPDefaultDataObject();
            }
            // Uses the binding manager's data management as the manager.
            return CreateDataObject(VPBindingManager.Instance.DataManagement, accessor, objectId);
        }

        /// <summary>
        /// CreateDataObject
        /// </summary>
        /// <param name="manager">Manager</param>
        /// <param name="accessor">Accessor</param>
        /// <param name="objectId">ObjectId</param>
        /// <returns>VPItemDataObject</returns>
        public VPItemDataObject CreateDataObject(IVPDataManagement manager, IVPDataAccessor accessor, object objectId)
        {
            // A null manager or accessor skips creation and falls through to the logged default.
            if (manager != null &&
                accessor != null)
            {
                foreach (VPItemDataObjectFactoryCreator creator in _creators)
                {
                    // The default creator returns an object for every context, so the first
                    // creator that yields non-null ends the loop. Later creators are reached only
                    // when an overriding creator returns null.
                    VPItemDataObject item = creator.Create(accessor.Context);
                    if (item != null)
                    {
                        item.DataManager = manager;
                        item.Accessor = accessor;

                        // The id's runtime type decides where it is stored. A Guid goes to
                        // DataGuid, an int goes to DataLink (an id of 42 gives DataLink 42), and
                        // anything else, including null, goes to Tag.
                        if (objectId is Guid)
                        {
                            item.DataGuid = ((Guid)objectId);
                        }
                        else if (objectId is int)
                        {
                            item.DataLink = int.Parse(objectId.ToString());
                        }
                        else
                        {
                            item.Tag = objectId;
                        }
                        return item;
                    }
                }
            }
            // Reached when the manager or accessor is null or every creator returned null; the
            // default object is returned instead of null.
            VPLoggingFunctions.Error(Instance, "VPItemDataObjectFactory Error --> return null.");
            return new VPItemDataObjectFactoryCreator.VPDefaultDataObject();
        }
        #endregion

        #region Factory Class
        /// <summary>
        /// Defines the <see cref="VPItemDataObjectFactoryCreator" />
        /// </summary>
        internal class VPItemDataObjectFactoryCreator
        {
            /// <summary>
            /// The Create
            /// </summary>
            /// <param name="context">The context<see cref="VPAccessorDataContext.EVPDataSourceBaseContext"/></param>
            /// <returns>The <see cref="VPItemDataObject"/></returns>
            public virtual VPItemDataObject Create(VPAccessorDataContext.EVPDataSourceBaseContext context)
            {
                // Related contexts share one object type; for example, Modul, Template and
                // DeviceTemplate all give a device data object. Any context not listed gives a
                // default object.
                switch (context)
                {
                    case VPAccessorDataContext.EVPDataSourceBaseContext.Item:
                    case VPAccessorDataContext.EVPDataSourceBaseContext.ParentItem:
                        return new VPItemDataObjectItem();

                    case VPAccessorDataContext.EVPDataSourceBaseContext.ItemSolution:
                        return new VPItemDataObjectSolution();

                    case VPAccessorDataContext.EVPDataSourceBaseContext.ItemProject:
                        return new VPItemDataObjectProject();

                    case VPAccessorDataContext.EVPDataSourceBaseContext.Modul:
                    case VPAccessorDataContext.EVPDataSourceBaseContext.Template:
                    case VPAccessorDataContext.EVPDataSourceBaseContext.DeviceTemplate:
                        return new VPItemDataObjectDevice();

                    case VPAccessorDataContext.EVPDataSourceBaseContext.Component:
                    case VPAccessorDataContext.EVPDataSourceBaseContext.TemplateItem:
                    case VPAccessorDataContext.EVPDataSourceBaseContext.ComponentTemplate:
                        return new VPItemDataObjectComponent();

                    case VPAccessorDataContext.EVPDataSourceBaseContext.ElementGroup:
                    case VPAccessorDataContext.EVPDataSourceBaseContext.Element:
                    case VPAccessorDataContext.EVPDataSourceBaseContext.ElementTemplate:
                        return new VPItemDataObjectElement();
                }
                return new VPDefaultDataObject();
            }

            /// <summary>
            /// Defines the <see cref="VPDefaultDataObject" />
            /// </summary>
            internal class VPDefaultDataObject : VPItemDataObject
            {
                #region Methods

                /// <summary>
                /// The Init
                /// </summary>
                /// <returns>The <see cref="bool"/></returns>
                public override bool Init()
                {
                    // Reports success without loading anything.
                    return true;
                }

                /// <summary>
                /// The Init
                /// </summary>
                /// <param name="subObjectLevel">The subObjectLevel<see cref="int"/></param>
                /// <returns>The <see cref="bool"/></returns>
                public override bool Init(int subObjectLevel)
                {
                    // Succeeds for any level without loading data, like the parameterless Init.
                    return true;
                }

                /// <summary>
                /// The InitSubData
                /// </summary>
                /// <param name="subObjectLevel">The subObjectLevel<see cref="int"/></param>
                internal override void InitSubData(int subObjectLevel)
                {
                    // Nothing to do
                }
                #endregion

                #region Properties

                /// <summary>
                /// Gets or sets the DataGuid
                /// </summary>
                public override Guid DataGuid { get; set; }

                /// <summary>
                /// Gets or sets the DataLink
                /// </summary>
                public override int DataLink { get; set; }
                #endregion
            }
        }
        #endregion
    }
}

/*
 * Two extension methods on the data management each find one document template in the catalog and
 * load it as an item data object, keeping the result in static fields. Each method opens a
 * Catalogmanagement accessor for the connector, switches it to the Item context and reads element
 * rows with read arguments that name "documents", a collection ("elementCollection" or "document")
 * and "template". The id of the row that is read is handed to the item data object factory, and
 * the created object is initialised with -1. The loaded object is reused only while the same
 * manager instance and connector id are asked for again; any other pair clears the cache and loads
 * again. Errors do not propagate: they are chained into the accessor's AccessorException, and the
 * method returns whatever is cached, possibly null.
 */
namespace Pelnolia.ZaldaVan.VPObjects.VPDocument
{
    using System;
    using System.Runtime.InteropServices;

    using Pelnolia.ZaldaVan.VPException;
    using Pelnolia.ZaldaVan.VPManagement;
    using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
    using Pelnolia.ZaldaVan.VPObjects.VPData;
    using Pelnolia.ZaldaVan.VPObjects.VPFactories;

    [ComVisible(false)]
    public static class VPDocumentTemplateExtension
    {
        /// <summary>
        /// Cached folder template; valid only together with the manager and connector id stored
        /// beside it.
        /// </summary>
        private static IVPItemDataObject _documentFolderTemplate;

        private static IVPDataManagement _documentFolderTemplateManager;

        private static Guid _documentFolderTemplateConnectorId;

        public static IVPItemDataObject GetDocumentFolderTemplate(this IVPDataManagement manager, Guid connectorId)
        {
            var templateId = Guid.Empty;

            IVPDataAccessor accessor = manager.GetAccessor(connectorId, VPAccessorDataContext.EVPBindingType.Catalogmanagement);

            // The accessor is requested on every call, before the cache is checked.
            try
            {
                // The manager is compared by reference, so an equal but different manager instance
                // loads again.
                if (_documentFolderTemplate != null && ReferenceEquals(_documentFolderTemplateManager, manager) && _documentFolderTemplateConnectorId == connectorId)
                {
                    return _documentFolderTemplate;
                }

                // The key is replaced before loading, so a failed or empty load leaves a null
                // cache that the next call with this key retries.
                _documentFolderTemplate = null;
                _documentFolderTemplateManager = manager;
                _documentFolderTemplateConnectorId = connectorId;

                if (accessor != null)
                {
                    accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.Item;

                    // If several rows are read, the callback overwrites templateId and the last
                    // row's id is used.
                    accessor.ReadData<IVPDataElement>(
                        (item) =>
                            {
                                templateId = item.Id;
                            }, 
                        new VPDataAccessorReadArguments(null, null, "documents", "elementCollection", null, "template"));

                    // Guid.Empty means no row was read, and the result stays null.
                    if (templateId != Guid.Empty)
                    {
                        // The "as" cast gives null, not an exception, when the factory returns
                        // something other than an item data object.
                        _documentFolderTemplate = VPItemDataObjectFactory.Instance.CreateDataObject(manager, accessor, templateId) as IVPItemDataObject;
                        if (_documentFolderTemplate != null)
                        {
                            _documentFolderTemplate.Init(-1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (accessor != null)
                {
                    // An earlier accessor error stays reachable as the inner exception; otherwise
                    // the caught exception becomes the inner one.
                    accessor.AccessorException = (accessor.AccessorException != null)
                                                     ? new ZaldaVanException(manager, "::GetDocumentFolderTemplate", ex.Message, accessor.AccessorException)
                                                     : new ZaldaVanException(manager, "::GetDocumentFolderTemplate", ex.Message, ex);
                }
            }

            return _documentFolderTemplate;
        }

        private static IVPItemDataObject _documentTemplate;

        private static IVPDataManagement _documentTemplateManager;

        private static Guid _documentTemplateConnectorId;

        /// <summary>
        /// Works like GetDocumentFolderTemplate, with its own cache fields and "document" in place
        /// of "elementCollection" in the read arguments.
        /// </summary>
        public static IVPItemDataObject GetDocumentTemplate(this IVPDataManagement manager, Guid connectorId)
        {
            var templateId = Guid.Empty;

            IVPDataAccessor accessor = manager.GetAccessor(connectorId, VPAccessorDataContext.EVPBindingType.Catalogmanagement);

            try
            {
                if (_documentTemplate != null && ReferenceEquals(_documentTemplateManager, manager) && _documentTemplateConnectorId == connectorId)
                {
                    return _documentTemplate;
                }

                _documentTemplate = null;
                _documentTemplateManager = manager;
                _documentTemplateConnectorId = connectorId;

                if (accessor != null)
                {
                    accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.Item;

                    accessor.ReadData<IVPDataElement>((item) => { templateId = item.Id; }, new VPDataAccessorReadArguments(null, null, "documents", "document", null, "template"));

                    if (templateId != Guid.Empty)
                    {
                        _documentTemplate = VPItemDataObjectFactory.Instance.CreateDataObject(manager, accessor, templateId) as IVPItemDataObject;
                        if (_documentTemplate != null)
                        {
                            _documentTemplate.Init(-1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (accessor != null)
                {
                    accessor.AccessorException = (accessor.AccessorException != null)
                                                     ? new ZaldaVanException(manager, "::GetSymbolTableTemplate", ex.Message, accessor.AccessorException)
                                                     : new ZaldaVanException(manager, "::GetSymbolTableTemplate", ex.Message, ex);
                }
            }

            return _documentTemplate;
        }
    }
}

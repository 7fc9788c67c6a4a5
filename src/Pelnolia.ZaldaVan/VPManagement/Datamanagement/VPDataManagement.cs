/*
 * Keeps a set of connections keyed by a generated Guid, each holding one data provider per binding
 * type read from a configuration node, and moves data objects between those providers and memory.
 * Loading reads an object's content row, then its definitions, configurations and attributes by
 * owner link, and hands each row to the object through callbacks; objects of the XML store are
 * parsed from their element together with their sub-objects. Saving writes the content row first,
 * so its link exists, then each new or changed value under that link. Deletion removes
 * sub-objects, then values, then the content row. The connection dictionary is locked on each
 * access.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement
{
    /// <summary>
    /// Die Datenverwaltung: sie verbindet die Bindungen eines Konfigurationsknotens, gibt deren Accessoren aus
    /// und lädt und speichert die Datenobjekte (Inhalt, Definitionen, Konfigurationen, Attribute).
    /// </summary>
    /// <example>
    /// VPBindingManager.Instance.DataManagement = new VPDataManagement();
    /// VPBindingManager.Instance.DataManagement.Connect(configurationManager.FrameworkConfiguration.GetNodesByName("connection").First(), true);
    /// </example>
    [ComVisible(false)]
    public class VPDataManagement : IVPDataManagement
    {
        #region Member

        private readonly Dictionary<Guid, VPDataConnector> _connectors = new Dictionary<Guid, VPDataConnector>();

        #endregion

        #region Properties

        /// <summary>
        /// Die Verbindung mit der Id; null, wenn keine besteht.
        /// </summary>
        public IVPDataConnector this[Guid connectorId]
        {
            get
            {
                lock (_connectors)
                    return _connectors.TryGetValue(connectorId, out var connector) ? connector : null;
            }
        }

        /// <summary>
        /// Guid.Empty until a connection is made with isDefaultConnector, and again after that
        /// connection is disconnected. A later default connection replaces the earlier id.
        /// </summary>
        public Guid DefaultConnector { get; private set; }

        #endregion

        #region Connection

        /// <summary>
        /// Verbindet jede Bindung (Knoten binding mit dem Attribut type, EVPBindingType) des Knotens.
        /// </summary>
        public Guid Connect(IVPConfigurationNode connectInfo, bool isDefaultConnector)
        {
            // Each call creates a new connection with a fresh id, even for a node that is already
            // connected. Connecting the same node twice gives two independent connections.
            var connector = new VPDataConnector(Guid.NewGuid(), connectInfo);
            foreach (var binding in connectInfo.GetNodesByName("binding"))
            {
                // A type text that names no EVPBindingType member makes Enum.Parse throw. The
                // connection is then never registered.
                var bindingType = (EVPBindingType)Enum.Parse(typeof(EVPBindingType), binding.GetAttributByName("type"));
                // XmlStorage bindings get the XML provider; all others get the database provider
                // with their binding type. A second binding of the same type replaces the first in
                // the connector.
                connector.Add(bindingType == EVPBindingType.XmlStorage
                                  ? (IVPDataProvider)new VPXmlDataProvider(binding)
                                  : new VPDataProvider(binding, bindingType));
            }

            // The connection is registered only after all its providers exist, so a lookup never
            // sees a half-built connection.
            lock (_connectors)
                _connectors.Add(connector.Id, connector);
            if (isDefaultConnector)
                DefaultConnector = connector.Id;
            return connector.Id;
        }

        public void DisConnect(Guid connectorId)
        {
            VPDataConnector connector;
            // The entry is removed under the lock, but the providers are disposed outside it. An
            // unknown id returns without effect.
            lock (_connectors)
            {
                if (!_connectors.TryGetValue(connectorId, out connector))
                    return;
                _connectors.Remove(connectorId);
            }

            foreach (var provider in connector.Providers)
                provider.Dispose();
            // Only the default id is cleared; no other connection becomes the default.
            if (DefaultConnector == connectorId)
                DefaultConnector = Guid.Empty;
        }

        public bool Exists(Guid connectorId)
        {
            lock (_connectors)
                return _connectors.ContainsKey(connectorId);
        }

        public IVPDataAccessor GetAccessor(Guid connectorId, EVPBindingType bindingType)
        {
            // Returns null if the connection is unknown or has no provider for the binding type.
            return this[connectorId]?[bindingType]?.CreateAccessor();
        }

        #endregion

        #region Load

        /// <summary>
        /// Lädt Inhalt, Definitionen, Konfigurationen und Attribute des Objekts (über seine Id, sonst seinen Link).
        /// Ein Objekt des XML-Speichers (Tag: sein Element) wird mit seinen Unterobjekten geladen.
        /// </summary>
        public void LoadObject(IVPItemDataObject dataObject)
        {
            var accessor = dataObject.Accessor;
            // The XML path needs both conditions: the accessor's source is the XML provider, and
            // Tag holds an XElement. An XML-backed object without an element falls through to the
            // read by id or link.
            if (accessor.DataSource is VPXmlDataProvider xmlProvider && dataObject.Tag is XElement element)
            {
                LoadXmlObject(dataObject, xmlProvider, element);
                return;
            }

            // The global id takes precedence over the link. Example: DataGuid set with DataLink 0
            // reads by id; Guid.Empty with DataLink 12 reads by link 12.
            var arg = dataObject.DataGuid != Guid.Empty
                          ? new VPDataAccessorReadArguments(dataObject.DataGuid)
                          : new VPDataAccessorReadArguments(dataObject.DataLink);
            // A new object with neither an id nor a positive link loads nothing, not even its
            // values.
            if (arg.Id == null && arg.Link <= 0)
                return;

            // The content row type follows from the accessor context. Any type other than the
            // three below reads no content, but the values are still loaded.
            var rowType = VPDataTables.ContentRow(accessor.Context);
            if (rowType == typeof(VPDataElement))
                accessor.ReadData<IVPDataElement>(dataObject.Data.SetData, arg);
            else if (rowType == typeof(VPDataComponent))
                accessor.ReadData<IVPDataComponent>(dataObject.Data.SetData, arg);
            else if (rowType == typeof(VPDataTemplate))
            {
                accessor.ReadData<IVPDataTemplate>(dataObject.Data.SetData, arg);
                // Template items are read only for devices already stored (positive DataLink).
                // They are filtered on the template link and replace the device's item list as a
                // whole.
                if (dataObject is VPItemDataObjectDevice device && device.DataLink > 0)
                {
                    var items = new List<IVPDataTemplateItem>();
                    accessor.ReadData<IVPDataTemplateItem>(items.Add, new VPDataAccessorReadArguments { DataTemplateLink = device.DataLink });
                    device.TemplateItems = items;
                }
            }

            // These reads use DataLink only. If it is still 0 or less here, ReadOwned returns
            // without reading.
            LoadDefinition(accessor, null, dataObject.DataLink, dataObject.Definitions.SetData);
            LoadConfiguration(accessor, null, dataObject.DataLink, dataObject.Configurations.SetData);
            // UnKnown adds no parent_context filter in VPDataRowMapping.Conditions, so every
            // attribute of the owner is loaded, whatever its parent context.
            LoadAttribut(accessor, EVPDataSourceSubContext.UnKnown, null, dataObject.DataLink, dataObject.Data.Attributs.SetData);
        }

        /// <summary>
        /// Passes id and link through. A null id with a positive link reads every definition of
        /// that owner.
        /// </summary>
        public void LoadDefinition(IVPDataAccessor accessor, Guid? id, int? link, Action<IVPDataParameter> callback)
        {
            ReadOwned(accessor, EVPDataSourceSubContext.Definition, id, link, callback);
        }

        public void LoadConfiguration(IVPDataAccessor accessor, Guid? id, int? link, Action<IVPDataParameter> callback)
        {
            ReadOwned(accessor, EVPDataSourceSubContext.Configuration, id, link, callback);
        }

        public void LoadAttribut(IVPDataAccessor accessor, EVPDataSourceSubContext subContext, Guid? id, int? link, Action<IVPDataAttribut> callback)
        {
            ReadOwned(accessor, subContext, id, link, callback);
        }

        /// <summary>
        /// Liest die Zeilen mit der Id bzw. die des Besitzers mit dem Link.
        /// </summary>
        private static void ReadOwned<TRow>(IVPDataAccessor accessor, EVPDataSourceSubContext subContext, Guid? id, int? link, Action<TRow> callback)
            where TRow : IVPReadableObject
        {
            // link > 0 is false for null, so a null id with a null or non-positive link reads
            // nothing.
            if (id == null && !(link > 0))
                return;
            // OwnerLink 0 means unset and is dropped by Conditions, so a read by id alone is not
            // narrowed by owner.
            accessor.ReadData(callback, new VPDataAccessorReadArguments { Id = id, OwnerLink = link.GetValueOrDefault(), SubContext = subContext });
        }

        private void LoadXmlObject(IVPItemDataObject dataObject, VPXmlDataProvider provider, XElement element)
        {
            var parser = provider.XmlParser;
            // Only element and component rows are handed to the object; any other result is
            // ignored. A template row, being a component row, takes the component branch.
            switch (parser.ReadContent(element, dataObject.Accessor.Context))
            {
                case VPDataElement row:
                    dataObject.Data.SetData((IVPDataElement)row);
                    break;
                case VPDataComponent row:
                    dataObject.Data.SetData((IVPDataComponent)row);
                    break;
            }
            foreach (var definition in parser.ReadParameters(element, EVPDataSourceSubContext.Definition))
                dataObject.Definitions.SetData(definition);
            foreach (var configuration in parser.ReadParameters(element, EVPDataSourceSubContext.Configuration))
                dataObject.Configurations.SetData(configuration);
            foreach (var attribut in parser.ReadAttributes(element))
                dataObject.Data.Attributs.SetData(attribut);

            // Sub-objects are rebuilt from the element on every load, and earlier in-memory
            // sub-objects are dropped.
            dataObject.SubObjects.Clear();
            foreach (var subElement in parser.SubObjects(element))
            {
                // Each child gets its own accessor, with a context derived from the local name of
                // the child element. It is linked to its parent, initialised and then added.
                var subObject = VPItemDataObjectFactory.Instance.CreateDataObject(this, provider.CreateAccessor(VPDataTables.XmlContext(subElement.Name.LocalName)), subElement);
                subObject.Parent = dataObject;
                subObject.Init();
                dataObject.SubObjects.Add(subObject);
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Schreibt das hinzugefügte oder geänderte Objekt mit seinen neuen und geänderten Definitionen, Konfigurationen
        /// und Attributen, bzw. löscht das gelöschte Objekt mit seinen Unterobjekten.
        /// </summary>
        public bool SaveObject(IVPDataAccessor accessor, IVPItemDataObject dataObject)
        {
            try
            {
                // Deleted objects are removed. Every other status, unchanged included, goes
                // through WriteObject, which rewrites the content row.
                if (dataObject.Status == EVPItemStatus.Deleted)
                    DeleteObject(accessor, dataObject);
                else
                    WriteObject(accessor, dataObject);
                return true;
            }
            catch (ZaldaVanException ex)
            {
                // Only ZaldaVanException is turned into false. The first such error stays on the
                // accessor and later ones are not recorded. Other exceptions reach the caller.
                if (accessor.AccessorException == null)
                    accessor.AccessorException = ex;
                return false;
            }
        }

        private static void WriteObject(IVPDataAccessor accessor, IVPItemDataObject dataObject)
        {
            var data = dataObject.Data;
            // A new row of the context's content type is filled from scratch; columns not set
            // below keep their defaults.
            var row = (VPDataContent)Activator.CreateInstance(VPDataTables.ContentRow(accessor.Context));
            row.Id = dataObject.DataGuid;
            // A negative link is written as 0.
            row.DataLink = Math.Max(dataObject.DataLink, 0);
            row.Name = dataObject.Name;
            row.OwnerLink = dataObject.OwnerLink;
            Describe(row, data);

            // Every content row type must implement IVPDataBaseInfo, or this cast throws
            // InvalidCastException.
            var baseInfo = (IVPDataBaseInfo)row;
            baseInfo.Class = dataObject.ItemClass.Value;
            baseInfo.Basetype = dataObject.ItemBaseType.Value;
            baseInfo.Type = dataObject.ItemType.Value;
            baseInfo.Category = dataObject.ItemCategory.Value;
            baseInfo.Group = dataObject.ItemGroup.Value;
            baseInfo.Sort = dataObject.ItemSort.Value;

            // Template rows match the component case, as VPDataComponent subclasses, and receive
            // their extra fields inside it.
            switch (row)
            {
                case VPDataElement element:
                    element.Context = (int)accessor.Context;
                    element.Parent = dataObject.ParentLink;
                    element.DataTemplateLink = dataObject.DataTemplateLink;
                    element.DataTemplateGuid = dataObject.DataTemplateGuid;
                    element.DataTemplateGroupId = data.GetGuidValue("template_group_id");
                    break;
                case VPDataComponent component:
                    component.Context = (int)accessor.Context;
                    component.CatalogId = data.GetValue("catalogId");
                    component.Order = data.GetValue("order");
                    component.Version = data.GetValue("version");
                    component.DataTemplateLink = dataObject.DataTemplateLink;
                    component.DataTemplateGuid = dataObject.DataTemplateGuid;
                    component.DataTemplateGroupID = data.GetGuidValue("template_group_id");
                    if (component is VPDataTemplate template)
                    {
                        template.TemplateID = data.GetGuidValue("template_id");
                        // Some data names differ from the column names: template_link fills
                        // template_data_link, and template_info_tagid fills template_info_tag_id.
                        template.TemplateDataLink = data.GetValue<int>("template_link");
                        template.TemplateOwner = data.GetValue<int>("template_owner");
                        template.TemplateName = data.GetValue("template_name");
                        template.TemplateInfoId = data.GetGuidValue("template_info_id");
                        template.TemplateInfoLink = data.GetValue<int>("template_info_link");
                        template.TemplateInfoTag = data.GetValue("template_info_tag");
                        template.TemplateInfoTagId = data.GetValue<int>("template_info_tagid");
                        template.TemplateInfoText = data.GetValue("template_info_text");
                    }
                    break;
            }

            // Any link that WriteData leaves in the row is copied back to the object. The values
            // below use row.DataLink as their owner link, so the content row must be written
            // first.
            accessor.WriteData(row);
            if (dataObject.DataLink != row.DataLink)
                dataObject.DataLink = row.DataLink;

            WriteParameters(accessor, dataObject.Definitions.Data, EVPDataSourceSubContext.Definition, row.DataLink);
            WriteParameters(accessor, dataObject.Configurations.Data, EVPDataSourceSubContext.Configuration, row.DataLink);
            // Attributes follow the same write rule as parameters but have no sub-items. Each one
            // records the parent context of the attribute collection.
            foreach (var attribut in data.Attributs.Data)
            {
                var attributRow = new VPDataAttribut { ParentContext = (int)data.Attributs.ParentContext, Group = attribut.Value.GetValue("group") };
                WriteValue(accessor, attribut.Key, attribut.Value, attributRow, row.DataLink, (type, value, xValue) =>
                {
                    attributRow.ValueType = type;
                    attributRow.Value = value;
                    attributRow.XValue = xValue;
                });
            }
        }

        private static void WriteParameters(IVPDataAccessor accessor, Dictionary<string, VPItemDataContent> parameters, EVPDataSourceSubContext subContext, int ownerLink)
        {
            foreach (var parameter in parameters)
            {
                var row = new VPDataParameter { Context = (int)subContext, Group = parameter.Value.GetValue("group") };
                // Items are written only when their parameter row was written in this call, and
                // then under that row's link.
                if (!WriteValue(accessor, parameter.Key, parameter.Value, row, ownerLink, (type, value, xValue) =>
                    {
                        row.ValueType = type;
                        row.Value = value;
                        row.XValue = xValue;
                    }))
                    continue;

                foreach (var item in parameter.Value.SubData)
                {
                    var itemRow = new VPDataParameterItem { Type = item.Value.GetValue("type") };
                    WriteValue(accessor, item.Key, item.Value, itemRow, row.DataLink, (type, value, xValue) =>
                    {
                        itemRow.ValueType = type;
                        itemRow.Value = value;
                        itemRow.XValue = xValue;
                    });
                }
            }
        }

        /// <summary>
        /// Schreibt einen neuen (ohne Link) oder geänderten Wert; ein unveränderter bleibt stehen.
        /// </summary>
        /// <returns>true, wenn der Wert geschrieben wurde.</returns>
        private static bool WriteValue(IVPDataAccessor accessor, string name, VPItemDataContent content, VPDataContent row, int ownerLink,
                                       Action<VPDataConvertFunction.EVPValueType, Binary, XElement> setValue)
        {
            // Example: a value with link 7 and status Unchanged is skipped. With link 0 or any
            // other status it is written; 0 means a new row.
            var link = content.GetValue<int>("link");
            if (link > 0 && content.Status == EVPItemStatus.Unchanged)
                return false;

            row.Id = content.GetGuidValue("id");
            // A negative link is sent as 0, as for content rows.
            row.DataLink = Math.Max(link, 0);
            row.Name = name;
            row.OwnerLink = ownerLink;
            Describe(row, content);

            var value = content.GetValueInstance("value");
            // The type comes from the valuetype text if it parses as an EVPValueType name or
            // number. Otherwise it comes from the value instance, and otherwise it is UNKNOWN.
            var valueType = Enum.TryParse(content.GetValue("valuetype"), out VPDataConvertFunction.EVPValueType type)
                                ? type
                                : value?.ValueType ?? VPDataConvertFunction.EVPValueType.UNKNOWN;
            // A value instance is converted to binary. Without one, a raw byte array under v_value
            // is wrapped. Otherwise the binary is null.
            var binary = value != null
                             ? VPDataConvertFunction.ConvertToBinary(value)
                             : content.GetValueInstance("v_value")?.Value is byte[] bytes ? new Binary(bytes) : null;
            // setValue stores type, binary and XML on the concrete row before that row is written.
            setValue(valueType, binary, content.GetXmlValue("x_value"));

            accessor.WriteData(row);
            // The link and owner are stored back into the content, which is marked unchanged. A
            // second save without edits then skips this value, provided the link is positive.
            content.SetDefaultValue("link", row.DataLink);
            content.SetDefaultValue("ownerlink", ownerLink);
            content.Status = EVPItemStatus.Unchanged;
            return true;
        }

        private static void Describe(VPDataContent row, VPItemDataContent content)
        {
            // Timestamp is a UTC stamp from GetUtcTimeStamp, while InfoModification takes the
            // local DateTime.Now.
            row.Timestamp = VPDataConvertFunction.GetUtcTimeStamp();
            // The ressourcen* data names fill the Info columns: ressourcenId fills InfoId,
            // ressourcenLink fills InfoLink, and so on.
            row.InfoId = content.GetGuidValue("ressourcenId");
            row.InfoLink = content.GetValue<int>("ressourcenLink");
            row.InfoTag = content.GetValue("ressourcenTag");
            row.InfoTagId = content.GetValue<int>("ressourcenTagId");
            row.InfoText = content.GetValue("ressourcenDefaultText");
            row.InfoModification = DateTime.Now;
        }

        /// <summary>
        /// Löscht das Objekt, seine Werte und (rekursiv) seine Unterobjekte.
        /// </summary>
        private static void DeleteObject(IVPDataAccessor accessor, IVPItemDataObject dataObject)
        {
            // Sub-objects are deleted first, depth-first, so children go before their parent.
            // Sub-objects without an accessor are skipped together with their whole subtree.
            foreach (var subObject in dataObject.SubObjects.Where(subObject => subObject.Accessor != null))
                DeleteObject(subObject.Accessor, subObject);

            var link = dataObject.DataLink;
            // An object that was never stored (link 0 or less) has nothing to delete, although its
            // sub-objects were handled above.
            if (link <= 0)
                return;

            // Parameter items are deleted before their parameters, and all values before the
            // content row, so no removed row leaves children that point at it.
            var parameters = new List<IVPDataParameter>();
            accessor.ReadData<IVPDataParameter>(parameters.Add, new VPDataAccessorReadArguments { OwnerLink = link });
            accessor.DeleteData<IVPDataParameterItem>(parameters.SelectMany(parameter => parameter.Items).ToList());
            accessor.DeleteData<IVPDataParameter>(parameters);

            var attributes = new List<IVPDataAttribut>();
            accessor.ReadData<IVPDataAttribut>(attributes.Add, new VPDataAccessorReadArguments { OwnerLink = link });
            accessor.DeleteData<IVPDataAttribut>(attributes);

            // Only the link is set on this new row; it identifies the content row to delete.
            var row = (VPDataContent)Activator.CreateInstance(VPDataTables.ContentRow(accessor.Context));
            row.DataLink = link;
            accessor.DeleteData(row);
        }

        #endregion
    }
}

/*
 * Serves the XmlStorage binding from an XDocument held in memory, loaded from the file named by
 * the "source" attribute or left empty. Child selection finds the owner element whose "link"
 * attribute equals the requested link, keeps its sub-objects whose element name is the XML class
 * of the requested context, and turns each into a VPResultTreeChildSelection. Transactions are
 * never used, accessors are read-only VPXmlDataAccessor instances, and Dispose empties the
 * document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement
{
    /// <summary>
    /// Die Datenquelle der Bindung XmlStorage: ein XML-Speicher im Arbeitsspeicher, geladen aus der Datei des Attributs source
    /// (leer: ein leerer Speicher, in den VPDataObjectXmlReader die zu lesenden Daten legt).
    /// </summary>
    [ComVisible(false)]
    public class VPXmlDataProvider : VPDataProviderBase, IVPXmlDataContext
    {
        #region Ctor

        public VPXmlDataProvider(IVPConfigurationNode binding) : base(binding, EVPBindingType.XmlStorage)
        {
            var source = binding.GetAttributByName("source");
            // A null or empty source gives a document with no root, so ExistsStorage is false
            // until a root is added; a file that cannot be loaded makes the constructor throw.
            Storage = string.IsNullOrEmpty(source) ? new XDocument() : XDocument.Load(source);
            XmlParser = new VPXmlDataParser();
        }

        #endregion

        #region Properties

        public XDocument Storage { get; }

        /// <summary>
        /// Exposes the same parser instance through the interface type.
        /// </summary>
        public IVPXmlDataParser Parser => XmlParser;

        public VPXmlDataParser XmlParser { get; }

        /// <summary>
        /// Der Speicher liegt auf diesem Rechner.
        /// </summary>
        public override string HostName => Environment.MachineName;

        /// <summary>
        /// True as soon as the document has a root element, even an empty one.
        /// </summary>
        public override bool ExistsStorage => Storage.Root != null;

        #endregion

        #region Transactions

        // Der XML-Speicher kennt keine Transaktionen: keine wird begonnen, beendet oder benutzt.

        public override bool IsTransactionUsed()
        {
            // All four transaction methods return false, so a caller sees that no transaction was
            // begun, committed or rolled back.
            return false;
        }

        public override bool BeginTransaction()
        {
            return false;
        }

        public override bool CommitTransaction()
        {
            return false;
        }

        public override bool RollbackTransaction()
        {
            return false;
        }

        #endregion

        #region Child selection

        /// <summary>
        /// Die Unterobjekte des Kontexts im Element des Objekts mit dem Link parentId (sonst ownerLink).
        /// </summary>
        public override List<IVPResultChildSelection> SelectObjectChilds(int? dataContext, int? ownerLink, int? parentId, int? dataTemplateLink, object tag = null)
        {
            // A lifted comparison with a null parentId is false, so null or 0 falls back to
            // ownerLink, while parentId 12 selects the children of link 12; dataTemplateLink is
            // ignored.
            return SelectChildren(dataContext, parentId > 0 ? parentId : ownerLink, tag).Cast<IVPResultChildSelection>().ToList();
        }

        public override List<IVPResultChildSelection> SelectObjectChilds(int? dataContext, int? ownerLink, bool? ownerDevice, object tag = null)
        {
            // ownerDevice is ignored; the owner is always looked up by ownerLink.
            return SelectChildren(dataContext, ownerLink, tag).Cast<IVPResultChildSelection>().ToList();
        }

        public override List<IVPResultTreeChildSelection> SelectTreeObjectChilds(int? dataContext, int? ownerLink, int? parentId, int? dataTemplateLink, object tag = null)
        {
            return SelectChildren(dataContext, parentId > 0 ? parentId : ownerLink, tag).Cast<IVPResultTreeChildSelection>().ToList();
        }

        public override List<IVPResultChildSelection> SelectItem(Guid objectId)
        {
            // Guid.ToString yields lowercase hex, which is upper-cased here, so only id attributes
            // written in that form match. Every matching element is returned, each with no owner,
            // so ParentLink is 0 and ParentId is empty.
            return XmlParser.Objects(Storage)
                            .Where(element => XmlParser.GetXmlElementObjectDataAttribut(element, "id") == objectId.ToString().ToUpperInvariant())
                            .Select(element => (IVPResultChildSelection)Selection(element, EVPDataSourceBaseContext.UnKnown, null, null))
                            .ToList();
        }

        private IEnumerable<VPResultTreeChildSelection> SelectChildren(int? dataContext, int? ownerLink, object tag)
        {
            var context = GetBaseContext((uint)dataContext.GetValueOrDefault());
            // Takes the first element in document order whose link text equals the requested link;
            // without one the result is empty rather than an error.
            var owner = XmlParser.Objects(Storage).FirstOrDefault(element => XmlParser.GetXmlElementObjectDataAttribut(element, "link") == ownerLink.ToString());
            if (owner == null)
                return Enumerable.Empty<VPResultTreeChildSelection>();

            // XmlClass gives null for contexts outside every family, so no element name matches
            // and nothing is returned. Modul and Template both map to "device".
            return XmlParser.SubObjects(owner)
                            .Where(element => element.Name.LocalName == VPDataTables.XmlClass(context))
                            .Select(element => Selection(element, context, owner, tag));
        }

        private VPResultTreeChildSelection Selection(XElement element, EVPDataSourceBaseContext context, XElement owner, object tag)
        {
            // With UnKnown, the context comes from the element name, for example "component" gives
            // Component; unrecognized names stay UnKnown.
            var content = XmlParser.ReadContent(element, context == EVPDataSourceBaseContext.UnKnown ? VPDataTables.XmlContext(element.Name.LocalName) : context);
            // Class, base type, type, category, group and sort come from the same content object
            // viewed as IVPDataBaseInfo.
            var baseInfo = (IVPDataBaseInfo)content;
            return new VPResultTreeChildSelection
            {
                Link = content.DataLink,
                Id = content.Id,
                ParentLink = owner == null ? 0 : int.Parse(XmlParser.GetXmlElementObjectDataAttribut(owner, "link")),
                ParentId = owner == null ? Guid.Empty : Guid.Parse(XmlParser.GetXmlElementObjectDataAttribut(owner, "id")),
                Name = content.Name,
                Class = baseInfo.Class,
                BaseType = baseInfo.Basetype,
                Type = baseInfo.Type,
                Category = baseInfo.Category,
                Group = baseInfo.Group,
                Sort = baseInfo.Sort,
                Tag = tag,
            };
        }

        #endregion

        #region Accessor

        public override IVPDataAccessor CreateAccessor(EVPDataSourceBaseContext dataInterfacecontext)
        {
            // Each call returns a new accessor bound to this provider's document.
            return new VPXmlDataAccessor(this, dataInterfacecontext);
        }

        /// <summary>
        /// Leert den Speicher.
        /// </summary>
        public override void Dispose()
        {
            // Removes the root too, so ExistsStorage turns false while the provider object stays
            // usable.
            Storage.RemoveNodes();
        }

        #endregion
    }
}

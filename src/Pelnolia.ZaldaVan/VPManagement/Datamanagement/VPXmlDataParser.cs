/*
 * Turns the XML storage of data objects into table rows. An object is any element holding an
 * objectData child, and its other child elements are its sub-objects. ReadRows chooses a reader by
 * the requested row type: ReadContent, ReadParameters or ReadAttributes. Each reader starts from
 * the objectData element and fills the common fields through the private ReadContent. The
 * objectData "link" attribute of the owning object becomes the OwnerLink of child rows. A missing
 * or unparsable attribute yields an empty string, 0 or Guid.Empty instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement
{
    /// <summary>
    /// Liest die XML-Daten der Datenobjekte, wie VPDataObjectXmlSerializer sie schreibt: je Objekt ein Element seiner Klasse
    /// (item, device, component, element) mit objectData (Attribute, definitions, configurations) und den Elementen der Unterobjekte.
    /// </summary>
    [ComVisible(false)]
    public class VPXmlDataParser : IVPXmlDataParser
    {
        #region IVPXmlDataParser

        public XElement Root(XDocument storage)
        {
            // A null storage gives a null root instead of throwing.
            return storage?.Root;
        }

        public string GetXmlElementObjectDataAttribut(XElement element, string attributName)
        {
            // Returns an empty string when the element, its objectData or the attribute is
            // missing.
            return element?.Element("objectData")?.Attribute(attributName)?.Value ?? string.Empty;
        }

        #endregion

        #region Objects

        /// <summary>
        /// Die Elemente aller Objekte im Speicher, in der Reihenfolge des Dokuments.
        /// </summary>
        public IEnumerable<XElement> Objects(XDocument storage)
        {
            // Each objectData element stands for one object, so nested objects come out in
            // document order, with a parent before its children.
            return storage.Descendants("objectData").Select(objectData => objectData.Parent);
        }

        /// <summary>
        /// Die Elemente der Unterobjekte des Objekts.
        /// </summary>
        public IEnumerable<XElement> SubObjects(XElement element)
        {
            // Every child except objectData counts as a sub-object element, whatever its name.
            return element.Elements().Where(sub => sub.Name.LocalName != "objectData");
        }

        /// <summary>
        /// Die Zeilen der Zeilenklasse, die der Speicher im Kontext enthält.
        /// </summary>
        public IEnumerable<VPDataRow> ReadRows(XDocument storage, Type rowType, EVPDataSourceBaseContext context)
        {
            // The object list is built once, so the branches below reuse it instead of walking the
            // document again.
            var objects = Objects(storage).ToList();
            // Only elements named after the context's XML class give content rows, so objects of
            // other classes are skipped.
            if (rowType == VPDataTables.ContentRow(context))
                return objects.Where(element => element.Name.LocalName == VPDataTables.XmlClass(context)).Select(element => ReadContent(element, context));
            // For each object, its definitions come first and its configurations follow.
            if (rowType == typeof(VPDataParameter))
                return objects.SelectMany(element => ReadParameters(element, EVPDataSourceSubContext.Definition).Concat(ReadParameters(element, EVPDataSourceSubContext.Configuration)));
            // Items exist only under configurations, so configurations are read again here and
            // their Items are flattened.
            if (rowType == typeof(VPDataParameterItem))
                return objects.SelectMany(element => ReadParameters(element, EVPDataSourceSubContext.Configuration)).SelectMany(parameter => parameter.Items.Cast<VPDataRow>());
            if (rowType == typeof(VPDataAttribut))
                return objects.SelectMany(ReadAttributes);
            // A row type not handled above gives an empty sequence.
            return Enumerable.Empty<VPDataRow>();
        }

        #endregion

        #region Rows

        /// <summary>
        /// Die Inhaltszeile (Tabelle des Kontexts) aus objectData des Objekts.
        /// </summary>
        public VPDataContent ReadContent(XElement element, EVPDataSourceBaseContext context)
        {
            // The element must have an objectData child; otherwise the Text calls below
            // dereference null.
            var objectData = element.Element("objectData");
            // The row type for the context must derive from VPDataContent and implement
            // IVPDataBaseInfo, or this cast or the one below throws.
            var row = (VPDataContent)Activator.CreateInstance(VPDataTables.ContentRow(context));
            var ownerData = element.Parent?.Element("objectData");
            // The owner link is the enclosing object's link. For example, a component inside a
            // device with link="5" gets OwnerLink 5. A top-level object, whose parent has no
            // objectData, gets 0.
            ReadContent(objectData, row, ownerData == null ? 0 : Number(ownerData, "link"));

            var baseInfo = (IVPDataBaseInfo)row;
            baseInfo.Class = Text(objectData, "class");
            baseInfo.Basetype = Text(objectData, "base_type");
            baseInfo.Type = Text(objectData, "type");
            baseInfo.Category = Text(objectData, "category");
            baseInfo.Group = Text(objectData, "group");
            baseInfo.Sort = Text(objectData, "sort");
            return row;
        }

        /// <summary>
        /// Die Definitionen oder Konfigurationen des Objekts; die Konfigurationen mit ihren Unterwerten (items).
        /// </summary>
        public IEnumerable<VPDataParameter> ReadParameters(XElement element, EVPDataSourceSubContext subContext)
        {
            var objectData = element.Element("objectData");
            // Definition reads definitions/definition, and any other sub-context reads
            // configurations/configuration.
            var name = subContext == EVPDataSourceSubContext.Definition ? "definition" : "configuration";
            var ownerLink = Number(objectData, "link");

            // This is a lazy iterator, so every enumeration parses again and creates new row
            // instances.
            foreach (var xParameter in objectData.Elements(name + "s").Elements(name))
            {
                var parameter = ReadValue(xParameter, new VPDataParameter { Context = (int)subContext }, ownerLink);
                // ReadValue has already set parameter.DataLink from the parameter's own link
                // attribute, so each item is owned by that parameter and not by the object.
                parameter.SetItems(xParameter.Elements("items").Elements("item")
                                             .Select(xItem => (IVPDataParameterItem)ReadValue(xItem, new VPDataParameterItem { Type = Text(xItem, "type") }, parameter.DataLink))
                                             .ToList());
                yield return parameter;
            }
        }

        /// <summary>
        /// Die Attribute des Objekts.
        /// </summary>
        public IEnumerable<VPDataAttribut> ReadAttributes(XElement element)
        {
            var objectData = element.Element("objectData");
            var ownerLink = Number(objectData, "link");
            // Rows are produced lazily with the object's link as owner, and every enumeration
            // creates new instances.
            return objectData.Elements("attributes").Elements("attribute").Select(xAttribute => ReadValue(xAttribute, new VPDataAttribut(), ownerLink));
        }

        private static TRow ReadValue<TRow>(XElement xValue, TRow row, int ownerLink) where TRow : VPDataContent
        {
            ReadContent(xValue, row, ownerLink);
            // A value_type that is missing or is not an EVPValueType name or number becomes
            // UNKNOWN.
            var valueType = Enum.TryParse(Text(xValue, "value_type"), out VPDataConvertFunction.EVPValueType type) ? type : VPDataConvertFunction.EVPValueType.UNKNOWN;
            var vValue = Text(xValue, "v_value");
            // An empty v_value leaves Value null. Otherwise the string is converted to bytes by
            // ConvertBinaryStringToByteArray.
            var value = string.IsNullOrEmpty(vValue) ? null : new Binary(VPDataConvertFunction.ConvertBinaryStringToByteArray(vValue));
            var xml = Text(xValue, "x_value");
            // x_value holds XML as attribute text, and malformed text makes XElement.Parse throw.
            var xValueElement = string.IsNullOrEmpty(xml) ? null : XElement.Parse(xml);

            // ValueType, Value and XValue are not members of VPDataContent, so each concrete row
            // type is set separately. Any other type keeps only the common fields.
            switch (row)
            {
                case VPDataParameter parameter:
                    parameter.ValueType = valueType;
                    parameter.Value = value;
                    parameter.XValue = xValueElement;
                    break;
                case VPDataParameterItem item:
                    item.ValueType = valueType;
                    item.Value = value;
                    item.XValue = xValueElement;
                    break;
                case VPDataAttribut attribut:
                    attribut.ValueType = valueType;
                    attribut.Value = value;
                    attribut.XValue = xValueElement;
                    break;
            }
            return row;
        }

        private static void ReadContent(XElement xContent, VPDataContent row, int ownerLink)
        {
            // An id that is missing or not a valid Guid becomes Guid.Empty.
            row.Id = Guid.TryParse(Text(xContent, "id"), out var id) ? id : Guid.Empty;
            row.DataLink = Number(xContent, "link");
            row.Name = Text(xContent, "name");
            row.OwnerLink = ownerLink;
            row.InfoId = Guid.TryParse(Text(xContent, "description_id"), out var infoId) ? infoId : Guid.Empty;
            row.InfoTag = Text(xContent, "description_tag");
            row.InfoTagId = Number(xContent, "description_tag_id");
            row.InfoText = Text(xContent, "description_text");
        }

        private static string Text(XElement element, string attribute)
        {
            return element.Attribute(attribute)?.Value ?? string.Empty;
        }

        private static int Number(XElement element, string attribute)
        {
            // For example, "12" gives 12, while "abc" or a missing attribute (read as "") gives 0.
            return int.TryParse(Text(element, attribute), out var number) ? number : 0;
        }

        #endregion
    }
}

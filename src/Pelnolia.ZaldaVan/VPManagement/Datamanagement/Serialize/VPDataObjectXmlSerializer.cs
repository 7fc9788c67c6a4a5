/*
 * Converts an item data object tree into XML and writes XML, text or byte content to disk. A
 * serialize call builds an element named after the item's class. That element wraps an objectData
 * element holding the item's fields, attributes, definitions and predicate-filtered
 * configurations, and the call recurses into sub-objects. It stores the result in XmlData and
 * derives FileName from the item's class, type and orderNo definition. The WriteToFile overloads
 * then save XmlData or a passed source at FileFullName, each first asking CheckDirectory, which
 * may create the parent folder or cancel the write. Progress and warnings leave as
 * VPImExportOutput messages through the dynamic event manager, and Dispose empties XmlData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPTypes;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Serialize
{
    /// <summary>
    /// Holds per-instance state (XmlData, FileName, FileFullName), so one instance should serialize
    /// one item tree and then write it before being reused or disposed.
    /// </summary>
    [ComVisible(false)]
    public class VPDataObjectXmlSerializer : IVPGlobalEventCacheOwner, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Backing store for FileName; it holds only the cleaned value produced by the setter,
        /// never the raw input.
        /// </summary>
        private string _fileName;

        #endregion

        #region Public Properties

        /// <summary>
        /// Last element produced by a serialize call; the parameterless WriteToFile and the
        /// null-source path of WriteToFile(XElement, bool) save this value.
        /// </summary>
        public XElement XmlData { get; set; }
        /// <summary>
        /// Target path given to the constructor; most write overloads treat it as a file path,
        /// while the parameterless WriteToFile and Compare treat it as a folder.
        /// </summary>
        public string FileFullName { get; set; }

        /// <summary>
        /// File name part derived from the serialized item; it is set only by the serialize methods
        /// and read by the parameterless WriteToFile and Compare.
        /// </summary>
        private string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                // Null or empty input falls back to "unknown.xml" so the name is never empty after
                // assignment.
                if (string.IsNullOrEmpty(_fileName))
                {
                    _fileName = "unknown.xml";
                }
                // Removes path separators and several other characters that are not allowed in
                // Windows file names. For example, class "Pump", type "X:1" and orderNo "7" give
                // "Pump.X:1.7.serialize.xml", which becomes "Pump.X1.7.serialize.xml".
                _fileName = _fileName.Replace("\\", "");
                _fileName = _fileName.Replace("/", "");
                _fileName = _fileName.Replace("?", "");
                _fileName = _fileName.Replace(":", "");
                _fileName = _fileName.Replace(",", "");
                _fileName = _fileName.Replace("+", "");
                _fileName = _fileName.Replace("*", "");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize a new instance of <see cref="VPDataObjectXmlSerializer" />.
        /// </summary>
        /// <param name="filePath">Specifies file path as <see cref="String" /> used to read or write.</param>
        /// <returns>A new instance of <see cref="VPDataObjectXmlSerializer" />.</returns>
        public VPDataObjectXmlSerializer(string filePath)
        {
            // Only stores the path; no folder or file is touched until a write method runs.
            FileFullName = filePath;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks the output directory exists or not. If it not exist, creates a new directory.
        /// </summary>
        /// <returns>true if need write to a file else false</returns>
        private bool CheckDirectory()
        {
            // When the machine name contains the substring "448", the method returns false, and
            // every write method that calls it then does nothing and returns without error.
            if (Environment.MachineName.IndexOf("448", StringComparison.Ordinal) != -1)
            {
                return false;
            }
            // Path.GetDirectoryName returns null for a root path, so the existence check is
            // skipped in that case rather than failing.
            var directory = Path.GetDirectoryName(FileFullName);
            if (directory != null && !Directory.Exists(directory))
            {
                // Creates the parent folder, including any missing intermediate folders, so the
                // following File.Create or Save does not fail on a missing directory.
                Directory.CreateDirectory(directory);
            }
            return true;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the xml data to the specified file.
        /// </summary>
        public void WriteToFile()
        {
            // CheckDirectory creates the parent of FileFullName, and the next line also creates
            // FileFullName itself as a folder, because the file is saved inside it.
            if (CheckDirectory())
            {
                Directory.CreateDirectory(FileFullName);
                // Saves XmlData as FileFullName\FileName, so a serialize call must have run first
                // to fill both XmlData and FileName.
                XmlData.Save(FileFullName + string.Format(@"\{0}", FileName));
            }
        }

        /// <summary>
        /// Writes the <see cref="XElement" /> or <see cref="XmlData" /> data to the specified file.
        /// </summary>
        /// <param name="source">Specifies the source <see cref="XElement" /> to write into the file.</param>
        /// <param name="bCompress">Specifies if true write compressed file else false.</param>
        public void WriteToFile(XElement source, bool bCompress)
        {
            // Nothing is written when CheckDirectory vetoes the write.
            if (!CheckDirectory())
            {
                return;
            }
            if (source != null)
            {
                // Compression is applied only when a source element is passed; a null source
                // always falls back to an uncompressed save of XmlData.
                if (bCompress)
                {
                    // The extension Save writes the compressed form straight to FileFullName and
                    // returns, skipping the plain save below.
                    VPDataObjectXmlSerializerExtension.Save(source, FileFullName);
                    return;
                }
            }
            (source ?? XmlData).Save(FileFullName);
        }

        /// <summary>
        /// Writes the string content to the specified file.
        /// </summary>
        public bool WriteToFile(string source)
        {
            if (!CheckDirectory())
            {
                return false;
            }
            // File.Create overwrites any existing file at FileFullName.
            using(var fs = File.Create(FileFullName))
            {
                // The text is encoded with VPEncodings.UiEncoding, so readers of the file must
                // decode it with the same encoding.
                byte[] info = VPEncodings.UiEncoding.GetBytes(source);
                fs.Write(info, 0, info.Length);
            }
            // Returns true only when the content was written; false means CheckDirectory stopped
            // the write.
            return true;
        }

        /// <summary>
        /// Writes the stream content to the specified file.
        /// </summary>
        public bool WriteToFile(MemoryStream source)
        {
            // A null stream returns false before CheckDirectory runs, so no folder is created for
            // it.
            if (source == null || !CheckDirectory())
            {
                return false;
            }
            using (var fs = File.Create(FileFullName))
            {
                // ToArray copies the whole stream buffer regardless of the current Position, so
                // callers need not rewind the stream first.
                byte[] info = source.ToArray();
                fs.Write(info, 0, info.Length);
            }
            return true;
        }

        /// <summary>
        /// Serialize the specified data.
        /// </summary>
        public XDocument SerializeDataObjectStructureToXml(IVPItemDataObject item)
        {
            // Serialize Item
            return SerializeDataObjectStructureToXmlImpl(item, configName => true);
        }

        /// <summary>
        /// Serialize the specified data.
        /// </summary>
        public XDocument SerializeDataObjectStructureToXml(IVPItemDataObject item, Func<string, bool> configNamePredicate)
        {
            // The predicate receives each configuration key; only configurations for which it
            // returns true are written, at every level of the tree.
            return SerializeDataObjectStructureToXmlImpl(item, configNamePredicate);
        }

        /// <summary>
        /// Builds the full tree: the root item element, with each exported sub-object nested inside
        /// its parent's class element.
        /// </summary>
        private XDocument SerializeDataObjectStructureToXmlImpl(IVPItemDataObject item, Func<string, bool> configNamePredicate)
        {
            var xNew = new XDocument();
            if (item == null)
            {
                // A null item gives an empty document and leaves XmlData and FileName unchanged.
                return xNew;
            }
            // FileName is set before serialization, so it changes even when the root item is later
            // rejected.
            FileName = $"{item.ItemClass.Value}.{item.ItemType.Value}.{item.Definitions.GetValue("orderNo", "value")}.serialize.xml";
            var xParent = InternalSerializeDataObjectToXml(item, configNamePredicate);
            // A rejected root yields null, and then none of its sub-objects are serialized either.
            if (xParent != null)
            {
                xNew.Add(xParent);
                // Iterate through sub items
                foreach (var subItem in item.SubObjects)
                {
                    // Sub-objects are added to the class element itself, beside objectData, not
                    // inside it.
                    SerializeSubItemsToXml(subItem, xParent, configNamePredicate);
                }
            }

            if (xNew.Root != null)
            {
                // Loading through a reader gives XmlData its own element tree, separate from the
                // returned document, so later changes to one do not affect the other.
                var newReader = xNew.CreateReader();
                XmlData = XElement.Load(newReader);
            }
            return xNew;
        }

        /// <summary>
        /// Serializes only the given item without sub-objects and returns XmlData. For a null item
        /// the previous XmlData is returned unchanged; for a rejected item XmlData becomes null.
        /// </summary>
        public XElement SerializeDataObjectToXml(IVPItemDataObject item)
        {
            if (item != null)
            {
                XmlData = InternalSerializeDataObjectToXml(item, configName => true);
                // FileName is set after XmlData here, so it is set even when the item was rejected
                // and XmlData is null.
                FileName = $"{item.ItemClass.Value}.{item.ItemType.Value}.{item.Definitions.GetValue("orderNo", "value")}.serialize.xml";
            }
            return XmlData;
        }

        /// <summary>
        /// Builds the class element with one objectData child for a single item, or returns null
        /// when the item is null or rejected. Sub-objects are left to the callers.
        /// </summary>
        private XElement InternalSerializeDataObjectToXml(IVPItemDataObject item, Func<string, bool> configNamePredicate)
        {
            if (item != null)
            {
                // An item lacking a GUID or name is still exported when it has any definitions or
                // configurations; it is rejected only when both collections are empty.
                if (item.DataGuid == Guid.Empty || string.IsNullOrEmpty(item.Name))
                {
                    if (item.Definitions.Data.Count == 0 && item.Configurations.Data.Count == 0)
                    {
                        // The warning title and the field labels come from the language manager by
                        // text id, with the literal as fallback.
                        string title = string.Format(ZaldaVanLanguageManager.Instance.GetText(5000005, "@Projektelement {0} ist ungültig und wurde nicht exportiert!"), item.Name);
                        // Placeholders 0 to 3 take the values and 4 to 7 take the localized
                        // labels, which yields four "label: value" lines.
                        string message = "{4}: {0}\n{5}: {1}\n{6}: {2}\n{7}: {3}";
                        NotifyMessage(new VPImExportOutput(title, string.Format(message, item.DataGuid.ToString(), item.ItemType.Value, item.ItemCategory.Value, item.ItemGroup.Value,
                            ZaldaVanLanguageManager.Instance.GetText(5000006, "@Id"), ZaldaVanLanguageManager.Instance.GetText(5000007, "@Type"), ZaldaVanLanguageManager.Instance.GetText(5000008, "@Category"),
                            ZaldaVanLanguageManager.Instance.GetText(5000009, "@Group")), VPImExportOutput.EVPImExportOutputFlag.Warning));
                        // Returning null makes the caller skip this item and, in the structure
                        // path, its whole subtree.
                        return null;
                    }
                }
                // Removes the literal markers "NULL" and "N'" before the value is used. The
                // Substring below then drops the last character, so "N'abc'" becomes "abc'" and
                // then "abc", while "NULL" becomes an empty string that stays empty.
                string sTag      = item.Data.GetValue("ressourcenTag", "").Replace("NULL", "").Replace("N'", "");
                string sDefault  = item.Data.GetValue("ressourcenDefaultText", "").Replace("NULL", "").Replace("N'", "");
                var    xNewParent   = new XElement(item.ItemClass.Value);
                // description_id gets a new GUID on every call, so serializing the same item twice
                // never produces identical XML.
                var xNew = new XElement("objectData",
                    new XAttribute("id", item.DataGuid.ToString().ToUpper()),
                    new XAttribute("link", item.DataLink),
                    new XAttribute("name", item.Name),
                    new XAttribute("sort", item.ItemSort.Value),
                    new XAttribute("class", item.ItemClass.Value),
                    new XAttribute("type", item.ItemType.Value),
                    new XAttribute("category", item.ItemCategory.Value),
                    new XAttribute("group", item.ItemGroup.Value),
                    new XAttribute("base_type", item.ItemBaseType.Value),
                    new XAttribute("description_id", Guid.NewGuid().ToString().ToUpper()),
                    new XAttribute("description_tag", sTag.Length > 0 ? sTag.Substring(0, sTag.Length - 1) : sTag),
                    new XAttribute("description_tag_id", 0),
                    new XAttribute("description_text", sDefault.Length > 0 ? sDefault.Substring(0, sDefault.Length - 1) : sDefault));
                // Reports progress with the configurations' name, or the item name when that is
                // empty, and includes the objectData XML so far, before attributes, definitions
                // and configurations are added.
                NotifyMessage(new VPImExportOutput(string.Format(ZaldaVanLanguageManager.Instance.GetText(5000010, "@Exportiere Projektelement: {0}"), string.IsNullOrEmpty(item.Configurations.Name) ? item.Name : item.Configurations.Name), xNew.ToString(), VPImExportOutput.EVPImExportOutputFlag.None));

                // The attributes element is added only when at least one item-level attribute
                // exists, so an empty list produces no element.
                if (item.Data.Attributs.Data != null && item.Data.Attributs.Data.Count > 0)
                {
                    var xAttributes = new XElement("attributes");
                    foreach (var vAttribute in item.Data.Attributs.Data)
                    {
                        var xAttribute = new XElement("attribute");
                        // Attribute ids are always written as the empty GUID; only definitions and
                        // configurations carry real ids.
                        xAttribute.Add(new XAttribute("id", Guid.Empty.ToString().ToUpper()));
                        xAttribute.Add(new XAttribute("link", vAttribute.Value.GetValue("link")));
                        xAttribute.Add(new XAttribute("name", vAttribute.Key));
                        xAttribute.Add(new XAttribute("value_type", vAttribute.Value.GetValue("valuetype")));
                        xAttribute.Add(new XAttribute("v_value", vAttribute.Value.GetValue("value")));
                        xAttribute.Add(new XAttribute("x_value", vAttribute.Value.GetValue("x_value")));
                        xAttribute.Add(new XAttribute("description_id", Guid.NewGuid().ToString().ToUpper()));
                        xAttribute.Add(new XAttribute("description_tag", vAttribute.Value.GetValue("ressourcenTag")));
                        xAttribute.Add(new XAttribute("description_tag_id", 0));
                        xAttribute.Add(new XAttribute("description_text", vAttribute.Value.GetValue("ressourcenDefaultText")));
                        xAttributes.Add(xAttribute);
                    }
                    xNew.Add(xAttributes);
                }

                // Definitions and configurations elements are always added, even when empty, so
                // readers can rely on their presence.
                var xDefinitions = GetDefinitions(item);
                var xConfigurations = GetConfiguration(item, configNamePredicate);
                xNew.Add(xDefinitions);
                xNew.Add(xConfigurations);
                xNewParent.Add(xNew);
                return xNewParent;
            }
            return null;
        }

        /// <summary>
        /// Depth-first recursion; when a child is rejected, its own sub-objects are not visited, so
        /// they are dropped with it.
        /// </summary>
        private void SerializeSubItemsToXml(IVPItemDataObject item, XContainer xParent, Func<string, bool> configNamePredicate)
        {
            var xChild = InternalSerializeDataObjectToXml(item, configNamePredicate);
            if (xChild == null)
            {
                return;
            }
            xParent.Add(xChild);
            // Iterate through sub items
            foreach (var subItem in item.SubObjects)
            {
                SerializeSubItemsToXml(subItem, xChild, configNamePredicate);
            }
        }

        /// <summary>
        /// Writes one configuration element per key that passes the predicate, each with optional
        /// nested attributes and items lists.
        /// </summary>
        private static XElement GetConfiguration(IVPItemDataObject item, Func<string, bool> configNamePredicate)
        {
            var xConfigurations = new XElement("configurations");
            // Serialize Configurations
            // Iterate through Configurations
            foreach (var vConfiguration in item.Configurations.Data.Where(config => configNamePredicate(config.Key)))
            {
                var xConfiguration = new XElement("configuration");
                // The id comes from the stored GUID value of the configuration, unlike attributes
                // and items, which use the empty GUID.
                xConfiguration.Add(new XAttribute("id", item.Configurations.GetGuidValue(vConfiguration.Key, "id")));
                xConfiguration.Add(new XAttribute("link", item.Configurations.GetValue(vConfiguration.Key, "link")));
                xConfiguration.Add(new XAttribute("name", vConfiguration.Key));
                xConfiguration.Add(new XAttribute("value_type", item.Configurations.GetValue(vConfiguration.Key, "valuetype")));
                xConfiguration.Add(new XAttribute("value", item.Configurations.GetValue(vConfiguration.Key, "value")));
                // v_value holds the binary form of the stored "value" made by ExtractValue, while
                // the value attribute keeps the plain text.
                xConfiguration.Add(new XAttribute("v_value", ExtractValue(item.Configurations.GetValue(vConfiguration.Key))));
                xConfiguration.Add(new XAttribute("x_value", item.Configurations.GetValue(vConfiguration.Key, "x_value")));
                xConfiguration.Add(new XAttribute("description_id", Guid.NewGuid().ToString().ToUpper()));
                xConfiguration.Add(new XAttribute("description_tag", item.Configurations.GetValue(vConfiguration.Key, "ressourcenTag")));
                xConfiguration.Add(new XAttribute("description_tag_id", 0));
                xConfiguration.Add(new XAttribute("description_text", item.Configurations.GetValue(vConfiguration.Key, "ressourcenDefaultText")));
                xConfigurations.Add(xConfiguration);
                // Iterate through attributes
                if (vConfiguration.Value.Attributs.Data != null && vConfiguration.Value.Attributs.Data.Count > 0)
                {
                    var xAttributes = new XElement("attributes");
                    foreach (var vAttribute in vConfiguration.Value.Attributs.Data)
                    {
                        var xAttribute = new XElement("attribute");
                        xAttribute.Add(new XAttribute("id", Guid.Empty.ToString().ToUpper()));
                        xAttribute.Add(new XAttribute("link", vAttribute.Value.GetValue("link")));
                        xAttribute.Add(new XAttribute("name", vAttribute.Key));
                        xAttribute.Add(new XAttribute("value_type", vAttribute.Value.GetValue("valuetype")));
                        xAttribute.Add(new XAttribute("v_value", vAttribute.Value.GetValue("value")));
                        xAttribute.Add(new XAttribute("x_value", vAttribute.Value.GetValue("x_value")));
                        xAttribute.Add(new XAttribute("description_id", Guid.NewGuid().ToString().ToUpper()));
                        xAttribute.Add(new XAttribute("description_tag", vAttribute.Value.GetValue("ressourcenTag")));
                        xAttribute.Add(new XAttribute("description_tag_id", 0));
                        xAttribute.Add(new XAttribute("description_text", vAttribute.Value.GetValue("ressourcenDefaultText")));
                        xAttributes.Add(xAttribute);
                    }
                    xConfiguration.Add(xAttributes);
                }
                // Iterate through items
                if (vConfiguration.Value.SubData != null && vConfiguration.Value.SubData.Count > 0)
                {
                    var xItems = new XElement("items");
                    foreach (var vItems in vConfiguration.Value.SubData)
                    {
                        var xItem = new XElement("item");
                        xItem.Add(new XAttribute("id", Guid.Empty.ToString().ToUpper()));
                        xItem.Add(new XAttribute("link", vItems.Value.GetValue("link")));
                        xItem.Add(new XAttribute("type", vItems.Value.GetValue("type")));
                        xItem.Add(new XAttribute("name", vItems.Key));
                        xItem.Add(new XAttribute("value_type", vItems.Value.GetValue("valuetype")));
                        xItem.Add(new XAttribute("v_value", vItems.Value.GetValue("value")));
                        xItem.Add(new XAttribute("x_value", vItems.Value.GetValue("x_value")));
                        xItem.Add(new XAttribute("description_id", Guid.NewGuid().ToString().ToUpper()));
                        xItem.Add(new XAttribute("description_tag", vItems.Value.GetValue("ressourcenTag")));
                        xItem.Add(new XAttribute("description_tag_id", 0));
                        xItem.Add(new XAttribute("description_text", vItems.Value.GetValue("ressourcenDefaultText")));
                        xItems.Add(xItem);
                    }
                    xConfiguration.Add(xItems);
                }
            }
            return xConfigurations;
        }

        /// <summary>
        /// Writes every definition without filtering, in the order of the Definitions dictionary.
        /// </summary>
        private static XElement GetDefinitions(IVPItemDataObject item)
        {
            var xDefinitions = new XElement("definitions");
            // Serialize Definitions
            // Iterate through Definitions
            foreach (KeyValuePair<string, VPItemDataContent> vDefinition in item.Definitions.Data)
            {
                var xDefinition = new XElement("definition");
                // Definitions use the same layout as configurations: the stored id, plain value
                // and binary v_value, plus a new description_id per run.
                xDefinition.Add(new XAttribute("id", item.Definitions.GetGuidValue(vDefinition.Key, "id")));
                xDefinition.Add(new XAttribute("link", item.Definitions.GetValue(vDefinition.Key, "link")));
                xDefinition.Add(new XAttribute("name", vDefinition.Key));
                xDefinition.Add(new XAttribute("value_type", item.Definitions.GetValue(vDefinition.Key, "valuetype")));
                xDefinition.Add(new XAttribute("value", item.Definitions.GetValue(vDefinition.Key, "value")));
                xDefinition.Add(new XAttribute("v_value", ExtractValue(item.Definitions.GetValue(vDefinition.Key))));
                xDefinition.Add(new XAttribute("x_value", item.Definitions.GetValue(vDefinition.Key, "x_value")));
                xDefinition.Add(new XAttribute("description_id", Guid.NewGuid().ToString().ToUpper()));
                xDefinition.Add(new XAttribute("description_tag", item.Definitions.GetValue(vDefinition.Key, "ressourcenTag")));
                xDefinition.Add(new XAttribute("description_tag_id", 0));
                xDefinition.Add(new XAttribute("description_text", item.Definitions.GetValue(vDefinition.Key, "ressourcenDefaultText")));
                xDefinitions.Add(xDefinition);
                // Iterate through attributes
                if (vDefinition.Value.Attributs.Data != null && vDefinition.Value.Attributs.Data.Count > 0)
                {
                    var xAttributes = new XElement("attributes");
                    foreach (KeyValuePair<string, VPItemDataContent> vAttribute in vDefinition.Value.Attributs.Data)
                    {
                        var xAttribute = new XElement("attribute");
                        xAttribute.Add(new XAttribute("id", Guid.Empty.ToString().ToUpper()));
                        xAttribute.Add(new XAttribute("link", vAttribute.Value.GetValue("link")));
                        xAttribute.Add(new XAttribute("name", vAttribute.Key));
                        xAttribute.Add(new XAttribute("value_type", vAttribute.Value.GetValue("valuetype")));
                        xAttribute.Add(new XAttribute("v_value", vAttribute.Value.GetValue("value")));
                        xAttribute.Add(new XAttribute("x_value", vAttribute.Value.GetValue("x_value")));
                        xAttribute.Add(new XAttribute("description_id", Guid.NewGuid().ToString().ToUpper()));
                        xAttribute.Add(new XAttribute("description_tag", vAttribute.Value.GetValue("ressourcenTag")));
                        xAttribute.Add(new XAttribute("description_tag_id", 0));
                        xAttribute.Add(new XAttribute("description_text", vAttribute.Value.GetValue("ressourcenDefaultText")));
                        xAttributes.Add(xAttribute);
                    }
                    xDefinition.Add(xAttributes);
                }
            }
            return xDefinitions;
        }

        /// <summary>
        /// Create the binary conten look and returns a base64 string of content.
        /// </summary>
        private static string ExtractValue(VPItemDataContent content)
        {
            // Returns an empty string when the content is null, has no "value" instance, or cannot
            // be converted to binary, so the v_value attribute is always present.
            if (content != null)
            {
                var value = content.GetValueInstance("value");
                if (value != null)
                {
                    var sqlBinary = VPDataConvertFunction.ConvertToBinary(value);
                    if (sqlBinary != null)
                    {
                        // The binary bytes are rendered as a string by MakeSqlBinaryStream for
                        // storage in the attribute.
                        return VPDataConvertFunction.MakeSqlBinaryStream(sqlBinary.ToArray());
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Checks the specified <see cref="XElement" /> object data to existing <see cref="XmlData" /> and return if they different or not.
        /// </summary>
        /// <param name="source">Specifies the source <see cref="XElement" /> to compare.</param>
        /// <param name="writeDiff">Specifies if <see cref="Boolean.True"/> and not same, writes different file to file system.
        /// Default is <see cref="Boolean.False"/>
        /// </param>
        /// <returns>Returns <see cref="Boolean.True"/> if same else <see cref="Boolean.False"/>.</returns>
        [Obsolete("Diese Funktion wird zur Zeit nicht unterstützt!")]
        public bool Compare(XElement source, bool writeDiff)
        {
            // The comparison ignores case under the current culture, so XML differing only in
            // letter case counts as the same.
            var comparer = StringComparer.Create(CultureInfo.CurrentCulture, true);
            // Needs both source and XmlData to be non-null.
            int comparerResult = comparer.Compare(source.ToString(), XmlData.ToString());
            if (comparerResult != 0)
            {
                if (writeDiff)
                {
                    // When the XML differs and writeDiff is set, a "Different" subfolder of
                    // FileFullName is used for the output file.
                    string diffPath = FileFullName + @"\Different";
                    if (!Directory.Exists(diffPath))
                    {
                        Directory.CreateDirectory(diffPath);
                    }
                    // Creates a file named FileName in that subfolder, overwriting any existing
                    // one, and then closes it.
                    var fileStream = File.CreateText(diffPath + string.Format(@"\{0}", FileName));
                    fileStream.Flush();
                    fileStream.Close();
                }
            }
            // Returns true only when the two strings compare equal.
            return comparerResult == 0;
        }

        /// <summary>
        /// Notify output message to output panel.
        /// </summary>
        /// <param name="output">Specifies the <see cref="VPImExportOutput" /> to send.</param>
        private void NotifyMessage(VPImExportOutput output)
        {
            // Null output is ignored so callers need not check.
            if (output == null)
            {
                return;
            }
            // Raises the dynamic event registered under this key with the serializer as sender and
            // the output as the only argument.
            VPDynamicEventManager.InvokeHandler(this, "{825466FB-4EC5-4187-9999-811FA947C336}", new object[] { output });
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool IsProjectChildren => true;

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Clears XmlData's children and attributes and drops the reference; later writes that rely
        /// on XmlData need a new serialize call first.
        /// </summary>
        public void Dispose()
        {
            // cleanup, remove all references
            if (XmlData != null)
            {
                XmlData.RemoveAll();
                XmlData = null;
            }
        }

        #endregion
    }
}

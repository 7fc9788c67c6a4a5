using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using System.Runtime.InteropServices;
using System.IO;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Serialize
{
    /// <summary>
    /// Serialize methods.
    /// </summary>
    [ComVisible(false)]
    public class VPDataObjectSerializeProvider
    {
        /// <summary>
        /// Copy instance.
        /// </summary>
        public static VPDataObjectSerializeProvider Instance = new VPDataObjectSerializeProvider();

        /// <summary>
        /// Gets or sets the last error.
        /// </summary>
        /// <value>
        /// The last error.
        /// </value>
        public ZaldaVanException LastError { get; set; }

        /// <summary>
        /// Serialize specifies enum.
        /// </summary>
        public enum EVPOptions
        {
            /// <summary>
            /// The xml
            /// </summary>
            Xml = 0,
            /// <summary>
            /// The XML encryption
            /// </summary>
            XmlEncryption = 1,
            /// <summary>
            /// The zip
            /// </summary>
            Zip = 2,
            /// <summary>
            /// The zip encryption
            /// </summary>
            ZipEncryption = 3
        }

        /// <summary>
        /// Serializes to XML.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns></returns>
        public XDocument SerializeToXml(IVPItemDataObject dataObject)
        {
            // A null object yields null and leaves LastError as it was.
            if (dataObject == null)
                return null;
            // Errors while serializing are caught in Serialize, so the result is then null and
            // LastError holds the cause.
            return this.Serialize(serializer => serializer.SerializeDataObjectStructureToXml(dataObject)) as XDocument;
        }

        /// <summary>
        /// Serializes to XML encryption.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns></returns>
        public MemoryStream SerializeToXmlEncryption(IVPItemDataObject dataObject)
        {
            var doc = SerializeToXml(dataObject);
            // An item skipped as invalid leaves the document without a root, so nothing is
            // encrypted and null is returned.
            if (doc == null || doc.Root == null) return null;

            // Only the root element text is encrypted, as UTF-8 without an XML declaration.
            // DeserializeFromXmlEncryption decodes UTF-8 and parses it with XElement.Parse to
            // match.
            using (var xmlStream = new MemoryStream(Encoding.UTF8.GetBytes(doc.Root.ToString())))
                return xmlStream.Encrypt("<encryption-key>");
        }

        /// <summary>
        /// Serializes to zip.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns></returns>
        public MemoryStream SerializeToZip(IVPItemDataObject dataObject)
        {
            var doc = SerializeToXml(dataObject);
            if (doc == null) return null;

            return doc.ZipObjectData();
        }

        /// <summary>
        /// Serializes to zip encryption.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns></returns>
        public MemoryStream SerializeToZipEncryption(IVPItemDataObject dataObject)
        {
            var zip = SerializeToZip(dataObject);
            if (zip == null) return null;

            // The intermediate zip stream is disposed once it is encrypted. The caller owns the
            // returned stream.
            using (zip)
                return zip.Encrypt("<encryption-key>");
        }

        /// <summary>
        /// Deserializes from XML encryption.
        /// </summary>
        /// <param name="sourceStream">The source stream.</param>
        /// <returns></returns>
        public XElement DeserializeFromXmlEncryption(MemoryStream sourceStream)
        {
            if (sourceStream == null) return null;
            // A null result from Decrypt is passed on as null rather than thrown.
            var dec = sourceStream.Decrypt("<encryption-key>");
            if (dec == null) return null;
            // A parse error here is not caught and reaches the caller.
            using (dec)
                return XElement.Parse(Encoding.UTF8.GetString(dec.ToArray()));
        }

        /// <summary>
        /// Deserializes from zip.
        /// </summary>
        /// <param name="sourceStream">The source stream.</param>
        /// <returns></returns>
        public XElement DeserializeFromZip(MemoryStream sourceStream)
        {
            return sourceStream == null ? null : sourceStream.UnzipObjectData();
        }

        /// <summary>
        /// Deserializes from zip encryption.
        /// </summary>
        /// <param name="sourceStream">The source stream.</param>
        /// <returns></returns>
        public XElement DeserializeFromZipEncryption(MemoryStream sourceStream)
        {
            if (sourceStream == null) return null;
            var dec = sourceStream.Decrypt("<encryption-key>");
            if (dec == null) return null;
            using (dec)
                return dec.UnzipObjectData();
        }

        /// <summary>
        /// Writes to file system.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <param name="fileFullPath">The file full path.</param>
        /// <param name="option">The option.</param>
        /// <returns></returns>
        public bool WriteToFileSystem(IVPItemDataObject dataObject, string fileFullPath, EVPOptions option)
        {
            // Check parameters
            if (dataObject == null)
                return false;

            // Create memory stream from data object
            MemoryStream memoryStream = null;
            XDocument document = null;
            // Only the Xml option fills document, and the other three fill memoryStream. An option
            // outside the enum leaves both null, so the method returns false.
            switch (option)
            {
                case EVPOptions.Xml:
                    document = SerializeToXml(dataObject);
                    break;
                case EVPOptions.XmlEncryption:
                    memoryStream = SerializeToXmlEncryption(dataObject);
                    break;
                case EVPOptions.Zip:
                    memoryStream = SerializeToZip(dataObject);
                    break;
                case EVPOptions.ZipEncryption:
                    memoryStream = SerializeToZipEncryption(dataObject);
                    break;
            }
            var writer = new VPDataObjectXmlSerializer(fileFullPath);
            if (document != null && document.Root != null)
            {
                // Plain XML is written as text through the writer's string overload, not as a
                // stream.
                return writer.WriteToFile(document.Root.ToString());
            }
            // A missing or empty stream counts as failure, so no empty file is written for it.
            return memoryStream != null && memoryStream.Length > 0 && writer.WriteToFile(memoryStream);
        }

        /// <summary>
        /// Reads from file system.
        /// </summary>
        /// <param name="fileFullPath">The file full path.</param>
        /// <param name="option">The option.</param>
        /// <returns></returns>
        public IVPItemDataObject ReadFromFileSystem(string fileFullPath, EVPOptions option)
        {
            // The file is copied into memory so that the file handle is released before
            // deserialization starts.
            using (var fileStream = new MemoryStream())
            {
                // Read
                using (var requestStream = new FileStream(fileFullPath, FileMode.Open, FileAccess.Read))
                    requestStream.CopyTo(fileStream);
                // CopyTo leaves the position at the end. Rewinding lets the decrypt and unzip
                // steps see the data from the start.
                fileStream.Position = 0;

                // Deserialize
                switch (option)
                {
                    case EVPOptions.Xml:
                        var bytes = fileStream.ToArray();
                        // A parse error of plain XML is thrown to the caller. Only errors inside
                        // the reader end up in LastError.
                        return Deserialize(XElement.Parse(Encoding.UTF8.GetString(bytes)));
                    case EVPOptions.XmlEncryption:
                        return Deserialize(DeserializeFromXmlEncryption(fileStream));
                    case EVPOptions.Zip:
                        return Deserialize(DeserializeFromZip(fileStream));
                    case EVPOptions.ZipEncryption:
                        return Deserialize(DeserializeFromZipEncryption(fileStream));
                }
                // An option outside the enum reads the file but returns null.
                return null;
            }
        }

        /// <summary>
        /// Serialize.
        /// </summary>
        /// <param name="serialize">The serialize.</param>
        /// <returns></returns>
        private XContainer Serialize(Func<VPDataObjectXmlSerializer, XContainer> serialize)
        {
            // LastError is reset on every call and is shared by all users of Instance, so read it
            // right after the call.
            this.LastError = null;
            try
            {
                var serializer = new VPDataObjectXmlSerializer(string.Empty);
                return serialize(serializer);
            }
            catch (Exception e)
            {
                // Only the exception message is kept, in MessageDetail. The exception itself is
                // not rethrown.
                this.LastError = new ZaldaVanException(this, "::Serialize", ZaldaVanLanguageManager.Instance.GetText(5000104, "@Shit happen..")) { MessageDetail = e.Message };
            }
            return null;
        }

        /// <summary>
        /// Deserialize.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        private IVPItemDataObject Deserialize(XElement element)
        {
            this.LastError = null;
            try
            {
                var reader = new VPDataObjectXmlReader();
                return reader.CreateDataObjectFromXml(element);
            }
            catch (Exception e)
            {
                this.LastError = new ZaldaVanException(this, "::Deserialize", ZaldaVanLanguageManager.Instance.GetText(5000104, "@Shit happen..")) { MessageDetail = e.Message };
            }
            return null;
        }
    }
}

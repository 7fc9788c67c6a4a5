/*
 * Static helpers that read and write XML attributes across three XML APIs: XPath navigators,
 * XmlDocument nodes and LINQ to XML elements. The readers return an empty string rather than
 * throwing when the node or the attribute is absent. The typed readers reuse the XElement string
 * reader and pass its text to VPStringHelper for conversion. The writers overwrite an existing
 * attribute or create it when missing, and the navigator and XmlNode writers first turn a null
 * value into 0, which is written as "0".
 */
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    [ComVisible(false)]
    public static class VPXmlFunctions
    {
        public static string GetAttribute(IXPathNavigable path, string attributeName)
        {
            if (path == null)
                return string.Empty;

            var nav = path.CreateNavigator();
            // The HasAttributes test gives an element without attributes an empty result;
            // otherwise XPathNavigator.GetAttribute itself returns an empty string for a missing
            // name.
            return !nav.HasAttributes ? string.Empty : nav.GetAttribute(attributeName, string.Empty);
        }

        public static string GetAttribute(XElement elem, string attributeName)
        {
            if (elem == null)
                return string.Empty;

            var attr = elem.Attribute(attributeName);
            return attr != null ? attr.Value : string.Empty;
        }

        public static int GetAttributeAsInt(XElement elem, string attributeName)
        {
            var value = GetAttribute(elem, attributeName);
            return VPStringHelper.AnyStringToInt(value);
        }

        public static bool GetAttributeAsBool(XElement elem, string attributeName)
        {
           var value = GetAttribute(elem, attributeName);
            return VPStringHelper.StringToBool(value);
        }

        public static void SetAttribute(IXPathNavigable pathNavigator, string attributeName, object newValue)
        {
            if (newValue == null)
                newValue = 0;

            var aa = newValue.ToString();

            // The navigator starts on the element, so MoveToAttribute moves onto the existing
            // attribute for SetValue; when it fails, the navigator stays on the element and
            // CreateAttribute adds the attribute there. The source must be editable, as an
            // XmlDocument is.
            XPathNavigator masterNavigator = pathNavigator.CreateNavigator();

            if (masterNavigator.MoveToAttribute(attributeName, string.Empty))
                masterNavigator.SetValue(aa);
            else
                masterNavigator.CreateAttribute(string.Empty, attributeName, string.Empty, aa);
        }

        public static void SetAttribute(XmlNode nd, string name, object value)
        {
            if (value == null)
                value = 0;

            var newvalue = value.ToString();

            // A null node does nothing, even though the value was already converted above.
            if (nd == null)
                return;

            XmlNode attr = nd.Attributes.GetNamedItem(name);

            if (attr == null)
            {
                // The attribute is created through the owner document, appended with an empty
                // value, and then filled by the shared assignment below.
                var at = nd.OwnerDocument.CreateAttribute(name);
                at.Value = "";

                nd.Attributes.Append(at);
                attr = at;
            }

            if (attr.Value == null)
                return;

            attr.Value = newvalue;
        }

        /// <summary>
        /// Unlike the other two writers, a null value is not replaced by 0, and XAttribute formats
        /// the object itself: true becomes "true", whereas ToString gives "True".
        /// </summary>
        public static void SetAttribute(XElement xElement, string name, object value)
        {
            if (xElement == null)
                return;

            var xat = xElement.Attribute(name);
            if (xat == null)
                xElement.Add(new XAttribute(name, value));
            else
                xat.SetValue(value);
        }
    }
}

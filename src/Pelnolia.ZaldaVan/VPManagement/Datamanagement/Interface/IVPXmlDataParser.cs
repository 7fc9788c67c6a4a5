using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface
{
    /// <summary>
    /// Liest die Objektdaten aus dem XML-Speicher.
    /// </summary>
    [ComVisible(false)]
    public interface IVPXmlDataParser
    {
        #region Methods

        /// <summary>
        /// Das Wurzelelement der Objektdaten im Speicher.
        /// </summary>
        XElement Root(XDocument storage);

        /// <summary>
        /// Der Wert des Attributs der objectData des Elements.
        /// </summary>
        string GetXmlElementObjectDataAttribut(XElement element, string attributName);

        #endregion
    }
}

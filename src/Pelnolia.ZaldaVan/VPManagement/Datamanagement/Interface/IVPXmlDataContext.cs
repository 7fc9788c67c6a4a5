using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface
{
    /// <summary>
    /// Die Datenquelle des XML-Speichers (Bindungstyp XmlStorage).
    /// </summary>
    [ComVisible(false)]
    public interface IVPXmlDataContext
    {
        #region Properties

        /// <summary>
        /// Der Speicher, in den die zu lesenden XML-Daten gelegt werden.
        /// </summary>
        XDocument Storage { get; }

        /// <summary>
        /// Der Parser für den Speicher.
        /// </summary>
        IVPXmlDataParser Parser { get; }

        #endregion
    }
}

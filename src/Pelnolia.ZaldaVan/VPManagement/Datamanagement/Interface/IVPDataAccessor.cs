using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface
{
    /// <summary>
    /// Zugriff auf einen Datenkontext (Item, Modul, Komponente, Element ...) einer Datenquelle.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataAccessor : IVPAccessorDataFactory
    {
        #region Properties

        /// <summary>
        /// Der Datenkontext, auf den der Accessor zugreift.
        /// </summary>
        VPAccessorDataContext.EVPDataSourceBaseContext Context { get; set; }

        /// <summary>
        /// Die Datenquelle des Accessors.
        /// </summary>
        IVPDataProvider DataSource { get; set; }

        VPLogCategory TraceLevel { get; set; }

        /// <summary>
        /// Der zuletzt aufgetretene Fehler; ein neuer Fehler wird mit dem vorigen verkettet.
        /// </summary>
        IVPException AccessorException { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Bildet den Datenkontext der Attribute zum Basis-Kontext.
        /// </summary>
        uint MakeAttributContext(VPAccessorDataContext.EVPDataSourceBaseContext baseContext, VPItemDataAttribut.EVPAttributContext attribContext);

        string Encrypt(string publicKey, string value);

        string Decrypt(string publicKey, string value);

        #endregion
    }
}

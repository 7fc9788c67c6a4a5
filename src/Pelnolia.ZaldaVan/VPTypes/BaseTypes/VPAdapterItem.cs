using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes
{
    /// <summary>
    /// Eintrag der Liste der Netzwerkadapter.
    /// </summary>
    [ComVisible(false)]
    public class VPAdapterItem
    {
        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VPAdapterItem"/> Klasse.
        /// </summary>
        /// <param name="adapter">Der Netzwerkadapter.</param>
        public VPAdapterItem(IVPNetworkAdapter adapter)
        {
            Adapter = adapter;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Liefert den Netzwerkadapter.
        /// </summary>
        public IVPNetworkAdapter Adapter { get; private set; }

        #endregion
    }
}

using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Erweitertes Interface der Ausgabe Einträge.
    /// </summary>
    [ComVisible(false)]
    public interface IVPOutputEntryExt: IVPOutputEntry
    {
        /// <summary>
        /// Netzwerk im Editor.
        /// </summary>
        uint Network { get; set; }

        /// <summary>
        /// Ziel des Eintrages.
        /// </summary>
        IVPItem ModelSource { get; set; }
    }
}

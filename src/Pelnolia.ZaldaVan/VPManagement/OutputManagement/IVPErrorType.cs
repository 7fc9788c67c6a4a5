using System.Runtime.InteropServices;
using System.Windows.Controls;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Interface eines Fehlertyps der Ausgabe.
    /// </summary>
    [ComVisible(false)]
    public interface IVPErrorType
    {
        /// <summary>
        /// Image Control für den Error Type.
        /// </summary>
        Image ImageObject { get; set; }

        /// <summary>
        /// Image Source des Error Type Image.
        /// </summary>
        string ImageSource { get; set; }

        /// <summary>
        /// Caption des Error Type.
        /// </summary>
        string UICaption { get; }

        /// <summary>
        /// Type der Fehlermeldung (Error/Info/Warning)
        /// </summary>
        EVPErrorTypes ErrorType { get; }
    }
}

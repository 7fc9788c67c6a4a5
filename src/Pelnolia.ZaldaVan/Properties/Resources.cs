using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.Properties
{
    /// <summary>
    /// Zugriff auf die Ressourcen des Programms (Resources.resx).
    /// </summary>
    [ComVisible(false)]
    internal static class Resources
    {
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("Pelnolia.ZaldaVan.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Die Verbindung zum lokalen XML-Speicher (Bindung xmlStorage).
        /// </summary>
        internal static string XmlConnection => ResourceManager.GetString("XmlConnection", CultureInfo.InvariantCulture);
    }
}

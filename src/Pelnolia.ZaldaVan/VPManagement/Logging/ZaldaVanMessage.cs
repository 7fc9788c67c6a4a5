/*
 * Defines numeric identifiers one to six for application events: language change, before save-as,
 * project loaded, before export, save completed and device added.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Logging
{
    [ComVisible(false)]
    public class ZaldaVanMessage
    {
        public const uint ChangeLanguage = 1;
        public const uint BeforeSaveAs = 2;
        public const uint ProjectLoaded = 3;
        public const uint BeforeExportProject = 4;
        public const uint SaveCompleted = 5;
        public const uint DeviceAdded = 6;
    }
}

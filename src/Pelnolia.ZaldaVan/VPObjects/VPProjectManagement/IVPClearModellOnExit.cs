using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement
{
    /// <summary>
    /// Objekte, die beim Beenden der Projektmappe ihr Modell aufräumen.
    /// </summary>
    [ComVisible(false)]
    public interface IVPClearModellOnExit
    {
        void OnExit();
    }
}

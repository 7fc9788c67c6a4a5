using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    /// <summary>
    /// Kennzeichnet Geräte, die das aktive Gerät des Projekts werden können.
    /// </summary>
    [ComVisible(false)]
    public interface IVPActiveableDevice
    {
    }
}

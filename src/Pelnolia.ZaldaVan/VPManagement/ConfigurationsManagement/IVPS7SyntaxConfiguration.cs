using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
    /// <summary>
    /// The global S7 syntax configuration of the framework (IVPConfigurationManager.SyntaxConfiguration).
    /// </summary>
    [ComVisible(false)]
    public interface IVPS7SyntaxConfiguration
    {
    }
}

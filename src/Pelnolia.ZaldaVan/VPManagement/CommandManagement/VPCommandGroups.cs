using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    /// <summary>
    /// Die Kommandogruppen einer Anwendung oder eines Plug-ins.
    /// </summary>
    [ComVisible(false)]
    public class VPCommandGroups : ObservableCollection<VPCommandGroup>
    {
    }
}

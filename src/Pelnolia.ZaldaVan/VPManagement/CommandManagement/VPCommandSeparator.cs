using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    /// <summary>
    /// Trennlinie zwischen Kommandos eines Menüs.
    /// </summary>
    [ComVisible(false)]
    public class VPCommandSeparator : VPCommand
    {
        public VPCommandSeparator()
        {
            IsVisible = true;
        }
    }
}

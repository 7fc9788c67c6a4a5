/*
 * Exposes a single read-only help topic string.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPHelpTopicProvider
    {
        string HelpTopic { get; }
    }
}

/*
 * Pairs a display caption with a port type; ToString returns the caption for display in lists.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;

namespace Pelnolia.ZaldaVan.VPManagement.OnlineManagement
{
    [ComVisible(false)]
    public class VPOnlineManagerPortType
    {
        public string Caption { get; set; }
        public EVPPortTypes Type { get; set; }
        public override string ToString()
        {
            return Caption;
        }
    }
}

/*
 * Holds the old and new name given to its constructor; OldName can only be set inside the class,
 * while NewName stays publicly writable afterwards.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public class VPCpu300NameChangedArgs : IVPCpu300NameChangedArgs
    {
        public VPCpu300NameChangedArgs(string oldName, string newName)
        {
            OldName = oldName;
            NewName = newName;
        }

        public string OldName { get; private set; }

        public string NewName { get; set; }
    }
}

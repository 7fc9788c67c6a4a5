/*
 * Exposes ReaderWriterLockSlim under its own type name, adding only a constructor that forwards
 * the chosen recursion policy to the base lock.
 */
using System.Runtime.InteropServices;
using System.Threading;
using Pelnolia.ZaldaVan.VPTypes;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public class VPCriticalSection : ReaderWriterLockSlim
    {
        #region Init/Ctors
        public VPCriticalSection(LockRecursionPolicy recursionPolicy) : base(recursionPolicy) { }
        #endregion
    }
}

/*
 * Item states run from Unknown = 0 to Deleted = 6 whatever the declaration order, plus the
 * single-bit values Saved = 16 and Inconsistent = 32.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPItemStatus
    {
        Unknown = 0,
        Loading = 2,
        Empty = 1,
        Unchanged = 3,
        Added = 4,
        Changed = 5,
        Deleted = 6,
        Saved = 16,
        Inconsistent = 32,
    }
}

/*
 * Contract pairing a read-write block type with an IsVBlock flag; the interface sets no rule
 * linking the two.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using System.Runtime.InteropServices;

    using Pelnolia.ZaldaVan.VPTypes.Enumeration;

    [ComVisibleAttribute(false)]
    public interface IVPBlockType
    {
        EVPBlockTypes Type
        {
            get;
            set;
        }
        
        bool IsVBlock
        {
            get;
            set;
        }
    }
}

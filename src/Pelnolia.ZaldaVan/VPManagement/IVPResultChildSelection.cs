/*
 * Minimal child row: an int link and a Guid id, mapped to LINQ to SQL columns.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Data.Linq.Mapping;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPResultChildSelection
    {
        /// <summary>
        /// Names column child_id as a non-null int, with backing field _childId.
        /// </summary>
        [Column(Name = "child_id", Storage = "_childId", DbType = "Int NOT NULL")]
        int Link { get; set; }

        /// <summary>
        /// Names column child_guid as a non-null uniqueidentifier, with backing field _childGuid.
        /// </summary>
        [Column(Name = "child_guid", Storage = "_childGuid", DbType = "UniqueIdentifier NOT NULL")]
        System.Guid Id { get; set; }
    }
}

/*
 * Tree child row that adds parent references, names, classification strings, icon and picture
 * bytes and the data template reference to the basic child row. Each property except Tag carries a
 * LINQ to SQL Column attribute naming its column, backing field and database type.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPResultTreeChildSelection : IVPResultChildSelection
    {
        /// <summary>
        /// Parent link maps to column child_parent, declared non-null int.
        /// </summary>
        [Column(Name = "child_parent", Storage = "_childParent", DbType = "Int NOT NULL")]
        int ParentLink { get; set; }

        /// <summary>
        /// Parent Guid maps to column child_parent_guid, declared as uniqueidentifier.
        /// </summary>
        [Column(Name = "child_parent_guid", Storage = "_childParentGuid", DbType = "UniqueIdentifier")]
        Guid ParentId { get; set; }

        /// <summary>
        /// The name, template name and order number columns are all non-null NVarChar(255).
        /// </summary>
        [Column(Name = "child_name", Storage = "_childName", DbType = "NVarChar(255) NOT NULL")]
        string Name { get; set; }

        [Column(Name = "child_templ_name", Storage = "_childTemplName", DbType = "NVarChar(255) NOT NULL")]
        string TemplateName { get; set; }
        
        [Column(Name = "child_order_no", Storage = "_childOrderNumber", DbType = "NVarChar(255) NOT NULL")]
        string OrderNumber { get; set; }

        /// <summary>
        /// VarBinary(MAX) columns map to System.Data.Linq.Binary.
        /// </summary>
        [Column(Name = "child_icon", Storage = "_childIcon", DbType = "VarBinary(MAX)")]
        Binary Icon { get; set; }
        
        [Column(Name = "child_picture", Storage = "_childPicture", DbType = "VarBinary(MAX)")]
        Binary Picture { get; set; }
        
        /// <summary>
        /// Class, base type, type, category, group and sort are all non-null NVarChar(100).
        /// </summary>
        [Column(Name = "class", Storage = "_class", DbType = "NVarChar(100) NOT NULL")]
        string Class { get; set; }
        
        [Column(Name = "base_type", Storage = "_baseType", DbType = "NVarChar(100) NOT NULL")]
        string BaseType { get; set; }
        
        [Column(Name = "type", Storage = "_type", DbType = "NVarChar(100) NOT NULL")]
        string Type { get; set; }
        
        [Column(Name = "category", Storage = "_category", DbType = "NVarChar(100) NOT NULL")]
        string Category { get; set; }
        
        [Column(Name = "group", Storage = "_group", DbType = "NVarChar(100) NOT NULL")]
        string Group { get; set; }
        
        /// <summary>
        /// Uses the fully qualified ColumnAttribute, the same attribute as the short Column form.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "sort", Storage = "_sort", DbType = "NVarChar(100) NOT NULL")]
        string Sort { get; set; }
        
        /// <summary>
        /// The backing fields are named _itemDerivedLink and _itemDerivedGuid, not after the
        /// property.
        /// </summary>
        [Column(Name = "data_template_link", Storage = "_itemDerivedLink", DbType = "Int NOT NULL")]
        int DataTemplateLink { get; set; }

        [Column(Name = "data_template_guid", Storage = "_itemDerivedGuid", DbType = "UniqueIdentifier NOT NULL")]
        Guid DataTemplateGuid { get; set; }

        /// <summary>
        /// Has no Column attribute, so it is not tied to a column.
        /// </summary>
        object Tag { get; set; }
    }
}

/*
 * Contract for an item's data node. It carries content, definitions and configurations, six type
 * attributes, and relations held as Guid and int link pairs, and it forms a tree through Parent
 * and SubObjects. Callers load it with Init, which can also pull child levels, and store it
 * through SaveFromStrategy. It can be cloned into another data context or rebound to a new data
 * source. It is IDisposable, so whoever creates it should dispose it.
 */
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    [ComVisible(false)]
    public interface IVPItemDataObject : IVPWriteableObject, IDisposable
  {
    #region Daten
    /// <summary>
    /// Data has a setter, unlike Definitions and Configurations, so the content object can be
    /// replaced whole.
    /// </summary>
    VPItemDataContent Data { get; set; }
    #endregion Daten
    #region Definitions
    VPItemDataDefinition Definitions { get; }
    #endregion Definitions
    #region Configurations
    VPItemDataConfiguration Configurations { get; }
    #endregion Configurations
    #region Attributes
    bool HasCpu { get; }
    VPItemBaseTypeAttribute ItemBaseType { get; }
    VPItemCategoryAttribute ItemCategory { get; }
    VPItemClassAttribute ItemClass { get; }
    VPItemGroupAttribute ItemGroup { get; }
    VPItemSortAttribute ItemSort { get; }
    VPItemTypeAttribute ItemType { get; }
    #endregion Attributes

    #region Accessor
    IVPDataAccessor Accessor { get; set; }

    IVPDataManagement DataManager { get; set; }
    #endregion Accessor

    #region Relations
    /// <summary>
    /// Data, owner, parent and data template each come as a Guid plus an int link, and nothing here
    /// ties the two together, so a caller must set both consistently.
    /// </summary>
    Guid DataGuid { get; set; }
    int DataLink { get; set; }

    Guid OwnerId { get; set; }
    int OwnerLink { get; set; }

    Guid ParentId { get; set; }
    int ParentLink { get; set; }

    string Name { get; set; }

    string Image { get; set; }

    /// <summary>
    /// Typed object, so the owner carries no compile-time type and callers must cast it.
    /// </summary>
    object OwnerItem { get; set; }

    /// <summary>
    /// Get-only, but the ObservableCollection itself can be changed, and it raises
    /// CollectionChanged on each add or remove.
    /// </summary>
    ObservableCollection<IVPItemDataObject> SubObjects { get; }

    int BaseLink { get; set; }

    int TemplateItemLink { get; set; }

    int DataTemplateLink { get; set; }
    Guid DataTemplateGuid { get; set; }

    EVPItemStatus Status { get; set; }

    #endregion Relations

    #region Misc

    object Tag { get; set; }
    #endregion Misc
    #region Realization
    IVPItemDataObject Parent { get; set; }
    bool Init();


    /// <summary>
    /// Loads the subelements from database.
    /// </summary>
    /// <param name="subObjectLevel">NoSubObjects = 0, AllChildsLevels = -1, all other numbers are the count of ChildsLevels</param>
    bool Init(int subObjectLevel);

    /// <summary>
    /// The Obsolete attribute turns each call into a compiler warning, not an error; its message
    /// points to the strategy provider.
    /// </summary>
    [Obsolete("Use save over strategy provider!")]
    bool Save();

    bool SaveFromStrategy();

    void ReLoad();

    void InitObjectAttribut();

    /// <summary>
    /// changeDatacontextSubitems defaults to true when it is omitted.
    /// </summary>
    VPItemDataObject Clone(VPAccessorDataContext.EVPDataSourceBaseContext targetDataContext, bool changeDatacontextSubitems = true);
    VPItemDataObject Clone();
    bool DataSourceChange(VPAccessorDataContext.EVPBindingType newDataSource);
    bool DataSourceChange(Guid connectorId, VPAccessorDataContext.EVPBindingType newDataSource);

    /// <summary>
    /// TObjectType must derive from VPItem, so only VPItem sequences can be passed.
    /// </summary>
    bool Validate<TObjectType>(System.Collections.Generic.IEnumerable<TObjectType> sourceList)
            where TObjectType : VPItem;

    string GetObjectPath();

    void SetAccessorRecursive(IVPDataAccessor accessor);

    System.Collections.Generic.IEnumerable<IVPItemDataObject> Changes();

    System.Collections.Generic.IEnumerable<IVPItemDataObject> UnionOfChilds();

    int CountOfAllChilds();

    #endregion Realization
  }
}

/*
 * String key constants for value attributes, compiled into every assembly that uses them. Many
 * match keys in the definition and configuration classes by value, but some that share a constant
 * name differ in value. CATALOGID is "catalogId" here but "catalog_id" there, ORDER is "order"
 * against "orderNo", and VENDOR is "vendorId" against "vendor". Pick the class that matches the
 * attribute set being read.
 */
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
  [ComVisible(false)]
  public static class VPValueAttributIdentifier
	{
    /// <summary>
    /// The template constants put their values in snake case with a "template_" prefix.
    /// </summary>
    public const string TEMPLATEID = "template_id";

    public const string TEMPLATEDATALINK = "template_link";

    public const string TEMPLATEGROUPID = "template_group_id";

    public const string TEMPLATENAME = "template_name";

    public const string TEMPLATEOWNER = "template_owner";

    public const string TEMPLATEINFOID = "template_info_id";

    public const string TEMPLATEINFOLINK = "template_info_link";

    public const string TEMPLATEINFOTAG = "template_info_tag";

    public const string TEMPLATEINFOTAGID = "template_info_tagid";

    public const string TEMPLATEINFOTEXT = "template_info_text";

    /// <summary>
    /// "id" and "link" form the Guid and int pair, as parentid and parentlink and ownerid and
    /// ownerlink do below.
    /// </summary>
    public const string ID = "id";

    public const string DATALINK = "link";

    public const string NAME = "name";

    /// <summary>
    /// OWNERLINK and OWNERID match by name the OwnerLink and OwnerId properties of
    /// IVPItemDataObject.
    /// </summary>
    public const string OWNERLINK = "ownerlink";

    public const string OWNERID = "ownerid";

    public const string CATALOGID = "catalogId";

    public const string ORDER = "order";

    public const string VERSION = "version";

    /// <summary>
    /// The INFO constants use a "ressourcen" prefix in their values, except INFOTEXT.
    /// </summary>
    public const string INFOID = "ressourcenId";

    public const string INFOLINK = "ressourcenLink";

    public const string INFOTAG = "ressourcenTag";

    public const string INFOTAGID = "ressourcenTagId";

    public const string INFODEFAULTTEXT = "ressourcenDefaultText";

    /// <summary>
    /// The value is "description", which breaks the "ressourcen" pattern of its neighbours.
    /// </summary>
    public const string INFOTEXT = "description";

    public const string INFOTIMESTAMP = "ressourcenTimestamp";

    public const string TIMESTAMP = "timestamp";

    public const string PARENTID = "parentid";

    public const string PARENTLINK = "parentlink";

    public const string COMMENT = "comment";

    #region CreationTime
    public const string CREATIONTIME = "creationtime";
    #endregion CreationTime
    #region ModificationTime
    public const string MODIFICATIONTIME = "modificationtime";
    #endregion ModificationTime
    #region CreationUser
    public const string CREATIONUSER = "creationUser";
    #endregion CreationUser
    #region CreationUserid
    public const string CREATIONUSERID = "creationUserid";
    #endregion CreationUserid
    #region ModificationUser
    public const string MODIFICATIONUSER = "modificationUser";
    #endregion ModificationUser
    #region ModificationUserid
    public const string MODIFICATIONUSERID = "modificationUserid";
    #endregion ModificationUserid

    public const string VALUETYPE = "valuetype";

    /// <summary>
    /// Three distinct keys: "v_value", "x_value" and "value".
    /// </summary>
    public const string RAWVALUE = "v_value";

    public const string XVALUE = "x_value";

    public const string VALUE = "value";

    /// <summary>
    /// These six keys match by name the ItemClass, ItemBaseType, ItemType, ItemGroup, ItemCategory
    /// and ItemSort attributes of IVPItemDataObject.
    /// </summary>
    public const string CLASS = "class";

    public const string BASETYPE = "basetype";

    public const string TYPE = "type";

    public const string GROUP = "group";

    public const string CATEGORY = "category";

    public const string SORT = "sort";

    public const string ICON = "icon";

    public const string PICTURE = "picture";

    public const string AUTOR = "author";

    public const string BASELINK = "base_link";

    /// <summary>
    /// "vendorId" here, against "vendor" in VPDefinitionAttributIdentifier.VENDOR.
    /// </summary>
    public const string VENDOR = "vendorId";

    public const string PRODUCTCODE = "productCode";

    public const string REVISION = "revisionNumber";
  }
}

/*
 * String key constants for definition attributes, compiled into every assembly that uses them.
 * Several constants share a value and so address the same key. BLOCKCREATORTIME and CREATIONTIME
 * are both "creationtime", BLOCKMODIFICATIONTIME and MODIFICATIONTIME are both "modificationtime",
 * VBUSTYPECODE and VBUS_TYPE_CODE are both "vbusTypeCode", and TYPE and S7_VARIABLE_TABLE_TYPE are
 * both "type". Editing one member of such a pair splits it into two keys.
 */
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
  [ComVisible(false)]
  public static class VPDefinitionAttributIdentifier
	{
    /// <summary>
    /// "catalog_id" here, while VPValueAttributIdentifier.CATALOGID is "catalogId"; the two
    /// constants are distinct keys.
    /// </summary>
    public const string CATALOGID = "catalog_id";

    public const string CHANNELS = "channels";

    public const string ICON = "icon";

    public const string IOCATEGORY = "ioCategory";

    public const string IOTYPE = "ioType";

    /// <summary>
    /// "orderNo" here, against "order" in VPValueAttributIdentifier.ORDER.
    /// </summary>
    public const string ORDER = "orderNo";

    public const string VENDOR = "vendor";

    public const string MODULSHORTINFO = "shortInfo";

    public const string PICTURE = "picture";

    public const string TEMPLATENAME = "templ_name";

    public const string VBUSINPUTADRESS = "vbusInputAdress";

    public const string VBUSOUTPUTADRESS = "vbusOutputAdress";

    /// <summary>
    /// The value is "vbusSizeIdentifier", while VBUS_SIZE_IDENT below is "vbusIdentifier", so these
    /// are two different keys.
    /// </summary>
    public const string VBUSSIZEIDENTIFIER = "vbusSizeIdentifier";

    /// <summary>
    /// Same value as VBUS_TYPE_CODE further down.
    /// </summary>
    public const string VBUSTYPECODE = "vbusTypeCode";

    public const string VERSION = "version";

    /// <summary>
    /// Same value as S7_VARIABLE_TABLE_TYPE.
    /// </summary>
    public const string TYPE = "type";

    public const string INSTANCENUMBER = "number";

    public const string EXPANDSTATE = "expanded";

    public const string ACTIVESTATE = "active";

    public const string AVAILABLETEMPLATES = "availableTemplates";

    public const string TEMPLATES = "templates";

    public const string SYMBOL_METADATA = "symbolMetaData";

    public const string COMPILE_ERR = "hasCompileError";
    public const string COMPILE_ERR_MSG = "compileError";
    public const string COMPILE_REQUIRED = "isCompileRequired";

    public const string BLOCKCREATOR = "creator";
    /// <summary>
    /// Same value as CREATIONTIME.
    /// </summary>
    public const string BLOCKCREATORTIME = "creationtime";
    public const string BLOCKMODIFICATOR = "modificator";
    /// <summary>
    /// Same value as MODIFICATIONTIME.
    /// </summary>
    public const string BLOCKMODIFICATIONTIME = "modificationtime";
    public const string BASELINK = "base_link";
    public const string KNOW_HOW_PROTECT = "know_how_protect";
    /// <summary>
    /// The value is "author", the same as in the other two identifier classes.
    /// </summary>
    public const string AUTOR = "author";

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

    public const string CREATEONVERSION = "sourceVersion";
    public const string S7_VARIABLE_TABLE_TYPE = "type";

    #region GSD

    public const string GSD_MODULE_TYPE = "gsdModuleType";
    public const string GSD_MODULE_NAME = "gsdModuleName";
    public const string IS_DIAGNOSTICADDRESS = "isDiagnosticAddress";

    /// <summary>
    /// The GSD sizes come in bit and byte variants for input, output and channel, each with its own
    /// key.
    /// </summary>
    public const string BIT_SIZE_INPUT = "bitSizeInput";
    public const string BIT_SIZE_OUTPUT = "bitSizeOutput";

    public const string BYTE_SIZE_INPUT = "byteSizeInput";
    public const string BYTE_SIZE_OUTPUT = "byteSizeOutput";

    public const string CHANNEL_COUNT = "channelCount";
    public const string BIT_SIZE_CHANNEL = "bitSizeChannel";
    public const string BYTE_SIZE_CHANNEL = "byteSizeChannel";

    public const string CHANNEL_COUNT_INPUT = "channelCountInput";
    public const string CHANNEL_COUNT_OUTPUT = "channelCountOutput";

    #endregion GSD

    public const string S7_TYPE_CODE = "s7TypeCode";

    public const string VBUS_TYPE_CODE = "vbusTypeCode";

    /// <summary>
    /// Not the same key as VBUSSIZEIDENTIFIER above.
    /// </summary>
    public const string VBUS_SIZE_IDENT = "vbusIdentifier";

    public const string WTH_SPEED_BUS = "withSPEEDBus";

    public const string COUNT_OF_VBUS_MODULS = "countOfVBusModuls";

    public const string ALARMS = "alarms";

    public const string VAR_CLASS = "varClass";

    public const string ISVISIBLE = "isVisible";

    public const string FIELDBUS_TYPE = "fieldbusType";

    public const string LABEL_LAYOUT = "labelLayout";

    public const string CURRENT_DEMAND = "currentDemand";
  }
}

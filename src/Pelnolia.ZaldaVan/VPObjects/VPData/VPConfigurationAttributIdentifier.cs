/*
 * String key constants for configuration attributes. Each is a compile-time const, so its value is
 * copied into every assembly that uses it. Changing a value therefore needs those assemblies
 * rebuilt, and lookups made with the old string will no longer match it. Values mix all-lowercase,
 * camelCase and underscores, and several do not follow their constant's name, so copy each one
 * exactly rather than derive it. For example, CREATIONTIME is "creationtime" but CREATIONUSER is
 * "creationUser".
 */
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
  [ComVisible(false)]
  public static class VPConfigurationAttributIdentifier
	{
    #region Comment
    /// <summary>
    /// Same string as VPValueAttributIdentifier.COMMENT, so both constants name one key.
    /// </summary>
    public const string COMMENT = "comment";
    #endregion Comment
    #region CreationTime
    /// <summary>
    /// The creation and modification time and user keys here repeat, value for value, those in
    /// VPDefinitionAttributIdentifier and VPValueAttributIdentifier.
    /// </summary>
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

    public const string AVAILABLESLOTS = "availableSlots";

    public const string DOCUMENT_CONTENT = "content";

    public const string FILEPATH = "filePath";

    public const string INSTANZNO = "instanzNo";

    public const string ITEMGUID = "itemGuid";

    public const string SLOTNO = "slotNo";

    public const string NAME = "name";

    public const string RACKNO = "rackNo";

    public const string SLAVES = "slaves";

    public const string SYNTAX = "syntax";

    public const string SYNTAXLANG = "syntaxLang";

    public const string TYPECODE = "typeCode";

    public const string SYNTAX_OF_LAST_BLOCK_ADDED = "syntaxOfLastBlockAdded";

    public const string TYPE_OF_LAST_BLOCK_ADDED = "typeOfLastBlockAdded";

    public const string TITLE = "title";

    public const string VERSION = "version";

    public const string AUTHOR = "author";

    public const string FAMILY = "family";

    public const string HISTORY = "history";

    public const string VARIABLES = "variables";

    public const string AWLCODE = "awlCode";

    public const string SCLCODE = "sclCode";

    public const string ASCIISTREAM = "asciiStream";

    /// <summary>
    /// The value is "binaryStream", not the constant's name.
    /// </summary>
    public const string BYTESTREAM = "binaryStream";

    public const string HEADERTIMESTAMP = "headerTimestamp";

    public const string CODETIMESTAMP = "codeTimestamp";

    public const string CODEDOCUMENT_NOTES = "notes";

    public const string FBINSTANCE_REFERENCE = "fbinstance";

    public const string IEC_NUMBER = "iecBlockNumber";

    /// <summary>
    /// The value uses the spelling "Behavior", unlike the constant name.
    /// </summary>
    public const string MEMORYUSAGEBEHAVIOUR = "memoryUsageBehavior";


    public const string MONITORING_REQUESTINFO = "monitoringRequest";//Gespeicherte Monitoranforderung für diese Variable
    public const string MONITORING_CALLINGINFO = "monitoringCalling"; //Gespeicherte Aufrufe dieser Variable, die später hinzugefügt wurde.
    public const string MONITORING_LOCAL_SETTINGS = "monitoringHasLocalSettings"; //Konfiguriert die AE-Platte für eigene Einstellung, die abweicht.
    public const string MONITORING_CACHE_SIZE = "monitoringCacheSize"; //Konfiguriert die Cachegröße

    /// <summary>
    /// The value "base_link" uses an underscore and is shared with the BASELINK of the definition
    /// and value identifier classes.
    /// </summary>
    public const string BASELINK = "base_link";

    /// <summary>
    /// Same value, "active", as VPDefinitionAttributIdentifier.ACTIVESTATE.
    /// </summary>
    public const string ACTIVESTATE = "active";

    public const string PCPORT = "pcPort";

    public const string PCPORTADDRESS = "pcPortAddress";

    public const string PCMPIADDRESS = "pcMPIAddress";

    public const string ITEMMPIADDRESS = "itemMPIAddress";

    /// <summary>
    /// The value is "childModulNo", which differs from the constant name.
    /// </summary>
    public const string CHILD_SLOT_NUMBER = "childModulNo";

    public const string DIAGNOSTICADDRESS = "diagnosticAddress";

    public const string INPUT_START_ADDRESS = "inputStartAddress";
    public const string OUTPUT_START_ADDRESS = "outputStartAddress";

    public const string ALARM_OB = "alarmOb";

    public const string TPA_NUMBER = "tpaNumber";
    public const string IS_VIRTUELL_COMPONENT = "isVirtuell";
    public const string ONLINE_VALUE_HISTORY_LIMIT = "valueHistoryLimit";
    public const string ONLINE_VALUE_REFRESH_INTERVAL = "valueRefreshInterval";

    /// <summary>
    /// The four cross-reference constants carry a prefix in their names but not in their values;
    /// for example, this one is just "lastSearchDate".
    /// </summary>
    public const string CROSSREFERENCE_LAST_SEARCHDATE = "lastSearchDate";
    public const string CROSSREFERENCE_RESULT = "resultReferenceList";
    public const string CROSSREFERENCE_FILTER = "filterStruct";
    public const string CROSSREFERENCE_EXPSTATES = "expanderStates";

    public const string LOGICANALYZER = "logicAnalyzer";
  }
}

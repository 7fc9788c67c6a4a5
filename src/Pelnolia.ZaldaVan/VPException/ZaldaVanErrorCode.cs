using System.Runtime.InteropServices;
namespace Pelnolia.ZaldaVan.VPException
{
    /// <summary>
    /// Enthält die ErrorCodes für die Systemfehlermeldungen
    /// </summary>
    [ComVisible(false)]
    public class ZaldaVanErrorCode
    {
        /// <summary>
        /// All 32 bits are set; read through VPExceptionBase.ErrorCode, this value comes back as
        /// -1.
        /// </summary>
        public const uint EC_UNKNOWN = 0xFFFFFFFF;
        public const uint INTERFACE_ERROR_BASE = 0;
        public const uint ACCESSOR_ERROR_BASE = 100;
        /// <summary>
        /// 2^30 = 1073741824 (0x40000000). Both compiler bases are int so that the int-based
        /// EVPCompilerError can use them.
        /// </summary>
        public const int COMPILER_ERROR_BASE = 1 * 1024 * 1024 * 1024;
        /// <summary>
        /// 1536 * 1024 * 1024 = 1610612736 (0x60000000), below int.MaxValue 2147483647; a factor of
        /// 2048 or more would overflow int and fail to compile.
        /// </summary>
        public const int PELNOLIA_COMPILER_ERROR_BASE = 1536 * 1024 * 1024;
        /// <summary>
        /// Data management codes are offsets from this base, e.g. AbortConnectInsufficentMemory =
        /// 10500.
        /// </summary>
        public const uint DATA_MANAGEMENT_ERROR_BASE = 10000;
        public const uint USER_MANAGEMENT_ERROR_BASE = 20000;
        public const uint USER_DEFINED_ERROR_BASE = 1000000;
        /// <summary>
        /// Enthält die Fehlercodes für die Compiler-Exceptions
        /// </summary>
        public enum EVPCompilerError
        {
            /// <summary>
            /// Compiler codes start at 1610612737. Every member has an explicit value, so
            /// reordering them changes no code.
            /// </summary>
            InvalidStartCodeRegionDeclaration = PELNOLIA_COMPILER_ERROR_BASE + 1,
            InvalidEndCodeRegionDeclaration = PELNOLIA_COMPILER_ERROR_BASE + 2,
            InvalidCallDeclaration = PELNOLIA_COMPILER_ERROR_BASE + 3,
            InvalidDatablockDeclaration = PELNOLIA_COMPILER_ERROR_BASE + 4,
            DatablockReferenceUsed = PELNOLIA_COMPILER_ERROR_BASE + 5,
            DatablockInstanceNotExists = PELNOLIA_COMPILER_ERROR_BASE + 6,
            FunctionblockInstanceNotExists = PELNOLIA_COMPILER_ERROR_BASE + 7,
            MultipleJumpMarkDeclaration = PELNOLIA_COMPILER_ERROR_BASE + 8,
            UnknownSymbolDeclaration = PELNOLIA_COMPILER_ERROR_BASE + 9,
            MultipleNetworkJumpMarkDeclaration = PELNOLIA_COMPILER_ERROR_BASE + 10,
            BlockReferenceNotFound = PELNOLIA_COMPILER_ERROR_BASE + 11,
            JumpMarkTargetNotfound = PELNOLIA_COMPILER_ERROR_BASE + 12,
            /// <summary>
            /// This literal lies outside the PELNOLIA_COMPILER_ERROR_BASE block and inside the
            /// numeric span of the accessor codes. A member added after it without a value would
            /// get 119, not the next compiler code.
            /// </summary>
            NoDatablockInstance = 118,
            /// <summary>
            /// Ungültige Aufrufstruktur
            /// </summary>
            InvalidCallStructure = PELNOLIA_COMPILER_ERROR_BASE + 13
        }

        /// <summary>
        /// Enthält die ErrorCodes für die IVPAccessor-Fehlermeldungen
        /// </summary>
        public enum EVPAccessorError : uint
        {
            #region Allgemeine Fehler

            /// <summary>
            /// Unspezifischer Fehler
            /// </summary>
            UnknownError = 100,

            /// <summary>
            /// Ungültige BindingSource
            /// </summary>
            InvalidBindingSource,

            /// <summary>
            /// Angegebener Accessorkontext wird nicht unterstützt
            /// </summary>
            InvalidAccessorContext,

            /// <summary>
            /// Angegebener Tabellenkontext wird nicht unterstützt
            /// </summary>
            InvalidTableContext,

            /// <summary>
            /// Ungültiger Funktionsaufruf
            /// </summary>
            InvalidFunctionCall,

            /// <summary>
            /// Nutzdaten existieren bereits
            /// </summary>
            InvalidUpdateCallDataNotExists,

            /// <summary>
            /// Nutzdaten existieren nicht
            /// </summary>
            UserDataNotExists = 120,

            #endregion

            #region TableObjectFunctions
            /// <summary>
            /// Only explicitly numbered members keep their code when the list changes. UnknownError
            /// = 100 gives the next five members 101 to 105. ProjectInvalidObjectName = 220 gives
            /// ProjectInvalidObjectBaseType 221 and so on up to ComponentTemplateUsed 235, so
            /// inserting a member shifts every code after it.
            /// </summary>
            ProjectInvalidDescriptionTag = 200,
            ProjectInvalidDescriptionTagId = 201,
            #endregion

            #region TableProjectManagementFunctions

            /// <summary>
            /// Invalid Solution Name
            /// </summary>
            ProjectInvalidSolutionName = 210,

            /// <summary>
            /// Invalid Solution Sortvalue
            /// </summary>
            ProjectInvalidSolutionSort = 211,

            /// <summary>
            /// Invalid Project Name
            /// </summary>
            ProjectInvalidProjectName = 215,

            /// <summary>
            /// Invalid Project Sortvalue
            /// </summary>
            ProjectInvalidProjectSort = 216,

            /// <summary>
            /// Invalid Solution Link
            /// </summary>
            ProjectInvalidSolutionLink = 217,

            /// <summary>
            /// Invalid User Link
            /// </summary>
            ProjectInvalidUserLink = 218,

            /// <summary>
            /// Invalid Object Name
            /// </summary>
            ProjectInvalidObjectName = 220,

            /// <summary>
            /// Invalid Object Base Type
            /// </summary>
            ProjectInvalidObjectBaseType,

            /// <summary>
            /// Invalid Object Type
            /// </summary>
            ProjectInvalidObjectType,

            /// <summary>
            /// Invalid Sortvalue
            /// </summary>
            ProjectInvalidObjectSort,

            /// <summary>
            /// Invalid Project Link
            /// </summary>
            ProjectInvalidProjectLink,

            /// <summary>
            /// Invalid Modul Link
            /// </summary>
            ProjectInvalidModulLink,

            /// <summary>
            /// Invalid Hardware Link
            /// </summary>
            ProjectInvalidHardwareLink,

            /// <summary>
            /// Invalid Elementgroup Link
            /// </summary>
            ProjectInvalidElementgroupLink,

            /// <summary>
            /// Invalid Xml Value
            /// </summary>
            ProjectInvalidXmlValue,

            /// <summary>
            /// Invalid Value
            /// </summary>
            ProjectInvalidValue,

            /// <summary>
            /// Invalid Template Config or Definition Link
            /// </summary>
            ProjectInvalidTemplateConfigOrDefinitionLink,

            /// <summary>
            /// Invalid Configuration Link
            /// </summary>
            ProjectInvalidConfigurationLink,

            /// <summary>
            /// Invalid Definition Link
            /// </summary>
            ProjectInvalidDefinitionLink,

            /// <summary>
            /// Invalid ObjectReference
            /// </summary>
            InvalidObjectReference,

            /// <summary>
            /// Element-Template is used
            /// </summary>
            ElementTemplateUsed,

            /// <summary>
            /// Component-Template is Used
            /// </summary>
            ComponentTemplateUsed,

            #endregion
        }

        /// <summary>
        /// Enthält die ErrorCodes für die singleFunction-Fehlermeldungen
        /// </summary>
        public enum EVPInterfaceError : uint
        {
            /// <summary>
            /// Zero is also the default of uint, so a VPExceptionBase whose error code was never
            /// set reports this value.
            /// </summary>
            UnknownError = INTERFACE_ERROR_BASE + 0,
            InvalidInterfaceCall = INTERFACE_ERROR_BASE + 1,
            InvalidExtensionInterfaceCall = INTERFACE_ERROR_BASE + 2,
            InvalidAccessorInterface = INTERFACE_ERROR_BASE + 3,
            InvalidDataValueType = INTERFACE_ERROR_BASE + 4
        }

        /// <summary>
        /// Enthält die ErrorCodes für die ZaldaVan-Datenmanagement-Fehlermeldungen
        /// </summary>
        public enum EZaldaVanDataManagementError : uint
        {
            /// <summary>
            /// Verbindung zum OPC-Server konnte nicht hergestellt werden, da für den OPC-Server zu wenig Arbeitsspeicher zur Verfügung steht
            /// </summary>
            AbortConnectInsufficentMemory = DATA_MANAGEMENT_ERROR_BASE + 500,


        }

    }
}

using System;

namespace Pelnolia.ZaldaVan.VPTypes.Constants
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Globals Constants
    /// </summary>
    /// 
    /// <explanations_en>
    /// This structure is defined for global constants.
    /// </explanations_en>
    /// <explanations_de>
    /// Diese Struktur wird für globale Konstanten definiert.
    /// </explanations_de>
    /// 
    [ComVisible(false)]
    public struct SVPGlobalConstants
    {

        #region CLI Constants
        /// <summary>
        /// CLI Command Kommandozeilenparameter: Enables simulation of the compile error scenario. 
        /// If the mode is activated, the compile process inserts inside the source file in the 
        /// first line the AWL-line-comment-character followed by the AscII error sequence.
        /// </summary>
        /// <remarks>Entirely Implemented</remarks>
        public const string AsciiS7DisassErrorSequence = "//$WINSPS_S7_DISASS_FEHLER";

        /// <summary>
        /// Command line argument keys. Renaming a value changes the text that must be passed when
        /// starting the application.
        /// </summary>
        public const string ApplicationArgumentVBockAWLImportExport = "VBLOCK_AWL_IMPORT_EXPORT";
        public const string ApplicationArgumentSclDebuggingActivation = "DIAG_SCL_DEBUGGER";
        public const string ApplicationArgumentMultiProjektExportActivation = "BULK_EXPORT";
        public const string ApplicationArgumentObjectGraphDebuggingActivation = "DIAG_OBJECT_GRAPH";
        public const string ObjectGraphDebuggingCommandParameter = "showObjectGraph";
        public const string ApplicationArgumentObjectComTraceLevelActivation = "COM_TRACE_LEVEL";

        #endregion CLI Constants
        #region global Ids for use in Catalog Manager

        /// <summary>
        /// These are static, non-readonly fields on a struct. Every instance shares them, and any
        /// caller can reassign them for the whole process. Each string is parsed once, during type
        /// initialisation.
        /// </summary>
        public static Guid DeviceCatalogId = new Guid("8A0C1163-FD15-49CA-A968-B649EC1CD1FA");
        public static Guid ComponentCatalogId = new Guid("DE4BDD27-A7EB-461B-831A-CB9CF9528384");
        public static Guid CodeCatalogId = new Guid("0082FD82-2EB4-49CE-A764-3C9C7CBA14DF");
        public static Guid HmiCatalogId = new Guid("01C8BB4E-580D-4A7F-A970-9470FCF2F893");

        public static Guid GraphicCatalogAWLId = new Guid("574E4AB2-461F-44BE-B35A-04D01FA06CDD");
        public static Guid GraphicCatalogFUPId = new Guid("E0A0C14D-70B7-4F2F-8A6C-48AE49DE2D83");
        public static Guid GraphicCatalogKOPId = new Guid("9F7EBDC1-AD0E-4CB3-B6AA-75BDAE6B8189");
        public static Guid StandardLibraryId = new Guid("AC94E0FE-10D0-44EF-9D79-BEE4D2404887");
        public static Guid MotionControlLibraryId = new Guid("610C8D66-1D6B-445F-8059-B8CB32B02CBE");
                #endregion global ids for project list

        #region general constants
        /// <summary>
        /// Item names that tell catalog entries apart from project entries.
        /// </summary>
        public const string SystemCatalogItem = "Catalog";
        public const string ProjectItem = "Project";
        #endregion general constants
    }
}

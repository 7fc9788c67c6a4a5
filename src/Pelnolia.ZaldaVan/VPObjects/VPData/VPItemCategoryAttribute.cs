/*
 * Wraps an item category string in an attribute object and lists the category strings items use.
 * Instances come only from CreateValue, because the constructor is private. The string is stored
 * unchanged in the base Value, and it is not checked against the constants in CategoryAttribute.
 */
using System;

namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    /// <summary>
    /// Holds all information about item categories within the VipProjects system.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemCategoryAttribute : VPItemAttribute
    {
        #region Private Methods

        /// <summary>
        /// Create a new item category instance.
        /// </summary>
        /// <param name="value">The value for the new instance.</param>
        private VPItemCategoryAttribute(string value)
            :
            base(value)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a new item category.
        /// </summary>
        /// <param name="value">The value for this instance.</param>
        /// <returns>A new item category instance.</returns>
        public static VPItemCategoryAttribute CreateValue(string value)
        {
            // Any string is accepted and stored as given, including null or one not listed in
            // CategoryAttribute.
            return new VPItemCategoryAttribute(value);
        }

        #region Nested Types

        /// <summary>
        /// Metadata File - Trägt die Kategorie Informationen eines Datenobjektes.
        /// </summary>
        public class CategoryAttribute
        {
            /// <summary>
            /// Nichts
            /// </summary>
            public const string NONE_CATAEGORY = "";

            public const string PLC = "plc";

            public const string HMI = "hmi";

            public const string ITEM_COLLECTION = "itemCollection";

            public const string HmiDevice = "hmiDevice";

            public const string HmiComponent = "hmiComponent";

            public const string CpuDevice = "cpuDevice";

            public const string CpuComponent = "cpuComponent";

            public const string CpComponent = "cpComponent";

            public const string IoComponent = "ioComponent";

            public const string DriveDevice = "driveDevice";

            public const string SlioComponent = "slioComponent";

            public const string MasterComponent = "masterComponent";

            /// <summary>
            /// Same text as TypeAttribute.MasterElement, so a category value and a type value can
            /// be the same string.
            /// </summary>
            public const string MasterElement = "masterElement";

            public const string VirtuellMasterElement = "virtualMasterElement";

            public const string SlaveComponent = "slaveComponent";

            public const string PanelComponent = "panelComponent";

            /// <summary>
            /// The value differs from the member name and is the same text as
            /// TypeAttribute.ComponentCoupler.
            /// </summary>
            public const string SlioCoupler = "componentCoupler";

            /// <summary>
            /// The value differs from the member name. It shares its prefix with
            /// BaseTypeAttribute.CpDpElement but ends in "Component" instead of "Element".
            /// </summary>
            public const string ProfibusMasterComponent = "cp_dp_Component";

            /// <summary>
            /// Type: Configuration project
            /// </summary>
            public const string CONFIGURATION_PROJECT = "configurationProject";

            public const string ELEMENT_COLLECTION = "elementCollection";

            public const string CODE = "code";

            /// <summary>
            /// Same text as TypeAttribute.CODEUNIT.
            /// </summary>
            public const string CODE_UNIT = "codeUnit";

            public const string CONFIGURATION = "configuration";

            public const string S7_SYSTEM_DATA_BLOCK = "s7SystemDataBlock";

            public const string VARIABLES = "variables";

            /// <summary>
            /// The member name differs, but the value is the same text as TypeAttribute.Watchtable.
            /// </summary>
            public const string WATCHES = "watchtable";

            public const string Document = "document";

            public const string CROSSREFERENCE_FILTER = "filter";


            /// <summary>
            /// Same text as BaseTypeAttribute.ComponentCpu.
            /// </summary>
            public const string ComponentCpu = "componentCPU";


            #region 200v And 300v
            public const string Element300V = "element300V";

            public const string Element300S = "element300S";

            public const string Component200V = "component200V";

            public const string Component300S = "component300S";

            public const string Component300V = "component300V";

            public const string ComponentSlio = "componentSLIO";

            public const string Component200VDevice = "component200VDevice";
            #endregion

            public const string ComponentDrive = "componentDrive";


            #region Drives Options
            /// <summary>
            /// Same text as TypeAttribute.DriveOptionModuleEtherCAT.
            /// </summary>
            public const string DriveOptionModuleEtherCAT = "optionModuleEtherCAT";

            /// <summary>
            /// Same text as BaseTypeAttribute.DriveOptionModule.
            /// </summary>
            public const string DriveOptionModule = "optionModule";

            /// <summary>
            /// Unlike most values here, this one begins with an uppercase letter. It is the same
            /// text as GroupAttribute.FIELDBUS_OPTION_MODULE.
            /// </summary>
            public const string DriveFieldbusOption = "FieldbusOption";

            public const string DriveOptionModuleSip3 = "optionModuleSip3";

            #region Sigma3
            #region Motion

            public const string DriveOptionModuleSiep3 = "optionModuleSiep3";

            public const string DriveOptionModuleSies3 = "optionModuleSies3";

            #endregion

            public const string DriveOptionModuleSgdvCb03A = "optionModuleSGDVOCB03A";
            #endregion
            #endregion


            /// <summary>
            /// The category value for a display is "display", while TypeAttribute.HmiDisplay holds
            /// "hmiDisplay", so the two are different strings.
            /// </summary>
            public const string HmiDisplay = "display";

            /// <summary>
            /// hmi project
            /// </summary>
            public const string HmiProject = "hmiProject";

            /// <summary>
            /// Movicon hmi project
            /// </summary>
            public const string HmiMoviconProject = "hmiMoviconProject";

            /// <summary>
            /// slio device
            /// </summary>
            public const string SlioDevice = "slioDevice";

            /// <summary>
            /// coupler device
            /// </summary>
            public const string CouplerDevice = "couplerDevice";

            /// <summary>
            /// GsdDevice, GsdmlDevice and EsiDevice keep the uppercase first letter of their member
            /// names in their values.
            /// </summary>
            public const string GsdDevice = "GsdDevice";

            public const string GsdmlDevice = "GsdmlDevice";

            public const string EsiDevice = "EsiDevice";

            /// <summary>
            /// Resource tag element
            /// </summary>
            public const string HmiResource = "resource";
        }

        #endregion

        #endregion
    }
}

/*
 * Wraps an item type string in an attribute object and lists the type strings items can carry.
 * Instances come only from CreateValue, because the constructor is private. The string passes
 * unchanged to the base Value. Many values here repeat text used by the base type, category or
 * sort constants, so the same string can appear under more than one attribute kind.
 */
using System;

namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    /// <summary>
    /// Holds all information about item types within the VipProjects system.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemTypeAttribute : VPItemAttribute
    {
        #region Private Methods

        /// <summary>
        /// Create a new item type instance.
        /// </summary>
        /// <param name="value">The value for the new instance.</param>
        private VPItemTypeAttribute(string value)
            :
            base(value)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a new item data type.
        /// </summary>
        /// <param name="value">The value for this instance.</param>
        /// <returns>A new item type instance.</returns>
        public static VPItemTypeAttribute CreateValue(string value)
        {
            // No check is made, so null or an unlisted string is stored as given.
            return new VPItemTypeAttribute(value);
        }

        #region Nested Types

        /// <summary>
        /// Metadata File - Trägt die Type-Informationen eines Datenobjektes.
        /// </summary>
        public class TypeAttribute
        {
            /// <summary>
            /// none
            /// </summary>
            public const string NONE = "";

            /// <summary>
            /// Projektmappe
            /// </summary>
            public const string ProjectSolution = "projectSolution";

            /// <summary>
            /// Projekt
            /// </summary>
            public const string Project = "project";

            /// <summary>
            /// Systemfamilie
            /// </summary>
            public const string SystemFamily = "systemfamily";

            /// <summary>
            /// Folder
            /// </summary>
            public const string FOLDER = "folder";

            /// <summary>
            /// Unlike the camel-case values around it, this one holds digits, a hyphen and
            /// uppercase letters, and must be matched exactly as written.
            /// </summary>
            public const string SlioProfibusSlaveDP = "slio053-1DP00";

            /// <summary>
            /// Cpu314Device, Cpu315Device and Cpu317Device hold the same text as the
            /// BaseTypeAttribute members of the same names.
            /// </summary>
            public const string Cpu314Device = "cpu314Device";

            public const string Cpu315Device = "cpu315Device";

            public const string Cpu317Device = "cpu317Device";

            /// <summary>
            /// The member name contains a "V", but the value is "coupler200Device" without one.
            /// </summary>
            public const string Coupler200VDevice = "coupler200Device";

            #region S7 Projects

            /// <summary>
            /// IO configuration
            /// </summary>
            public const string IoConfiguration = "ioConfiguration";

            /// <summary>
            /// S7-Code Projekt
            /// </summary>
            public const string S7CodeProject = "s7Project";

            /// <summary>
            /// S7-Hardware Projekt
            /// </summary>
            public const string S7HardwareConfigurationProject = "s7HardwareProject";

            /// <summary>
            /// S7-Motioncontrol Projekt
            /// </summary>
            public const string S7MotionControlSetup = "s7MotionControlSetup";

            /// <summary>
            /// S7-Motioncontrol Axes Configuration
            /// </summary>
            public const string S7MotionControlAxesConfiguration = "s7MotionControlAxesConfiguration";

            /// <summary>
            /// S7-Motioncontrol Cam Configuration
            /// </summary>
            public const string S7MotionControlCamConfiguration = "s7MotionControlCamConfiguration";

            /// <summary>
            /// Unlike the other values in this region, this one starts with "mc" and ends in
            /// "Element".
            /// </summary>
            public const string S7MotionControlCam = "mcCamElement";

            #endregion

            #region S7 system data blocks -> read only

            /// <summary>
            /// These five SDB values are the same text as the BaseTypeAttribute members of the same
            /// names.
            /// </summary>
            public const string S7HardwareConfigurationSDB0 = "s7HardwareSDB0";

            public const string S7HardwareConfigurationSDB1 = "s7HardwareSDB1";

            public const string S7HardwareConfigurationSDB3 = "s7HardwareSDB3";

            public const string S7HardwareConfigurationSDB4 = "s7HardwareSDB4";

            public const string S7HardwareConfigurationSDB7 = "s7HardwareSDB7";
            #endregion

            #region S7-Code

            public const string REFERENCE = "reference";

            /// <summary>
            /// Same text as SortAttribute.Library.
            /// </summary>
            public const string Library = "library";

            /// <summary>
            /// Same text as CategoryAttribute.WATCHES.
            /// </summary>
            public const string Watchtable = "watchtable";

            /// <summary>
            /// SymbolTable and HardwareSymbolTable start with an uppercase letter, unlike most
            /// values here.
            /// </summary>
            public const string SymbolTable = "SymbolTable";

            public const string DocumentFolder = "documents";

            public const string HardwareSymbolTable = "HardwareSymbolTable";

            public const string NETWORK = "network";

            /// <summary>
            /// Same text as CategoryAttribute.CODE_UNIT.
            /// </summary>
            public const string CODEUNIT = "codeUnit";

            #region Code units

            /// <summary>
            /// Each code unit value is an uppercase abbreviation equal to its member name.
            /// </summary>
            public const string OB = "OB";

            public const string DB = "DB";

            public const string UDT = "UDT";

            public const string FB = "FB";

            public const string FC = "FC";

            /// <summary>
            /// This code unit value "DI" is distinct from ComponentDI, whose value is
            /// "componentDI".
            /// </summary>
            public const string DI = "DI";

            public const string SDB = "SDB";

            public const string SFB = "SFB";

            public const string SFC = "SFC";
            #endregion

            #region IEC Sprachen

            /// <summary>
            /// Each language value is an uppercase abbreviation equal to its member name, and SCL
            /// below follows the same pattern.
            /// </summary>
            public const string AWL = "AWL";

            public const string FUP = "FUP";

            public const string KOP = "KOP";

            #endregion

            /// <summary>
            /// Gibt an das es sich um eine SCL Quelle handelt.
            /// </summary>
            public const string SCL = "SCL";
            #endregion

            #region Elements

            /// <summary>
            /// Master Element
            /// </summary>
            public const string MasterElement = "masterElement";

            /// <summary>
            /// Slave Element
            /// </summary>
            public const string SlaveElement = "slaveElement";
            #region 300V

            /// <summary>
            /// IO Element300
            /// </summary>
            public const string IoElement300 = "ioElement300";

            #region CP

            /// <summary>
            /// Here the digits follow "cpElement", while in ComponentCp342 they follow
            /// "componentCP".
            /// </summary>
            public const string ElementCp342 = "cpElement342";
            #endregion
            #endregion

            #region CP
            /// <summary>
            /// ECM
            /// </summary>
            public const string ElementCpEcm = "cpElementECM";
            #endregion
            #endregion

            #region Component

            /// <summary>
            /// Component300 CPU
            /// </summary>
            public const string ComponentCpu300 = "componentCPU300";

            /// <summary>
            /// Component200 CPU
            /// </summary>
            public const string ComponentCpu200 = "componentCPU200";

            #region CP 300

            /// <summary>
            /// Here "CP" is uppercase in the value, unlike "cp" in ElementCp342.
            /// </summary>
            public const string ComponentCp342 = "componentCP342";

            /// <summary>
            /// Differs from ComponentCp342 only by the trailing "S".
            /// </summary>
            public const string ComponentCp342S = "componentCP342S";

            public const string ComponentCp343 = "componentCP343";

            /// <summary>
            /// Same text as BaseTypeAttribute.ComponentCp.
            /// </summary>
            public const string ComponentCp = "componentCP";
            #endregion

            /// <summary>
            /// ComponentFm and ComponentIm hold the same text as the BaseTypeAttribute members of
            /// the same names.
            /// </summary>
            public const string ComponentFm = "componentFM";

            public const string ComponentIm = "componentIM";

            #region IO 300 components

            /// <summary>
            /// Each IO component value is "component" followed by the member name's uppercase
            /// suffix.
            /// </summary>
            public const string ComponentAI = "componentAI";

            public const string ComponentAO = "componentAO";

            public const string ComponentAIO = "componentAIO";

            public const string ComponentDI = "componentDI";

            public const string ComponentDO = "componentDO";

            public const string ComponentDIO = "componentDIO";

            #endregion
            /// <summary>
            /// Profibus Master CP
            /// </summary>
            public const string ProfibusMasterCP = "profibusMasterCP";

            #region Option Module
            /// <summary>
            /// Same text as CategoryAttribute.DriveOptionModuleEtherCAT.
            /// </summary>
            public const string DriveOptionModuleEtherCAT = "optionModuleEtherCAT";
            public const string DriveOptionModuleAxis = "optionModuleAxis";
            public const string DriveOptionModuleIo = "optionModuleIo";
            #endregion
            #endregion

            #region Drive

            #region Sigma V drive

            /// <summary>
            /// The Sigma 5 values begin with "sigma5" and end in "Servo", and DriveSigma7Rotary
            /// follows the same pattern with "sigma7".
            /// </summary>
            public const string DriveSigma5Rotary = "sigma5RotaryServo";

            public const string DriveSigma5Linear = "sigma5LinearServo";
            
            public const string DriveSigma7Rotary = "sigma7RotaryServo";

            /// <summary>
            /// "mdp" is lowercase in the value, unlike in the member name.
            /// </summary>
            public const string DriveSigma5Mdp = "sigma5mdpServo";

            #endregion

            #region Inverter drive

            /// <summary>
            /// The value is the member name with a lowercase first letter.
            /// </summary>
            public const string InverterA1000 = "inverterA1000";

            public const string InverterV1000 = "inverterV1000";

            #endregion

            #endregion

            #region Hmi

            /// <summary>
            /// Hmi Display
            /// </summary>
            public const string HmiDisplay = "hmiDisplay";

            /// <summary>
            /// Hmi Displays
            /// </summary>
            public const string HmiDisplays = "hmiDisplays";

            /// <summary>
            /// Hmi Symbol Tables
            /// </summary>
            public const string HmiSymbolTables = "hmiSymbolTables";

            /// <summary>
            /// Hmi Symbol Table
            /// </summary>
            public const string HmiSymbolTable = "hmiSymbolTable";

            /// <summary>
            /// Hmi Resource
            /// </summary>
            public const string HmiResource = "hmiResource";
            #endregion

            #region Coupler
            /// <summary>
            /// Fieldbus Slio Profibus coupler component
            /// </summary>
            public const string ComponentCoupler = "componentCoupler";

            /// <summary>
            /// ComponentGSD and ComponentESI have uppercase member names, but their values write
            /// "Gsd" and "Esi" with one capital.
            /// </summary>
            public const string ComponentGSD = "componentGsd";

            public const string ComponentGsdml = "componentGsdml";

            public const string ComponentESI = "componentEsi";

            /// <summary>
            /// The ModuleGsd, ModuleEsi and ModuleGsdml values are their member names with a
            /// lowercase first letter.
            /// </summary>
            public const string ModuleGsd = "moduleGsd";

            public const string ModuleEsi = "moduleEsi";

            public const string ModuleGsdml = "moduleGsdml";
            #endregion

            #region Elements for Gsd/Gsdml device
            /// <summary>
            /// ElementAIO and ElementDIO keep the uppercase suffix, as ComponentAIO and
            /// ComponentDIO do.
            /// </summary>
            public const string ElementAIO = "elementAIO";

            public const string ElementDIO = "elementDIO";


            public const string ElementCounter = "elementCounter";
            public const string ElementPos = "elementPos";
            /// <summary>
            /// The value writes "Speedbus" with a lowercase "b", unlike the member name.
            /// </summary>
            public const string ElementSpeedBusIo = "elementSpeedbusIo";
            #endregion

        }

        #endregion

        #endregion
    }
}

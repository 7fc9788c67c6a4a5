using System;

namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    /// <summary>
    /// Holds all information about item base types within the VipProjects system.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemBaseTypeAttribute : VPItemAttribute
    {
        #region Private Methods

        /// <summary>
        /// Create a new item base type instance.
        /// </summary>
        /// <param name="value">The value for the new instance.</param>
        private VPItemBaseTypeAttribute(string value)
            :
            base(value)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a new item base type.
        /// </summary>
        /// <param name="value">The value for this instance.</param>
        /// <returns>A new item base type instance.</returns>
        public static VPItemBaseTypeAttribute CreateValue(string value)
        {
            // Every call returns a new instance, so two attributes made from the same string are
            // different objects; compare their Value, not the references. The string is not
            // checked against the constants below.
            return new VPItemBaseTypeAttribute(value);
        }

        #region Nested Types

        /// <summary>
        /// Metadata File - Trägt die base Informationen eines Datenobjektes.
        /// </summary>
        public class BaseTypeAttribute
        {
            /// <summary>
            /// Nichts
            /// </summary>
            public const string NONE = "";

            /// <summary>
            /// Basisobjekt
            /// </summary>
            public const string Base = "systembase";

            /// <summary>
            /// S7-Projekt (Umgebung)
            /// </summary>
            public const string ProjectS7Environment = "s7projectEnvironment";

            /// <summary>
            /// Projektmappe
            /// </summary>
            public const string ProjectSolution = "projectSolution";

            /// <summary>
            /// Projekt
            /// </summary>
            public const string Project = "project";

            /// <summary>
            /// SPS-System
            /// </summary>
            public const string System = "system";

            /// <summary>
            /// Like every member here, this is a compile-time constant. Other assemblies embed the
            /// literal, so a changed value only reaches them once they are rebuilt. It is the
            /// value, not the member name, that ends up in an attribute.
            /// </summary>
            public const string Panels = "panels";

            /// <summary>
            /// FieldbusCoupler
            /// </summary>
            public const string FieldbusCoupler = "fieldbusCoupler";

            /// <summary>
            /// SLIO-Device
            /// </summary>
            public const string SlioDevice = "slioDevice";

            /// <summary>
            /// CPU314 device
            /// </summary>
            public const string Cpu314Device = "cpu314Device";

            /// <summary>
            /// CPU315 device
            /// </summary>
            public const string Cpu315Device = "cpu315Device";

            /// <summary>
            /// CPU317 device
            /// </summary>
            public const string Cpu317Device = "cpu317Device";

            /// <summary>
            /// 200V Device
            /// </summary>
            public const string System200Device = "system200Device";

            /// <summary>
            /// CP300
            /// </summary>
            public const string Cp300 = "cp300";

            /// <summary>
            /// CPU200
            /// </summary>
            public const string Cpu200 = "cpu200";

            /// <summary>
            /// CPU300
            /// </summary>
            public const string Cpu300 = "cpu300";

            /// <summary>
            /// CPU-SLIO
            /// </summary>
            public const string CpuSlio = "cpuSlio";

            #region S7 devices

            /// <summary>
            /// S7 Project CPU314
            /// </summary>
            public const string Cpu314 = "cpu314";
            
            /// <summary>
            /// S7 Projekt CPU315
            /// </summary>
            public const string Cpu315 = "cpu315";

            /// <summary>
            /// S7 Projekt CPU317
            /// </summary>
            public const string Cpu317 = "cpu317";

            /// <summary>
            /// S7 Project CPU319
            /// </summary>
            public const string Cpu319 = "cpu319";

            /// <summary>
            /// IO300
            /// </summary>
            public const string Io300 = "io300";

            #endregion

            #region Project Types

            /// <summary>
            /// Same strings as TypeAttribute.S7CodeProject and S7HardwareConfigurationProject.
            /// Change both sides together if values from the two sets are compared.
            /// </summary>
            public const string S7CodeProject = "s7Project";

            public const string S7HardwareConfigurationProject = "s7HardwareProject";

            #endregion

            #region Elements

            /// <summary>
            /// Defines a generic 300 IO configuration which shows a
            /// table with several IO modules within a S7 rack configuration.
            /// </summary>
            public const string IoConfiguration = "ioConfiguration";

            /// <summary>
            /// These values are underscore-separated, unlike the camelCase values around them.
            /// cp_dp_Element and CategoryAttribute.ProfibusMasterComponent's cp_dp_Component are
            /// distinct strings.
            /// </summary>
            public const string CpDpElement = "cp_dp_Element";

            public const string CpMpiElement = "cp_mpi_Element";

            /// <summary>
            /// The stored text is elementSM, with the words in the opposite order to the member
            /// name. FmElement likewise holds elementFM.
            /// </summary>
            public const string SmElement = "elementSM";

            public const string FmElement = "elementFM";

            public const string ParameterElement = "parameterElement";

            public const string VariablesElement = "variablesElement";

            /// <summary>
            /// These five values equal the SDB constants in TypeAttribute.
            /// </summary>
            public const string S7HardwareConfigurationSDB0 = "s7HardwareSDB0";

            public const string S7HardwareConfigurationSDB1 = "s7HardwareSDB1";

            public const string S7HardwareConfigurationSDB3 = "s7HardwareSDB3";

            public const string S7HardwareConfigurationSDB4 = "s7HardwareSDB4";

            public const string S7HardwareConfigurationSDB7 = "s7HardwareSDB7";

            public const string CpElement = "cpElement";

            #endregion

            /// <summary>
            /// Type of SigmaV drive
            /// </summary>
            public const string DriveSigma5 = "sigma5Drive";

            /// <summary>
            /// Type of Sigma7 drive
            /// </summary>
            public const string DriveSigma7 = "sigma7Drive";

            /// <summary>
            /// Type of Inverter drive
            /// </summary>
            public const string DriveInverter = "inverterDrive";

            /// <summary>
            /// Type of drive option module
            /// </summary>
            public const string DriveOptionModule = "optionModule";

            #region Components

            /// <summary>
            /// ComponentCpu has the same text as CategoryAttribute.ComponentCpu, and ComponentCp,
            /// ComponentFm and ComponentIm match their TypeAttribute namesakes. The CPU, CP, IM, SM
            /// and FM parts are upper case, so componentCpu would not match.
            /// </summary>
            public const string ComponentCpu = "componentCPU";
            public const string ComponentCpMaster = "componentCPMaster";
            public const string ComponentIm = "componentIM";
            public const string ComponentSm = "componentSM";
            public const string ComponentCp = "componentCP";
            public const string ComponentFm = "componentFM";

            #endregion

            #region Folder

            /// <summary>
            /// Folder values are camelCase, and the motion control ones use the mc prefix rather
            /// than the full words.
            /// </summary>
            public const string SystemFolder = "systemFolder";

            public const string UserFolder = "userFolder";

            public const string MotionControlSystemFolder = "mcSystemFolder";

            public const string MotionControlLibraryFolder = "mcLibraryFolder";

            public const string MotionControlApplicationFolder = "mcApplicationFolder";

            public const string MotionControlFolder = "mcFolder";

            #endregion
            
            #region Panels

            /// <summary>
            /// The Movicon variants put Movicon at the end of the value, whatever order the member
            /// name uses; for example, MoviconEcoPanel holds panelEcoMovicon.
            /// </summary>
            public const string PanelEco = "panelEco";

            public const string PanelProfessional = "panelProfessional";

            public const string PanelProfessionalMovicon = "panelProfessionalMovicon";

            public const string MoviconEcoPanel = "panelEcoMovicon";

            public const string MoviconEcoStandardPanel = "panelEcoStandardMovicon";

            public const string MoviconEcoPlusPanel = "panelEcoPlusMovicon";
            
            #endregion
        }

        #endregion

        #endregion
    }
}

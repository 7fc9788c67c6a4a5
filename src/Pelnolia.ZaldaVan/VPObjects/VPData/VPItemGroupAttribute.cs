namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    /// <summary>
    /// Holds all information about item groups within the VipProjects system.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemGroupAttribute : VPItemAttribute
    {
        #region Private Methods

        /// <summary>
        /// Create a new item group instance.
        /// </summary>
        /// <param name="value">The value for the new instance.</param>
        private VPItemGroupAttribute(string value)
            :
            base(value)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a new item data group type.
        /// </summary>
        /// <param name="value">The value for this instance.</param>
        /// <returns>A new item group instance.</returns>
        public static VPItemGroupAttribute CreateValue(string value)
        {
            // Returns a new, unchecked instance on every call, so compare Value, not references.
            return new VPItemGroupAttribute(value);
        }

        #region Nested Types

        /// <summary>
        /// Metadata File - Trägt die Gruppen Informationen eines Datenobjektes.
        /// </summary>
        public class GroupAttribute
        {
            public const string GROUPLESS = "";

            /// <summary>
            /// Casing differs between values (VBUS, EtherNET, Profibus), and ordinal comparison
            /// treats PROFIBUS and Profibus as different.
            /// </summary>
            public const string VBUS = "VBUS";

            public const string CP = "CP";

            public const string CPU = "CPU";

            public const string IO = "IO";

            public const string FM = "FM";

            public const string MODULE = "MODULE";

            public const string PELNOLIA = "PELNOLIA";

            public const string ETHERNET = "EtherNET";

            public const string MPI = "MPI";

            public const string PROFINET = "PROFINET";

            public const string PROFIBUS = "Profibus";

            public const string EtherCAT = "EtherCAT";

            public const string GsdStation = "GsdStation";

            public const string EsiStation = "EsiStation";

            /// <summary>
            /// Holds GsdmlComponent, not GsdmlStation.
            /// </summary>
            public const string GsdmlStation = "GsdmlComponent";

            public const string IM360 = "IM360";

            /// <summary>
            /// IM360 and IM361 are separate values from IM, so a check for IM matches neither of
            /// them.
            /// </summary>
            public const string IM361 = "IM361";

            /// <summary>
            /// IMXXX group.
            /// IM360 and IM361 are commen
            /// </summary>
            public const string IM = "IM";

            public const string HARDWARE_VARIABLE_TABLE = "hardwarevariables";

            public const string S7_PROJECT_VARIABLE_TABLE = "s7projectvariables";

            public const string CROSSREFERENCE = "crossReference";

            /// <summary>
            /// Holds system, the same text as BaseTypeAttribute.System.
            /// </summary>
            public const string SYSTEMNETWORK = "system";

            /// <summary>
            /// Same text as CategoryAttribute.DriveFieldbusOption.
            /// </summary>
            public const string FIELDBUS_OPTION_MODULE = "FieldbusOption";
        }

        #endregion

        #endregion
    }
}

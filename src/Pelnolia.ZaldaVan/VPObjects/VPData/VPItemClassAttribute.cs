namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    /// <summary>
    /// Holds all information about item calsses within the VipProjects system.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemClassAttribute : VPItemAttribute
    {
        #region Private Methods

        /// <summary>
        /// Create a new item class instance.
        /// </summary>
        /// <param name="value">The value for the new instance.</param>
        private VPItemClassAttribute(string value)
            :
            base(value)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a new item data class type.
        /// </summary>
        /// <param name="value">The value for this instance.</param>
        /// <returns>A new item class instance.</returns>
        public static VPItemClassAttribute CreateValue(string value)
        {
            // Returns a new, unchecked instance on every call, so compare Value, not references.
            return new VPItemClassAttribute(value);
        }


        #region Nested Types

        /// <summary>
        /// Metadata File - Trägt die Klassen Informationen eines Datenobjektes.
        /// </summary>
        public class ClassAttribute
        {
            /// <summary>
            /// The values are all lower case, so componentTemplate would not match
            /// ComponentTemplate's componenttemplate under ordinal comparison.
            /// </summary>
            public const string Item = "item";

            public const string Device = "device";

            public const string Component = "component";

            public const string Element = "element";

            /// <summary>
            /// Holds the German word elementgruppe; match on that text, not on the member name.
            /// </summary>
            public const string ElementGroup = "elementgruppe";

            public const string ComponentTemplate = "componenttemplate";

            public const string ElementTemplate = "elementtemplate";
        }

        #endregion

        #endregion
    }
}

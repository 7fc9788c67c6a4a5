namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    /// <summary>
    /// Holds all information about item sortings within the VipProjects system.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemSortAttribute : VPItemAttribute
    {
        #region Private Methods

        /// <summary>
        /// Create a new item sorting instance.
        /// </summary>
        /// <param name="value">The value for the new instance.</param>
        private VPItemSortAttribute(string value)
            :
            base(value)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a new item data sorting type.
        /// </summary>
        /// <param name="value">The value for this instance.</param>
        /// <returns>A new item sorting instance.</returns>
        public static VPItemSortAttribute CreateValue(string value)
        {
            // Returns a new, unchecked instance on every call, so compare Value, not references.
            return new VPItemSortAttribute(value);
        }

        #region Nested Types

        /// <summary>
        /// Metadata File - Trägt die Sortierungsinformationen eines Datenobjektes.
        /// </summary>
        public class SortAttribute
        {
            /// <summary>
            /// These are compile-time constants. Other assemblies embed the literal and must be
            /// rebuilt to see a change.
            /// </summary>
            public const string Template = "template";

            public const string Elementary = "elementary";

            /// <summary>
            /// Same text as TypeAttribute.Library.
            /// </summary>
            public const string Library = "library";
        }

        #endregion

        #endregion
    }
}

namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    /// <summary>
    /// Base class for item attribute implementations.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemAttribute
    {
        #region Value

        private string _value;

        /// <summary>
        /// Get or set the value for this attribute.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        #endregion

        /// <summary>
        /// Create a new instance for this item attribute class.
        /// </summary>
        /// <param name="value">The attribute value for this instance.</param>
        public VPItemAttribute(string value)
        {
            // Stored without any check. Null or any other string is kept as given, and the public
            // setter can change it later.
            Value = value;
        }
    }
}

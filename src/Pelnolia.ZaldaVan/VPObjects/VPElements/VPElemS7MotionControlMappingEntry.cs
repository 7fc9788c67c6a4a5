namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// One row of an input or output mapping table. Info combines the address and the name for
    /// display.
    /// </summary>
    [ComVisible(false)]
    public class VPElemS7MotionControlMappingEntry : IVPElemS7MotionControlMappingEntry
    {

        /// <summary>
        /// Plain backing field. The constructor gives it the placeholder caption, so UiCaption and
        /// Info are not null for a new entry.
        /// </summary>
        private string _uiCaption;

        /// <summary>
        /// Gets or sets the Name for the linked entity in HMI configuration environment.
        /// </summary>
        /// <value>
        /// Name for the mapping entry.
        /// </value>
        public string MappingEntryName { get; set; }

        /// <summary>
        /// Gets or sets the indicate the current mapping S7 address.
        /// </summary>
        /// <value>
        /// Fully-qualified S7 address of the mapping.
        /// </value>
        public string MappingS7Address { get; set; }

        /// <summary>
        /// Gets or sets the indicate the mapping byte length.
        /// </summary>
        /// <value>
        /// The byte length of the mapping.
        /// </value>
        public uint MappingByteLenght { get; set; }

        /// <summary>
        /// Gets the mapping information.
        /// </summary>
        /// <value>
        /// The info string. Combined from MappingS7Address and MappingEntryName
        /// </value>
        public string Info
        {
            get
            {
                // The caption is shown only when both the address and the name are null or empty.
                if ((string.IsNullOrEmpty(this.MappingS7Address)) && (string.IsNullOrEmpty(this.MappingEntryName)))
                {
                    return this.UiCaption;
                }

                // If only one part is set, the other side stays blank. For example, address "A"
                // with no name gives "A : ". A null part formats as empty.
                return string.Format("{0} : {1}", this.MappingS7Address, this.MappingEntryName);
            }
        }

        /// <summary>
        /// Gets or sets the current mapping address area offset.
        /// </summary>
        /// <value>
        /// The current mapping address area offset.
        /// <remarks>
        /// This property is to distinguish an ambiguity due to the mapping lists. It contains the
        /// current offset position from its address area.
        /// </remarks>
        /// </value>
        public uint MappingS7AddressOffset { get; set; }

        /// <summary>
        /// Gets or sets the UI Caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        public string UiCaption
        {
            get
            {
                return this._uiCaption;
            }

            set
            {
                this._uiCaption = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Ui Visible.
        /// </summary>
        /// <value>
        /// The visible state.
        /// </value>
        public bool UiVisible { get; set; }

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="VPElemS7MotionControlMappingEntry"/> class.
        /// </summary>
        public VPElemS7MotionControlMappingEntry()
        {
            // This placeholder is what Info shows for an entry that has neither an address nor a
            // name.
            this.UiCaption = "--:";
            this.UiVisible = false;
        }
        #endregion
    }
}

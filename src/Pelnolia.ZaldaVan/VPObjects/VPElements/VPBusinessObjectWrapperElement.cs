namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Element that wraps a business object.
    /// </summary>
    [ComVisible(false)]
    public class VPBusinessObjectWrapperElement<TBusinessObject> : VPElement
    {


        /// <summary>
        /// Gets the Business Object.
        /// </summary>
        /// <value>
        /// The business object.
        /// </value>
        public TBusinessObject BusinessObject { get; private set; }

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="VPBusinessObjectWrapperElement{TBusinessObject}"/> class. 
        /// </summary>
        /// <param name="businessObject">
        /// The data item
        /// </param>
        public VPBusinessObjectWrapperElement(TBusinessObject businessObject)
            : base(null, null, null)
        {
            // The element is built with no owner, data or project, so the wrapped object is its
            // only content. It is set once here and cannot be replaced from outside.
            this.BusinessObject = businessObject;
        }
        #endregion
    }
}

#region using

using System;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Binding Initialized event arguments
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPBindingInitializedEventArgs : EventArgs
    {
        /// <summary>
        /// Object which initialized
        /// </summary>
        public object BindingObject { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bindingObject"></param>
        public VPBindingInitializedEventArgs(object bindingObject)
        {
            // The argument is stored unchecked, so BindingObject can be null, and its public
            // setter lets any handler replace it afterwards.
            BindingObject = bindingObject;
        }
    }
}

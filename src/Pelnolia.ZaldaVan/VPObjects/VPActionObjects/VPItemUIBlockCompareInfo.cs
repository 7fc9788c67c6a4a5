/*
 * Holds a message, a description and an equality flag for one compare block of an item's UI info.
 * Each setter stores the new value first and then raises two change notifications, one for the
 * property itself and one for the owner's item-tree items. This order means handlers read the
 * value that was just set.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Extension;

// ReSharper disable once CheckNamespace
// ReSharper disable once ConvertToLambdaExpression
namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    [ComVisible(false)]
    public class VPItemUIBlockCompareInfo : VPObject, IVPItemUIBlockCompareInfo
    {
        private string _message;
        private string _description;
        private bool _isEqual;

        /// <summary>
        /// Set by the constructor; the setters dereference Owner.Owner.ItemTree when they build
        /// their notification expression.
        /// </summary>
        public IVPItemUIInfo Owner { get; set; }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;

                this.RaisePropertyChanged(p => p.Message);
                // Raised on every set, even when the value is unchanged, so anything watching the
                // owner's tree items is notified each time.
                this.RaisePropertyChanged(p => p.Owner.Owner.ItemTree.TreeItems);
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;

                this.RaisePropertyChanged(p => p.Description);
                this.RaisePropertyChanged(p => p.Owner.Owner.ItemTree.TreeItems);
            }
        }

        public bool IsEqual
        {
            get { return _isEqual; }
            set
            {
                _isEqual = value;

                this.RaisePropertyChanged(p => p.IsEqual);
                this.RaisePropertyChanged(p => p.Owner.Owner.ItemTree.TreeItems);
            }
        }

        public VPItemUIBlockCompareInfo(IVPItemUIInfo owner)
        {
            Owner = owner;
        }
    }
}

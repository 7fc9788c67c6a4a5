/*
 * Holds the UI-facing state of a project item: caption, icons, menu, optional tree node and
 * optional info object. Icon paths are stored as strings and turned lazily into a 16x16 WPF Image,
 * which is cached until ImageSource changes. The tree node and the info object are created on
 * demand when IsItemTree or IsItemInfo is set to true. Notification suspension is combined with
 * the owner's, and disposal tears down the helper objects before the base class.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using System.Linq.Expressions;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemUI : VPObject, IVPItemUI {
        #region HiVis References

        public virtual String UiCaption {
            // Uses the owner's Name, cast to IVPItem, when there is an owner; otherwise it falls
            // back to ToString.
            get { return ItemUIOwner != null ? ((IVPItem)ItemUIOwner).Name : ToString(); }
        }

        #endregion

        public IVPItemUIOwner ItemUIOwner { get; set; }
        public IVPTreeItem ItemTree { get; set; }
        public IVPMenuItem ItemMenu { get; private set; }

        private String _imageSource;
        public String ImageSource {
            get { return _imageSource; }
            set {
                // Null or empty values are ignored, so once set the source cannot be cleared
                // through this setter.
                if (String.IsNullOrEmpty(value))
                    return;

                // Setting the same path again leaves the cached image alone and raises no
                // notifications.
                if (Equals(_imageSource, value))
                    return;

                // Any path under the catalog images prefix is replaced by the generic IO component
                // icon. For example, ".../Catalog/Images/X.png" is stored as
                // ".../Basic/IoComponent_16.png".
                _imageSource = value.StartsWith("/Pelnolia.Icons;component/Catalog/Images/") ? "/Pelnolia.Icons;component/Basic/IoComponent_16.png" : value;

                // Dropping the cache makes the next ImageObject read rebuild the image from the
                // new path.
                _imageObject = null;

                this.RaisePropertyChanged(p => p.ImageObject);
                this.RaisePropertyChanged(p => p.ImageSource);
            }
        }

        private BitmapImage _bitmapImage;
        public BitmapImage BitmapImage {
            get { return _bitmapImage; }
            set {
                // Null is ignored, so the stored bitmap cannot be cleared through this setter.
                if (value != null) {
                    _bitmapImage = value;
                    // Freezing makes the WPF bitmap read-only and usable from threads other than
                    // the one that created it.
                    _bitmapImage.Freeze();
                }
            }
        }

        private Image _imageObject;
        public Image ImageObject {
            // Builds the image on first read and keeps it until ImageSource changes or the setter
            // replaces it.
            get { return _imageObject ?? (_imageObject = CreateImageObject()); }
            set { _imageObject = value; }
        }
        public String ExpandedImageSource { get; set; }
        public String HoverImageSource { get; set; }

        private Boolean _isItemTree;
        public Boolean IsItemTree {
            get {
                return _isItemTree;
            }
            set {
                _isItemTree = value;

                // Setting true creates the tree node only once. Setting false later keeps the
                // existing node.
                if (_isItemTree && ItemTree == null) {
                    ItemTree = new VPTreeItem(this);
                }
            }
        }

        private Boolean _isItemInfo;
        public Boolean IsItemInfo {
            get {
                return _isItemInfo;
            }
            set {
                _isItemInfo = value;
                // Same pattern as IsItemTree: the info object is created once, on the first true,
                // and kept afterwards.
                if (_isItemInfo && ItemInfo == null) {
                    ItemInfo = new VPItemUIInfo(this);
                }
            }
        }
        public IVPItemUIInfo ItemInfo {
            get;
            set;
        }
        public override Boolean IsObjectChangeNotificationSuspended {
            // Reports suspended if either this object or its owner is suspended, so suspending the
            // owner also covers this item.
            get { return base.IsObjectChangeNotificationSuspended || (ItemUIOwner != null && ItemUIOwner.IsObjectChangeNotificationSuspended); }
            protected set { base.IsObjectChangeNotificationSuspended = value; }
        }
        public VPItemUI(IVPItemUIOwner itemOwner) {
            // The flag is true while the default icons are assigned and cleared at the end, so
            // this setup runs with the item marked as suspended.
            IsObjectChangeNotificationSuspended = true;
            ItemUIOwner = itemOwner;
            ItemMenu = new VPMenuItem(this);
            ImageSource = "/Pelnolia.Icons;component/Basic/FolderClosed_16.png";
            DragImageSource = "/Pelnolia.Icons;component/Basic/FolderClosed_16.png";
            HoverImageSource = "/Pelnolia.Icons;component/Basic/FolderClosed_16.png";
            ExpandedImageSource = "/Pelnolia.Icons;component/Basic/FolderOpen_16.png";
            IsObjectChangeNotificationSuspended = false;

        }

        #region IVPLazyTreeItem Member

        /// <summary>
        /// Releases the tree node, menu and info object first, then the cached image and owner, and
        /// calls the base class last.
        /// </summary>
        protected override void OnDispose() {
            if (ItemTree != null)
                ItemTree.OnDispose();

            if (ItemMenu != null)
                ItemMenu.Dispose();

            if (ItemInfo != null)
                ItemInfo.OnDispose();

            _imageObject = null;
            BitmapImage = null;
            ItemUIOwner = null;
            base.OnDispose();
        }

        public void SuspendNotification() {
            IsObjectChangeNotificationSuspended = true;
        }

        public void UnSuspendNotification() {
            IsObjectChangeNotificationSuspended = false;
        }

        #region IVPILazyTreeItem

        void IVPItemUI.OnDispose() {
            OnDispose();
        }

        #endregion

        #endregion

        #region IVPTreeItem 

        Image CreateImageObject() {
            if (String.IsNullOrEmpty(ImageSource)) {
                // With no source, returns whatever is cached, which is normally null.
                return _imageObject;
            }
            var objectImage = new Image { Width = 16, Height = 16 };

            var imageSource = new BitmapImage();
            imageSource.BeginInit();
            // RelativeOrAbsolute accepts pack-style paths such as "/Pelnolia.Icons;component/..."
            // as well as full URIs. Malformed text throws UriFormatException.
            imageSource.UriSource = new Uri(ImageSource, UriKind.RelativeOrAbsolute);
            imageSource.EndInit();
            objectImage.Source = imageSource;
            return objectImage;
        }
        public void OnAction() {
        }


        #endregion

        #region IVPItemActionTarget

        public void DoCommand(String cmd) {
        }
        #endregion

        public String DragImageSource { get; set; }

        #region ExternalFileLink Attribut
        public String ExternalFileLink { get; set; }
        #endregion

    }
}

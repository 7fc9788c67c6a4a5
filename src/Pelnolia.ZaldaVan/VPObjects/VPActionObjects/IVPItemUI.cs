using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Interface for an object which needs the popup menu and UI capabilities as the internal tree item.
    /// </summary>
    [ComVisible(false)]
    public interface IVPItemUI
    {
        /// <summary>
        /// Gets the UI caption for this item.
        /// </summary>
        string UiCaption { get; }

        /// <summary>
        /// Tree-view Image Source.
        /// </summary>
        string ImageSource { get; set; }

        /// <summary>
        /// Gets or sets the general image object.
        /// </summary>
        Image ImageObject { get; set; }

        /// <summary>
        /// Gets the bitmap image.
        /// </summary>
        BitmapImage BitmapImage { get; set; }

        /// <summary>
        /// Expanded Image Source.
        /// </summary>
        string ExpandedImageSource { get; set; }
               
        /// <summary>
        /// Drag-Drop Image Source.
        /// </summary>
        string DragImageSource { get; set; }

        /// <summary>
        /// Hover-Over Image Source.
        /// </summary>
        string HoverImageSource { get; set; }
      
        /// <summary>
        /// Gets or sets the owner of the TreeItem.
        /// </summary>
        IVPItemUIOwner ItemUIOwner { get; set; }
         
        /// <summary>
        /// Gets or sets whether the UI is a context item in the project window.
        /// </summary>
        bool IsItemTree { get; set; }
       
        /// <summary>
        /// Gets or sets whether the UI is a context item which is in the context editor window.
        /// </summary>
        bool IsItemInfo { get; set; }
        
        /// <summary>
        /// Gets or sets the link to the treeItem that is present to display the context in the project explorer.
        /// </summary>
        IVPTreeItem ItemTree { get; set; }

        /// <summary>
        /// Gets the menu item of this UI item.
        /// </summary>
        IVPMenuItem ItemMenu { get; }

        /// <summary>
        /// Gets or sets the UI info which contains further UI specific properties.
        /// </summary>
        IVPItemUIInfo ItemInfo { get; set; }

        /// <summary>
        /// Getter for observer the change notification.
        /// </summary>
        bool IsObjectChangeNotificationSuspended { get; }

        /// <summary>
        /// Raise the Action for this object.
        /// </summary>
        void OnAction();

        /// <summary>
        /// Command from the menu item path are passed by this interface implemented method.
        /// </summary>
        /// <param name="cmd">The commando tag as string.</param>
        void DoCommand(string cmd);

        /// <summary>
        /// Gibt den externen Dateilink für die Externe Schnittstelle der Bausteine.
        /// </summary>
        string ExternalFileLink { get; set; }

        /// <summary>
        /// All dispose actions supported by this VPItem may performed within this method.
        /// </summary>
        void OnDispose();

        /// <summary>
        /// Set the flag to suspend the update mechanism.
        /// </summary>
        void SuspendNotification();

        /// <summary>
        /// Reset the flag to suspend the update mechanism.
        /// </summary>
        void UnSuspendNotification();
    }
}

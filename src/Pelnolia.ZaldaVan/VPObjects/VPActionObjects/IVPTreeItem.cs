using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Default interface for a VP tree item.
    /// </summary>
    [ComVisible(false)]
    public interface IVPTreeItem
    {
        /// <summary>
        /// Gets the tree item control identifier which is used by any GUI test tool.
        /// </summary>
        string AutomationId { get; }

        /// <summary>
        /// Gets adds the ItemUI.
        /// </summary>
        IVPItemUI ItemUI { get; set; }

        /// <summary>
        /// Gets the owner.
        /// </summary>
        IVPTreeItem TreeItemOwner { get; set; }

        /// <summary>
        /// Gets or sets the UI caption for this tree item from the derived interface.
        /// </summary>
        string TreeCaption { get; set; }

        /// <summary>
        /// Gets all tree items.
        /// </summary>
        IEnumerable<object> TreeItems { get; }

        /// <summary>
        /// Gets the all children with no empty item.
        /// </summary>
        IEnumerable<object> TreeItemsSingle { get; }

        /// <summary>
        /// Gets all business tree items.
        /// </summary>
        IEnumerable<VPObject> TreeBusinessItems { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is expanded.
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Determines whether the UI object is visible e.g. there are some filter entries for this item.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Determines whether the UI object is activ e.g an OB is the startup OB.
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// Gets a value of the tree items is available.
        /// </summary>
        bool HasTreeItems { get; set; }

        /// <summary>
        /// Gets a value of the business items (like context item OB).
        /// </summary>
        bool HasTreeBusinessItems { get; set; }

        /// <summary>
        /// Raise the onPropertyChanged event.
        /// </summary>
        /// <param name="propertyName"></param>
        void OnPropertyChanged(string propertyName);

        /// <summary>
        /// Returns if this treeitem has a command.
        /// </summary>
        bool HasCommand { get; }

        /// <summary>
        /// Dispose all firing events, and releasing unmanaged resources.
        /// </summary>
        void OnDispose();
    }
}

/*
 * Represents one open view that ties together a plugin, a command and an item, and supplies the
 * caption and image shown for it. Header and ImageSource are worked out on every read. A command
 * takes precedence, then the item's own UI data when the plugin has an item, and the stored
 * fallback values are used last. UpdateLanguage raises change notifications for the displayed
 * properties and then forwards the call to the plugin. Renames of the assigned item are passed on
 * as a Header change.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPPlugins
{
    [ComVisible(false)]
    public class VPApplication : VPObject
    {
        private string _header = "Application";
        private string _imageSource;
        private VPItem _item;
        
        public void UpdateLanguage()
        {
            this.RaisePropertyChanged(p => p.Header);
            this.RaisePropertyChanged(p => p.ImageSource);
            this.RaisePropertyChanged(p => p.Content);
            this.RaisePropertyChanged(p => p.Plugin);
            // Plugin must be set before UpdateLanguage is called, because it is used here without
            // a null check.
            Plugin.UpdateLanguage();
        }

        public VPPlugin Plugin { get; set; }
        public VPCommand Command { get; set; }
        public object Content { get; set; }

        public VPItem Item
        {
            get { return _item; }
            set
            {
                // The new item's PropertyChanged is subscribed so that a rename refreshes Header,
                // which is computed from the item.
                _item = value;
                _item.PropertyChanged += OnItem_PropertyChanged;
            }
        }

        public string Header
        {
            get
            {
                // With both a command and an item, projects, devices and the reference and
                // assignment list commands show the bare command caption. Items with their own UI
                // show their tree caption. Any other item gets the caption plus its configuration
                // name, for example "Edit - Motor1".
                if (Command != null && Item != null)
                {
                    if (Item is VPObjects.VPProjectManagement.IVPProject)
                    {
                        return Command.Caption;
                    }
                    if (Item is VPObjects.VPModuls.IVPDevice)
                    {
                        return Command.Caption;
                    }
                    if (Command.Parameter == "showReferenceList")
                    {
                        return Command.Caption;
                    }
                    if (Command.Parameter == "showAssignmentList")
                    {
                        return Command.Caption;
                    }
                    if (Item is IVPItemUIOwner)
                    {
                        return ((IVPItemUIOwner)Item).ItemUI.ItemTree.TreeCaption;
                    }
                    return Command.Caption + " - " + Item.ItemData.Configurations.Name;
                }
                // Without a command, the test is on the plugin's item but the caption comes from
                // this item. The plain UI caption is used unless the UI is an item tree, in which
                // case the tree caption is used.
                if (Plugin != null && Plugin.Item != null && Item is IVPItemUIOwner)
                {
                    if (!((IVPItemUIOwner)Item).ItemUI.IsItemTree)
                        return ((IVPItemUIOwner)Item).ItemUI.UiCaption;
                    return ((IVPItemUIOwner)Item).ItemUI.ItemTree.TreeCaption;
                }
                // _header is returned only when neither branch applies, so setting Header has no
                // visible effect while a command and an item are assigned.
                return _header;
            }
            set { _header = value; }
        }

        public string ImageSource
        {
            get
            {
                // The command's UI image wins whenever a command is set, even when no item is
                // assigned.
                if (Command != null)
                {
                    return Command.ItemUI.ImageSource;
                }
                if (Plugin != null && Plugin.Item != null && Item is IVPItemUIOwner)
                {
                    return ((IVPItemUIOwner)Item).ItemUI.ImageSource;
                }

                return _imageSource;
            }
            set { _imageSource = value; }
        }

        private void OnItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a "Name" change from the currently assigned item refreshes Header; events from
            // other senders or for other properties are ignored.
            if (sender == Item && e.PropertyName == "Name")
            {
                OnPropertyChanged("Header");
            }
        }
    }
}

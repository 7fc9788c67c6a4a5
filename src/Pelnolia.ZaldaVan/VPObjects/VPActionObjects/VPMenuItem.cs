/*
 * Builds a context menu from the owner of a UI item. An owner with its own menu supplies caption
 * and entries; otherwise a command supplies the caption and an executer its visible commands. The
 * fallbacks are the item's caption and an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Kontextmenü eines Oberflächenelements: die sichtbaren Kommandos seines Besitzers.
    /// </summary>
    [ComVisible(false)]
    public class VPMenuItem : IVPMenuItem
    {
        #region Constructors
        public VPMenuItem(IVPItemUI itemUI)
        {
            ItemUI = itemUI;
        }
        #endregion

        #region Properties
        public IVPItemUI ItemUI { get; set; }

        public string MenuCaption
        {
            get
            {
                var owner = ItemUI?.ItemUIOwner;
                // The extension check comes first, so an owner that is both an extension and a
                // command uses the extension caption.
                if (owner is IVPMenuItemExtension extension)
                    return extension.MenuCaption;
                if (owner is VPCommand command)
                    return command.Caption;
                return ItemUI?.UiCaption;
            }
        }

        public IEnumerable<object> MenuItems
        {
            get
            {
                var owner = ItemUI?.ItemUIOwner;
                if (owner is IVPMenuItemExtension extension)
                    return extension.MenuItems;
                if (owner is IVPCommandExecuter executer && executer.Commands != null)
                    return executer.Commands.Where(command => command.IsVisible);
                return Enumerable.Empty<object>();
            }
        }

        /// <summary>
        /// Rebuilds MenuItems and enumerates it up to its first entry.
        /// </summary>
        public bool HasMenuItems => MenuItems.Any();

        /// <summary>
        /// Wahr, solange das Menü für eine Mehrfachauswahl steht.
        /// </summary>
        public bool IsMultiSelect { get; set; }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            // Afterwards MenuCaption returns null and MenuItems is empty.
            ItemUI = null;
        }
        #endregion
    }
}

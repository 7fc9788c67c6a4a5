/*
 * Builds a tree node that groups code units. The constructor wraps the folder in a VPItemUI marked
 * as a tree item and makes its node visible. TreeItems supplies one child by creating a
 * main-program unit and yielding that unit's tree node.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.IxbezaFake;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.IxbezaFake
{
    //Code-folder description class in the treeview project 
    class VPIxbezaFakeItemCodeUnitFolder : IVPItemUIOwner, IVPTreeItemExtension
    {

        public string Caption { get; set; }

        public bool IsObjectChangeNotificationSuspended { get { return false; } }


        public IVPItemUI ItemUI { get; set; }

        //TreeView requires the following properties
        public string TreeCaption { get { return Caption; } }

        public IEnumerable<Object> TreeItems
        {
            get
            {
                // A new main-program unit is constructed on every enumeration, so each pass over
                // TreeItems yields a fresh child node.
                yield return new VPIxbezaFakeItemCodeUnitMain()
                {
                    Caption = "Main Program",

                }.ItemUI.ItemTree;
            }
        }

        public IEnumerable<VPObject> TreeBusinessItems
        {
            // Enumerates as a single null entry, not an empty sequence.
            get { yield return null; }
        }

        public VPIxbezaFakeItemCodeUnitFolder()
        {

            ItemUI = new VPItemUI(this)
            {
                IsItemTree = true,
            };

            ItemUI.ItemTree.IsVisible = true;
        }
    }
}

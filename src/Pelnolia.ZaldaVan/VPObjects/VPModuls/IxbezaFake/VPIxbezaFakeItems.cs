/*
 * Builds a fixed, hard-coded item tree: a root captioned "MC Program" has two code-unit nodes,
 * "Ladder program" and "Motion program", and the ladder node in turn yields seven folder nodes.
 * Each owner creates its own VPItemUI in its constructor and hands out that UI's ItemTree as the
 * child object. The tree is therefore assembled lazily, as the TreeItems iterators are enumerated.
 * Nothing is read from a project; every caption is a literal.
 */
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.IxbezaFake
{
    internal class VPIxbezaFakeItems : IVPItemUIOwner, IVPTreeItemExtension
    {
        #region new class' variables and properties

        #region IVPItemUIOwner Members related

        public IVPItemUI ItemUI { get; set; }

        public bool IsObjectChangeNotificationSuspended
        {
            // Always false, so change notifications from this owner are never reported as
            // suspended.
            get { return false; }
        }

        #endregion IVPItemUIOwner Members related

        #region IVPTreeItemExtension Members related

        public string TreeCaption
        {
            get { return "MC Program"; }
        }

        public IEnumerable<object> TreeItems
        {
            // Because this is an iterator, every enumeration constructs two fresh code-unit owners
            // and their UI objects, so callers that enumerate twice get distinct tree nodes, not
            // the same ones.
            get
            {
                // The object initializer sets Caption only after the constructor has run. This
                // still works because the child's TreeItems reads Caption later, when it is
                // enumerated.
                yield return new VPIxbezaFakeItemCodeUnits()
                    {
                        Caption = "Ladder program"
                    }.ItemUI.ItemTree;
                yield return new VPIxbezaFakeItemCodeUnits()
                    {
                        Caption = "Motion program"
                    }.ItemUI.ItemTree;
            }
        }

        public IEnumerable<VPObject> TreeBusinessItems
        {
           
            get
            {
               yield return null;
            }
        }

        #endregion IVPTreeItemExtension Members related

        #endregion new class' variables and properties

        #region constructor(s)

        public VPIxbezaFakeItems()
        {
            // ItemUI must be assigned before the next line, which reaches through it to ItemTree.
            ItemUI = new VPItemUI(this) {IsItemTree = true};
            ItemUI.ItemTree.IsVisible = true;
            // The chained assignment gives the collapsed and expanded states the same icon.
            ItemUI.ImageSource = ItemUI.ExpandedImageSource = "/Pelnolia.ZaldaVan.VPGui;component/Images/CodeProject16.png";
        }

        #endregion constructor(s)
    }

    internal class VPIxbezaFakeItemCodeUnits : IVPItemUIOwner, IVPTreeItemExtension
    {
        #region new class' variables and properties

        #region IVPItemUIOwner Members related

        public string Caption { get; set; }
        public IVPItemUI ItemUI { get; set; }

        public bool IsObjectChangeNotificationSuspended
        {
            get { return false; }
        }

        #endregion IVPItemUIOwner Members related

        #region IVPTreeItemExtension Members related

        public string TreeCaption
        {
            // Returns null until Caption has been set.
            get { return Caption; }
        }

        public IEnumerable<object> TreeItems
        {
            get
            {
                // This is an exact, case-sensitive string match: only a node captioned "Ladder
                // program" gets children, and "Motion program" or any other caption yields an
                // empty sequence.
                if (Caption == "Ladder program")
                {
                    // Seven folders are created and yielded in a fixed order, each owning its own
                    // ItemUI.
                    VPIxbezaFakeItemCodeUnitFolder codeUnitFolderHspeed = new VPIxbezaFakeItemCodeUnitFolder() { Caption = "High-speed" };
                    yield return codeUnitFolderHspeed.ItemUI.ItemTree;
                    VPIxbezaFakeItemCodeUnitFolder codeUnitFolderLspeed = new VPIxbezaFakeItemCodeUnitFolder() { Caption = "Low-speed" };
                    yield return codeUnitFolderLspeed.ItemUI.ItemTree;
                    VPIxbezaFakeItemCodeUnitFolder codeUnitFolderStart = new VPIxbezaFakeItemCodeUnitFolder() { Caption = "Start" };
                    yield return codeUnitFolderStart.ItemUI.ItemTree;
                    VPIxbezaFakeItemCodeUnitFolder codeUnitFolderInterrupt = new VPIxbezaFakeItemCodeUnitFolder() { Caption = "Interrupt" };
                    yield return codeUnitFolderInterrupt.ItemUI.ItemTree;
                    VPIxbezaFakeItemCodeUnitFolder codeUnitFolderFunction = new VPIxbezaFakeItemCodeUnitFolder() { Caption = "Function" };
                    yield return codeUnitFolderFunction.ItemUI.ItemTree;
                    VPIxbezaFakeItemCodeUnitFolder codeUnitFolderMainProgram = new VPIxbezaFakeItemCodeUnitFolder() { Caption = "Main program" };
                    yield return codeUnitFolderMainProgram.ItemUI.ItemTree;
                    VPIxbezaFakeItemCodeUnitFolder codeUnitFolderSubProgram = new VPIxbezaFakeItemCodeUnitFolder() { Caption = "Sub program" };
                    yield return codeUnitFolderSubProgram.ItemUI.ItemTree;
                }
            }
        }

        public IEnumerable<VPObject> TreeBusinessItems
        {
            get
            {
                yield return null;
            }
        }
        #endregion IVPTreeItemExtension Members related

        #endregion new class' variables and properties

        #region constructor(s)
       
        public VPIxbezaFakeItemCodeUnits()
        {
            // Unlike the root, this owner sets no image source.
            ItemUI = new VPItemUI(this) {IsItemTree = true};
            ItemUI.ItemTree.IsVisible = true;
        }

        #endregion constructor(s)
    }
}

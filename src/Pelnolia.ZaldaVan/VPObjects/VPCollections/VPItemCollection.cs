using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;

namespace Pelnolia.ZaldaVan.VPObjects.VPCollections
{
    /// <summary>
    /// Collection der Items
    /// <seealso cref="T:Pelnolia.ZaldaVan.VPObjectsVPItem"/>
    /// </summary>
    [ComVisible(false)]
    public class VPItemCollection : ObservableCollection<VPItem>
    {
        #region variables

        /// <summary>
        /// Owner handed to every item. Add, Insert and the Owner setter keep each item's ItemOwner
        /// equal to it.
        /// </summary>
        private VPItem _owner;

        #endregion
        /// <exclude/>
        public VPItemCollection()
            : base()
        {
        }

        /// <summary>
        /// Used by Sort. The base constructor copies the given items in their given order.
        /// </summary>
        private VPItemCollection(IEnumerable<VPItem> sortedCollection)
            : base(sortedCollection)
        {
        }




        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>
        /// The owner.
        /// </value>
        public VPItem Owner
        {
            get
            {
                return this._owner;
            }
            set
            {
                // Assigning the owner also rewrites ItemOwner on every item already in the
                // collection.
                this._owner = value;
                foreach (VPItem item in this)
                {
                    item.ItemOwner = this._owner;
                }
            }
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public new void Add(VPItem item)
        {
            // These methods hide the base methods rather than override them. Adding through an
            // ObservableCollection, Collection or IList reference therefore skips the owner
            // assignment.
            base.Add(item);
            // Null items are stored but get no owner.
            if (item != null)
            {
                item.ItemOwner = this._owner;
            }
        }

        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        public new void Insert(int index, VPItem item)
        {
            base.Insert(index, item);
            if (item != null)
            {
                item.ItemOwner = this._owner;
            }
        }

        /// <summary>
        /// Erstellt eine speziell sortiert Kollektion. Es werden zuerst die Cpu, dann alle in die Cpu gesteckten Rackmodule
        /// dann alle Buskoppler, deren Fupsteckplätze belegt sind, danach alle Fup und zuletzt alle E/A Module sortiert nach
        /// Stationsnummer sortiert.
        /// </summary>
        /// <param name="other">Die Ursprungskollektion.</param>
        /// <returns>Die speziell sortiert Kollektion</returns>
        public static VPItemCollection Sort(VPItemCollection other)
        {
            // OrderBy is stable, so items that compare equal keep their original relative order.
            ObservableCollection<VPItem> sortedCollection =
                new ObservableCollection<VPItem>(other.OrderBy(item => item, new CompareComponents()));
            var sort = new VPItemCollection(sortedCollection);
            // Goes through the setter, so every copied item points at the same owner as the source
            // collection.
            sort.Owner = other.Owner; 
            return sort;
        }

        /// <summary>
        /// Orders by rack number, then by slot number. For example, rack 0 slot 5 comes before rack
        /// 1 slot 0. An item that is not a VPComponent compares equal to anything.
        /// </summary>
        private class CompareComponents : IComparer<VPItem>
        {
            public int Compare(VPItem x, VPItem y)
            {
                var thisComponent = x as VPComponent;
                var thatComponent = y as VPComponent;
                if ((thisComponent == null) || (thatComponent == null))
                {
                    return 0;
                }
                if (thisComponent.RackNumber < thatComponent.RackNumber)
                {
                    return -1;
                }
                if (thisComponent.RackNumber > thatComponent.RackNumber)
                {
                    return 1;
                }
                if (thisComponent.RackNumber != thatComponent.RackNumber)
                {
                    return 0;
                }
                if (thisComponent.SlotNumber == thatComponent.SlotNumber)
                {
                    return 0;
                }
                if (thisComponent.SlotNumber < thatComponent.SlotNumber)
                {
                    return -1;
                }
                return thisComponent.SlotNumber > thatComponent.SlotNumber ? 1 : 0;
            }
        }

    }
}

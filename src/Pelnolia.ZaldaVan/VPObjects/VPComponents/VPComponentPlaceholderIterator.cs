/*
 * Selects an ordered window of placeholders across racks and pairs them with items. The
 * constructor flattens the racks into one sequence. It starts at the placeholder matching
 * fromPlaceholder's rack and slot, stops before toPlaceholder if one is given, applies the
 * predicate and stores the result as a list. The pairing methods then match or act on items
 * against that list in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    [ComVisible(false)]
    public class VPComponentPlaceholderIterator
    {
        #region Construction

        public VPComponentPlaceholderIterator(IEnumerable<IEnumerable<IVPComponentPlaceholder>> placeholders, IVPComponentPlaceholder fromPlaceholder,
                                              Func<IVPComponentPlaceholder, bool> predicate) : this(placeholders, fromPlaceholder, null, predicate)
        {
        }

        public VPComponentPlaceholderIterator(IEnumerable<IEnumerable<IVPComponentPlaceholder>> placeholders, IVPComponentPlaceholder fromPlaceholder,
                                              IVPComponentPlaceholder toPlaceholder, Func<IVPComponentPlaceholder, bool> predicate)
        {
            // The start placeholder is included, and if no placeholder matches its rack and slot
            // the window is empty. The end placeholder is excluded: from rack 0 slot 2 to rack 0
            // slot 5 keeps slots 2 to 4 before filtering.
            IEnumerable<IVPComponentPlaceholder> localPlaceholders =
                placeholders.SelectMany(rack => rack).SkipWhile(placeholder => placeholder.RackNumber != fromPlaceholder.RackNumber ||
                                                                               placeholder.SlotNumber != fromPlaceholder.SlotNumber);
            if (toPlaceholder != null)
            {
                localPlaceholders = localPlaceholders.TakeWhile(placeholder => placeholder.RackNumber != toPlaceholder.RackNumber ||
                                                                               placeholder.SlotNumber != toPlaceholder.SlotNumber);
            }

            // The predicate is applied after the window is cut. The result is materialized, so
            // later calls see a fixed list.
            _placeholders = localPlaceholders.Where(predicate).ToList();
        }

        #endregion Construction

        #region Members

        private readonly IEnumerable<IVPComponentPlaceholder> _placeholders;

        public IEnumerable<IVPComponentPlaceholder> GetPlaceholders()
        {
            return _placeholders;
        }

        /// <summary>
        /// More items than placeholders gives false. Otherwise items are compared pairwise with the
        /// first placeholders. With 3 placeholders and 2 items, the first two pairs are compared;
        /// with no items the result is true.
        /// </summary>
        public bool DoesItemListMatches<T>(IEnumerable<T> items, Func<IVPComponentPlaceholder, T, bool> matchPredicate)
        {
            int itemCount = items.Count();
            if (itemCount > _placeholders.Count())
            {
                return false;
            }

            return _placeholders
                    .Take(itemCount)
                    .Zip(items, matchPredicate)
                    .Aggregate(true, (acc, matchResult) => acc && matchResult);          
        }

        /// <summary>
        /// There is no length check here. Zip stops at the shorter side, so items beyond the
        /// placeholder count get no action, and items is enumerated twice.
        /// </summary>
        public void ActOnItemPlaceholderPairs<T>(IEnumerable<T> items, Action<IVPComponentPlaceholder, T> action)
        {
            int itemCount = items.Count();
            foreach (var pair in _placeholders
                                    .Take(itemCount)
                                    .Zip(items, (placeholder, item) => new { Placeholder = placeholder, Item = item }))
            {
                action.Invoke(pair.Placeholder, pair.Item);
            }
        }

        #endregion Memebers

    }
}

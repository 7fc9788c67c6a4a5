/*
 * Flags the first power module range entry as range start and the last as range end; a single
 * entry gets both flags, and an empty sequence is returned untouched.
 */
using System.Collections.Generic;
using System.Linq;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    static class VPSlioPowerModuleRangeEnumerableExtensions
    {
        public static IEnumerable<VPSlioPowerModuleRangeInfo> SetRangeFlags(this IEnumerable<VPSlioPowerModuleRangeInfo> source)
        {
            if (!source.Any())
                return source;

            source.First().IsRangeStart = true;
            source.Last().IsRangeEnd = true;

            return source;
        }
    }
}

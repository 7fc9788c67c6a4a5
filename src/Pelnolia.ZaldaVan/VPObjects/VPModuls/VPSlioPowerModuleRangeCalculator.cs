using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    /// <summary>
    ///     Class to calculate all slaveI/O power module ranges.
    ///     For detailed description see csproj UML file.
    /// </summary>
    [ComVisible(false)]
    public class VPSlioPowerModuleRangeCalculator
    {
        #region protected fields

        /// <summary>
        /// Current limit in mA of the head power module at slot 1, the only entry _pms starts with.
        /// </summary>
        internal const int HeadPmThreshold = 3000; // head power module; between 0 and 3000 mA

        /// <summary>
        /// Current limit in mA of every power module added at any other slot.
        /// </summary>
        internal const int PmThreshold = 2000; // power module; between 0 and 2000 mA

        #endregion protected fields

        #region private fields

        private List<IVPComponentPlaceholder> _contiguousNonEmptyPlaceholders; // first found block of contigous 

        // non empty placeholders without power modules

        private readonly int _groupSize; // provide to grey out user interface groups e.g. in a handheld device

        // Slot number with actual maximum current, default head power module
        // Will be updated if a new range and therefore a new power module will created
        private readonly Dictionary<int, int> _pms = new Dictionary<int, int>
                                                     {
                                                         {1, HeadPmThreshold}
                                                     };

        #endregion private fields

        #region constructors

        /// <summary>
        ///     Initializes an empty
        ///     <see
        ///         cref="VPSlioPowerModuleRangeCalculator" />
        ///     instance.
        /// </summary>
        public VPSlioPowerModuleRangeCalculator(int groupSize)
        {
            // groupSize is used as a modulus for the group flags, so it must not be zero.
            _groupSize = groupSize;
        }

        /// <summary>
        ///     Initializes an instance
        ///     <see
        ///         cref="VPSlioPowerModuleRangeCalculator" />
        ///     and calculates the ranges.
        /// </summary>
        /// <param name="componentPlaceholders" />
        public VPSlioPowerModuleRangeCalculator(IEnumerable<IVPComponentPlaceholder> componentPlaceholders,
            int groupSize) : this(groupSize)
        {
            Calculate(componentPlaceholders);
        }

        #endregion constructors

        #region public methods

        /// <summary>
        ///     Calculates the slot ranges regarding current demand and stores it to propery Ranges.
        /// </summary>
        /// <param name="componentPlaceholders" />
        public void Calculate(IEnumerable<IVPComponentPlaceholder> componentPlaceholders)
        {
            // Expects placeholders in slot order. Everything before slot 1, such as the coupler at
            // slot 0, is skipped. The block ends at the first empty slot or at a component without
            // power consumption. Without a slot 1 the block is empty and there are no ranges.
            _contiguousNonEmptyPlaceholders = componentPlaceholders
                .SkipWhile(ph => ph.SlotNumber != 1) // head modul must be first (changed in Ranges)
                .TakeWhile(ph => !ph.IsEmpty && ph.Component is IVPComponentPowerConsumption)
                .ToList();

            // Ranges is a lazy iterator. Each enumeration recomputes the ranges from the current
            // block and _pms, and it can add power modules to _pms while it runs.
            Ranges = GetRanges();
        }

        /// <summary>
        ///     Add a power module. Use when loading  a saved system in offline mode.
        /// </summary>
        /// <param name="slot"></param>
        public void AddPowerModule(int slot)
        {
            if (slot == 1) // no power module + head power module already added in constructor
            {
                return;
            }

            // Any slot other than 1 is set, or reset, to PmThreshold, so adding the same slot
            // twice is harmless.
            _pms[slot] = PmThreshold;
        }

        /// <summary>
        ///     Remove a power module. Use when loading  a saved system in offline mode.
        /// </summary>
        /// <param name="slot"></param>
        public void RemovePowerModule(int slot)
        {
            if (slot == 1) // head pm
            {
                return;
            }
            _pms.Remove(slot);
        }

        /// <summary>
        ///     Gets a
        ///     <see cref="VPSlioPowerModuleRangeInfo"/>
        ///     instance regarding a specified slot number.
        /// </summary>
        /// <param name="slotNumber">Number of the slot to return.</param>
        /// <returns>
        ///     <see cref="VPSlioPowerModuleRangeInfo"/>
        ///     if the requested slot lies within property Ranges otherwise a new instance
        ///     with IsInRange set to false.
        /// </returns>
        public VPSlioPowerModuleRangeInfo GetRangeInfo(int slotNumber)
        {
            // Ranges is null until Calculate has run. Enumerating it recalculates the ranges and
            // may add power modules. A slot outside every range gets a new info with IsInRange
            // false instead of null.
            VPSlioPowerModuleRangeInfo powerModuleRangeInfo = Ranges
                .SelectMany(range => range)
                .FirstOrDefault(info => info.SlotNumber == slotNumber);

            if (powerModuleRangeInfo != null)
            {
                return powerModuleRangeInfo;
            }

            return new VPSlioPowerModuleRangeInfo
                   {
                       SlotNumber = slotNumber,
                       IsInRange = false
                   };
        }

        /// <summary>
        ///     Gets power module ranges regarding current demand.
        /// </summary>
        public IEnumerable<IEnumerable<VPSlioPowerModuleRangeInfo>> Ranges { get; private set; }

        /// <summary>
        ///     Gets all power modules in a enumerable of
        ///     <see cref="KeyValuePair{TKey,TValue}"/>.
        /// </summary>
        public IEnumerable<KeyValuePair<int, int>> PowerModules
        {
            // ToList hands out a copy, so callers can keep it while later range enumerations add
            // modules.
            get { return _pms.ToList(); }
        }

        /// <summary>
        ///     Loads the slot number of available power modules regarding a VPComponentItemData.
        /// </summary>
        /// <param name="itemData">Item to store power supply configuration</param>
        public void Load(IVPItemDataObject itemData)
        {
            // Expects a comma-separated list of slot numbers, e.g. "5,9". Entries are added to the
            // existing ones and never cleared first. A non-numeric or empty entry, as from a
            // trailing comma, makes int.Parse throw FormatException.
            string slotNumbers = itemData.Configurations.GetValue("powerModuleSlots", "value");
            if (!string.IsNullOrEmpty(slotNumbers))
            {
                slotNumbers.Split(',').Select(int.Parse)
                           .ForEach(AddPowerModule);
            }
        }

        /// <summary>
        ///     Saves the slot number of available power modules in a VPComponentItemData.
        /// </summary>
        /// <param name="itemData">Item to store power supply configuration</param>
        public void Save(IVPItemDataObject itemData)
        {
            // The head module at slot 1 is implicit and not written. With only the head the value
            // is an empty string, which Load skips.
            itemData.Configurations.SetValue("powerModuleSlots", "value",
                                             string.Join(",",
                                                         PowerModules
                                                             .Where(kvPair => kvPair.Key != 1)
                                                             .Select(kvPair => kvPair.Key)));
        }

        #endregion public methods

        #region private methods

        private IEnumerable<IEnumerable<VPSlioPowerModuleRangeInfo>> GetRanges()
        {
            int alreadyProcessedPlaceHolderCount = 0;

            if (!_contiguousNonEmptyPlaceholders.Any())
            {
                yield break;
            }

            // pmSlot is a list index that jumps to the count already processed. pmSlot+1 is used
            // as the slot number, which holds because the block starts at slot 1 with consecutive
            // slots. The jump relies on CalculateRange having finished its ToList before the ref
            // count is read.
            for (int pmSlot = 0; pmSlot < _contiguousNonEmptyPlaceholders.Count; pmSlot = alreadyProcessedPlaceHolderCount)
            {
                yield return CalculateRange(ref alreadyProcessedPlaceHolderCount, pmSlot+1).SetRangeFlags();
            }
        }

        private IEnumerable<VPSlioPowerModuleRangeInfo> CalculateRange(ref int alreadyProcessedPlaceHolderCount,
                                                                       int pmSlot)

        {
            // Every range start is in _pms: slot 1 from the start, and each later start was added
            // by the previous range when it broke off there. Otherwise this indexer throws
            // KeyNotFoundException.
            int threshold = _pms[pmSlot];
            int processedPlaceHolderCount = 0;
            int actualCurrentDemand = 0;

            List<VPSlioPowerModuleRangeInfo> powerModuleRangeInfos =
                _contiguousNonEmptyPlaceholders
                    .Skip(alreadyProcessedPlaceHolderCount)
                    .Select(ph =>
                            {
                                // Never null here, because Calculate kept only
                                // IVPComponentPowerConsumption components.
                                var consumption = ph.Component as IVPComponentPowerConsumption;

                                // Running total for this range, including the slot that ends it.
                                actualCurrentDemand += consumption.CurrentDemand;
                                return new VPSlioPowerModuleRangeInfo
                                       {
                                           SlotNumber = ph.SlotNumber,
                                           IsInRange = true,
                                           IsGroupStart = ph.SlotNumber % _groupSize == 1,
                                           IsGroupEnd = ph.SlotNumber % _groupSize == 0,
                                           IsInGreenZone = actualCurrentDemand < threshold * 0.7,
                                           IsInOrangeZone = actualCurrentDemand >= threshold * 0.7 && actualCurrentDemand <= threshold * 0.9,
                                           IsInRedZone = actualCurrentDemand > threshold * 0.9,
                                           ActualCurrentDemand = actualCurrentDemand,
                                           MaxCurrentDemand = threshold
                                       };
                            })
                    .TakeWhile(powerModuleRangeInfo =>
                               {
                                   // && binds tighter than ||. After the first slot, a slot stays
                                   // in only if the running total is still below threshold and the
                                   // slot holds no other power module. The first slot is kept even
                                   // if it alone exceeds threshold, which shows it in the red
                                   // zone.
                                   bool isInRange = processedPlaceHolderCount == 0 || // the first module always belongs to its power module
                                       powerModuleRangeInfo.ActualCurrentDemand <
                                       threshold && (powerModuleRangeInfo.SlotNumber == pmSlot ||
                                                     !_pms.ContainsKey(powerModuleRangeInfo.SlotNumber));
                                   
                                   if (isInRange)
                                   {
                                       ++processedPlaceHolderCount;
                                   }
                                   else
                                   {
                                       // The slot that breaks the range gets a power module and
                                       // starts the next range. With the 3000 mA head and 1000 mA
                                       // per slot, slots 1-2 (2000) fit. Slot 3 reaches 3000, is
                                       // not below it, and gets a 2000 mA module. In range 2, slot
                                       // 4 reaches 2000 and starts range 3.
                                       AddPowerModule(powerModuleRangeInfo.SlotNumber);
                                   }

                                   return isInRange;
                               })
                    .ToList();

            // TakeWhile stops at the first false, so later slots are neither summed nor counted.
            alreadyProcessedPlaceHolderCount += processedPlaceHolderCount;

            return powerModuleRangeInfos;
        }

        #endregion private methods
    }

    /// <summary>
    ///     Element produced by
    ///     <see
    ///         cref="VPSlioPowerModuleRangeCalculator" />
    ///     .
    /// </summary>
    [ComVisible(false)]
    public class VPSlioPowerModuleRangeInfo
    {
        /// <summary>
        ///     Gets the slot number of this range item.
        /// </summary>
        public int SlotNumber { get; set; }

        /// <summary>
        ///     Gets information if this range item lies within the range.
        /// </summary>
        public bool IsInRange { get; set; }

        /// <summary>
        ///     Gets information if this range item is the first one of the range.
        /// </summary>
        public bool IsRangeStart { get; set; }

        /// <summary>
        ///     Gets information if this range item is the last one of the range.
        /// </summary>
        public bool IsRangeEnd { get; set; }

        /// <summary>
        ///     Gets information if this range item is the first one of a group.
        /// </summary>
        public bool IsGroupStart { get; set; }

        /// <summary>
        ///     Gets information if this range item is the last one of a group.
        /// </summary>
        public bool IsGroupEnd { get; set; }

        /// <summary>
        ///     Gets information if this range item is in the secure area.
        /// </summary>
        public bool IsInGreenZone { get; set; }

        /// <summary>
        ///     Gets information if this range item is in the critical area.
        /// </summary>
        public bool IsInRedZone { get; set; }

        /// <summary>
        ///     Gets information if this range item is in the warning  area.
        /// </summary>
        public bool IsInOrangeZone { get; set; }

        /// <summary>
        ///     Gets the current range of this range item.
        /// </summary>
        public int ActualCurrentDemand { get; set; }

        /// <summary>
        ///     Gets the maximum current range of all range items.
        /// </summary>
        public int MaxCurrentDemand { get; set; }
    }
}

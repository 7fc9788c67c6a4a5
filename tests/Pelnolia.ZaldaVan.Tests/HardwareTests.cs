/*
 * Tests the SLIO power-module range calculation, the iteration over placeholders across racks, the
 * XML round trips of the copy/paste wrapper and the label layout, and the saving and loading of
 * OB61 settings. FakeComponent and FakeSlot give the calculator and the iterator only what they
 * read: a current demand, a position and whether a slot is empty. Slots builds rack 0 with slots
 * numbered from 1, and Calculate runs a calculator and then enumerates its ranges under a time
 * limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.CpuComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPLabelPrinting;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Xunit;

namespace Pelnolia.ZaldaVan.Tests
{
    /// <summary>Test double of a SLIO module (VPComponent needs WPF): current demand and item data only.</summary>
    internal sealed class FakeComponent : IVPComponent, IVPComponentPowerConsumption
    {
        /// <summary>
        /// itemData is optional, and the power tests leave it null.
        /// </summary>
        public FakeComponent(int currentDemand, IVPItemDataObject itemData = null)
        {
            CurrentDemand = currentDemand;
            ItemData = itemData;
        }

        public int CurrentDemand { get; }
        public IVPItemDataObject ItemData { get; }
        public string Name { get; set; }
        /// <summary>
        /// The members that the calculator and the iterator do not use return null, false or empty
        /// values, or do nothing.
        /// </summary>
        public IVPItem ItemOwner => null;
        public IVPProject OwnerProject { get; set; }
        public VPItemCollection SubItems => null;
        public bool IsObjectChangeNotificationSuspended => false;
        public bool IsProjectChildren => false;
        public IEnumerable<IVPElement> Elements => Enumerable.Empty<IVPElement>();
        public bool HasConfiguration => false;
        public int SlotNumber { get; set; }
        public int RackNumber { get; set; }
        public string ModulShortInfo => "";
        public string ModulOrderInfo => "";
        public bool TestAddItem(IVPItemDataObject data) => false;
        public IVPItem AddItem(IVPItemDataObject data) => null;
        public IVPItem AddItem(IVPItemDataObject data, string name) => null;
        public void Close() { }
        public void Init() { }
        public bool Exchange() => false;
    }

    /// <summary>
    /// A slot is empty exactly when it holds no component.
    /// </summary>
    internal sealed class FakeSlot : IVPComponentPlaceholder
    {
        public FakeSlot(int rack, int slot, IVPComponent component = null)
        {
            RackNumber = rack;
            SlotNumber = slot;
            Component = component;
        }

        public bool IsEmpty => Component == null;
        public int RackNumber { get; }
        public int SlotNumber { get; }
        public IVPComponent Component { get; }
    }

    public class HardwareTests
    {
        // slots 1.. with the given current demands (0 = empty slot)
        private static List<IVPComponentPlaceholder> Slots(params int[] demands) =>
            demands.Select((d, i) => (IVPComponentPlaceholder)new FakeSlot(0, i + 1, d == 0 ? null : new FakeComponent(d))).ToList();

        /// <summary>
        /// A new calculator is created with 4 unless a loaded one is passed in, and Calculate must
        /// run before Ranges is enumerated.
        /// </summary>
        private static VPSlioPowerModuleRangeCalculator Calculate(IEnumerable<IVPComponentPlaceholder> slots, VPSlioPowerModuleRangeCalculator calculator = null)
        {
            calculator = calculator ?? new VPSlioPowerModuleRangeCalculator(4);
            calculator.Calculate(slots);
            // Ranges is lazy and loops for ever on a faulty rule: enumerate it under a time limit
            Assert.True(Task.Run(() => calculator.Ranges.Select(r => r.ToList()).ToList()).Wait(5000), "range calculation does not end");
            // The calculator is returned so that tests can query GetRangeInfo and PowerModules.
            return calculator;
        }

        /// <summary>
        /// A slot in several zones gives several letters, and a slot in none gives an empty string.
        /// </summary>
        private static string Zone(VPSlioPowerModuleRangeInfo info) =>
            (info.IsInGreenZone ? "G" : "") + (info.IsInOrangeZone ? "O" : "") + (info.IsInRedZone ? "R" : "");

        [Fact]
        public void PowerModuleRanges_ColourByLoadAndAddPowerModuleWhenBudgetIsSpent()
        {
            // head module 3000 mA: 1000 green, 2200 orange, 2800 red, 3300 needs a new power module (2000 mA) at slot 4
            var calculator = Calculate(Slots(1000, 1200, 600, 500, 1000, 400, 0, 300));

            // Traced in the new range: slot 4 needs 500, then 1500, then 1900 of 2000 mA, which
            // gives green, orange and red again.
            Assert.Equal(new[] { 1, 4 }, calculator.PowerModules.Select(pm => pm.Key));
            Assert.Equal("GOR", string.Concat(Enumerable.Range(1, 3).Select(s => Zone(calculator.GetRangeInfo(s)))));
            Assert.Equal("GOR", string.Concat(Enumerable.Range(4, 3).Select(s => Zone(calculator.GetRangeInfo(s)))));
            // At slot 6 the power module's range has used 1900 of its 2000 mA budget.
            Assert.Equal(new[] { 1900, 2000 }, new[] { calculator.GetRangeInfo(6).ActualCurrentDemand, calculator.GetRangeInfo(6).MaxCurrentDemand });
            Assert.Equal(new[] { (1, 3), (4, 6) }, calculator.Ranges.Select(r => (r.Single(i => i.IsRangeStart).SlotNumber, r.Single(i => i.IsRangeEnd).SlotNumber)));
            Assert.True(calculator.GetRangeInfo(5).IsGroupStart && calculator.GetRangeInfo(4).IsGroupEnd);
            // the chain ends at the first empty slot
            Assert.False(calculator.GetRangeInfo(8).IsInRange);
        }

        [Fact]
        public void PowerModuleRanges_ModuleAboveItsBudgetGetsARangeOfItsOwn()
        {
            // slot 2 alone needs more than a power module gives: its own red range, and slot 3 a further power module
            var calculator = Calculate(Slots(1000, 2500, 100));

            // Traced: slot 1 uses 1000 of the head module's 3000. Slot 2 would raise that to 3500,
            // so a power module starts at 2, but 2500 also exceeds its 2000. Slot 3 therefore
            // starts another module and, at 100, is green.
            Assert.Equal(new[] { 1, 2, 3 }, calculator.PowerModules.Select(pm => pm.Key));
            var slot2 = calculator.GetRangeInfo(2);
            Assert.True(slot2.IsInRedZone && slot2.IsRangeStart && slot2.IsRangeEnd);
            Assert.Equal(2500, slot2.ActualCurrentDemand);
            Assert.True(calculator.GetRangeInfo(3).IsInGreenZone);
        }

        [Fact]
        public void PowerModules_SavedAndLoaded_StillSplitTheRanges()
        {
            var data = new VPItemDataObjectComponent();
            // Traced: 2000 fits the head module's 3000, but 2000 + 1500 = 3500 does not, so a
            // power module is placed at slot 2. Save stores that slot as "2".
            Calculate(Slots(2000, 1500)).Save(data);
            Assert.Equal("2", data.Configurations.GetValue("powerModuleSlots", "value"));

            var loaded = new VPSlioPowerModuleRangeCalculator(4);
            loaded.Load(data);
            // Load restores the power module at slot 2 before Calculate runs with demands that
            // would both fit the head module's budget.
            Calculate(Slots(100, 100), loaded);

            // the loaded power module at slot 2 starts a range although the head module's budget would suffice
            var slot2 = loaded.GetRangeInfo(2);
            Assert.True(slot2.IsRangeStart);
            Assert.Equal(new[] { 100, 2000 }, new[] { slot2.ActualCurrentDemand, slot2.MaxCurrentDemand });
        }

        [Fact]
        public void PlaceholderIterator_TakesFilledSlotsFromStartUpToEndAndPairsItems()
        {
            var module = new FakeComponent(0);
            // The same module instance sits in several slots, because the filter only asks whether
            // a slot is empty.
            var rack0 = new IVPComponentPlaceholder[] { new FakeSlot(0, 1, module), new FakeSlot(0, 2, module), new FakeSlot(0, 3), new FakeSlot(0, 4, module) };
            var rack1 = new IVPComponentPlaceholder[] { new FakeSlot(1, 1, module), new FakeSlot(1, 2, module) };

            // The iterator starts at rack 0 slot 2 and stops at rack 1 slot 2 and keeps only
            // filled slots. The assert below shows that 0/1 (before the start), 0/3 (empty) and
            // the end slot 1/2 itself are left out.
            var iterator = new VPComponentPlaceholderIterator(new[] { rack0, rack1 }, rack0[1], rack1[1], ph => !ph.IsEmpty);

            Assert.Equal(new[] { "0/2", "0/4", "1/1" }, iterator.GetPlaceholders().Select(ph => $"{ph.RackNumber}/{ph.SlotNumber}"));
            // Items are matched pairwise with the placeholders in order. Two items against three
            // placeholders can match, but four items against three placeholders fail even with a
            // predicate that always returns true.
            Assert.True(iterator.DoesItemListMatches(new[] { 2, 4 }, (ph, slot) => ph.SlotNumber == slot));
            Assert.False(iterator.DoesItemListMatches(new[] { 2, 3 }, (ph, slot) => ph.SlotNumber == slot));
            Assert.False(iterator.DoesItemListMatches(new[] { 2, 4, 1, 2 }, (ph, slot) => true));

            var pairs = new List<string>();
            // Items are paired with placeholders in order, and the third placeholder gets no item.
            iterator.ActOnItemPlaceholderPairs(new[] { "a", "b" }, (ph, item) => pairs.Add(item + ph.SlotNumber));
            Assert.Equal(new[] { "a2", "b4" }, pairs);
        }

        [Theory]
        [InlineData("<copyPasteWrapper catalogFilterId='6f0c2a5e-2f6d-4c44-9d0b-1b5c1f0a7e11' fieldbusType='Profibus'><item name='DI 8' /><item name='DO 8' /></copyPasteWrapper>")]
        [InlineData("<copyPasteWrapper catalogFilterId='6f0c2a5e-2f6d-4c44-9d0b-1b5c1f0a7e11'><item name='AI 4' /></copyPasteWrapper>")]
        public void CopyPasteWrapper_DeserializedComponentsSerializeBackUnchanged(string xml)
        {
            var root = XElement.Parse(xml);

            // Deserialize calls the factory once per item node, and Serialize calls the writer
            // once per component. The attribute fieldbusType must come back only where the input
            // had it.
            var wrapper = VPComponentCopyPasteWrapper.Deserialize(root,
                node => new VPItemDataObjectComponent { Name = ((XElement)node).Attribute("name").Value });
            var copy = wrapper.Serialize(data => new XElement("item", new XAttribute("name", data.Name)));

            Assert.Equal(new Guid("6f0c2a5e-2f6d-4c44-9d0b-1b5c1f0a7e11"), wrapper.CatalogFilterId);
            // DeepEquals compares names, attributes and children, and the copy's text becomes the
            // failure message.
            Assert.True(XNode.DeepEquals(root, ((XDocument)copy).Root), copy.ToString());
        }

        [Fact]
        public void LabelLayoutInfo_ReadsTypeAndLeds()
        {
            // Each Led child becomes one index, in document order.
            var slio = VPLabelLayoutInfo.Deserialize(XElement.Parse("<Label Type='Slio'><Led>3</Led><Led>5</Led></Label>"));
            Assert.Equal(VPLabelLayoutInfo.EVPLayoutType.Slio, slio.Type);
            Assert.Equal(new[] { 3, 5 }, slio.LedIndexes);

            // Type "300" maps to S300, and an unlisted value such as "400" maps to Unknown.
            Assert.Equal(VPLabelLayoutInfo.EVPLayoutType.S300, VPLabelLayoutInfo.Deserialize(XElement.Parse("<Label Type='300' />")).Type);
            Assert.Equal(VPLabelLayoutInfo.EVPLayoutType.Unknown, VPLabelLayoutInfo.Deserialize(XElement.Parse("<Label Type='400' />")).Type);
        }

        /// <summary>
        /// The type is created by its full name, and the second argument true lets Activator use a
        /// non-public constructor.
        /// </summary>
        private static IVPOb61Settings NewOb61Settings() =>
            (IVPOb61Settings)Activator.CreateInstance(typeof(IVPOb61Settings).Assembly.GetType("Pelnolia.ZaldaVan.VPObjects.VPComponents.CpuComponents.VPOb61Settings"), true);

        [Fact]
        public void Ob61Settings_SavedOnDataObject_AreLoadedBack()
        {
            var data = new VPItemDataObjectComponent();
            var saved = NewOb61Settings();
            saved.IsOb6XActive = true;
            saved.IsAutomaticSettingForNewLocalModules = true;
            saved.Ob6XNumber = 62;
            saved.CyclicFactor = 4;
            saved.TiToModi = 1;
            saved.TimeTi = 125;
            saved.TimeTo = 250;
            saved.DelayTime = 40;
            saved.ObPriority = 26;
            saved.IoSystemNumber = 2;
            saved.TpaNumber = 3;
            // Save writes the settings to the data object, and Load on a fresh instance must read
            // every one of them back.
            saved.Save(data);

            var loaded = NewOb61Settings();
            loaded.Load(data);

            // Boxed values are equal only when their types match too, so the expected values use
            // byte and uint literals. For example, 62 as an int would not equal the loaded
            // (byte)62.
            Assert.Equal(
                new object[] { true, true, (byte)62, (byte)4, (byte)1, 125u, 250u, 40u, (byte)26, (byte)2, (byte)3 },
                new object[] { loaded.IsOb6XActive, loaded.IsAutomaticSettingForNewLocalModules, loaded.Ob6XNumber, loaded.CyclicFactor, loaded.TiToModi,
                               loaded.TimeTi, loaded.TimeTo, loaded.DelayTime, loaded.ObPriority, loaded.IoSystemNumber, loaded.TpaNumber });
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    /// <summary>
    /// The address manager of a CPU device: gives the bus components, the on-board IOs and the fieldbus masters of the CPU
    /// and the components of the slaves on its fieldbuses their input, output and diagnostic addresses, and frees them.
    /// </summary>
    /// <remarks>
    /// Inputs and diagnostic addresses share the input area of the CPU, outputs have the output area (the sizes come from the
    /// CPU's technical parameters). A component keeps the addresses it already has (loaded with the project) while they are free;
    /// else it gets the lowest free range of its byte size (ByteSizeInput/ByteSizeOutput of <see cref="VPBusComponent"/>),
    /// a diagnostic address the highest free byte. Components are placed in rack and slot order.
    /// </remarks>
    [ComVisible(false)]
    public class VPAddressManager : VPObject, IVPAddressManager
    {
        #region Constructors

        /// <summary>
        /// Creates the address manager of the CPU device.
        /// </summary>
        public VPAddressManager(VPCpu300Device cpuDevice)
        {
            CpuDevice = cpuDevice;
            // Both areas start at MaxSize; UpdateAreaSizes narrows them to the CPU's parameters
            // before anything is allocated.
            InputImage = new VPAddressImage(VPAddressImage.MaxSize);
            OutputImage = new VPAddressImage(VPAddressImage.MaxSize);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the cpu device instance.
        /// </summary>
        public VPCpu300Device CpuDevice { get; set; }

        /// <summary>
        /// Gets the Cpu component from the cpuDevice property.
        /// </summary>
        public VPComponentCpu CpuComponent
        {
            get { return CpuDevice == null ? null : CpuDevice.Plcs.FirstOrDefault(); }
        }

        /// <summary>
        /// Gets the input area: input ranges and diagnostic addresses.
        /// </summary>
        public VPAddressImage InputImage { get; private set; }

        /// <summary>
        /// Gets the output area.
        /// </summary>
        public VPAddressImage OutputImage { get; private set; }

        /// <summary>
        /// Gets all entries of both areas.
        /// </summary>
        public IEnumerable<IVPAddressImageEntry> Entries
        {
            // A new list on each call, input entries before output entries, so GetFirstEntry
            // prefers a match in the input area.
            get { return InputImage.Entries.Concat(OutputImage.Entries).ToList(); }
        }

        #endregion

        #region IVPAddressManager

        /// <summary>
        /// Calculates the addresses of the new component (of the CPU device or of a slave on one of its fieldbuses);
        /// with null, after a component was removed, builds the address image of the CPU device again.
        /// </summary>
        /// <param name="newComponent">Die neue Komponente oder null wenn eine Komponente entfernt wird.</param>
        /// <returns>True if every address found room in its area.</returns>
        public bool CalcAddresses(VPBusComponent newComponent)
        {
            bool success;
            // With null the whole CPU device is rebuilt; without a CPU device this returns true
            // and changes nothing.
            if (newComponent == null)
                success = BuildImages(CpuDevice);
            else
            {
                // Area sizes are read again before each allocation so the limits follow the
                // current CPU parameters.
                UpdateAreaSizes();
                // The fieldbus is null when the owner device is not a fieldbus slave; the entries
                // then belong to the CPU device itself.
                success = AppendComponent(newComponent, GetFieldbus(newComponent.ItemOwner as IVPDevice));
            }

            // Raised also when an allocation failed, since entries may still have been removed or
            // moved.
            OnEntriesChanged(true);
            return success;
        }

        /// <summary>
        /// Build up the complete address image of the device.
        /// </summary>
        public void InitProcessImages(IVPDevice device)
        {
            BuildImages(device);
            OnEntriesChanged(true);
        }

        /// <summary>
        /// Append one single entry to the address image: the addresses of an on-board IO, or the diagnostic address of a
        /// fieldbus master and the addresses of the slaves on its fieldbus.
        /// </summary>
        public void AppendToImages(VPComponent cpuComponent, VPElement element, bool fireEvents = true)
        {
            UpdateAreaSizes();
            AppendElement(cpuComponent, element);
            // Passing false lets a caller make several changes and raise Entries once at the end.
            OnEntriesChanged(fireEvents);
        }

        /// <summary>
        /// Remove all addresses allocated to the component, or only those of its on-board IO element.
        /// </summary>
        public void RemoveAddresses(VPBusComponent component, VPElementOnBoardIO element = null, bool fireEvents = true)
        {
            // With an element only its entries go; the component argument is then not used.
            if (element != null)
                RemoveEntries(e => e.Element == element);
            else
                RemoveEntries(e => e.Component == component);
            OnEntriesChanged(fireEvents);
        }

        /// <summary>
        /// Clears the entries of the device's components and of the fieldbuses of its masters.
        /// </summary>
        public void RemoveProcessImages(IVPDevice device)
        {
            RemoveDeviceEntries(device);
            OnEntriesChanged(true);
        }

        /// <summary>
        /// Removes the entries of the CP element and, when given, all entries of the fieldbus.
        /// </summary>
        public void RemoveAddressesByType(VPElementCp element, bool fireEvents, IVPFieldbusConfiguration fieldbus = null)
        {
            // Without a fieldbus only the element's own entries are removed.
            RemoveEntries(e => e.Element == element || (fieldbus != null && e.Fieldbus == fieldbus));
            OnEntriesChanged(fireEvents);
        }

        /// <summary>
        /// Gets the first matching entry by the given component.
        /// </summary>
        public IVPAddressImageEntry GetFirstEntry(VPBusComponent component)
        {
            return GetFirstEntry(e => e.Component == component);
        }

        /// <summary>
        /// Gets the first matching entry by the given element (and fieldbus, when given).
        /// </summary>
        public IVPAddressImageEntry GetFirstEntry(VPElement element, IVPFieldbusConfiguration fieldbus = null)
        {
            // A null fieldbus matches entries on any fieldbus.
            return GetFirstEntry(e => e.Element == element && (fieldbus == null || e.Fieldbus == fieldbus));
        }

        /// <summary>
        /// Gets the first matching entry to the predicate.
        /// </summary>
        public IVPAddressImageEntry GetFirstEntry(Func<IVPAddressImageEntry, bool> filterPredicate)
        {
            return Entries.FirstOrDefault(filterPredicate);
        }

        #endregion

        #region Private methods

        private void UpdateAreaSizes()
        {
            var cpu = CpuComponent;
            var parameters = cpu == null ? null : cpu.TechnicalParameters;
            // Without a CPU or its technical parameters both areas keep the full MaxSize.
            InputImage.Size = parameters == null ? VPAddressImage.MaxSize : parameters.InputAddressArea;
            OutputImage.Size = parameters == null ? VPAddressImage.MaxSize : parameters.OutputAddressArea;
        }

        private bool BuildImages(IVPDevice device)
        {
            if (device == null)
                return true;

            // Clearing the whole device first also drops entries of components that are gone and
            // of slaves on the device's fieldbuses, so their ranges are free again before anything
            // is placed.
            RemoveDeviceEntries(device);
            UpdateAreaSizes();
            return AppendDevice(device, GetFieldbus(device));
        }

        private bool AppendDevice(IVPDevice device, IVPFieldbusConfiguration fieldbus)
        {
            var success = true;
            // Rack then slot order decides who is placed first: an earlier component keeps its
            // stored addresses or takes the lowest free range before later ones do. The list is
            // copied first, and &= keeps appending the remaining components after one fails.
            foreach (var component in device.Components.OfType<VPBusComponent>().OrderBy(c => c.RackNumber).ThenBy(c => c.SlotNumber).ToList())
                success &= AppendComponent(component, fieldbus);
            return success;
        }

        private bool AppendComponent(VPBusComponent component, IVPFieldbusConfiguration fieldbus)
        {
            // The component's own old entries go first, so its stored addresses count as free and
            // it can keep them instead of colliding with itself.
            RemoveEntries(e => e.Component == component);

            var success = true;
            if (component.ByteSizeInput > 0)
            {
                var entry = new VPAddressImageEntry(component, null, fieldbus, (uint)component.ByteSizeInput, (uint)component.BitSizeInput);
                // The start found is written back only on success; on failure the component keeps
                // its old start address and the call reports false. The last argument false asks
                // for the lowest free range, true for the highest free byte.
                if (InputImage.Allocate(entry, Preferred(component.InputStartAdress), false))
                    component.InputStartAdress = (int)entry.StartAdress;
                else
                    success = false;
            }

            if (component.ByteSizeOutput > 0)
            {
                var entry = new VPAddressImageEntry(component, null, fieldbus, (uint)component.ByteSizeOutput, (uint)component.BitSizeOutput);
                if (OutputImage.Allocate(entry, Preferred(component.OutputStartAdress), false))
                    component.OutputStartAdress = (int)entry.StartAdress;
                else
                    success = false;
            }

            if (component.IsDiagnosticAddress)
            {
                var entry = new VPAddressImageEntry(component, null, fieldbus, 1, 8);
                // A diagnostic address takes one byte (8 bits) of the input area; 0 counts as not
                // yet given, so it then gets the highest free byte.
                if (InputImage.Allocate(entry, PreferredDiagnostic(component.DiagnosticAddress), true))
                    component.DiagnosticAddress = (int)entry.StartAdress;
                else
                    success = false;
            }

            // Elements come after the component's own addresses, so on-board IOs and, through
            // fieldbus masters, whole slave devices are placed after it.
            foreach (var element in component.Elements.OfType<VPElement>().ToList())
                success &= AppendElement(component, element);

            return success;
        }

        private bool AppendElement(VPComponent component, VPElement element)
        {
            RemoveEntries(e => e.Element == element);

            var success = true;
            var onBoardIo = element as VPElementOnBoardIO;
            if (onBoardIo != null)
            {
                // On-board IO entries carry the fieldbus over which the owning device is a slave,
                // or null.
                var ownerFieldbus = GetFieldbus(component.ItemOwner as IVPDevice);
                if (onBoardIo.ByteSizeInput > 0)
                {
                    var entry = new VPAddressImageEntry(component, element, ownerFieldbus, (uint)onBoardIo.ByteSizeInput, (uint)onBoardIo.BitSizeInput);
                    if (InputImage.Allocate(entry, Preferred(onBoardIo.InputStartAdress), false))
                        onBoardIo.InputStartAdress = (int)entry.StartAdress;
                    else
                        success = false;
                }

                if (onBoardIo.ByteSizeOutput > 0)
                {
                    var entry = new VPAddressImageEntry(component, element, ownerFieldbus, (uint)onBoardIo.ByteSizeOutput, (uint)onBoardIo.BitSizeOutput);
                    if (OutputImage.Allocate(entry, Preferred(onBoardIo.OutputStartAdress), false))
                        onBoardIo.OutputStartAdress = (int)entry.StartAdress;
                    else
                        success = false;
                }
            }

            var master = element as IVPIElemFieldbusMaster;
            var fieldbus = master == null ? null : master.FieldbusConfiguration;
            if (fieldbus != null)
            {
                if (fieldbus.SupportDiagnosticAddress)
                {
                    // The master's diagnostic entry is tagged with the master's own fieldbus, so
                    // removing by that fieldbus or clearing the CPU device also removes it.
                    var entry = new VPAddressImageEntry(component, element, fieldbus, 1, 8);
                    if (InputImage.Allocate(entry, PreferredDiagnostic(fieldbus.DiagnosticAddress), true))
                        fieldbus.DiagnosticAddress = (int)entry.StartAdress;
                    else
                        success = false;
                }

                // Each slave's components are tagged with this fieldbus, which lets
                // RemoveDeviceEntries and RemoveAddressesByType drop them as a group.
                foreach (var slave in fieldbus.Slaves.ToList())
                    success &= AppendDevice(slave, fieldbus);
            }

            return success;
        }

        private void RemoveDeviceEntries(IVPDevice device)
        {
            var fieldbuses = device.Components.SelectMany(c => c.Elements).OfType<IVPIElemFieldbusMaster>()
                .Select(m => m.FieldbusConfiguration).Where(f => f != null).ToList();
            // Matches entries of the device's own components and every entry tagged with one of
            // the fieldbuses of its own masters; entries without a component are caught only by
            // the fieldbus test.
            RemoveEntries(e => (e.Component != null && e.Component.ItemOwner == device) || fieldbuses.Contains(e.Fieldbus));
        }

        private void RemoveEntries(Func<IVPAddressImageEntry, bool> predicate)
        {
            InputImage.Remove(predicate);
            OutputImage.Remove(predicate);
        }

        private void OnEntriesChanged(bool fireEvents)
        {
            if (fireEvents)
                this.RaisePropertyChanged(p => p.Entries);
        }

        /// <summary>
        /// The fieldbus over which the device is a slave, or null for a device that is no slave.
        /// </summary>
        private static IVPFieldbusConfiguration GetFieldbus(IVPDevice device)
        {
            if (device == null)
                return null;

            // The first slave element with a fieldbus configuration decides; further ones are not
            // looked at.
            return device.FieldbusSlaves.SelectMany(s => s.SlaveElements)
                .Select(e => e.FieldbusConfiguration).FirstOrDefault(f => f != null);
        }

        private static uint? Preferred(int address)
        {
            // A negative address means no wish, but 0 is a real address: Preferred(0) = 0 and
            // Preferred(-1) = null, while PreferredDiagnostic(0) = null.
            return address >= 0 ? (uint?)address : null;
        }

        /// <summary>
        /// A diagnostic address of 0 means that none was given yet.
        /// </summary>
        private static uint? PreferredDiagnostic(int address)
        {
            return address > 0 ? (uint?)address : null;
        }

        #endregion
    }
}

using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    /// <summary>
    /// Interface of the address manager.
    /// </summary>
    [ComVisible(false)]
    public interface IVPAddressManager
    {
        /// <summary>
        /// Gets or sets the cpu device instance.
        /// </summary>
        VPCpu300Device CpuDevice { get; set; }

        /// <summary>
        /// Gets the Cpu component from the cpuDevice property.
        /// </summary>
        VPComponentCpu CpuComponent { get; }

        /// <summary>
        /// Calcualtes the addresses for the sub and the parent bus slaves with then given new subcomponent.
        /// </summary>
        /// <param name="newComponent">Die neue Komponente oder null wenn eine Komponente entfernt wird.</param>
        /// <returns></returns>
        bool CalcAddresses(VPBusComponent newComponent);

        /// <summary>
        /// Build up the complete address image of the device.
        /// </summary>
        /// <param name="device"></param>
        void InitProcessImages(IVPDevice device);

        /// <summary>
        /// Append one single entry to the address image.
        /// </summary>
        /// <param name="cpuComponent"></param>
        /// <param name="element"></param>
        /// <param name="fireEvents"></param>
        void AppendToImages(VPComponent cpuComponent, VPElement element, bool fireEvents = true);

        /// <summary>
        /// Remove all addresses allocated to the component.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="element"></param>
        /// <param name="fireEvents"></param>
        void RemoveAddresses(VPBusComponent component, VPElementOnBoardIO element = null, bool fireEvents = true);

        /// <summary>
        /// Clears the inner entries collections.
        /// </summary>
        /// <param name="device"></param>
        void RemoveProcessImages(IVPDevice device);

        /// <summary>
        /// Removes all entries from the address list by type.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="fireEvents"></param>
        /// <param name="fieldbus"></param>
        void RemoveAddressesByType(VPElementCp element, bool fireEvents, IVPFieldbusConfiguration fieldbus = null);

        /// <summary>
        /// Gets the first matching entry by the given component.
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        IVPAddressImageEntry GetFirstEntry(VPBusComponent component);

        /// <summary>
        /// Gets the first matching entry by the given element.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="fieldbus"></param>
        /// <returns></returns>
        IVPAddressImageEntry GetFirstEntry(VPElement element, IVPFieldbusConfiguration fieldbus = null);

        /// <summary>
        /// Gets the first matching entry to the predicate.
        /// </summary>
        /// <param name="filterPredicate"></param>
        /// <returns></returns>
        IVPAddressImageEntry GetFirstEntry(Func<IVPAddressImageEntry, bool> filterPredicate);
    }
}

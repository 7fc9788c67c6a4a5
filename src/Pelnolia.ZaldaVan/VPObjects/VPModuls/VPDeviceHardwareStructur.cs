using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    /// <summary>
    /// Beschreibt den Aufbau eines Geräts aus Baugruppenträgern (Racks) und Steckplätzen.
    /// </summary>
    [ComVisible(false)]
    public class VPDeviceHardwareStructur
    {
        #region Constants

        /// <summary>
        /// Nummer des SPEED-Bus Racks.
        /// </summary>
        private const int Speed7RackNumber = 100;

        #endregion

        #region Fields

        private readonly ObservableCollection<VPComponentRack> _componentRacks = new ObservableCollection<VPComponentRack>();

        #endregion

        #region Properties

        /// <summary>
        /// Liefert oder setzt die Anzahl der Racks vom Racktyp des Geräts.
        /// </summary>
        public int CountOfComponentStructurs { get; set; }

        /// <summary>
        /// Liefert oder setzt die höchste zulässige Anzahl der Racks vom Racktyp des Geräts.
        /// </summary>
        public int MaxCountOfComponentStructurs { get; set; }

        /// <summary>
        /// Liefert die Racks, nach Racknummer geordnet.
        /// </summary>
        public ObservableCollection<VPComponentRack> ComponentRacks
        {
            get { return _componentRacks; }
        }

        /// <summary>
        /// Liefert das Rack mit der angegebenen Racknummer, oder null.
        /// </summary>
        /// <param name="rackNumber">Die Racknummer.</param>
        public VPComponentRack this[int rackNumber]
        {
            get { return _componentRacks.FirstOrDefault(rack => rack.RackNumber == rackNumber); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Baut die Racks aus den Komponenten des Geräts auf: die Racks 0 bis zur höchsten belegten Racknummer
        /// unter 100 vom Racktyp des Geräts, dazu das SPEED-Bus Rack 100, wenn es belegt ist oder das Gerät einen SPEED-Bus hat.
        /// Vorhandene Racks werden neu befüllt, nicht mehr belegte entfernt.
        /// </summary>
        /// <param name="device">Das Gerät.</param>
        public void Initialize(VPDevice device)
        {
            CountOfComponentStructurs = device.Components.Where(cmp => cmp.RackNumber < Speed7RackNumber)
                .Select(cmp => cmp.RackNumber + 1)
                .DefaultIfEmpty(1)
                .Max();

            var cpu300Device = device as VPCpu300Device;
            bool withSpeed7Rack = (cpu300Device != null && cpu300Device.WithSpeedBus)
                                  || device.Components.Any(cmp => cmp.RackNumber == Speed7RackNumber);

            var racks = Enumerable.Range(0, CountOfComponentStructurs)
                .Select(rackNumber => new { RackNumber = rackNumber, Type = device.ComponentRackType })
                .ToList();
            if (withSpeed7Rack)
            {
                racks.Add(new { RackNumber = Speed7RackNumber, Type = VPComponentRackType.SPEED7_BUS_STRUCTUR });
            }

            foreach (var obsoleteRack in _componentRacks.Where(rack => !racks.Any(r => r.RackNumber == rack.RackNumber && r.Type == rack.Type)).ToList())
            {
                _componentRacks.Remove(obsoleteRack);
            }

            for (int index = 0; index < racks.Count; index++)
            {
                var existingRack = _componentRacks.FirstOrDefault(rack => rack.RackNumber == racks[index].RackNumber);
                if (existingRack != null)
                {
                    existingRack.GenerateStructur();
                }
                else
                {
                    _componentRacks.Insert(index, new VPComponentRack(device, racks[index].RackNumber, racks[index].Type));
                }
            }
        }

        #endregion
    }
}

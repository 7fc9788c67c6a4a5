/*
 * Keeps the settings for an OB6X block, such as number, cycle factor, time offsets, priority and
 * IO system, together with two switches. Save writes these to an item's configuration data, and
 * Load reads them back. The constructor applies the defaults from InitDefaultProperties, so any
 * value Load does not find keeps its default. Setting IsOb6XActive also overwrites
 * IsLocalSliceBusSynchronizable, so the order in which the properties are assigned matters.
 */
using Pelnolia.ZaldaVan.VPObjects.VPData;

// ReSharper disable once CheckNamespace
namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.CpuComponents
{
    internal class VPOb61Settings : IVPOb61Settings
    {
        private bool _isOb6XActive;

        #region Properties

        /// <summary>
        ///     Aktiviert das OB 61
        /// </summary>
        public bool IsOb6XActive
        {
            get { return _isOb6XActive; }
            set
            {
                // Setting this flag copies it into IsLocalSliceBusSynchronizable; an assignment to
                // that property made earlier is lost when this flag is set.
                _isOb6XActive = value;
                IsLocalSliceBusSynchronizable = _isOb6XActive;
            }
        }

        /// <summary>
        ///     OB-Nummer
        /// </summary>
        public byte Ob6XNumber { get; set; }

        /// <summary>
        ///     Zyklusfaktor
        /// </summary>
        public byte CyclicFactor { get; set; }

        /// <summary>
        ///     Ti relativ zu Modi
        /// </summary>
        public byte TiToModi { get; set; }

        /// <summary>
        ///     Zeitversatz Ti (ms)
        /// </summary>
        public uint TimeTi { get; set; }

        /// <summary>
        ///     Zeitversatz To (ms)
        /// </summary>
        public uint TimeTo { get; set; }

        /// <summary>
        ///     Maximal zulässige Zeit, um die der gemeinsame Start der DP-Mastersysteme verzögert werden darf. (us)
        /// </summary>
        public uint DelayTime { get; set; }

        /// <summary>
        ///     Default Priorität
        /// </summary>
        public byte ObPriority { get; set; }

        /// <summary>
        ///     IO-Systemnummer
        /// </summary>
        public byte IoSystemNumber { get; set; }

        /// <summary>
        ///     TPA-Nummer
        /// </summary>
        public byte TpaNumber { get; set; }

        /// <summary>
        ///     Neue Slaves automatisch in OB-Startinformation eintragen
        /// </summary>
        public bool IsAutomaticSettingForNewLocalModules { get; set; }

        /// <summary>
        ///     Erlaube globale Slice-Bus-Synchronisation
        /// </summary>
        public bool IsLocalSliceBusSynchronizable { get; set; }

        /// <summary>
        ///     Feste Einstellungen verwenden
        /// </summary>
        public bool IsFixedSettings { get; set; }

        public VPOb61Settings()
        {
            InitDefaultProperties();
        }

        /// <summary>
        ///     Initialisiert die Standardeinstellungen
        /// </summary>
        public void InitDefaultProperties()
        {
            IsOb6XActive = false;
            // 0x3D is 61 decimal and 0x19 is 25 decimal.
            Ob6XNumber = 0x3D;
            CyclicFactor = 0x1;
            TiToModi = 0x0;
            TimeTi = 0x0;
            TimeTo = 0x0;
            DelayTime = 0x0;
            ObPriority = 0x19;
            IoSystemNumber = 0x0;
            TpaNumber = 0x1;
            IsLocalSliceBusSynchronizable = true;
            IsAutomaticSettingForNewLocalModules = false;
        }
        #endregion

        #region StorageMethods
        /// <summary>
        /// A null item leaves the configuration untouched; no key is written for
        /// IsLocalSliceBusSynchronizable or IsFixedSettings.
        /// </summary>
        public void Save(IVPItemDataObject itemData)
        {
            if (itemData == null)
            {
                return;
            }
            // Each flag is written twice, once as a boolean and once as a 0/1 state under a
            // separate key.
            itemData.Configurations.SetValue("isOb6XActive", "value", IsOb6XActive);
            itemData.Configurations.SetValue("isAutomaticSettingForNewLocalModules", "value",
                                             IsAutomaticSettingForNewLocalModules);
            // For example, IsOb6XActive == true writes the state 1, and false writes 0.
            if (IsOb6XActive)
            {
                itemData.Configurations.SetValue("isOb6XState", "value", 1);
            }
            else
            {
                itemData.Configurations.SetValue("isOb6XState", "value", 0);
            }

            if (IsAutomaticSettingForNewLocalModules)
            {
                itemData.Configurations.SetValue("isAutomaticSettingForNewLocalModulesState", "value", 1);
            }
            else
            {
                itemData.Configurations.SetValue("isAutomaticSettingForNewLocalModulesState", "value", 0);
            }
            // The numeric settings are written even when the block is inactive; Load only reads
            // them back when it is active.
            itemData.Configurations.SetValue("Ob6XNumber", "value", Ob6XNumber);
            itemData.Configurations.SetValue("CyclicFactor", "value", CyclicFactor);
            itemData.Configurations.SetValue("TiToModi", "value", TiToModi);
            itemData.Configurations.SetValue("TimeTi", "value", TimeTi);
            itemData.Configurations.SetValue("TimeTo", "value", TimeTo);
            itemData.Configurations.SetValue("DelayTime", "value", DelayTime);
            itemData.Configurations.SetValue("ObPriority", "value", ObPriority);
            itemData.Configurations.SetValue("IoSystemNumber", "value", IoSystemNumber);
            itemData.Configurations.SetValue("TpaNumber", "value", TpaNumber);
        }

        public void Load(IVPItemDataObject itemData)
        {
            if (itemData == null)
            {
                return;
            }
            // The block is read only when the configuration has data and the boolean key has a
            // non-empty value; otherwise IsOb6XActive keeps its current value.
            if ((itemData.Configurations.Data.Count > 0) &&
                !string.IsNullOrEmpty(itemData.Configurations.GetValue("isOb6XActive", "value")))
            {
                // bool.Parse accepts only "True" or "False" in any letter case and throws on other
                // text. Assigning here also sets IsLocalSliceBusSynchronizable.
                IsOb6XActive = bool.Parse(itemData.Configurations.GetValue("isOb6XActive", "value"));
                int stateIsOb6XActive;

                // A state of 1 forces the flag on even if the boolean read as false; a missing or
                // non-numeric state leaves the parsed boolean as it was.
                if (int.TryParse(itemData.Configurations.GetValue("isOb6XState", "value"), out stateIsOb6XActive) && stateIsOb6XActive == 1)
                {
                    IsOb6XActive = true;
                }
                if (IsOb6XActive)
                {
                    // byte.Parse and uint.Parse throw on empty, non-numeric or out-of-range text;
                    // for example "256" overflows a byte. An exception here leaves the fields that
                    // were already assigned changed.
                    Ob6XNumber = byte.Parse(itemData.Configurations.GetValue("Ob6XNumber", "value"));
                    CyclicFactor = byte.Parse(itemData.Configurations.GetValue("CyclicFactor", "value"));
                    TiToModi = byte.Parse(itemData.Configurations.GetValue("TiToModi", "value"));
                    TimeTi = uint.Parse(itemData.Configurations.GetValue("TimeTi", "value"));
                    TimeTo = uint.Parse(itemData.Configurations.GetValue("TimeTo", "value"));
                    DelayTime = uint.Parse(itemData.Configurations.GetValue("DelayTime", "value"));
                    ObPriority = byte.Parse(itemData.Configurations.GetValue("ObPriority", "value"));
                    IoSystemNumber = byte.Parse(itemData.Configurations.GetValue("IoSystemNumber", "value"));
                    TpaNumber = byte.Parse(itemData.Configurations.GetValue("TpaNumber", "value"));
                }

            }
            // Read independently of the OB6X block, with the same rule: the boolean is parsed
            // first, and a state of 1 then forces it to true.
            if ((itemData.Configurations.Data.Count > 0) &&
                !string.IsNullOrEmpty(itemData.Configurations.GetValue("isAutomaticSettingForNewLocalModules",
                                                                       "value")))
            {
                IsAutomaticSettingForNewLocalModules =
                    bool.Parse(itemData.Configurations.GetValue("isAutomaticSettingForNewLocalModules", "value"));
                int stateisAutomaticSettingForNewLocalModules;

                if (int.TryParse(itemData.Configurations.GetValue("isAutomaticSettingForNewLocalModulesState", "value"), out stateisAutomaticSettingForNewLocalModules) && stateisAutomaticSettingForNewLocalModules == 1)
                {
                    IsAutomaticSettingForNewLocalModules = true;
                }
            }
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using static Pelnolia.ZaldaVan.VPManagement.VPDataConvertFunction;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;

namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    /// <summary>
    /// Diese Klasse enthält die Zuordnung der Eigenschaften von Objekten zu den Konfigurationsdaten.
    /// </summary>
    [ComVisible(false)]
    public class VPItemDataConfiguration : IVPWriteableObject, IVPReadableObject, IDisposable
    {
        #region properties

        /// <summary>
        /// Gets or sets the name of the VP_Config.
        /// </summary>
        /// <value>The name of the VP_Config.</value>
        public string Name
        {
            // The name is stored as the "value" attribute of the "name" entry.
            get { return GetValue("name", "value"); }
            set
            {
                // An unchanged name returns before writing, so no change notifications are raised.
                if (this.Name == value)
                    return;
                SetValue("name", "value", value);
                // Each later notification needs a more specific owner type. An owner that is not a
                // VPObject, not an IVPItemUIOwner, or has no ItemUI ends the chain at that step.
                if (!(Owner.OwnerItem is VPObject))
                    return;
                ((VPObject)Owner.OwnerItem).OnPropertyChanged("Name");
                if (!(Owner.OwnerItem is IVPItemUIOwner))
                    return;
                if (((IVPItemUIOwner)Owner.OwnerItem).ItemUI == null)
                    return;
                ((IVPItemUIOwner)Owner.OwnerItem).ItemUI.ItemTree.OnPropertyChanged("TreeCaption");

                // Only a VPCpu300Device also pushes the name into the hardware configuration of
                // its first PLC. ElementAt(0) expects Plcs to hold at least one entry.
                VPCpu300Device dev = Owner.OwnerItem as VPCpu300Device;
                if (dev != null)
                {
                    dev.OnPropertyChanged("TreeCaption");
                    // Update parameter in hardware configuration
                    VPComponentCpu plc = dev.Plcs.ElementAt(0);

                    if (plc != null)
                    {
                        // Skipped when the PLC has no hardware configuration project attached.
                        if (plc.S7HardwareConfigurationProject != null)
                        {
                            plc.S7HardwareConfigurationProject.ChangeParameter(0, 21, 2, value);
                        }


                    }
                }

            }
        }


        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get { return this.GetValue("comment", "value"); }
            set
            {
                // Comment writes only when the value changes and raises no property notification.
                if (this.Comment == value)
                    return;
                this.SetValue("comment", "value", value);
            }
        }

        /// <summary>
        /// Gets or sets the autor.
        /// </summary>
        /// <value>The autor.</value>
        public string Autor
        {
            get { return GetValue("author", "value"); }
            set
            {
                // Unlike Name, Autor writes and notifies even when the value is unchanged.
                SetValue("author", "value", value);
                if (Owner.OwnerItem is VPObject)
                    ((VPObject) Owner.OwnerItem).OnPropertyChanged("Autor");
            }
        }

        /// <exclude/>
        public Dictionary<string, VPItemDataContent> Data { get; private set; }
        /// <exclude/>
        public IVPItemDataObject Owner { get; set; }

        /// <exclude/>
        private EVPItemStatus _status = EVPItemStatus.Unchanged;
        /// <exclude/>
        public EVPItemStatus Status
        {
            get { return this._status; }
            set
            {
                // Repeating a status is ignored, except Added. Every assignment of Added runs
                // again and hands out new ids.
                if (this._status == value && value != EVPItemStatus.Added)
                    return;
                this._status = value;
                switch (_status)
                {
                    // Unchanged cascades to every entry. Any other status value is only stored.
                    case EVPItemStatus.Unchanged:

                        foreach (KeyValuePair<string, VPItemDataContent> pair in Data)
                        {
                            pair.Value.Status = EVPItemStatus.Unchanged;
                        }
                        break;
                    case EVPItemStatus.Added:
                        SetDataObjectContentAsNew();
                        break;
                }
            }
        }
        #endregion
        #region construcotor

        /// <summary>
        /// Initializes a new instance of the <see cref="VPItemDataConfiguration"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public VPItemDataConfiguration(IVPItemDataObject owner)
        {
            this.Data = new Dictionary<string, VPItemDataContent>();
            this.Owner = owner;
        }

        #endregion

        #region functions

        /// <summary>
        /// Inits the configuration data.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is inited; otherwise, <c>false</c>.
        /// </returns>
        public bool Init()
        {
            try
            {
                // Without an owner or accessor nothing is loaded, and Init still returns true.
                if (this.Owner != null && this.Owner.Accessor != null)
                {
                    int configLink = Owner.Data.GetValue<int>("link");
                    // A link of zero or below means there is nothing stored to load.
                    if (configLink > 0)
                    {
                        Owner.DataManager.LoadConfiguration(Owner.Accessor, null, configLink, SetData);
                    }
                }
            }
            catch (VPException.ZaldaVanException)
            {
                // Only ZaldaVanException is turned into false. Other exceptions pass to the
                // caller.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends the data.
        /// </summary>
        /// <param name="data">The data.</param>
        private void AppendData(VPItemDataContent data)
        {
            if (data == null)
                return;
            // Entries are keyed by their "name" attribute. A second entry with the same name
            // replaces the first.
            string definitionName = data.GetValue("name");
            if (this.Data.ContainsKey(definitionName))
            {
                this.Data[definitionName] = data;
            }
            else
            {
                this.Data.Add(definitionName, data);
            }
        }

        /// <summary>
        /// Setzt die Daten im Data-Container
        /// </summary>
        /// <param name="data">Das Datenobjekt</param>
        public void SetData(IVPDataParameter data)
        {
            if (data == null)
                return;
            // An existing entry is updated in place, so references to it held elsewhere see the
            // new data.
            if (Data.ContainsKey(data.Name))
            {
                Data[data.Name].SetData(data);
            }
            else
            {
                Data.Add(data.Name, new VPItemDataContent(Owner, data));
            }
            // Subitems
            if (data.Items != null)
            {
                // Sub-items are always replaced by new content objects, unlike the entry itself.
                // Data[data.Name] exists here because of the step above.
                foreach (IVPDataParameterItem config in data.Items)
                {
                    if (Data[data.Name].SubData.ContainsKey(config.Name))
                    {
                        Data[data.Name].SubData[config.Name] = new VPItemDataContent(Owner, config);
                    }
                    else
                    {
                        Data[data.Name].SubData.Add(config.Name, new VPItemDataContent(Owner, config));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="definitionName">Name of the definition.</param>
        /// <returns>VPItemDataContent from the specified VP_Config</returns>
        public VPItemDataContent GetValue(string definitionName)
        {
            VPItemDataContent data;
            // definitionName must not be null, because Dictionary.TryGetValue throws on a null
            // key.
            if (this.Data.TryGetValue(definitionName, out data))
                return data;
            // Never returns null. An unknown name yields a new empty content that is not stored in
            // Data.
            return new VPItemDataContent(this.Owner);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="definitionName">Name of the definition.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        public string GetValue(string definitionName, string attributeName)
        {
            VPItemDataContent data = this.GetValue(definitionName);
            if (data != null)
                return data.GetValue(attributeName);
            return string.Empty;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <typeparam name="TValueType">The type of the value type.</typeparam>
        /// <param name="definitionName">The definition name.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        public TValueType GetValue<TValueType>(string definitionName, string attributeName) where TValueType : struct
        {
            // Only used as a fallback. For int it is 0.
            TValueType defaultValue = new TValueType();
            VPItemDataContent data = this.GetValue(definitionName);
            return data == null ? defaultValue : data.GetValue<TValueType>(attributeName);
        }

        /// <summary>
        /// Gets the GUID value.
        /// </summary>
        /// <param name="definitionName">Name of the definition.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        public Guid GetGuidValue(string definitionName, string attributeName)
        {
            VPItemDataContent data = this.GetValue(definitionName);
            if (data != null)
                return data.GetGuidValue(attributeName);
            return Guid.Empty;
        }

        /// <summary>
        /// Gets the XML value.
        /// </summary>
        /// <param name="definitionName">Name of the definition.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        public XElement GetXmlValue(string definitionName, string attributeName)
        {
            VPItemDataContent data = this.GetValue(definitionName);
            if (data != null)
                return data.GetXmlValue(attributeName);
            return null;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="definitionName">Name of the definition.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="newValue">The new value.</param>
        public void SetValue(string definitionName, string attributeName, object newValue)
        {
            if (string.IsNullOrEmpty(attributeName))
                return;
            VPItemDataContent data;
            // A missing entry is created by AddValue with the value already set. In that case data
            // stays null, so the write below runs only for an existing entry.
            if (!this.Data.TryGetValue(definitionName, out data))
            {
                this.AddValue(attributeName, definitionName, newValue, VPManagement.VPDataConvertFunction.GetValueType(newValue));
            }
            if (data != null)
            {
                data.SetValue(attributeName, newValue);
            }
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="definitionName">Name of the definition.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="valueType">Type of the value.</param>
        public void SetValue(string definitionName, string attributeName, object newValue, EVPValueType valueType)
        {
            if (string.IsNullOrEmpty(attributeName))
                return;
            VPItemDataContent data;
            if (!this.Data.TryGetValue(definitionName, out data))
            {
                this.AddValue(attributeName, definitionName, newValue, valueType);
            }
            if (data != null)
            {
                data.SetValue(attributeName, newValue);
            }
        }

        /// <summary>
        /// Adds the value.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="definitionName">Name of the definition.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="valueType">Type of the value.</param>
        private void AddValue(string attributeName, string definitionName, object newValue, EVPValueType valueType)
        {
            // Owner must be set, because its DataGuid and DataLink become the entry's owner id and
            // owner link. The entry starts with an empty id, link 0 and a fresh resource id.
            VPItemDataContent data = new VPItemDataContent(Owner);
            data.SetValue("name", definitionName);
            // The valueType passed here is also stored as a byte under "valuetype".
            data.SetValue(attributeName, newValue, valueType);
            data.SetValue("id", Guid.Empty);
            data.SetValue("link", 0);
            data.SetValue("ownerid", Owner.DataGuid);
            data.SetValue("ownerlink", Owner.DataLink);
            data.SetValue("valuetype", (byte)valueType);
            data.SetValue("ressourcenId", Guid.NewGuid());
            data.SetValue("ressourcenLink", 0);
            data.SetValue("ressourcenTag", "id");
            data.SetValue("ressourcenTagId", 0);
            AppendData(data);
        }

        /// <summary>
        /// Clones the specified target.
        /// </summary>
        /// <param name="target">The target.</param>
        public VPItemDataConfiguration Clone(VPItemDataConfiguration target)
        {
            // The target's existing contents are discarded first.
            target.Data.Clear();
            foreach (var item in this.Data)
            {
                // Each copy gets the target's owner, not the source's.
                target.Data.Add(item.Key, item.Value.Clone(new VPItemDataContent(target.Owner) { Status = EVPItemStatus.Added }));
            }
            // Added regenerates ids on every copied entry, so the clone shares no id with the
            // source.
            target.Status = EVPItemStatus.Added;
            return target;
        }

        /// <summary>
        /// Setzt alle Id und Link Werte auf 0
        /// </summary>
        private void SetDataObjectContentAsNew()
        {
            // Covers two levels: each entry and each entry of its Attributs. Every one gets a new
            // id, link -1, an empty resource id, and zero resource link and tag id.
            foreach (KeyValuePair<string, VPItemDataContent> dataContent in this.Data)
            {
                dataContent.Value.SetValue("id", Guid.NewGuid());
                dataContent.Value.SetValue("link", -1);

                dataContent.Value.SetValue("ressourcenId", Guid.Empty);
                dataContent.Value.SetValue("ressourcenLink", 0);
                dataContent.Value.SetValue("ressourcenTag", "id");
                dataContent.Value.SetValue("ressourcenTagId", 0);
                foreach (KeyValuePair<string, VPItemDataContent> dataProperty in dataContent.Value.Attributs.Data)
                {
                    dataProperty.Value.SetValue("id", Guid.NewGuid());
                    dataProperty.Value.SetValue("link", -1);

                    dataProperty.Value.SetValue("ressourcenId", Guid.Empty);
                    dataProperty.Value.SetValue("ressourcenLink", 0);
                    dataProperty.Value.SetValue("ressourcenTag", "id");
                    dataProperty.Value.SetValue("ressourcenTagId", 0);
                }
            }
        }

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose()
        {
            // After Dispose, Owner is null and Data is empty. AddValue and the Name and Autor
            // setters read Owner.
            this.Owner = null;
            if (this.Data != null)
            {
                foreach (KeyValuePair<string, VPItemDataContent> dataContent in this.Data)
                {
                    dataContent.Value.Dispose();
                }
                this.Data.Clear();
            }
        }

        #endregion

    }
}

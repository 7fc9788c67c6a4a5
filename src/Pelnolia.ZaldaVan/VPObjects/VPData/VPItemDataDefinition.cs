using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using static Pelnolia.ZaldaVan.VPManagement.VPDataConvertFunction;

namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    /// <summary>
    /// Diese Klasse enthält die Zuordnung der Eigenschaften von Objekten zu den Definitionen.
    /// </summary>
    [ComVisible(false)]
    public class VPItemDataDefinition : IVPWriteableObject, IVPReadableObject, IDisposable
    {
        #region properties

        /// <exclude/>
        public Dictionary<string, VPItemDataContent> Data { get; private set; }
        /// <exclude/>
        public string Vendor { get { return GetValue("vendor", "value"); } }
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
                // Repeating a status is ignored, except Added, which always hands out new ids
                // again.
                if (this._status == value && value != EVPItemStatus.Added)
                    return;
                this._status = value;
                switch (_status)
                {
                    // Unchanged cascades to every entry. Any other status value is only stored.
                    case EVPItemStatus.Unchanged:

                        foreach (KeyValuePair<string, VPItemDataContent> dataContent in this.Data)
                        {
                            dataContent.Value.Status = EVPItemStatus.Unchanged;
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
        /// Initializes a new instance of the <see cref="VPItemDataDefinition"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public VPItemDataDefinition(IVPItemDataObject owner)
        {
            this.Data = new Dictionary<string, VPItemDataContent>();
            this.Owner = owner;
        }

        #endregion

        #region functions

        /// <summary>
        /// Inits the definition data.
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
                    int definitionLink = Owner.Data.GetValue<int>("link");
                    // A link of zero or below means there is no stored definition to load.
                    if (definitionLink > 0)
                    {
                        Owner.DataManager.LoadDefinition(Owner.Accessor, null, definitionLink, SetData);
                    }
                }
            }
            catch (VPException.ZaldaVanException)
            {
                // Only ZaldaVanException is turned into false. Other exceptions reach the caller.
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
            // Keyed by the "name" attribute. A later entry with the same name replaces the earlier
            // one.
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
            // Entries without a name are dropped. Unlike the configuration, sub-items of the data
            // are not read here.
            if (string.IsNullOrEmpty(data.Name))
                return;
            if (Data.ContainsKey(data.Name))
            {
                // Updated in place, so references to the entry held elsewhere stay current.
                Data[data.Name].SetData(data);
                return;
            }
            Data.Add(data.Name, new VPItemDataContent(Owner, data));
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="definitionName">Name of the definition.</param>
        /// <returns>VPItemDataContent from the specified VP_Config</returns>
        public VPItemDataContent GetValue(string definitionName)
        {
            // A null name skips the dictionary lookup, which would throw, and falls through to an
            // empty content.
            if (definitionName != null)
            {
                VPItemDataContent data;
                if (this.Data.TryGetValue(definitionName, out data))
                    return data;
            }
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
            // A missing entry is created by AddValue with the value already set. data then stays
            // null, so the write below runs only for an existing entry.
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
            // Owner must be set, because its DataGuid and DataLink are copied into the new entry.
            // The entry starts with an empty id, link 0 and a fresh resource id.
            VPItemDataContent data = new VPItemDataContent(Owner);
            data.SetValue("name", definitionName);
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
        public VPItemDataDefinition Clone(VPItemDataDefinition target)
        {
            // The target's existing contents are discarded and each copy is owned by the target's
            // owner.
            target.Data.Clear();
            foreach (var item in this.Data)
            {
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
            // Covers each entry and each entry of its Attributs. Each gets a new id, link -1, an
            // empty resource id, and zero resource link and tag id.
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
            // After Dispose, Owner is null and Data is empty. AddValue reads Owner.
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

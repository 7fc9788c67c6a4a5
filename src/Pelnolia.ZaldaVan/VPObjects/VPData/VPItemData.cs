/*
 * Keeps an item's loaded fields as a string-keyed table of typed content values and tracks whether
 * the item has been edited. VPItemDataContent is filled by SetData overloads that copy a source
 * record field by field through SetValue. SetValue compares old and new values and raises the
 * content's status to Changed or Added, and Changed is also pushed to the owner. Each SetData
 * saves the owner's status first and restores it last, so a bulk load does not leave the owner
 * marked as edited. VPItemDataAttribut holds named VPItemDataContent entries for the same owner,
 * fills them through a load callback and creates entries on demand when a value is written.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects.VPData.Values;
using VPDataConvertFunction = Pelnolia.ZaldaVan.VPManagement.VPDataConvertFunction;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPException;

namespace Pelnolia.ZaldaVan.VPObjects.VPData 
{
    /// <summary>
    /// Field container for one item: flat values in Data, nested contents in SubData and named
    /// attribute contents in Attributs, all tied to one owner whose status this class updates.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemDataContent : IDisposable
    {
        /// <summary>
        /// Keys are the fixed attribute names written by SetData, such as "id", "link", "valuetype"
        /// and "value". Lookups use the default string comparer, so they are exact and
        /// case-sensitive.
        /// </summary>
        private Dictionary<string, IVPContentValue> _data = new Dictionary<string, IVPContentValue>();
        /// <summary>
        /// This is readonly, so Clone and Dispose add to and clear this same instance rather than
        /// replacing it.
        /// </summary>
        private readonly Dictionary<string, VPItemDataContent> _subdata = new Dictionary<string, VPItemDataContent>();
        private readonly VPItemDataAttribut _itemAttributs;
        /// <summary>
        /// Starts as Unchanged; within this class, SetValue and Clone move it on, and the public
        /// setter allows callers to change it too.
        /// </summary>
        private EVPItemStatus _status = EVPItemStatus.Unchanged;

        public IVPItemDataObject Owner { get; set; }

        public VPItemDataAttribut Attributs
        {
            get { return _itemAttributs; }
        }

        public Dictionary<string, IVPContentValue> Data
        {
            get { return _data; }

            protected internal set { _data = value; }
        }

        public Dictionary<string, VPItemDataContent> SubData
        {
            get { return _subdata; }
        }

        /// <summary>
        /// Setting Changed also sets the owner's status to Changed; Added, Unchanged and other
        /// values stay local to this content.
        /// </summary>
        public EVPItemStatus Status
        {
            get { return _status; }

            set
            {
                _status = value;
                if (_status == EVPItemStatus.Changed)
                    Owner.Status = EVPItemStatus.Changed;
            }
        }

        /// <summary>
        /// Creates an empty content with its own attribute table bound to the same owner; nothing
        /// is loaded.
        /// </summary>
        public VPItemDataContent(IVPItemDataObject owner)
        {
            Owner = owner;
            _itemAttributs = new VPItemDataAttribut(owner);
        }

        public VPItemDataContent(IVPItemDataObject owner, IVPDataComponent data)
        {
            Owner = owner;
            _itemAttributs = new VPItemDataAttribut(owner);
            SetData(data);
        }

        public VPItemDataContent(IVPItemDataObject owner, IVPDataElement data)
        {
            Owner = owner;
            _itemAttributs = new VPItemDataAttribut(owner);
            SetData(data);
        }

        public VPItemDataContent(IVPItemDataObject owner, IVPDataParameter data)
        {
            Owner = owner;
            _itemAttributs = new VPItemDataAttribut(owner);
            SetData(data);
        }

        public VPItemDataContent(IVPItemDataObject owner, IVPDataParameterItem data)
        {
            Owner = owner;
            _itemAttributs = new VPItemDataAttribut(owner);
            SetData(data);
        }

        public VPItemDataContent(IVPItemDataObject owner, IVPDataAttribut data)
        {
            Owner = owner;
            _itemAttributs = new VPItemDataAttribut(owner);
            SetData(data);
        }

        /// <summary>
        /// Each SetData overload works the same way: remember the owner's status, write the source
        /// fields, then put the status back. Without the restore, any new or differing field could
        /// push Changed onto the owner during a plain load. A null source writes nothing and leaves
        /// the status as it was. This content's own Status is not restored, so it can still read
        /// Changed after a reload.
        /// </summary>
        public void SetData(IVPDataTemplate data)
        {
            var status = Owner.Status;

            if (data != null)
            {
                SetValue("id", data.Id);
                SetValue("link", data.DataLink);

                SetValue("name", data.Name);

                SetValue("ownerlink", data.OwnerLink);

                SetValue("catalogId", data.CatalogId);
                SetValue("order", data.Order);

                SetValue("version", data.Version);

                SetValue("ressourcenDefaultText", data.InfoText);
                // The displayed text comes from the language manager using the tag id, with
                // InfoText passed alongside. The raw InfoText is kept separately under
                // "ressourcenDefaultText".
                SetValue("description", ZaldaVanLanguageManager.Instance.GetText(data.InfoTagId, data.InfoText));

                SetValue("ressourcenId", data.InfoId);
                SetValue("ressourcenLink", data.InfoLink);
                SetValue("ressourcenTag", data.InfoTag);
                SetValue("ressourcenTagId", data.InfoTagId);
                SetValue("ressourcenTimestamp", data.InfoModification);

                SetValue("timestamp", data.Timestamp);

                SetValue("template_link", data.TemplateDataLink);
                SetValue("template_id", data.TemplateID);
                SetValue("template_name", data.TemplateName);
                SetValue("template_owner", data.TemplateOwner);
                SetValue("template_info_id", data.TemplateInfoId);
                SetValue("template_info_link", data.TemplateInfoLink);
                SetValue("template_info_tag", data.TemplateInfoTag);
                SetValue("template_info_tagid", data.TemplateInfoTagId);
                SetValue("template_info_text", data.TemplateInfoText);

                SetValue("basetype", data.Basetype);
                SetValue("type", data.Type);

                SetValue("category", data.Category);
                SetValue("class", data.Class);

                SetValue("group", data.Group);

                SetValue("sort", data.Sort);
            }

            Owner.Status = status;
        }

        public void SetData(IVPDataComponent data)
        {
            var status = Owner.Status;

            if (data != null)
            {
                SetValue("id", data.Id);
                SetValue("link", data.DataLink);

                SetValue("name", data.Name);

                SetValue("ownerlink", data.OwnerLink);

                SetValue("catalogId", data.CatalogId);
                SetValue("order", data.Order);

                SetValue("version", data.Version);

                SetValue("ressourcenDefaultText", data.InfoText);
                SetValue("description", ZaldaVanLanguageManager.Instance.GetText(data.InfoTagId, data.InfoText));

                SetValue("ressourcenId", data.InfoId);
                SetValue("ressourcenLink", data.InfoLink);
                SetValue("ressourcenTag", data.InfoTag);
                SetValue("ressourcenTagId", data.InfoTagId);
                SetValue("ressourcenTimestamp", data.InfoModification);

                SetValue("timestamp", data.Timestamp);

                SetValue("basetype", data.Basetype);
                SetValue("type", data.Type);

                SetValue("category", data.Category);
                SetValue("class", data.Class);

                SetValue("group", data.Group);

                SetValue("sort", data.Sort);

                // Component templates carry a group id and no template name or info fields, unlike
                // the template overload above.
                SetValue("template_link", data.DataTemplateLink);
                SetValue("template_id", data.DataTemplateGuid);
                SetValue("template_group_id", data.DataTemplateGroupID);
            }
            Owner.Status = status;
        }
        
        public void SetData(IVPDataElement data)
        {
            var status = Owner.Status;

            if (data != null)
            {
                SetValue("id", data.Id);
                SetValue("link", data.DataLink);

                SetValue("name", data.Name);

                SetValue("ownerlink", data.OwnerLink);

                // Elements store their parent link as well as the owner link, and they carry no
                // catalog, order, version or class fields.
                SetValue("parentlink", data.Parent);

                SetValue("ressourcenDefaultText", data.InfoText);
                SetValue("description", ZaldaVanLanguageManager.Instance.GetText(data.InfoTagId, data.InfoText));

                SetValue("ressourcenId", data.InfoId);
                SetValue("ressourcenLink", data.InfoLink);
                SetValue("ressourcenTag", data.InfoTag);
                SetValue("ressourcenTagId", data.InfoTagId);
                SetValue("ressourcenTimestamp", data.InfoModification);

                SetValue("timestamp", data.Timestamp);

                SetValue("basetype", data.Basetype);
                SetValue("type", data.Type);
                SetValue("category", data.Category);
                SetValue("group", data.Group);
                SetValue("sort", data.Sort);

                SetValue("template_link", data.DataTemplateLink);
                SetValue("template_id", data.DataTemplateGuid);
                SetValue("template_group_id", data.DataTemplateGroupId);
            }
            Owner.Status = status;
        }

        public void SetData(IVPDataParameter data)
        {
            var status = Owner.Status;

            if (data != null)
            {
                SetValue("id", data.Id);
                SetValue("link", data.DataLink);
                SetValue("ownerlink", data.OwnerLink);

                SetValue("name", data.Name);

                // "valuetype" is written before "value" so the type is known when the converted
                // value is stored.
                SetValue("valuetype", data.ValueType);
                // "v_value" holds the raw stored value typed as binary, whatever the declared
                // value type is.
                SetValue("v_value", data.Value, VPDataConvertFunction.EVPValueType.PelnoliaBinary);
                // The decoded "value" is written only when there is raw data and the declared type
                // is not string. Otherwise any existing "value" entry keeps its previous content.
                if (data.Value != null && data.ValueType != VPDataConvertFunction.EVPValueType.PelnoliaString)
                    SetValue("value", VPDataConvertFunction.ConvertTo((VPDataConvertFunction.EVPValueType)data.ValueType, data.Value.ToArray()), (VPDataConvertFunction.EVPValueType)data.ValueType);
                // A missing XValue leaves an earlier "x_value" untouched rather than clearing it.
                if (data.XValue != null)
                    SetValue("x_value", data.XValue);

                SetValue("ressourcenDefaultText", data.InfoText);
                SetValue("description", ZaldaVanLanguageManager.Instance.GetText(data.InfoTagId, data.InfoText));

                SetValue("ressourcenId", data.InfoId);
                SetValue("ressourcenLink", data.InfoLink);
                SetValue("ressourcenTag", data.InfoTag);
                SetValue("ressourcenTagId", data.InfoTagId);
                SetValue("ressourcenTimestamp", data.InfoModification);

                SetValue("timestamp", data.Timestamp);

                SetValue("group", data.Group);
            }

            Owner.Status = status;
        }

        public void SetData(IVPDataParameterItem data)
        {
            var status = Owner.Status;

            if (data != null)
            {
                SetValue("id", data.Id);
                SetValue("link", data.DataLink);
                SetValue("ownerlink", data.OwnerLink);

                SetValue("name", data.Name);

                SetValue("type", data.Type);
                // Order matters here: when "value" is first created, SetValue reads the
                // "valuetype" entry already present to choose the content type.
                SetValue("valuetype", data.ValueType);
                SetValue("v_value", data.Value);
                SetValue("value", data.Value);
                if (data.XValue != null)
                    SetValue("x_value", data.XValue);

                SetValue("ressourcenDefaultText", data.InfoText);
                SetValue("description", ZaldaVanLanguageManager.Instance.GetText(data.InfoTagId, data.InfoText));

                SetValue("ressourcenId", data.InfoId);
                SetValue("ressourcenLink", data.InfoLink);
                SetValue("ressourcenTag", data.InfoTag);
                SetValue("ressourcenTagId", data.InfoTagId);
                SetValue("ressourcenTimestamp", data.InfoModification);

                SetValue("timestamp", data.Timestamp);
            }

            Owner.Status = status;
        }

        public void SetData(IVPDataAttribut data)
        {
            var status = Owner.Status;

            if (data != null)
            {
                SetValue("id", data.Id);
                SetValue("link", data.DataLink);
                SetValue("ownerlink", data.OwnerLink);

                SetValue("name", data.Name);

                SetValue("valuetype", data.ValueType);
                SetValue("v_value", data.Value);
                SetValue("value", data.Value);
                if (data.XValue != null)
                    SetValue("x_value", data.XValue);

                SetValue("ressourcenDefaultText", data.InfoText);
                SetValue("description", ZaldaVanLanguageManager.Instance.GetText(data.InfoTagId, data.InfoText));

                SetValue("ressourcenId", data.InfoId);
                SetValue("ressourcenLink", data.InfoLink);
                SetValue("ressourcenTag", data.InfoTag);
                SetValue("ressourcenTagId", data.InfoTagId);
                SetValue("ressourcenTimestamp", data.InfoModification);

                SetValue("timestamp", data.Timestamp);

                SetValue("group", data.Group);
            }
            Owner.Status = status;
        }

        /// <summary>
        /// Returns the stored value object itself, or null when the key is absent, so callers can
        /// read its type or change it directly.
        /// </summary>
        public IVPContentValue GetValueInstance(string attributeName)
        {
            IVPContentValue value;
            _data.TryGetValue(attributeName, out value);
            return value;
        }

        /// <summary>
        /// A missing key and a null value both give an empty string, so the two cases cannot be
        /// told apart here.
        /// </summary>
        public string GetValue(string attributeName)
        {
            IVPContentValue value;
            if (_data.TryGetValue(attributeName, out value) && (value.Value != null))
                return value.Value.ToString();
            return string.Empty;
        }

        /// <summary>
        /// Produces a quoted SQL Unicode literal: a value it's becomes N'it''s', with each single
        /// quote doubled. A missing key, a null value or a value whose text is empty all give
        /// nullText, which itself falls back to NULL when empty.
        /// </summary>
        public string GetValue(string attributeName, string nullText)
        {
            if (string.IsNullOrEmpty(nullText))
                nullText = "NULL";

            IVPContentValue value;
            if (_data.TryGetValue(attributeName, out value))
            {
                var temp = value.Value != null ? value.Value.ToString() : null;
                if (!string.IsNullOrEmpty(temp))
                    temp = "N'" + temp.Replace("'", "''") + "'";
                return (!string.IsNullOrEmpty(temp)) ? temp : nullText;
            }
            return nullText;
        }

        /// <summary>
        /// The type check is given default(TValueType) for comparison. When the key is missing or
        /// EqualsPelnoliaType rejects the stored value, the result is that default, e.g. 0 for int;
        /// Init relies on this when "link" is absent.
        /// </summary>
        public TValueType GetValue<TValueType>(string attributeName) where TValueType : struct
        {
            TValueType? value = default(TValueType);
            IVPContentValue temp;
            if (_data.TryGetValue(attributeName, out temp) && (temp.EqualsPelnoliaType(value)))
                value = temp.GetValueAsType<TValueType>();
            return value.Value;
        }

        /// <summary>
        /// Only a value held as VPContentValueGuid counts; anything else, including a Guid-looking
        /// string, yields Guid.Empty.
        /// </summary>
        public Guid GetGuidValue(string attributeName)
        {
            IVPContentValue value;
            if (_data.TryGetValue(attributeName, out value) && (value is VPContentValueGuid))
                return (Guid)value.Value;

            return Guid.Empty;
        }

        /// <summary>
        /// Returns null unless the stored value is held as VPContentValueXml.
        /// </summary>
        public System.Xml.Linq.XElement GetXmlValue(string attributeName)
        {
            IVPContentValue value;
            if (_data.TryGetValue(attributeName, out value) && (value is VPContentValueXml))
                return (System.Xml.Linq.XElement)value.Value;
            return null;
        }

        /// <summary>
        /// Decides whether the write is an edit. A new key counts as an edit unless the owner is
        /// Loading or Empty. An existing key counts only if the stored value differs, whatever the
        /// owner status is. An edit sets Added when either this content or the owner is already
        /// Added, so new items are not downgraded; otherwise it sets Changed.
        /// </summary>
        public void SetValue(string attributeName, object newValue)
        {
            var markToChanged = Owner.Status != EVPItemStatus.Loading && Owner.Status != EVPItemStatus.Empty;

            // An empty name is ignored, so nothing is added and no status changes.
            if (string.IsNullOrEmpty(attributeName)) return;

            if (!_data.ContainsKey(attributeName))
            {
                // A new "value" entry takes its type from the "valuetype" entry. Enum.Parse
                // accepts either the member name or its number as text, so a stored byte 3 becomes
                // "3" and parses.
                if ((attributeName == "value") && _data.ContainsKey("valuetype"))
                    _data.Add(attributeName, VPContentValueFactory.Instance.CreateContentValue(newValue, (VPDataConvertFunction.EVPValueType)Enum.Parse(typeof(VPDataConvertFunction.EVPValueType), _data["valuetype"].Value.ToString())));
                else
                    _data.Add(attributeName, VPContentValueFactory.Instance.CreateContentValue(newValue));
            }
            else
            {
                markToChanged = !AreEqual(_data[attributeName].Value, newValue);
                _data[attributeName].Value = newValue;
            }

            if (!markToChanged) return;

            if ((Owner.Status == EVPItemStatus.Added) || (Status == EVPItemStatus.Added))
                Status = EVPItemStatus.Added;
            else
            {
                Status = EVPItemStatus.Changed;
            }
        }

        /// <summary>
        /// Arrays are compared element by element because object.Equals would only compare
        /// references. Two separate arrays {1,2} and {1,2} count as equal here, so reloading the
        /// same bytes does not mark a change. Arrays of different length differ at once.
        /// </summary>
        private bool AreEqual(object value, object newValue)
        {
            if ((value is byte[]) && (newValue is byte[]))
            {
                var bytes = (byte[])value;
                var newBytes = (byte[])newValue;

                if (bytes.Length != newBytes.Length)
                    return false;

                return !bytes.Where((t, i) => t != newBytes[i]).Any();
            }

            return object.Equals(value, newValue);
        }

        /// <summary>
        /// Lets the caller fix the content type when the key is new; PelnoliaUndefined leaves the
        /// choice to the factory. The follow-up call then always sees an existing key, so whether
        /// the write counts as an edit depends only on comparing the stored value with the new one.
        /// </summary>
        public void SetValue(string attributeName, object newValue, VPDataConvertFunction.EVPValueType valueType)
        {
            if (string.IsNullOrEmpty(attributeName)) return;

            if (!_data.ContainsKey(attributeName))
                _data.Add(attributeName, valueType == VPDataConvertFunction.EVPValueType.PelnoliaUndefined ? VPContentValueFactory.Instance.CreateContentValue(newValue) : VPContentValueFactory.Instance.CreateContentValue(newValue, valueType));
            SetValue(attributeName, newValue);
        }

        /// <summary>
        /// Writes without any change tracking, so Status and the owner's status stay as they are.
        /// Null is stored as an empty string. For a new "value" entry, the stored valuetype object
        /// is cast directly rather than parsed from text.
        /// </summary>
        public void SetDefaultValue(string attributeName, object newValue)
        {
            if (newValue == null) newValue = string.Empty;

            if (!string.IsNullOrEmpty(attributeName))
            {
                if (!_data.ContainsKey(attributeName))
                {
                    if ((attributeName == "value") && _data.ContainsKey("valuetype"))
                        _data.Add(attributeName, VPContentValueFactory.Instance.CreateContentValue(newValue, (VPDataConvertFunction.EVPValueType)_data["valuetype"].Value));
                    else
                        _data.Add(attributeName, VPContentValueFactory.Instance.CreateContentValue(newValue));
                }
                else
                    _data[attributeName].Value = newValue;
            }
        }

        /// <summary>
        /// Copies this content into target and returns it. Data is replaced by clones of every
        /// value, and attribute and sub contents are cloned recursively into fresh contents owned
        /// by target.Owner. Dictionary.Add throws on a duplicate key, so target's Attributs.Data
        /// and SubData must not already hold any of the names being copied. Everything in the copy
        /// ends up Added, and because Added does not reach the owner, the owner's status is not
        /// touched.
        /// </summary>
        public VPItemDataContent Clone(VPItemDataContent target)
        {
            target.Data = new Dictionary<string, IVPContentValue>(Data.ToDictionary(contentValue => contentValue.Key, contentValue => contentValue.Value.Clone()));

            target.Attributs.Owner = target.Owner;
            target.Attributs.ParentContext = Attributs.ParentContext;
            foreach (var data in Attributs.Data)
                target.Attributs.Data.Add(data.Key, data.Value.Clone(new VPItemDataContent(target.Owner) { Status = EVPItemStatus.Added }));

            foreach (var data in SubData)
                target.SubData.Add(data.Key, data.Value.Clone(new VPItemDataContent(target.Owner) { Status = EVPItemStatus.Added }));

            target.Status = EVPItemStatus.Added;

            return target;
        }

        /// <summary>
        /// Clears the owner link, then empties the values and disposes the attributes and every sub
        /// content before clearing them. Owner is null afterwards and SetValue reads Owner.Status,
        /// so the content must not be used again.
        /// </summary>
        public void Dispose()
        {
            Owner = null;
            if (Data != null)
            {
                Data.Clear();
            }
            if (Attributs != null)
            {
                Attributs.Dispose();
            }
            if (SubData != null)
            {
                foreach (var data in SubData)
                {
                    data.Value.Dispose();
                }
                SubData.Clear();
            }
        }
    }

    /// <summary>
    /// Named table of attribute contents for one owner, keyed by each content's "name" value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemDataAttribut : IVPWriteableObject, IVPReadableObject, IDisposable
    {
        public Dictionary<string, VPItemDataContent> Data { get; private set; }

        /// <summary>
        /// Builds a new copy of the keys on each call, so callers may change Data while iterating
        /// the result.
        /// </summary>
        public Collection<string> KeyCollection
        {
            get
            {
                var keys = Data.Keys;
                var keyCollection = new Collection<string>();
                foreach (var key in keys)
                    keyCollection.Add(key);
                return keyCollection;
            }
        }

        public IVPItemDataObject Owner { get; set; }

        public EVPAttributContext ParentContext { get; set; }

        public EVPItemStatus Status { get; set; }

        public VPItemDataAttribut(IVPItemDataObject owner)
        {
            Status = EVPItemStatus.Unchanged;
            ParentContext = EVPAttributContext.Content;
            Data = new Dictionary<string, VPItemDataContent>();
            Owner = owner;
        }

        /// <summary>
        /// Loads attributes only when the owner and its accessor exist and the owner's "link" is
        /// positive; each loaded record goes through SetData. Returns false only when a
        /// ZaldaVanException is thrown. It also returns true when nothing was loaded, e.g. for a
        /// link of 0.
        /// </summary>
        public bool Init()
        {
            try
            {
                if (Owner != null && Owner.Accessor != null)
                {
                    int attributId = Owner.Data.GetValue<int>("link");
                    if (attributId > 0)
                        Owner.DataManager.LoadAttribut(Owner.Accessor, VPAccessorDataContext.EVPDataSourceSubContext.UnKnown, null, attributId, SetData);
                }
            }
            catch (ZaldaVanException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keys by the content's "name" text and replaces any entry already under that name. A
        /// content without a name is stored under the empty string, and null is ignored.
        /// </summary>
        public void AppendData(VPItemDataContent data)
        {
            if (data != null)
            {
                var name = data.GetValue("name");
                if (Data.ContainsKey(name))
                    Data[name] = data;
                else
                    Data.Add(name, data);
            }
        }

        /// <summary>
        /// Updates an existing entry in place, which keeps references to it valid, or creates a new
        /// one. ParentContext is taken from the record by numeric cast, so the enum order below
        /// must match the source values.
        /// </summary>
        public void SetData(IVPDataAttribut data)
        {
            if (data != null)
            {
                ParentContext = (EVPAttributContext)data.ParentContext;
                if (Data.ContainsKey(data.Name))
                {
                    Data[data.Name].SetData(data);
                }
                else
                {
                    Data.Add(data.Name, new VPItemDataContent(Owner, data));
                }
            }
        }

        /// <summary>
        /// A missing name returns a new empty content that is not added to Data, so values written
        /// to it are not kept.
        /// </summary>
        public VPItemDataContent GetValue(string definitionName)
        {
            VPItemDataContent value;
            if (Data.TryGetValue(definitionName, out value))
                return value;

            return new VPItemDataContent(Owner);
        }

        /// <summary>
        /// A missing definition gives an empty string through the empty content returned by
        /// GetValue.
        /// </summary>
        public string GetValue(string definitionName, string attributeName)
        {
            var data = GetValue(definitionName);
            return (data == null) ? string.Empty : data.GetValue(attributeName);
        }

        /// <summary>
        /// For an unknown definition, this first builds a new content with placeholder identity
        /// fields (empty id, link 0 and a fresh resource id) and a value type taken from newValue.
        /// It then adds the content keyed by definitionName. An empty attribute name does nothing.
        /// </summary>
        public void SetValue(string definitionName, string attributeName, Object newValue)
        {
            if (!string.IsNullOrEmpty(attributeName))
            {
                VPItemDataContent temp;
                if (!Data.TryGetValue(definitionName, out temp))
                {
                    temp = new VPItemDataContent(Owner);
                    temp.SetValue("name", definitionName);
                    temp.SetValue(attributeName, newValue);
                    temp.SetValue("id", Guid.Empty);
                    temp.SetValue("link", 0);
                    temp.SetValue("ownerlink", Owner.DataLink);
                    temp.SetValue("valuetype", (byte)VPDataConvertFunction.GetValueType(newValue));
                    temp.SetValue("ressourcenId", Guid.NewGuid());
                    temp.SetValue("ressourcenLink", 0);
                    temp.SetValue("ressourcenTag", "id");
                    temp.SetValue("ressourcenTagId", 0);
                    AppendData(temp);
                }

                // For an existing definition, only this write runs, and it goes through normal
                // change tracking.
                if (temp != null) temp.SetValue(attributeName, newValue);
            }
        }

        /// <summary>
        /// Disposes every contained content before clearing the table.
        /// </summary>
        public void Dispose()
        {
            Owner = null;
            if (Data != null)
            {
                foreach (var data in Data)
                {
                    data.Value.Dispose();
                }
                Data.Clear();
            }
        }

        /// <summary>
        /// Numbered by position: Content is 0, Definition is 1 and Config is 2, matching the cast
        /// in SetData.
        /// </summary>
        public enum EVPAttributContext
        {
            Content,
            Definition,
            Config,
        }
    }
}

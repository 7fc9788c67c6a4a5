using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPManagement.Language
{
    /// <summary>
    /// Object for managing languages
    /// </summary>
    [ComVisible(false)]
    public abstract class VPAbstractLanguageManager : VPObject, IVPCommandExecuter, IVPLanguageManager
    {
        #region Properties

        /// <summary>
        ///     Returns the Parent Language Manager of this Languange Manager
        /// </summary>
        protected abstract IVPLanguageManager Parent { get; }


        /// <summary>
        /// The Text Dictionary
        /// </summary>
        protected Dictionary<int, VPLanguageTextItem> TextDictionary { get; set; }

        /// <summary>
        /// Describes the actions to do when a new language has been set.
        /// </summary>
        /// <param name="newLanguage">The new language item</param>
        protected virtual void OnLanguageChanged(VPLanguageItem newLanguage)
        {
            // Going through the setter reloads the dictionary and raises PropertyChanged.
            ActiveLanguageKey = newLanguage;
        }

        /// <summary>
        /// The minimum ID of the language manager.
        /// </summary>
        protected int MinId { get; set; }

        /// <summary>
        /// The maximum ID of the language manager.
        /// </summary>
        protected int MaxId { get; set; }

        /// <summary>
        /// Describes the languages of the manager
        /// </summary>
        public Collection<VPLanguageItem> Languages { get; set; }


        /// <summary>
        /// The name of the translation document
        /// </summary>
        public string DocumentName { get; set; }

        /// <summary>
        /// Allows public access to the internally used text dictionary.
        /// For each item, if the ID value can not be found, "Text [ID]" is yielded instead.
        /// </summary>
        /// <param name="id">The id to search for.</param>
        public virtual VPLanguageTextItem this[int id]
        {
            get
            {
                lock (DictionaryLoadLock)
                {
                    // Ids in [MinId, MaxId] are answered only here; a missing id in range does not
                    // fall back to Parent. Example: with MinId 1000 and MaxId 1999, id 1500
                    // missing gives "Text [1500]", while id 500 goes to Parent.
                    if (id >= MinId && id <= MaxId)
                    {
                        if (TextDictionary.ContainsKey(id))
                            return TextDictionary[id];
                    }
                    else
                    {
                        if (Parent != null)
                            return Parent[id];
                    }
                    // A new placeholder item is built on every miss and never stored.
                    return new VPLanguageTextItem
                           {
                               Text = $"Text [{id}]",
                               Id = id
                           };

                }
            }
        }

        /// <summary>
        /// Returns the actual language key which describes the selected language of the current language manager
        /// </summary>
        public virtual VPLanguageItem ActiveLanguageKey
        {
            get
            {
                if (_activeLanguageKey != null) return _activeLanguageKey;

                // The global instance has nothing to inherit from, so it stays null until set.
                if (VPLanguageManager.Instance == this) return _activeLanguageKey;

                // Other managers adopt the global language on first read; the setter then loads
                // their dictionary.
                ActiveLanguageKey = VPLanguageManager.Instance.ActiveLanguageKey;

                return _activeLanguageKey;
            }
            set
            {
                // Setting the same Key again neither reloads nor raises PropertyChanged.
                if (_activeLanguageKey != null && _activeLanguageKey.Key == value.Key) return;

                _activeLanguageKey = value;
                // Loading happens before PropertyChanged, so listeners see the new texts.
                if (_activeLanguageKey != null)
                    LoadDictionary();

                this.RaisePropertyChanged(p => p.ActiveLanguageKey);
            }
        }

        private VPLanguageItem _activeLanguageKey;

        #endregion

        /// <summary>
        /// This method will load the current documents and fills the language manager within the desired data
        /// </summary>
        protected virtual void LoadDictionary()
        {
            // The lock is held for the whole file load, so lookups wait until loading ends.
            lock (DictionaryLoadLock)
            {
                // initialize dictionary for the first time.
                if (TextDictionary == null)
                    TextDictionary = new Dictionary<int, VPLanguageTextItem>();
                // if no Language key has been set, nothing further will follow.
                if (ActiveLanguageKey == null)
                    return;

                // determine document path
                var path = VPFileManager.Instance.BasePathToLanguageFiles;
                // The folder is the language key in invariant form, e.g. key 1031 gives the path
                // <language files>/1031/<DocumentName>.
                var folder = ActiveLanguageKey.Key.ToString(CultureInfo.InvariantCulture);
                var documentpath = System.IO.Path.Combine(System.IO.Path.Combine(path, folder), DocumentName);

                // load Xdocument
                var xdoc = VPFileManager.Instance.LoadXDocument(documentpath);
                if (xdoc == null)
                {
                    VPLoggingFunctions.Write(this, "LanguageFile not found! Path: " + documentpath, VPLogCategory.Error);
                    // On a missing or invalid file, earlier entries and MinId/MaxId stay as they
                    // were.
                    return;
                }

                if (xdoc.Root == null)
                {
                    VPLoggingFunctions.Write(this, "LanguageFile not valid! Path: " + documentpath, VPLogCategory.Error);
                    return;
                }

                // setting Max and MinId
                var attributes = xdoc.Root.Attributes();
                foreach (var attribute in attributes)
                {
                    if (attribute.Name == "MinID")
                        MinId = attribute.Value == string.Empty ? int.MinValue : Convert.ToInt32(attribute.Value);

                    if (attribute.Name == "MaxID")
                        MaxId = attribute.Value == string.Empty ? int.MaxValue : Convert.ToInt32(attribute.Value);
                }

                // load translations
                var items = xdoc.Descendants("items").Descendants("item").ToList();
                foreach (var item in items)
                {
                    // A missing id or text attribute, or a non-numeric id, throws and leaves the
                    // dictionary partly updated.
                    var id = int.Parse(item.Attribute("id").Value);
                    var text = item.Attribute("text").Value;

                    VPLanguageTextItem tmpItem;

                    // Existing items are updated in place, so items already returned by the
                    // indexer show the new text. Ids absent from the new file keep their old text.
                    if (TextDictionary.TryGetValue(id, out tmpItem))
                    {
                        tmpItem.Text = text;
                    }

                    else
                    {
                        TextDictionary.Add(id, new VPLanguageTextItem
                        {
                            Id = id,
                            Text = text
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text for a special id
        /// </summary>
        public virtual string GetText(int id)
        {
            lock (DictionaryLoadLock)
            {
                if (id >= MinId && id <= MaxId)
                {
                    if (TextDictionary.ContainsKey(id))
                        return TextDictionary[id].Text;
                }
                else
                {
                    if (Parent != null)
                        return Parent.GetText(id);
                }

                // This placeholder format is what GetText(int, string) tests for.
                return $"Text [{id}]";
            }
        }

        /// <summary>
        /// Returns the text for a special id
        /// </summary>
        public virtual string GetText(int id, string defaultText)
        {
            lock (DictionaryLoadLock)
            {
                // Re-entering the same lock is allowed, since Monitor locks are reentrant.
                var text = GetText(id);
                // A real translation that equals the placeholder text is also replaced by
                // defaultText.
                if (text == $"Text [{id}]")
                {
                    return defaultText;
                }
                else
                {
                    return text;
                }
            }
        }

        /// <summary>
        /// Return the Text for a special Id directly without using the base language manager
        /// </summary>
        public string GetTextExplicit(int id)
        {
            lock (DictionaryLoadLock)
            {
                // Ignores MinId/MaxId and Parent and looks only at this manager's dictionary.
                if (TextDictionary == null)
                {
                    VPLoggingFunctions.Write(this, "No Languages! ID: " + id, VPLogCategory.Error);
                }
                else
                {
                    if (TextDictionary.ContainsKey(id))
                        return TextDictionary[id].Text;
                    // Only ids above 200000 are logged as missing; lower ids return the
                    // placeholder silently.
                    if (id > 200000)
                        VPLoggingFunctions.Write(this, "Text not found! ID: " + id, VPLogCategory.Warn);
                }
                return $"Text [{id}]";
            }
        }

        #region IVPCommandExecuter members

        public VPCommands Commands => throw new NotSupportedException();

        /// <summary>
        /// Always throws, since Commands throws NotSupportedException.
        /// </summary>
        public VPCommand MainCommand => Commands.FirstOrDefault(cmd => cmd.IsMainCommand);

        public void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Check if Command (Menuitem or KeyBinding) equals the current Language!
            var routedCommand = e.Command as RoutedUICommand;
            // Language commands are recognised by Text "Language"; Name carries the language key
            // in invariant form.
            if (routedCommand != null && (routedCommand.Text == "Language" && !string.IsNullOrEmpty(routedCommand.Name)))
            {
                // The command for the current language is disabled. The field is read directly, so
                // no language is inherited here.
                if (this._activeLanguageKey.Key.ToString(CultureInfo.InvariantCulture) == routedCommand.Name)
                {
                    e.CanExecute = false;
                    return;
                }
            }
            e.CanExecute = true;
        }

        public void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Change Language
            // Check if Command (Menuitem or KeyBinding) equals a known Language!
            var routedCommand = e.Command as RoutedUICommand;
            if (routedCommand != null && (routedCommand.Text == "Language" && !string.IsNullOrEmpty(routedCommand.Name)))
            {
                foreach (var languageitem in VPLanguageManager.Instance.Languages)
                {
                    if (languageitem.Key.ToString(CultureInfo.InvariantCulture) == routedCommand.Name)
                    {
                        // Sets the language on the global instance, not on this manager.
                        VPLanguageManager.Instance.ActiveLanguageKey = languageitem;
                        break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// A new culture is built from Key as a culture identifier on every read; a key that is not
        /// a known identifier throws.
        /// </summary>
        public System.Globalization.CultureInfo ActiveCulture => new System.Globalization.CultureInfo((int)ActiveLanguageKey.Key);

        public override bool IsProjectChildren => false;

        /// <summary>
        /// Used to protect calls to <see cref="LoadDictionary"/>.
        /// </summary>
        protected readonly object DictionaryLoadLock = new object();
    }
}

/*
 * Process-wide singleton that reads the available languages from Languages.xml and chooses the
 * active one. The constructor sets the document name to Main.xml and loads the languages at once,
 * so the first access to Instance performs the file read. Setting ActiveLanguageKey stores the
 * item in the base class and raises a dynamic event carrying the new item, which
 * VPNotificateLanguageManager instances subscribe to. It then tells the model owner that
 * "LanguageManager" changed, so bindings refresh, and raises a second event with no payload.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.Language
{
    [ComVisible(false)]
    public sealed class VPLanguageManager : VPAbstractLanguageManager
    {
        #region Ctor

        private VPLanguageManager()
        {
            DocumentName = "Main.xml";
			
            LoadLanguages();
        }

        #endregion

        #region Member

        private static readonly object SyncRoot = new object();
        /// <summary>
        /// volatile, so the double-checked lock in Instance never hands out a reference before
        /// construction has finished.
        /// </summary>
        private static volatile VPLanguageManager _instance;
       

        #endregion

        #region Public Static Properties

        public static VPLanguageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)

                            _instance = new VPLanguageManager();
                    }
                }
                return _instance;
            }
        }

        #endregion

        #region Override Properties

        /// <summary>
        /// A null Parent places this manager at the top of the language manager hierarchy.
        /// </summary>
        protected override IVPLanguageManager Parent
        {
            get { return null; }
        }

        public override VPLanguageItem ActiveLanguageKey
        {
            get { return base.ActiveLanguageKey; }
            set
            {
                base.ActiveLanguageKey = value;
                // Subscribed managers receive the new item before the model owner raises its
                // change notification.
                VPDynamicEventManager.InvokeHandler(this, "{A1CB98A5-A7D9-4AEE-AC4E-A0CA18FB91E7}", value);

                if (VPBindingManager.Instance.ModelViewManager != null)
                {
                    if (VPBindingManager.Instance.ModelViewManager.ModelOwner != null)
                        VPBindingManager.Instance.ModelViewManager.ModelOwner.OnPropertyChanged("LanguageManager");
                }

                VPDynamicEventManager.InvokeHandler(this, "{6C4ED2A3-3299-4D65-98D5-C13877347063}");
            }
        }

        #endregion

        #region private Methods

        private void LoadLanguages()
        {
            Languages = new Collection<VPLanguageItem>();

            var docpath = Path.Combine(VPFileManager.Instance.BasePathToLanguageFiles, "Languages.xml");
            var refXmlDocument = VPFileManager.Instance.LoadXDocument(docpath);
            // When the file is missing, the error is logged and control falls through to the
            // fallback below with an empty list, which selects English with key 1033.
            if (refXmlDocument == null)

                VPLoggingFunctions.Error(this, "Could not find Languages.xml. Could not load any Language.");

            else
            {
                var languages = refXmlDocument.Descendants("languages");
                // Each language element under any languages element needs key, name and captionId
                // attributes. A missing attribute throws NullReferenceException on .Value, and
                // non-numeric text throws FormatException from Parse.
                foreach (var element in languages.Descendants("language"))
                {
                    Languages.Add(new VPLanguageItem
                    {
                        Key = uint.Parse(element.Attribute("key").Value),
                        Name = element.Attribute("name").Value,
                        CaptionId = int.Parse(element.Attribute("captionId").Value)
                    });
                }
                
                // The first item whose key equals the configured default becomes active and
                // returns early, skipping the fallback.
                foreach (var item in Languages)
                {
                    if (item.Key == VPFileManager.Instance.DefaultLanguageId)
                    {
                        ActiveLanguageKey = item;
                        return;
                    }
                }
            }
            // Without a match the first listed language wins: with keys 1031 and 1033 listed and a
            // default of 1036, 1031 becomes active.
            ActiveLanguageKey = Languages.Count > 0
                ? Languages[0]
                : new VPLanguageItem { CaptionId = 1033, Key = 1033, Name = "English" };
        }

        #endregion       
    }
}

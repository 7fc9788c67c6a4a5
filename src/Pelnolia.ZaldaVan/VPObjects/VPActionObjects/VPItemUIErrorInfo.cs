/*
 * Holds one error entry for an item's UI info: number, description, source position and a message.
 * When a text-generator delegate and a matching list of error numbers are present, the message is
 * composed on every read. Most setters raise change notifications for their own property, and
 * several also raise one for the owner path's tree items so the tree can refresh. The error icon
 * is built lazily from the owner's ErrorImageSource.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using System.Linq.Expressions;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemUIErrorInfo : VPObject, IVPItemUIErrorInfo
    {
        private Image _imageObject;
        /// <summary>
        /// Replacing or changing this list raises no notification. Message picks up the new numbers
        /// only when it is next read.
        /// </summary>
        private List<Int32> _languageIndependentErrorNumbers = new List<int>();
        public IVPItemUIInfo Owner { get; set; }
        private Int32 _number;
        public Int32 Number {
            get { return _number; }
            set {
                _number = value;
                this.RaisePropertyChanged(p => p.Number);
            }
        }

        #region new LanguageIndependentText

        private String _message;
        /// <summary>
        /// If a generator and a non-empty list exist for either kind, the message is rebuilt from
        /// scratch. Otherwise the value last stored is returned unchanged.
        /// </summary>
        public String Message {
            get {
                if ((CreateLanguageIndependentCompilerErrorText != null && LanguageIndependentCompilerErrorNumbers.Any())
                    || (CreateLanguageIndependentErrorText != null && LanguageIndependentErrorNumbers.Any()))
                {
                    // The rebuild discards any text stored by the setter, so that text is lost
                    // while a generator applies.
                    _message = String.Empty;

                    if (CreateLanguageIndependentCompilerErrorText != null && LanguageIndependentCompilerErrorNumbers.Any())
                    {
                        // Compiler text always comes first. For example, compiler text "A" and
                        // error text "B" give "A\r\nB".
                        _message += CreateLanguageIndependentCompilerErrorText(LanguageIndependentCompilerErrorNumbers);
                    }
                    if (CreateLanguageIndependentErrorText != null && LanguageIndependentErrorNumbers.Any()) {
                        String tmp = CreateLanguageIndependentErrorText(LanguageIndependentErrorNumbers);
                        // The separator is added only when both parts are non-empty, so compiler
                        // text "" and error text "B" give "B".
                        if (!String.IsNullOrEmpty(_message) && !String.IsNullOrEmpty(tmp)) {
                            _message += "\r\n";
                        }
                        _message += tmp;
                    }
                }

                return _message;
            }
            set {
                _message = value;
                this.RaisePropertyChanged(p => p.Message);
                // The second notification is named by the Owner.Owner.ItemTree.TreeItems
                // expression, so the owning item's tree items are told about the change.
                this.RaisePropertyChanged(p => p.Owner.Owner.ItemTree.TreeItems);
            }
        }

        private Func<List<Int32>, String> _createLanguageIndependentErrorText;
        public Func<List<Int32>, String> CreateLanguageIndependentErrorText {
            get { return _createLanguageIndependentErrorText; }
            set {
                // Swapping a generator changes the computed text, so Message is announced as
                // changed too.
                _createLanguageIndependentErrorText = value;
                this.RaisePropertyChanged(p => p.Message);
                this.RaisePropertyChanged(p => p.Owner.Owner.ItemTree.TreeItems);

            }
        }

        private Func<List<Int32>, String> _createLanguageIndependentCompilerErrorText;
        public Func<List<Int32>, String> CreateLanguageIndependentCompilerErrorText
        {
            get { return _createLanguageIndependentCompilerErrorText; }
            set
            {
                _createLanguageIndependentCompilerErrorText = value;
                this.RaisePropertyChanged(p => p.Message);
                this.RaisePropertyChanged(p => p.Owner.Owner.ItemTree.TreeItems);
            }
        }
        private List<Int32> _languageIndependentCompilerErrorNumbers = new List<int>();
        /// <summary>
        /// The setters for both lists replace the list without any notification.
        /// </summary>
        public List<Int32> LanguageIndependentErrorNumbers{
            get { return _languageIndependentErrorNumbers; }
            set { _languageIndependentErrorNumbers = value; }
        }
        public List<Int32> LanguageIndependentCompilerErrorNumbers{
            get { return _languageIndependentCompilerErrorNumbers; }
            set { _languageIndependentCompilerErrorNumbers = value; }
        }

        #endregion new LanguageIndependentText

        private String _description;
        public String Description {
            get { return _description; }
            set {
                _description = value;
                this.RaisePropertyChanged(p => p.Description);
                this.RaisePropertyChanged(p => p.Owner.Owner.ItemTree.TreeItems);
            }
        }
        public Image ImageObject {
            get {
                // When Owner is null or has no error image path, no image is built and null is
                // returned. The build is tried again on every read.
                if (_imageObject == null)
                    CreateImageObject();
                return _imageObject;
            }
        }

        private String _source;
        public String Source
        {
            get { return _source; }
            set
            {
                _source = value;
                this.RaisePropertyChanged(p => p.Source);
            }
        }

        private Int32 _line;
        public Int32 Line
        {
            get { return _line; }
            set
            {
                _line = value;
                this.RaisePropertyChanged(p => p.Line);
            }
        }

        private Int32 _column;
        public Int32 Column
        {
            get { return _column; }
            set
            {
                _column = value;
                this.RaisePropertyChanged(p => p.Column);
            }
        }

        /// <summary>
        /// The owner is needed for the icon path and for the tree-item notifications.
        /// </summary>
        public VPItemUIErrorInfo(IVPItemUIInfo owner)
        {
            Owner = owner;
        }
        protected override void OnDispose()
        {
            Owner = null;
            base.OnDispose();
        }
        #region Implementation of IVPItemUIErrorInfo

        void IVPItemUIErrorInfo.OnDispose()
        {
            OnDispose();
        }

        #endregion

        /// <summary>
        /// Copies only the number, description and position. The message, generators, number lists
        /// and owner stay as they were, and each assignment raises its own notification.
        /// </summary>
        public void Copy(IVPItemUIErrorInfo source)
        {
            Number = source.Number;
            Description = source.Description;
            Source = source.Source;
            Line = source.Line;
            Column = source.Column;
        }
        private void CreateImageObject()
        {
            if (Owner == null)
                return;
            if (String.IsNullOrEmpty(Owner.ErrorImageSource))
                return;
            // Same 16x16 size as the item icons. Malformed path text throws UriFormatException
            // here.
            _imageObject = new Image { Width = 16, Height = 16 };
            var imageSource = new BitmapImage();
            imageSource.BeginInit();
            imageSource.UriSource = new Uri(Owner.ErrorImageSource, UriKind.RelativeOrAbsolute);
            imageSource.EndInit();
            _imageObject.Source = imageSource;
        }
    }
}

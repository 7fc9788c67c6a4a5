/*
 * Pairs an EVPErrorTypes value, fixed at construction, with a 16x16 WPF Image that is built
 * lazily; the UI caption is just the enum member name.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Fehlertyp eines Ausgabe Eintrags.
    /// </summary>
    [ComVisible(false)]
    public class VPErrorType : IVPErrorType
    {
        #region Member

        /// <summary>
        /// This cached image stays null while ImageSource is empty, so each get tries to create it
        /// again until a source is set.
        /// </summary>
        private Image _imageObject;

        #endregion

        #region Ctor

        public VPErrorType(EVPErrorTypes errorType)
        {
            ErrorType = errorType;
        }

        #endregion

        #region IVPErrorType

        /// <summary>
        /// Image Control für den Error Type; wird beim ersten Zugriff aus <see cref="ImageSource"/> erstellt.
        /// </summary>
        public Image ImageObject
        {
            get
            {
                if (_imageObject == null)
                    CreateImageObject();
                return _imageObject;
            }
            set { _imageObject = value; }
        }

        public string ImageSource { get; set; }

        public string UICaption
        {
            get { return ErrorType.ToString(); }
        }

        public EVPErrorTypes ErrorType { get; private set; }

        #endregion

        #region Private Methods

        private void CreateImageObject()
        {
            if (string.IsNullOrEmpty(ImageSource))
                return;
            var imageSource = new BitmapImage();
            imageSource.BeginInit();
            // RelativeOrAbsolute accepts both absolute URIs and relative paths. UriSource must be
            // set between BeginInit and EndInit for the bitmap to pick it up.
            imageSource.UriSource = new Uri(ImageSource, UriKind.RelativeOrAbsolute);
            imageSource.EndInit();
            _imageObject = new Image { Width = 16, Height = 16, Source = imageSource };
        }

        #endregion
    }
}

/*
 * A context-menu header command whose caption comes from the supplied delegate on every read, so
 * it follows the object's current name.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    /// <summary>
    /// Kopfzeile eines Kontextmenüs: Bild und der aktuelle Name des Objekts.
    /// </summary>
    [ComVisible(false)]
    public class VPCommandHeader : VPCommand
    {
        private readonly Func<string> _captionProvider;

        public VPCommandHeader(string imageSource, Func<string> captionProvider)
        {
            _captionProvider = captionProvider;
            ItemUI.ImageSource = imageSource;
            IsVisible = true;
        }

        public override string Caption
        {
            get { return _captionProvider(); }
            // Assignments go to the base caption, but reads still call the delegate.
            set { base.Caption = value; }
        }
    }
}

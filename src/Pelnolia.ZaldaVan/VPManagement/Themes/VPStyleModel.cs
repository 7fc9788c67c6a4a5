/*
 * Plain description of a theme: its name, the URI of its XAML resource and an integer display
 * value.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Themes
{
    [ComVisible(false)]
    public class VPTheme
    {
        public string Name { get; set; }
        public string XamlUri { get; set; }
        public int DisplayValue { get; set; }
    }
}

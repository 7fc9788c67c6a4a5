using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Themes
{
    /// <summary>
    /// Interface of the ThemeManager object.
    /// </summary>
    [ComVisible(false)]
    public interface IVPThemeManager
    {
        #region public properties

        /// <summary>
        /// Liste aller aktiven Themes.
        /// </summary>
        Collection<VPTheme> Themes { get; set; }

        /// <summary>
        /// Zeiger auf das aktive Theme das zur Anwendung kommt.
        /// </summary>
        VPTheme CurrentTheme { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Setzt ein aktuelles Theme anhand dem XAML Uri der Themestruktur.
        /// </summary>
        /// <param name="xamlUri">Der Uri des Themes auf dem XAML-File.</param>
        void SetCurrentThemeByUri(string xamlUri);        

        #endregion
    }
}

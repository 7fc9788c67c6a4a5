/*
 * Texts are looked up by integer id in the active language. The indexer returns a
 * VPLanguageTextItem, and the GetText variants return a string; one of them takes a fallback text.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Language
{
    /// <summary>
    /// Sprachverwaltung: Texte nach Id in der aktiven Sprache.
    /// </summary>
    [ComVisible(false)]
    public interface IVPLanguageManager
    {
        VPLanguageTextItem this[int id] { get; }

        Collection<VPLanguageItem> Languages { get; set; }

        VPLanguageItem ActiveLanguageKey { get; set; }

        CultureInfo ActiveCulture { get; }

        string GetText(int id);

        string GetText(int id, string defaultText);

        string GetTextExplicit(int id);
    }
}

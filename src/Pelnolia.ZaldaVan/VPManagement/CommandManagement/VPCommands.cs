/*
 * Observable list of an object's commands, so bound views see each addition and removal.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    /// <summary>
    /// Liste der Kommandos eines Objekts.
    /// </summary>
    [ComVisible(false)]
    public class VPCommands : ObservableCollection<VPCommand>
    {
        #region Methods
        public VPCommand GetCommandByName(string name)
        {
            // Returns the first exact, case-sensitive name match, or null if none matches.
            return this.FirstOrDefault(command => command.Name == name);
        }
        #endregion
    }
}

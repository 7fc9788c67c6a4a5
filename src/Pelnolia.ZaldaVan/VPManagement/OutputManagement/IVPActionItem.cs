using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Interface einer Aktion.
    /// </summary>
    [ComVisible(false)]
    public interface IVPActionItem: IVPTreeItemTooltipOwner, IVPGlobalEventCacheOwner, IDisposable
    {
        /// <summary>
        /// Aktion (Ausdrucksbaum) die nach Ausführung auf die Daten der sekundären Liste ausgewertet wird.
        /// </summary>
        Expression<Func<EVPActionTypes, IVPOutputEntry, bool>> Action { get; }

        /// <summary>
        /// Typ der Action.
        /// </summary>
        EVPActionTypes ActionType { get; }

        /// <summary>
        /// Zeigt an, ob die Aktion das Hauptkommando ist.
        /// </summary>
        bool IsMainActionCommand { get; set; }

        /// <summary>
        /// Image Source für die Aktion.
        /// </summary>
        string ImageSource { get; set; }

        /// <summary>
        /// Caption der Aktion.
        /// </summary>
        string UICaption { get; set; }

        /// <summary>
        /// Ausführungsreihenfolge der Aktion.
        /// </summary>
        int Sequence { get; set; }

        /// <summary>
        /// Specify the automatic execution of the action.
        /// </summary>
        EVPActionAutomationType AutomationType { get; set; }

        /// <summary>
        /// Setters for all tooltip information.
        /// </summary>
        void SetTooltipInfo(string header, string message, string description, string remark);

        /// <summary>
        /// Executes action immediate.
        /// </summary>
        void OnExecuteAction(IVPOutputEntry param);

    }
}

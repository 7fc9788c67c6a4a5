using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes
{
    /// <summary>
    /// Kommando, das Ausführung und Ausführbarkeit an Delegaten weitergibt.
    /// </summary>
    [ComVisible(false)]
    public class VPDelegateCommand : VPDelegateCommand<object>
    {
        public VPDelegateCommand(Func<object, bool> canExecute, Action<object> execute) : base(canExecute, execute)
        {
        }
    }
}

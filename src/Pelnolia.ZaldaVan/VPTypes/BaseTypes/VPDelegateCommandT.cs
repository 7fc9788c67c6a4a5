/*
 * Wraps two delegates as a command: CanExecute asks the check delegate and Execute runs the
 * action. RaiseCanExecuteChanged lets callers announce that the check result may have changed.
 */
using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes
{
    /// <summary>
    /// Kommando mit typisiertem Parameter, das Ausführung und Ausführbarkeit an Delegaten weitergibt.
    /// </summary>
    [ComVisible(false)]
    public class VPDelegateCommand<T> : IVPRequeriableCommand
    {
        #region Variables
        private readonly Func<T, bool> _canExecute;
        private readonly Action<T> _execute;
        #endregion

        #region Constructors
        public VPDelegateCommand(Func<T, bool> canExecute, Action<T> execute)
        {
            _canExecute = canExecute;
            _execute = execute;
        }
        #endregion

        #region ICommand
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // A null check delegate makes the command always executable. A parameter that is not a
            // T, including null, reaches both delegates as default(T), for example 0 for int.
            return _canExecute == null || _canExecute(parameter is T value ? value : default(T));
        }

        public void Execute(object parameter)
        {
            _execute(parameter is T value ? value : default(T));
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}

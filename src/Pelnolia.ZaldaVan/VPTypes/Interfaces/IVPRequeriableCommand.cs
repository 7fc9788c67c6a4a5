/*
 * Extends the WPF ICommand contract with RaiseCanExecuteChanged, a public method that outside code
 * can call on the command.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    [ComVisibleAttribute(false)]
    public interface IVPRequeriableCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }
}

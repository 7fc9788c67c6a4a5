/*
 * Contract for an item carrying an IsActive flag and two settable commands, ActiveChangedCommand
 * typed with a bool parameter and BringIntoViewCommand as a plain WPF ICommand.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    using Pelnolia.ZaldaVan.VPTypes.BaseTypes;

    [ComVisibleAttribute(false)]
    public interface IVPNetworkContainerItem
    {
        VPDelegateCommand<bool> ActiveChangedCommand
        {
            get;
            set;
        }

        ICommand BringIntoViewCommand
        {
            get;
            set;
        }

        bool IsActive
        {
            get;
            set;
        }
    }
}

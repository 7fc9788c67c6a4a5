/*
 * Contract for objects with a DataContext that raise two kinds of notification, one per changed
 * property name and one per EVPStatusChangeType kind, and report through a read-only flag whether
 * object-change notification is suspended; it also inherits IsProjectChildren.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using Pelnolia.ZaldaVan.VPTypes.Enumeration;
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public interface IVPObject : IVPGlobalEventCacheOwner
    {
        #region Properties
        object DataContext
        {
            get;
            set;
        }
        #endregion

        #region Methods
        void OnPropertyChanged(string propertyName);

        void OnObjectChanged(EVPStatusChangeType message);
        
        bool IsObjectChangeNotificationSuspended
        {
            get;
        }
        #endregion
    }
}

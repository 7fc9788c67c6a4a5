/*
 * Routes the project's explicit IVPExchangeable and IVPProject members to members of the class.
 * Exchange returns the result of ExchangeData. The suspension flag reads and writes
 * IsObjectChangeNotificationSuspended, whose getter reports false while notifications are forced.
 */
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement
{
    public partial class VPProject
    {
        #region IVPExchangeable

        bool IVPExchangeable.Exchange()
        {
            return ExchangeData();
        }
        #endregion

        #region IVPProject

        bool IVPProject.IsProjectChangeNotificationSuspended
        {
            get
            {
                return IsObjectChangeNotificationSuspended;
            }
            set 
            {
                IsObjectChangeNotificationSuspended = value;
            }
        }
        #endregion
    }
}

using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.Usermanagement
{
    /// <summary>
    /// A right of the user management (table usermgm_right): its link is the value of EVPUserRightPermissionIdents,
    /// its rule type tells a security right from a function right.
    /// </summary>
    [ComVisible(false)]
    public class VPUserRule : IVPUserRule
    {
        #region Properties

        public IVPDescriptionInfo Description { get; set; }

        public Guid Id { get; set; }

        public int Link { get; set; }

        public string Name { get; set; }

        public EVPUserAccountType RuleType { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.Usermanagement
{
    /// <summary>
    /// An account of the user management with its rights: a security role (table usermgm_security_role)
    /// or a function profile (table usermgm_profile).
    /// </summary>
    [ComVisible(false)]
    public class VPUserAccount : IVPUserAccount
    {
        #region Properties

        public EVPUserAccountType AccountType { get; set; }

        public IVPDescriptionInfo Description { get; set; }

        public Guid Id { get; set; }

        public uint Level { get; set; }

        public int Link { get; set; }

        public string Name { get; set; }

        public List<IVPUserRule> Rules { get; } = new List<IVPUserRule>();

        /// <summary>
        /// The function rights among the rights of the account
        /// </summary>
        public IEnumerable<IVPUserRule> FunctionRules => Rules.Where(rule => rule.RuleType == EVPUserAccountType.Function);

        /// <summary>
        /// The security rights among the rights of the account
        /// </summary>
        public IEnumerable<IVPUserRule> SecurityRules => Rules.Where(rule => rule.RuleType == EVPUserAccountType.Security);

        #endregion

        #region Methods

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}

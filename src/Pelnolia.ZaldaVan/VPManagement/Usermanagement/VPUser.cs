using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Usermanagement
{
    /// <summary>
    /// A user of the user management (tables usermgm_user and usermgm_password) with its security role and function profile.
    /// </summary>
    [ComVisible(false)]
    public class VPUser : IVPUser
    {
        #region Properties

        public IVPDescriptionInfo Description { get; set; }

        public string FullName { get; set; }

        public Guid Id { get; set; }

        public bool IsDeleted { get; internal set; }

        public int Link { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The password in clear text that <see cref="VPUserManagement.AddUser"/> stores; the tables keep only its hash,
        /// so a user read from them has none.
        /// </summary>
        public string Password { get; set; }

        public bool PasswordChangeableByUser { get; set; } = true;

        public bool PasswordChangeByNextLogin { get; set; }

        /// <summary>
        /// The date (local time) after which the password no longer logs in, if <see cref="PasswordExpire"/> is set
        /// </summary>
        public DateTime PasswordExpirationDate { get; set; }

        public bool PasswordExpire { get; set; }

        public int PasswordVersion { get; set; }

        public string PersonalNumber { get; set; }

        public IVPUserAccount UserFunctionAccount { get; set; }

        public IVPUserAccount UserSecurityAccount { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}

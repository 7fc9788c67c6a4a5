using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Usermanagement
{
    /// <summary>
    /// The description of a user, an account or a right (table description): its text and the id of its language text.
    /// </summary>
    [ComVisible(false)]
    public class VPUserDescription : IVPDescriptionInfo
    {
        #region Properties

        public Guid InfoId { get; set; }

        public int InfoLink { get; set; }

        public string InfoTag { get; set; }

        public int InfoTagId { get; set; }

        public string InfoText { get; set; }

        public DateTime InfoModification { get; set; }

        #endregion
    }
}

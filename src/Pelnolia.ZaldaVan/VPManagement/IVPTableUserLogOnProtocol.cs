/*
 * Logon protocol row holding the authentication server, computer, session, user names, a short
 * status, a message code, and int logon and logoff times.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPTableUserLogOnProtocol : IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        string authServer { get; set; }

        string computer { get; set; }

        int id { get; set; }

        /// <summary>
        /// LastModified is long, while logon and logoff times are int.
        /// </summary>
        long LastModified { get; set; }

        int logoffTime { get; set; }

        int logonMsgCode { get; set; }

        short logonStatus { get; set; }

        int logonTime { get; set; }

        string session { get; set; }

        string user_fullname { get; set; }

        /// <summary>
        /// The user link here is a Guid, unlike the int link columns elsewhere.
        /// </summary>
        Guid userlink { get; set; }

        string username { get; set; }
    }
}

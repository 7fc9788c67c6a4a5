/*
 * Lock list row that names the locked object by Guid, class, base type and type, together with the
 * computer, session and user holding the lock. It also has a short lock mode and an int lock time.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPTableLockList : IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        string Computer { get; set; }

        int Id { get; set; }

        short LockMode { get; set; }

        int LockTime { get; set; }

        string ObjBaseType { get; set; }

        string ObjClass { get; set; }

        Guid ObjGuid { get; set; }

        string ObjType { get; set; }

        string Session { get; set; }

        /// <summary>
        /// Last modified is a long, while LockTime is an int.
        /// </summary>
        long LastModified { get; set; }

        string User { get; set; }

        int UserLink { get; set; }

        int Rc { get; set; }

        string RcMsg { get; set; }
    }
}

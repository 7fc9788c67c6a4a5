using System;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle lock_list: die Sperre eines Objekts durch einen Benutzer.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "lock_list")]
    public class VPTableLockList : VPDataRow, IVPTableLockList
    {
        [Column(Name = "id", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id { get; set; }

        [Column(Name = "obj_guid")]
        public Guid ObjGuid { get; set; }

        [Column(Name = "obj_class")]
        public string ObjClass { get; set; }

        [Column(Name = "obj_base_type")]
        public string ObjBaseType { get; set; }

        [Column(Name = "obj_type")]
        public string ObjType { get; set; }

        [Column(Name = "lock_mode")]
        public short LockMode { get; set; }

        [Column(Name = "lock_time")]
        public int LockTime { get; set; }

        [Column(Name = "computer")]
        public string Computer { get; set; }

        [Column(Name = "session")]
        public string Session { get; set; }

        [Column(Name = "user")]
        public string User { get; set; }

        [Column(Name = "user_link")]
        public int UserLink { get; set; }

        [Column(Name = "last_modified")]
        public long LastModified { get; set; }

        /// <summary>
        /// Der Rückgabecode des letzten Sperrvorgangs (keine Spalte).
        /// </summary>
        public int Rc { get; set; }

        /// <summary>
        /// Die Meldung des letzten Sperrvorgangs (keine Spalte).
        /// </summary>
        public string RcMsg { get; set; }
    }
}

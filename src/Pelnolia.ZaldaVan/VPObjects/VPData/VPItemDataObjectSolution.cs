using System;
using System.Linq;

using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Extension;
using Pelnolia.ZaldaVan.VPManagement.Logging;

using Pelnolia.ZaldaVan.VPObjects.VPFactories;

using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    /// <summary>
    /// Die Lösung stellt das Repräsentat zu der Liste und den in ihm enthaltenen Elementen
    /// der Elementbücher dar, in welchen z.B. Kostenpositionen, Maschinen, Werkzeuge, Material
    /// oder Menschen als Ausprägung dazu hängen können.
    /// </summary>
    /// <example>
    /// Fahrzeug-Kostenvoranschlag - Eine Liste von Elementen
    /// </example>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemDataObjectSolution : VPItemDataObject
    {
        /// <summary>
        /// Gibt den Datenwert des primären Schlüssels als globale eindeutige
        /// Identifikationsnummer zurück, welche dem Datenobjekt vergeben wurde.
        /// </summary>
        public override Guid DataGuid
        {
            get
            {
                return this.ItemData.GetGuidValue("id");
            }

            set
            {
                this.ItemData.SetValue("id", value);
                // The new id is pushed to every sub object not marked Deleted. Objects of class
                // "item" get it as parentid and are reparented to this solution; all others get it
                // as ownerid.
                foreach (var item in SubObjects.Where(n => n.Status != EVPItemStatus.Deleted))
                {
                    var key = "ownerid";
                    if (item.ItemClass.Value == "item")
                    {
                        key = "parentid";
                        item.Parent = this;
                    }
                    item.Data.SetValue(key, value);
                }
            }
        }

        /// <summary>
        /// Gibt den Datenwert des primären Schlüssels vom Datenobjekt zurück.
        /// </summary>
        public override int DataLink
        {
            get
            {
                return this.ItemData.GetValue<int>("link");
            }

            set
            {
                this.ItemData.SetValue("link", value);
                // Same rule for the link: parentlink for "item" objects, ownerlink for all others.
                // Deleted objects are skipped.
                foreach (var item in SubObjects.Where(n => n.Status != EVPItemStatus.Deleted))
                {
                    var key = "ownerlink";
                    if (item.ItemClass.Value == "item")
                    {
                        key = "parentlink";
                        item.Parent = this;
                    }
                    item.Data.SetValue(key, value);
                }
            }
        }

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public VPItemDataObjectSolution()
        {
        }

        /// <summary>
        /// Überladener Konstruktor mit Angabe von der Datenbankverbindung und der VP-Element-ID
        /// </summary>
        /// <param name="accessor">Datenbankverbindung</param>
        /// <param name="id">globale eindeutige VP-Element Identifikationsnummer</param>
        public VPItemDataObjectSolution(IVPDataManagement manager, IVPDataAccessor accessor, int id) : 
            base(manager, accessor, id)
        {
        }

        /// <summary>
        /// Überladener Konstruktor mit Angabe von der Datenbankverbindung und der VP-Element-ID
        /// </summary>
        /// <param name="accessor">Datenbankverbindung</param>
        /// <param name="id">globale eindeutige VP-Element Identifikationsnummer</param>
        public VPItemDataObjectSolution(IVPDataManagement manager, IVPDataAccessor accessor, Guid id) :
            base(manager, accessor, id)
        {
        }

        #region Loadfunctions
        /// <summary>
        /// Laden/Aktualisieren Element mit der Unterebenen abhängig von der Level-Tiefe.
        /// </summary>
        /// <param name="subObjectLevel">Sollen auch die Teilelemente mit 
        /// einer angegebenen Anzahl von der Unterebenen (Level) geladen/aktualisiert werden?
        /// </param>
        public override bool Init(int subObjectLevel)
        {
            // The time covers Init plus the sub data load. More than 750 ms only writes a debug
            // marker and does not change the result.
            DateTime curTime = DateTime.Now;

            if (Init())
            {
                if (subObjectLevel != 0)
                {
                    // Level 0 keeps the existing sub objects; any other level rebuilds them.
                    SubObjects.Clear();
                    InitSubData(subObjectLevel);
                }
                if ((DateTime.Now.Ticks - curTime.Ticks) / TimeSpan.TicksPerMillisecond > 750)
                {
                    VPLoggingFunctions.Debug(this, "\n" +
                        "################################################################\n" +
                        "\t\tOPTIMIERUNG ERFORDERLICH\n" +
                        "################################################################");
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lädt/Aktualisiert alle Projekt-Elemente
        /// </summary>
        /// <param name="subObjectLevel">Sollen auch die Teilelemente mit 
        /// einer angegebenen Anzahl von der Unterebenen (Level) geladen/aktualisiert werden?
        /// </param>
        internal override void InitSubData(int subObjectLevel)
        {
            if (DataManager == null || Accessor == null)
            {
                return;
            }

            // Only one pass: the projects owned by this solution's link, read through a new
            // accessor in the ItemProject context. With a link of 0 nothing is loaded.
            var childAccessor = Accessor.DataSource.CreateAccessor(VPAccessorDataContext.EVPDataSourceBaseContext.ItemProject);
            int projLink = Data.GetValue<int>("link");
            if (projLink == 0)
            {
                return;
            }

            // Lade zunächst die zu dem Projekt gehörenden Elemente-Baustein vom aktuellen Datenobjekt
            var results = DataManager.GetSubObjectList(childAccessor, ownerLink: projLink, tag: this);
            if (results != null && results.Count > 0)
            {
                // The level is lowered once, and only when projects were found. A solution loaded
                // with level 1 gives its projects level 0, and they load no sub objects of their
                // own.
                subObjectLevel--;
                foreach (var child in results)
                {
                    // Each project is parented to this solution before its Init, so its own
                    // loading already sees the parent.
                    this.SubObjects.Add(VPItemDataObjectFactory.Instance.CreateDataObject(this.DataManager, childAccessor, child.Id));
                    this.SubObjects[this.SubObjects.Count - 1].Parent = this;
                    if (child is IVPResultTreeChildSelection)
                    {
                        this.SubObjects[this.SubObjects.Count - 1].Tag = ((IVPResultTreeChildSelection)child).Tag;
                    }
                    this.SubObjects[this.SubObjects.Count - 1].Init(subObjectLevel);
                }
            }
        }
        #endregion
    }
}

using System;
using System.Collections.ObjectModel;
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
    /// Das Projekt stellt einen Teil der Lösung dar. Es beinhaltet die dazu notwendigen Werte
    /// und Menge, Teilelemente sowie Auswahlmöglichkeiten.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPItemDataObjectProject : VPItemDataObject
    {
        /// <summary>
        /// Sammlung der Anwender die Zugriff zum Projekt besitzen.
        /// </summary>
        private ObservableCollection<IVPUser>          _users;
        /// <summary>
        /// Accessor in the user management context. Init recreates it on every call from the same
        /// connector as this object's data source.
        /// </summary>
        private IVPDataAccessor                        _useraccess;

        /// <summary>
        /// Sammlung der Anwender die Zugriff zum Projekt besitzen.
        /// </summary>
        public ObservableCollection<IVPUser> UserAccessList
        {
            get
            {
                // Returns the live collection, so changes made by callers are seen by this object.
                // Init empties it on every reload.
                return _users;
            }
        }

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
                // "item" get it as parentid and are reparented to this project; all others get it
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
                // Same rule as DataGuid: "item" objects get the link as parentlink and are
                // reparented, all others get it as ownerlink. Deleted objects are skipped.
                foreach (var item in SubObjects.Where( n => n.Status != EVPItemStatus.Deleted ))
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
        public VPItemDataObjectProject()
        {
            Initialize();
        }

        /// <summary>
        /// Überladener Konstruktor mit Angabe von der Datenbankverbindung und der VP-Element-ID
        /// </summary>
        /// <param name="accessor">Datenbankverbindung</param>
        /// <param name="id">globale eindeutige VP-Element Identifikationsnummer</param>
        public VPItemDataObjectProject(IVPDataManagement manager, IVPDataAccessor accessor, int id) : 
            base(manager, accessor, id)
        {
            Initialize();
        }

        /// <summary>
        /// Überladener Konstruktor mit Angabe von der Datenbankverbindung und der VP-Element-ID
        /// </summary>
        /// <param name="accessor">Datenbankverbindung</param>
        /// <param name="id">globale eindeutige VP-Element Identifikationsnummer</param>
        public VPItemDataObjectProject(IVPDataManagement manager, IVPDataAccessor accessor, Guid id) :
            base(manager, accessor, id)
        {
            Initialize();
        }

        /// <summary>
        /// Standarddestruktor
        /// </summary>
        ~VPItemDataObjectProject()
        {
            if (_users != null)
            {
                _users.Clear();
                _users = null;
            }
            _useraccess = null;
        }

        /// <summary>
        /// Initialisieren der benutzerdefinierten Felder
        /// </summary>
        private void Initialize()
        {
            // Every constructor calls this, so UserAccessList is not null right after
            // construction.
            _users = new ObservableCollection<IVPUser>();
        }

        #region Save/Load

        /// <summary>
        /// Speichert die Zugriffsrechte auf das Projekt.
        /// </summary>
        private bool SaveUserRelations()
        {
            // A missing or empty user list counts as success.
            if (_users == null || _users.Count == 0)
            {
                return true;
            }


            return true;
        }

        #endregion

        #region Loadfunctions

        /// <summary>
        /// Laden/Aktualisieren der benutzerdefinierten Daten
        /// </summary>
        /// <returns>Wenn True, wurden die Daten erfolgreich geladen/aktualisiert.
        /// Bei False sind Fehler aufgetreten.
        /// </returns>
        public override bool Init()
        {
            // If base.Init fails, false is returned and nothing below runs. With no manager or
            // accessor, base success alone yields true.
            if (base.Init())
            {
                if (DataManager != null && Accessor != null)
                {
                    _useraccess = null;
                    if (_useraccess == null)
                    {
                        _useraccess = DataManager.GetAccessor(Accessor.DataSource.ConnectorBase, VPAccessorDataContext.EVPBindingType.Usermanagement);
                        if (_useraccess != null)
                        {
                            _useraccess.Context = VPAccessorDataContext.EVPDataSourceBaseContext.UserManagement;
                        }
                    }

                    if (_users != null)
                    {
                        // The user list is emptied on every reload and is not refilled here.
                        _users.Clear();
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Laden/Aktualisieren Element mit der Unterebenen abhängig von der Level-Tiefe.
        /// </summary>
        /// <param name="subObjectLevel">Sollen auch die Teilelemente mit 
        /// einer angegebenen Anzahl von der Unterebenen (Level) geladen/aktualisiert werden?
        /// </param>
        public override bool Init(int subObjectLevel)
        {
            // The time covers Init plus the sub data load. More than 750 ms only writes a debug
            // marker and does not change the result: 8,000,000 ticks / 10,000 ticks per ms = 800
            // ms, which is logged.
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

            // Loading runs in two passes on separate accessors: first the item blocks found by
            // owner link, then the modules from the tree query. With a link of 0 neither pass
            // runs.
            var childAccessor = Accessor.DataSource.CreateAccessor(VPAccessorDataContext.EVPDataSourceBaseContext.Item);
            int projLink = Data.GetValue<int>("link");
            if (projLink == 0)
            {
                return;
            }

            // Lade zunächst die zu dem Projekt gehörenden Elemente-Baustein vom aktuellen Datenobjekt
            var results = DataManager.GetSubObjectList(childAccessor, ownerLink: projLink, tag: this);
            if (results != null && results.Count > 0)
            {
                foreach (var child in results)
                {
                    // Item children are parented to this project and loaded with the level as
                    // passed in, not lowered.
                    this.SubObjects.Add(VPItemDataObjectFactory.Instance.CreateDataObject(this.DataManager, childAccessor, child.Id));
                    this.SubObjects[this.SubObjects.Count - 1].Parent = this;
                    if (child is IVPResultTreeChildSelection)
                    {
                        this.SubObjects[this.SubObjects.Count - 1].Tag = ((IVPResultTreeChildSelection)child).Tag;
                    }
                    this.SubObjects[this.SubObjects.Count - 1].Init(subObjectLevel);
                }
            }
            // Lade zunächst die zu dem Projekt gehörenden Element-Module
            childAccessor = Accessor.DataSource.CreateAccessor(VPAccessorDataContext.EVPDataSourceBaseContext.Modul);
            {
                var results2 = DataManager.GetTreeSubObjectList(childAccessor, projLink, 0, 0, this);
                if (results2 != null && results2.Count > 0)
                {
                    // The level is lowered once, and only when modules exist, so modules load one
                    // level less deep than the item children.
                    subObjectLevel--;
                    foreach (var child in results2)
                    {
                        // Modules are filled from the tree row and marked Empty before their own
                        // Init runs.
                        var newItem = VPItemDataObjectFactory.Instance.CreateDataObject(this.DataManager, childAccessor, child.Id);
                        newItem.Tag = child.Tag;
                        newItem.DataLink = child.Link;
                        newItem.Name = child.Name;
                        if (child.Icon != null)
                        {
                            newItem.Image = VPDataConvertFunction.ConvertToString(child.Icon.ToArray());
                        }
                        newItem.Tag = child.Tag;
                        newItem.ItemClass.Value = child.Class;
                        newItem.ItemBaseType.Value = child.BaseType;
                        newItem.ItemType.Value = child.Type;
                        newItem.ItemCategory.Value = child.Category;
                        newItem.ItemGroup.Value = child.Group;
                        newItem.Status = EVPItemStatus.Empty;
                        this.SubObjects.Add(newItem);
                        this.SubObjects[this.SubObjects.Count - 1].Parent = this;
                        this.SubObjects[this.SubObjects.Count - 1].Init(subObjectLevel);
                    }
                }
            }
        }
        #endregion
        #region Savefunctions

        /// <summary>
        /// Speichert die Daten in der Datenbank.
        /// </summary>
        /// <returns>Wird True zurückgeliefert, wurden die Daten erfolgreich gespeichert.
        /// Bei False sind Fehler aufgetreten.
        /// </returns>
        public override bool Save()
        {
            // A transaction is opened only if none is in use. Only the call that opened it commits
            // or rolls it back, so a save nested in an outer transaction leaves that decision to
            // the outer owner.
            bool retValue = false;
            bool isTransOpen = false;

            try
            {
                if (!Accessor.DataSource.IsTransactionUsed())
                {
                    isTransOpen = Accessor.DataSource.BeginTransaction();
                }
                retValue = base.Save();
                if (retValue)
                {   // Wurden die Daten des VP-Objektes erfolgreich gespeichert, so sichern wir die Zugriffsrechte
                    retValue = SaveUserRelations();
                }
            }
            finally
            {
                // Commit needs both a true result and no accessor exception; anything else rolls
                // back. If base.Save throws, retValue is still false, so the rollback runs in
                // finally and the exception still propagates.
                if (isTransOpen && Accessor.DataSource.IsTransactionUsed())
                {
                    if (Accessor.AccessorException == null && retValue != false)
                    { // Die Daten konnte ohne Fehler gespeichert werden, Transaktion freigeben
                        Accessor.DataSource.CommitTransaction();
                    }
                    else
                    {   // Daten konnten nicht erfolgreich gespeichert werden, Transaktion zurückrollen
                        Accessor.DataSource.RollbackTransaction();
                    }
                }
            }
            return retValue;
        }
        /// <summary>
        /// Speichert die Daten in der Datenbank. Aufruf erfolgt aus einer Strategie, wo
        /// physisch bereits eine Transaktion geöffnet wurde.
        /// </summary>
        /// <returns>Wird True zurückgeliefert, wurden die Daten erfolgreich gespeichert.
        /// Bei False sind Fehler aufgetreten.
        /// </returns>
        public override bool SaveFromStrategy()
        {
            // No transaction handling here; the calling strategy already holds it.
            bool retValue = base.SaveFromStrategy();
            if (retValue)
            {   // Wurden die Daten des VP-Objektes erfolgreich gespeichert, so sichern wir die Zugriffsrechte
                retValue = SaveUserRelations();
            }
            return retValue;
        }
        #endregion
    }
}

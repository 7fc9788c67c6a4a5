/*
 * Holds the parts every data provider of a binding shares: the binding name from the configuration
 * node, the binding type, the last error and the row classes for mapping interfaces. Subclasses
 * supply child selection, transactions, storage facts and CreateAccessor(context), and the
 * parameterless CreateAccessor picks that context from the binding type. The
 * CreateObjectMappingInstance overloads resolve a row class through VPDataTables.RowType and
 * instantiate it with Activator. The LINQ to SQL members of IVPDataProvider all throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement
{
    /// <summary>
    /// Die gemeinsamen Teile der Datenquellen einer Bindung: Name und Typ der Bindung, Verbindung, Fehler und die Zeilenklassen.
    /// </summary>
    [ComVisible(false)]
    public abstract class VPDataProviderBase : IVPDataProvider
    {
        #region Ctor

        /// <summary>
        /// Erzeugt die Datenquelle des Bindungsknotens der Konfiguration.
        /// </summary>
        protected VPDataProviderBase(IVPConfigurationNode binding, EVPBindingType bindingType)
        {
            // The binding node must not be null, since its "name" attribute is read at once; the
            // name is fixed for the provider's lifetime because BindingName has no setter.
            BindingName = binding.GetAttributByName("name");
            TypeOfBinding = bindingType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created once per provider and never replaced, because the property has only a getter.
        /// </summary>
        public object TaskSyncObject { get; } = new object();

        public IVPAccessorCreatorFactory AccessorCreatorFactory { get; set; }

        public string BindingName { get; }

        public EVPBindingType TypeOfBinding { get; }

        /// <summary>
        /// Der letzte Fehler der Datenquelle.
        /// </summary>
        public VPExceptionBase BindingException { get; protected set; }

        public VPLogCategory TraceLevel { get; set; }

        public abstract string HostName { get; }

        public Guid ConnectorBase { get; set; }

        public abstract bool ExistsStorage { get; }

        public IVPDataStrategyProvider DataStrategyProvider { get; set; }

        /// <summary>
        /// Der Kontext der Accessoren, die CreateAccessor() ohne Kontext erzeugt.
        /// </summary>
        protected EVPDataSourceBaseContext DefaultContext
        {
            get
            {
                // Only the user and lock management bindings get their own contexts; every other
                // binding type, XmlStorage included, falls to Item, so CreateAccessor() on an XML
                // provider yields an Item accessor.
                switch (TypeOfBinding)
                {
                    case EVPBindingType.Usermanagement:
                        return EVPDataSourceBaseContext.UserManagement;
                    case EVPBindingType.Lockmanagement:
                        return EVPDataSourceBaseContext.LockManagement;
                    default:
                        return EVPDataSourceBaseContext.Item;
                }
            }
        }

        #endregion

        #region Abstract Methods

        public abstract List<IVPResultChildSelection> SelectObjectChilds(int? dataContext, int? ownerLink, int? parentId, int? dataTemplateLink, object tag = null);

        public abstract List<IVPResultChildSelection> SelectObjectChilds(int? dataContext, int? ownerLink, bool? ownerDevice, object tag = null);

        public abstract List<IVPResultTreeChildSelection> SelectTreeObjectChilds(int? dataContext, int? ownerLink, int? parentId, int? dataTemplateLink, object tag = null);

        public abstract List<IVPResultChildSelection> SelectItem(Guid objectId);

        public abstract bool IsTransactionUsed();

        public abstract bool BeginTransaction();

        public abstract bool CommitTransaction();

        public abstract bool RollbackTransaction();

        /// <summary>
        /// The parameterless CreateAccessor below calls this with DefaultContext.
        /// </summary>
        public abstract IVPDataAccessor CreateAccessor(EVPDataSourceBaseContext dataInterfacecontext);

        public abstract void Dispose();

        #endregion

        #region Public Methods

        public List<IVPResultTreeChildSelection> SelectTreeObjectChilds(int? dataContext, int? ownerLink, int? parentId)
        {
            // The template link is passed as null and the tag keeps its default of null.
            return SelectTreeObjectChilds(dataContext, ownerLink, parentId, null);
        }

        /// <summary>
        /// Der Zeitstempel jetzt (Sekunden seit 1984, UTC).
        /// </summary>
        public int PelnoliaGetUtcTimeStamp()
        {
            // The cast narrows whatever GetUtcTimeStamp returns to int.
            return (int)VPDataConvertFunction.GetUtcTimeStamp();
        }

        public void ClearException()
        {
            // Only resets the stored error; an accessor's own AccessorException is untouched.
            BindingException = null;
        }

        public IVPDataAccessor CreateAccessor()
        {
            return CreateAccessor(DefaultContext);
        }

        public TObject CreateObjectMappingInstance<TObject>() where TObject : IVPCreatableResultObject
        {
            // UnKnown belongs to no context family in VPDataTables, so this overload only resolves
            // concrete classes and the interfaces listed in its fixed map; a content interface
            // throws ArgumentException. The row class needs a public parameterless constructor for
            // Activator.
            return (TObject)Activator.CreateInstance(VPDataTables.RowType(typeof(TObject), EVPDataSourceBaseContext.UnKnown));
        }

        /// <summary>
        /// Erzeugt eine neue Zeile der Tabelle, die im Kontext die Schnittstelle liefert.
        /// </summary>
        public TObject CreateObjectMappingInstance<TObject>(uint context) where TObject : IVPCreatableMappingObject
        {
            // The context is reduced by GetBaseContext before the lookup, so a content interface
            // resolves to the row class of that base context's family, when that class implements
            // TObject.
            return (TObject)Activator.CreateInstance(VPDataTables.RowType(typeof(TObject), GetBaseContext(context)));
        }

        public TObject CreateObjectMappingInstance<TObject>(EVPDataSourceSubContext context) where TObject : IVPCreatableMappingObject
        {
            // The enum value is cast to its number and handled like a raw sub-context.
            return CreateObjectMappingInstance<TObject>((uint)context);
        }

        #endregion

        #region LINQ to SQL

        // Die Tabellen, Änderungsverfolgung und Mehrfach-Ergebnisse von LINQ to SQL gibt es nur auf dem SQL Server;
        // die Datenquellen hier schreiben jede Zeile sofort (IVPAccessorDataFactory.WriteData/DeleteData).

        void IVPDataProvider.Refresh(RefreshMode mode, object entity)
        {
            // Being an explicit implementation, this is reachable only through an IVPDataProvider
            // reference, and it fails for every argument.
            throw new NotSupportedException(LinqToSqlOnly);
        }

        void IVPDataProvider.Refresh(RefreshMode mode, params object[] entities)
        {
            throw new NotSupportedException(LinqToSqlOnly);
        }

        void IVPDataProvider.Refresh(RefreshMode mode, IEnumerable entities)
        {
            throw new NotSupportedException(LinqToSqlOnly);
        }

        void IVPDataProvider.SubmitChanges()
        {
            throw new NotSupportedException(LinqToSqlOnly);
        }

        ITable IVPDataProvider.GetTable(uint tableType)
        {
            throw new NotSupportedException(LinqToSqlOnly);
        }

        uint IVPDataProvider.GetTableContext(ITable table)
        {
            throw new NotSupportedException(LinqToSqlOnly);
        }

        List<TResult> IVPDataProvider.GetResult<TResult>(IMultipleResults result, EVPDataSourceSubContext subType)
        {
            throw new NotSupportedException(LinqToSqlOnly);
        }

        private const string LinqToSqlOnly = "LINQ to SQL tables and change tracking exist only on SQL Server; this binding writes each row at once.";

        #endregion
    }
}

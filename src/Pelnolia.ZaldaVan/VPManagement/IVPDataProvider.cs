/*
 * Declares the data access contract that the other table and result interfaces are built around.
 * It covers refreshing loaded entities with a System.Data.Linq RefreshMode and running child and
 * tree selections that return lists of result rows. It also covers explicit transaction calls,
 * creating accessors, looking up tables by a uint key and back, and building mapping objects
 * constrained to the creatable interfaces. A binding exception is held in a property and paired
 * with ClearException.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Data.Linq;
    using System.Runtime.InteropServices;

    using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;    
    using Pelnolia.ZaldaVan.VPException;    

    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;

    [ComVisible(false)]
    public interface IVPDataProvider
    {
        /// <summary>
        /// Typed as plain object, which suits use as a target of the lock statement.
        /// </summary>
        object TaskSyncObject { get; }

		IVPAccessorCreatorFactory AccessorCreatorFactory { get; set; }

		string BindingName { get; }

		VPAccessorDataContext.EVPBindingType TypeOfBinding { get; }

        VPExceptionBase BindingException { get; }

		VPLogCategory TraceLevel { get; set; }

        string HostName { get; }

        System.Guid ConnectorBase { get; set; }

        bool ExistsStorage { get; }

        IVPDataStrategyProvider DataStrategyProvider { get; }

        /// <summary>
        /// The three overloads match the shapes of DataContext.Refresh: one entity, a params array,
        /// or any IEnumerable.
        /// </summary>
        void Refresh(RefreshMode mode, object entity);

        void Refresh(RefreshMode mode, params object[] entities);

        void Refresh(RefreshMode mode, IEnumerable entities);

        int PelnoliaGetUtcTimeStamp();

        /// <summary>
        /// Every filter is a nullable int, so each may be passed as null. The tag defaults to null.
        /// </summary>
        List<IVPResultChildSelection> SelectObjectChilds(int? dataContext, int? ownerLink, int? parentId, int? dataTemplateLink, object tag = null);

        List<IVPResultChildSelection> SelectObjectChilds(int? dataContext, int? ownerLink, bool? ownerDevice, object tag = null);

        List<IVPResultTreeChildSelection> SelectTreeObjectChilds(int? dataContext, int? ownerLink, int? parentId, int? dataTemplateLink, object tag = null);

        /// <summary>
        /// A call with three arguments binds to this overload, because the other one needs a
        /// template link.
        /// </summary>
        List<IVPResultTreeChildSelection> SelectTreeObjectChilds(int? dataContext, int? ownerLink, int? parentId);

        /// <summary>
        /// Returns a list even though it selects by a single Guid.
        /// </summary>
        List<IVPResultChildSelection> SelectItem(System.Guid objectId);

        /// <summary>
        /// The transaction calls return bool, so callers can branch on each outcome.
        /// </summary>
        bool IsTransactionUsed();

        bool BeginTransaction();

        bool CommitTransaction();

        bool RollbackTransaction();

        void SubmitChanges();

        void ClearException();

        IVPDataAccessor CreateAccessor();

        IVPDataAccessor CreateAccessor(VPAccessorDataContext.EVPDataSourceBaseContext dataInterfacecontext);

        /// <summary>
        /// GetTable maps a uint key to an ITable, and GetTableContext goes from the table back to a
        /// uint.
        /// </summary>
        ITable GetTable(uint tableType);

        uint GetTableContext(ITable table); 

        /// <summary>
        /// With no context, the type must be a creatable result object. The overloads that take a
        /// uint or sub-context enum require a mapping object instead.
        /// </summary>
        TObject CreateObjectMappingInstance<TObject>()
            where TObject : IVPCreatableResultObject;

        TObject CreateObjectMappingInstance<TObject>(uint context)
            where TObject : IVPCreatableMappingObject;

        TObject CreateObjectMappingInstance<TObject>(VPAccessorDataContext.EVPDataSourceSubContext context)
            where TObject : IVPCreatableMappingObject;

        /// <summary>
        /// Reads typed rows from IMultipleResults. The sub-context defaults to UnKnown when the
        /// caller omits it.
        /// </summary>
        List<TResult> GetResult<TResult>(IMultipleResults result, VPAccessorDataContext.EVPDataSourceSubContext subType = VPAccessorDataContext.EVPDataSourceSubContext.UnKnown)
            where TResult : IVPCreatableMappingObject;
      
        /// <summary>
        /// Dispose is declared directly, not through IDisposable, so a using statement on a
        /// variable of this interface type does not compile.
        /// </summary>
        void Dispose();
    }
}

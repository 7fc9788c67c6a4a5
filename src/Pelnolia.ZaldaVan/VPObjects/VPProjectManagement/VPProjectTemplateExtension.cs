using System;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement
{
  /// <summary>
  /// This class implements various functions for the project template management
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public static class VPProjectTemplateExtension
  {
    /// <summary>
    /// Gets the project template.
    /// </summary>
    /// <param name="manager">The manager.</param>
    /// <param name="connectorId">The connector id.</param>
    /// <returns>IVPItemDataObject.</returns>
    public static IVPItemDataObject GetProjectTemplate(this IVPDataManagement manager, Guid connectorId)
    {
      Guid templateId = Guid.Empty;

      var accessor = manager.GetAccessor(connectorId, VPAccessorDataContext.EVPBindingType.Catalogmanagement);
      if (accessor == null)
        return null;

      try
      {
        accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.Item;
        accessor.ReadData<IVPDataElement>(item => templateId = item.Id,
          new VPDataAccessorReadArguments("defaultsolution", null, "projectSolution"));
        if (templateId != Guid.Empty)
        {
          var obj = VPItemDataObjectFactory.Instance.CreateDataObject(manager, accessor, templateId);
          if (obj != null)
          {
            obj.Init(-1);
            return obj;
          }
        }
      }
      catch (Exception exp)
      {
        if (accessor != null)
          accessor.AccessorException = accessor.AccessorException != null
            ? new ZaldaVanException(manager, "::GetProjectTemplate", exp.Message, accessor.AccessorException)
            : new ZaldaVanException(manager, "::GetProjectTemplate", exp.Message, exp);
      }
      return null;
    }

    /// <summary>
    /// Gets the solution data of the given project, if its available.
    /// </summary>
    /// <param name="manager">this data management</param>
    /// <param name="connectorId"></param>
    /// <param name="projectId"></param>
    /// <returns>the solution data item or null</returns>
    public static IVPItemDataObject GetProjectSolutionData(this IVPDataManagement manager, 
      Guid connectorId, 
      Guid projectId)
    {
      IVPItemDataObject symbItem = null;
      var accessor = manager.GetAccessor(connectorId, VPAccessorDataContext.EVPBindingType.Projectmanagement);
      try
      {
        if (accessor != null)
        {
          accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.ItemSolution;
          if (projectId!=Guid.Empty)
          {
            symbItem = VPItemDataObjectFactory.Instance.CreateDataObject(manager, accessor, projectId);
            if (symbItem!=null && symbItem.Status == EVPItemStatus.Empty)
            {
              symbItem.Init();
            }
          }
        }
      }
      catch (Exception exp)
      {
        if (accessor != null)
          accessor.AccessorException = accessor.AccessorException != null
            ? new ZaldaVanException(manager, "::GetSymbolTableTemplate", exp.Message, accessor.AccessorException)
            : new ZaldaVanException(manager, "::GetSymbolTableTemplate", exp.Message, exp);
      }

      return symbItem;
    }

    /// <summary>
    /// Gets the name of all available projects.
    /// </summary>
    /// <param name="manager">The manager.</param>
    /// <param name="callback">The callback.</param>
    /// <param name="connectorId">The connector id.</param>
    /// <param name="accessor">The accessor.</param>
    public static void GetAllAvailableProjects(this IVPDataManagement manager, 
                                               Action<IVPDataElement> callback,
                                               Guid? connectorId = null,
                                               IVPDataAccessor accessor = null)
    {
      //read all available solutions
      var id = Guid.Empty;
      if (connectorId != null)
        id = (Guid) connectorId;
      
      if (id == Guid.Empty)
        id = manager.DefaultConnector;
      
      if (accessor == null)
        accessor = manager.GetAccessor(id, VPAccessorDataContext.EVPBindingType.Projectmanagement);
      if (accessor == null)
        return;

      accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.ItemSolution;
      accessor.ReadData(callback, new VPDataAccessorReadArguments(null, null, "projectSolution"));
    }

    /// <summary>
    /// Determines whether the specified manager exists solution.
    /// </summary>
    /// <param name="manager">The manager.</param>
    /// <param name="accessor">The accessor.</param>
    /// <param name="objectId">The object id.</param>
    /// <returns><c>true</c> if the specified manager exists solution; otherwise, <c>false</c>.</returns>
    public static bool ExistsSolution(this IVPDataManagement manager, IVPDataAccessor accessor, Guid objectId)
    {
      var list = accessor.DataSource.SelectItem(objectId);
      return list != null && list.Count > 0;
    }
  }
}

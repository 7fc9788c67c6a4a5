using System.Runtime.InteropServices;
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement.Commands;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Collection;
using Pelnolia.ZaldaVan.VPManagement.OnlineService;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPManagement.Runtime;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPManagement.ErrorManagement;
using Pelnolia.ZaldaVan.VPManagement.Localization;
using Pelnolia.ZaldaVan.VPManagement.Symbolmanagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.VPS7VariableEditor.Collection;
using Pelnolia.ZaldaVan.VPManagement.VPS7VariableEditor.ValueFormatter.Integer;
using Pelnolia.ZaldaVan.VPManagement.VPS7VariableEditor.ValueFormatter.FloatingPoint;
using Pelnolia.ZaldaVan.VPManagement.VPS7VariableEditor.ValueFormatter.Binary;
using Pelnolia.ZaldaVan.VPManagement.VPS7VariableEditor.ValueFormatter.Text;
using Pelnolia.ZaldaVan.VPManagement.VPS7VariableEditor.ValueFormatter.Date;
using Pelnolia.ZaldaVan.VPObjects.VPConnections;
using Pelnolia.ZaldaVan.VPObjects.VPConnections.Service;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPDocument;
using Pelnolia.ZaldaVan.VPObjects.VPElements.DynamicVBusDeviceServices;
using Pelnolia.ZaldaVan.VPObjects.VPElements.File;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPElements.S7MotionControlSetup;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPManagement.VPS7FileSystem;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPS7SymbolService;
using Pelnolia.ZaldaVan.VPTypes;
using Pelnolia.ZaldaVan.VPTypes.Events.Internal;
using Pelnolia.ZaldaVan.VPTypes.Events.S7Profinet;
using Pelnolia.ZaldaVan.VPTypes.Enumberation;



namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
  [ComVisible(false)]
  public interface IElemS7Project: IElementConfiguration, IVPExchangeable
  {
    object EventKeyS7VariableListAppend{ get;}
    object EventKeyS7VariableAppend{ get;}
    object EventKeyS7VariableRename{ get;}
    object EventKeyS7VariableMove{ get;}
    object EventKeyS7VariableListRemove{ get;}
    bool IsVariableNameExist(object sender,string newName);
    IEnumerable<IVPDownloadObject> DownloadObjects { get; set;}
    
    #region ElemMotionControlSetup
    /// <summary>
    ///   Gets or sets the <see cref="ElemMotionControlSetup" /> of this instance
    /// </summary>
    /// <value>
    ///   The motion control setup.
    /// </value>
    IVPElemS7MotionControlSetup MotionControlSetup{ get; set;}
    #endregion ElemMotionControlSetup

  }
}

/*
 * Contract for the S7 project element that a CPU exposes through ICmpCpu.IElemS7Project. It
 * publishes keys for variable-list events, checks whether a variable name is already in use, and
 * holds the download objects and the motion-control setup. As an IElementConfiguration, it also
 * provides init, load, save, download, upload, export, import and compare.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects.VPConnections;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPDocument;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi;
using Pelnolia.ZaldaVan.VPTypes;



namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
  [ComVisible(false)]
  public interface IElemS7Project: IElementConfiguration, IVPExchangeable
  {
    /// <summary>
    /// The five event keys are typed object, so subscribers can hold and compare them but cannot
    /// inspect what they contain.
    /// </summary>
    object EventKeyS7VariableListAppend{ get;}
    object EventKeyS7VariableAppend{ get;}
    object EventKeyS7VariableRename{ get;}
    object EventKeyS7VariableMove{ get;}
    object EventKeyS7VariableListRemove{ get;}
    /// <summary>
    /// Takes the requesting object as well as the candidate name.
    /// </summary>
    bool IsVariableNameExist(object sender,string newName);
    /// <summary>
    /// IEnumerable offers no add or remove, so changing the download objects means setting a whole
    /// new sequence.
    /// </summary>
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

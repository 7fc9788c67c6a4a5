using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPManagement.Logging;


namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces
{
  /// <summary>
  ///   Interface for all IO components
  /// </summary>
  [ComVisible(false)]
  public interface ICmpIo
  {
    /// <summary>
    ///   Gets or sets the type of the component.
    /// </summary>
    /// <value>The type of the component.</value>
    EVPBusComponentType BusComponentType{ get; set;}
    /// <summary>
    ///   Gets or sets the type of the bus.
    /// </summary>
    /// <value>The type of the bus.</value>
    EVPBusType BusType{ get; set;}
    /// <summary>
    /// The 200V coupler returns itself here and delegates to its first parameter sub-element.
    /// </summary>
    IElemParameter ElemParameter { get; }
    /// <summary>
    /// This may be null, as it is for the 200V coupler, so callers must check it.
    /// </summary>
    IElemVariables ElemVariables { get; }
    /// <summary>
    /// On VPComponent this raises ChangeComponent. With no subscribers, nothing happens.
    /// </summary>
    void OnChangeComponent();
    bool HasExternalVariablesDefinition { get; }
  }
}

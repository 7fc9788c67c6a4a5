using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPData.Values
{
  [ComVisible(false)]
  public interface IVPContentValue: IVPContentValueBase
  {
    /// <summary>
    /// Value is stored untyped. GetValueAsType returns it cast to the type the caller chooses.
    /// </summary>
    object Value { get; set; }

    /// <summary>
    /// Get the value as a unique type.
    /// </summary>
    /// <typeparam name="TValue">The type of the t value.</typeparam>
    /// <returns>The casted value.</returns>
    TValue GetValueAsType<TValue>();

    IVPContentValue Clone();
  }
}

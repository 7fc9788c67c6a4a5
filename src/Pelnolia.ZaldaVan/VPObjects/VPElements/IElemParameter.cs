/*
 * Wraps a replaceable IElemParameterConfiguration, which is reached through ICmpIo.ElemParameter.
 */
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{

  [ComVisible(false)]
  public interface IElemParameter
  {
    IElemParameterConfiguration ParameterConfiguration { get; set; }
   }
}

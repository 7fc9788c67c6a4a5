/*
 * Wraps a replaceable IElemVariablesConfiguration, which is reached through ICmpIo.ElemVariables.
 */
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
  [ComVisible(false)]
  public interface IElemVariables
  {
    IElemVariablesConfiguration VariablesConfiguration { get; set; }

   }
}

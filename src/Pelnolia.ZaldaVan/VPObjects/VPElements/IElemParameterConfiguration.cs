/*
 * Parameter configuration that adds, to IElementConfiguration, a flag for whether parameters are
 * present, a settable parameter class and a length query for the first group.
 */
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
  [ComVisible(false)]
  public interface IElemParameterConfiguration: IElementConfiguration, IVPExchangeable
  {
    bool HasParameters{ get; }
    int ParameterClass { get; set; }
    int GetParameterLengthFirsGroup();
  }
}

/*
 * Contract for a fieldbus slave element: a settable fieldbus configuration and a read-only slave
 * id.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;


namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
  [ComVisible(false)]
  public interface IElemFieldbusSlave
  {
    IVPFieldbusConfiguration FieldbusConfiguration{ get; set;}

    int SlaveId {get;}
  }
}

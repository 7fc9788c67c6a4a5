/*
 * Read-only fieldbus slave view: the input, output and diagnostic addresses, plus the slave
 * elements, each of which has its own configuration and SlaveId.
 */
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces
{
  [ComVisible(false)]
  public interface ICmpFieldbusSlave
  {
    int InputStartAdress { get; }
    int OutputStartAdress { get; }
    int DiagnosticAddress { get; }
    IEnumerable<IElemFieldbusSlave> SlaveElements{ get; }

  }
}

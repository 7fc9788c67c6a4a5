using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface
{
    /// <summary>
    /// Die Speicher-Strategie einer Datenquelle (IVPDataProvider.DataStrategyProvider).
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataStrategyProvider
    {
    }
}

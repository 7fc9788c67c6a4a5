/*
 * Exposes a Stopwatch for startup timing between StartTimeCalc and FinishedTimeCalc. It also
 * declares BeginStartup and user management initialization with its flag.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPFrameworkStartupMachine
    {
        Stopwatch ApplicationStartupWatch { get; }

        bool IsUsermanagementInitialize { get; set; }

        void StartTimeCalc();

        void FinishedTimeCalc();

        void BeginStartup();

        void InitializeUserManagement();
    }
}

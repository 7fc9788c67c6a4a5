/*
 * Reads the command-line switches into the shared binding manager. It then creates the start-up
 * machine, publishes it on the binding manager and runs it through its start-up steps before
 * handing control to the model-view start-up run. Any exception is logged against the start-up
 * machine and rethrown. The finally block flushes the log manager on every exit path, so what was
 * logged is written even when start-up fails.
 */
using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPTypes.Constants;

namespace Pelnolia.ZaldaVan
{
    /// <summary>
    /// Start of the program: reads the command-line switches, runs the start-up machine and then the window.
    /// </summary>
    [ComVisible(false)]
    public static class Program
    {
        #region Main

        /// <summary>
        /// Starts the program.
        /// </summary>
        /// <param name="args">command-line switches (see <see cref="SVPGlobalConstants"/>)</param>
        [STAThread]
        public static void Main(string[] args)
        {
            // Switches are read first, so the flags on the binding manager are set before any
            // start-up step can read them.
            ReadCommandLineSwitches(args);

            var startupMachine = new VPFrameworkStartupMachine();
            // Published before the try block, so code reached during start-up can find the machine
            // through the binding manager, as the main window's user-management members do.
            VPBindingManager.Instance.FrameworkStartupMachine = startupMachine;
            try
            {
                // The time calculation brackets only the steps between StartTimeCalc and
                // FinishedTimeCalc; the UI run below lies outside it.
                startupMachine.StartTimeCalc();
                startupMachine.BeginStartup();
                startupMachine.InitializeUserManagement();
                startupMachine.InitializeModelView();
                startupMachine.FinishedTimeCalc();

                // Exceptions thrown by Run take the same catch and finally path as start-up
                // failures.
                VPModelViewStartup.Run();
            }
            catch (Exception ex)
            {
                VPLoggingFunctions.Error(startupMachine, ex);
                // A bare throw rethrows the same exception with its stack trace, so the program
                // still ends with the failure after it has been logged.
                throw;
            }
            finally
            {
                // The null-conditional skips the flush when no log manager is set.
                startupMachine.LogManager?.Flush();
            }
        }

        #endregion

        #region Command line

        /// <summary>
        /// Sets the switches named by <see cref="SVPGlobalConstants"/> on <see cref="VPBindingManager.Instance"/>:
        /// BULK_EXPORT, DIAG_SCL_DEBUGGER, DIAG_OBJECT_GRAPH and VBLOCK_AWL_IMPORT_EXPORT switch their feature on,
        /// COM_TRACE_LEVEL=&lt;n&gt; sets the communication trace level.
        /// </summary>
        /// <param name="args">command-line arguments</param>
        public static void ReadCommandLineSwitches(string[] args)
        {
            var bindingManager = VPBindingManager.Instance;
            // The level switch carries a value, so it can't be a switch case and is matched by
            // this prefix instead; for example COM_TRACE_LEVEL=3 gives trace level 3.
            var traceLevelPrefix = SVPGlobalConstants.ApplicationArgumentObjectComTraceLevelActivation + "=";

            foreach (var arg in args)
            {
                // Matching is exact and case-sensitive. An argument that is no known switch and
                // lacks the prefix is ignored, and a repeated switch just sets the same flag
                // again.
                switch (arg)
                {
                    case SVPGlobalConstants.ApplicationArgumentMultiProjektExportActivation:
                        bindingManager.IsMultiProjektExportActive = true;
                        break;
                    case SVPGlobalConstants.ApplicationArgumentSclDebuggingActivation:
                        bindingManager.IsDiagSclDebuggerActive = true;
                        break;
                    case SVPGlobalConstants.ApplicationArgumentObjectGraphDebuggingActivation:
                        bindingManager.IsDiagObjectGraphActive = true;
                        break;
                    case SVPGlobalConstants.ApplicationArgumentVBockAWLImportExport:
                        bindingManager.IsVBockAWLImportExportActive = true;
                        break;
                    default:
                        // The prefix test is ordinal. int.Parse throws on an empty or non-numeric
                        // rest such as "COM_TRACE_LEVEL=" or "COM_TRACE_LEVEL=x", and that
                        // exception leaves Main before the start-up machine exists. With several
                        // level switches, the last one wins.
                        if (arg.StartsWith(traceLevelPrefix, StringComparison.Ordinal))
                            bindingManager.CommunicationTraceLevel = int.Parse(arg.Substring(traceLevelPrefix.Length));
                        break;
                }
            }
        }

        #endregion
    }
}

using System.Runtime.InteropServices;
using System.Windows;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.ExceptionManagement;

namespace Pelnolia.ZaldaVan.VPGui
{
    /// <summary>
    /// Die WPF-Anwendung: übergibt die Ausnahmen ihres Dispatchers der zentralen Ausnahmebehandlung und zeigt
    /// das Hauptfenster zum Model-View-Manager der Start-up-Phase; sie endet mit dem Hauptfenster.
    /// </summary>
    [ComVisible(false)]
    public class VPMainApplication : Application
    {
        #region Constructors

        public VPMainApplication()
        {
            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        #endregion

        #region Startup

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            (VPBindingManager.Instance.ExceptionHandler as VPExceptionHandler)?.AttachDispatcher(Dispatcher);

            var mainWindow = new VPMainWindow(VPBindingManager.Instance.ModelViewManager);
            MainWindow = mainWindow;
            mainWindow.Show();
        }

        #endregion
    }
}

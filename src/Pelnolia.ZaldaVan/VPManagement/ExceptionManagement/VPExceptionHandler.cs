/*
 * Routes unhandled exceptions from the app domain, from unobserved tasks and from one attached WPF
 * dispatcher into HandleException, which logs them and shows the system error dialog. The
 * constructor subscribes to the two process-wide events, and AttachDispatcher swaps the dispatcher
 * subscription. Dispose removes all three, so a later instance doesn't report each exception
 * twice.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Threading;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.Logging;

namespace Pelnolia.ZaldaVan.VPManagement.ExceptionManagement
{
    /// <summary>
    /// Die zentrale Ausnahmebehandlung: nicht behandelte Ausnahmen der Anwendungsdomäne, der Tasks und des
    /// Dispatchers der Oberfläche werden protokolliert und im Fehlerdialog gezeigt.
    /// </summary>
    [ComVisible(false)]
    public class VPExceptionHandler : IVPExceptionHandler, IDisposable
    {
        #region Variables

        private Dispatcher _dispatcher;

        #endregion

        #region Constructors

        public VPExceptionHandler()
        {
            AppDomain.CurrentDomain.UnhandledException += OnDomainUnhandledException;
            TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Übernimmt die nicht behandelten Ausnahmen des Dispatchers der Oberfläche; sie gelten danach als behandelt.
        /// </summary>
        public void AttachDispatcher(Dispatcher dispatcher)
        {
            // Detaches the previous dispatcher first, so no stale subscription is left behind;
            // passing null only detaches.
            if (_dispatcher != null)
                _dispatcher.UnhandledException -= OnDispatcherUnhandledException;
            _dispatcher = dispatcher;
            if (_dispatcher != null)
                _dispatcher.UnhandledException += OnDispatcherUnhandledException;
        }

        /// <summary>
        /// Protokolliert die Ausnahme und zeigt sie im Fehlerdialog.
        /// </summary>
        public void HandleException(object sender, Exception exception)
        {
            // The log gets ToString(), with stack trace and inner exceptions, while the dialog
            // gets the Message and the exception itself.
            VPLoggingFunctions.Error(sender, exception.ToString());
            VPDialogProviderFactory.ShowSystemErrorDialog(new ZaldaVanException(sender, "::HandleException", exception.Message, exception));
        }

        private void OnDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed object, so a thrown non-Exception object is not reported
            // here.
            var exception = e.ExceptionObject as Exception;
            if (exception != null)
                HandleException(sender, exception);
        }

        private void OnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // Marking it observed stops the runtime from escalating the exception. Flatten merges
            // nested AggregateExceptions into one level.
            e.SetObserved();
            HandleException(sender, e.Exception.Flatten());
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Setting Handled keeps the dispatcher from rethrowing, so the UI keeps running.
            e.Handled = true;
            HandleException(sender, e.Exception);
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnDomainUnhandledException;
            TaskScheduler.UnobservedTaskException -= OnUnobservedTaskException;
            AttachDispatcher(null);
        }

        #endregion
    }
}

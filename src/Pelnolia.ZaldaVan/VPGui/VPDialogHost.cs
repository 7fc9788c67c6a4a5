/*
 * Registers six handlers with the dynamic event manager under fixed GUID ids, using the binding
 * manager as owner. Through them, callers can show an error box, a yes/no/cancel request, the
 * login dialog, and progress in a status-bar panel. Every handler is wrapped to run on the owner
 * window's dispatcher thread with Dispatcher.Invoke, so a caller on another thread waits for the
 * result. The wrapped delegates are kept in fields, because Dispose must unregister the same
 * instances. Progress can follow an extension object whose ProgressChanged event updates the bar
 * until the progress is hidden or replaced.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPGui
{
    /// <summary>
    /// Die Handler, die <see cref="VPDialogProviderFactory"/> über <see cref="VPDynamicEventManager"/> per GUID
    /// aufruft: Fehlerdialog, Rückfrage, Anmeldung und die Fortschrittsanzeige in der Statuszeile des Hauptfensters.
    /// </summary>
    [ComVisible(false)]
    public class VPDialogHost : IDisposable
    {
        #region Handler ids of VPDialogProviderFactory

        /// <summary>
        /// Ids under which the handlers below are registered and unregistered; callers raise the
        /// handlers by these same strings.
        /// </summary>
        public const string SystemErrorDialogId = "{875091E4-5CFC-4857-B6A5-82DDC07D8410}";
        public const string UserRequestDialogId = "{DF6B3E7E-3783-40B9-9113-2704E04D7A18}";
        public const string UserLoginDialogId = "{75AA1906-1CD7-4D49-86D5-A45AC5B0033C}";
        public const string ShowProgressId = "{A50F4E66-69D5-4AF9-9A13-AF1B55FCF07F}";
        public const string HideProgressId = "{97CB3A3D-F290-4774-8F45-81E54722C0BB}";
        public const string ProgressVisibilityId = "{7EDD8307-D479-4799-ACF5-BE0E19036933}";

        /// <summary>
        /// Language text ids for the login dialog's caption and failure message, passed together
        /// with an '@'-prefixed text to the language manager.
        /// </summary>
        private const int TextLoginCaption = 5000342;
        private const int TextLoginFailed = 5000343;

        #endregion

        #region Variables

        private readonly Window _owner;
        private readonly Panel _progressPanel;
        private readonly TextBlock _progressLabel;
        private readonly ProgressBar _progressBar;
        /// <summary>
        /// The wrapped delegates are stored so Dispose can pass the identical instances to
        /// UnregisterHandler; lambdas built again there would be different delegate objects.
        /// </summary>
        private readonly Action<IVPException> _showSystemError;
        private readonly Func<IVPMessageContentOwner, EVPDialogButtonTypes> _showUserRequest;
        private readonly Func<EVPDialogButtonTypes> _showUserLogin;
        private readonly Action<ProgressAnimationColor, string, double, IVPProgressExtension> _showProgress;
        private readonly Action _hideProgress;
        private readonly Action<bool> _setProgressVisibility;
        /// <summary>
        /// The extension currently followed by the bar, or null while the bar is indeterminate or
        /// hidden; at most one is subscribed at a time.
        /// </summary>
        private IVPProgressExtension _progressExtension;

        #endregion

        #region Constructors

        /// <summary>
        /// Meldet die Handler an; die Dialoge gehören zum Fenster, der Fortschritt erscheint im Panel.
        /// </summary>
        public VPDialogHost(Window owner, Panel progressPanel, TextBlock progressLabel, ProgressBar progressBar)
        {
            _owner = owner;
            _progressPanel = progressPanel;
            _progressLabel = progressLabel;
            _progressBar = progressBar;

            // Each wrapper moves the call to the UI thread; the Func wrappers carry the dialog
            // result back to the calling thread.
            _showSystemError = errorInfo => OnUiThread(() => ShowSystemError(errorInfo));
            _showUserRequest = info => OnUiThread(() => ShowUserRequest(info));
            _showUserLogin = () => OnUiThread(ShowUserLogin);
            _showProgress = (color, label, fontSize, extension) => OnUiThread(() => ShowProgress(color, label, fontSize, extension));
            _hideProgress = () => OnUiThread(HideProgress);
            _setProgressVisibility = isVisible => OnUiThread(() => _progressPanel.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed);

            // All six handlers use the binding manager singleton as owner, and Dispose uses the
            // same owner to unregister them.
            var bindingManager = VPBindingManager.Instance;
            VPDynamicEventManager.RegisterHandler(bindingManager, SystemErrorDialogId, _showSystemError);
            VPDynamicEventManager.RegisterHandler(bindingManager, UserRequestDialogId, _showUserRequest);
            VPDynamicEventManager.RegisterHandler(bindingManager, UserLoginDialogId, _showUserLogin);
            VPDynamicEventManager.RegisterHandler(bindingManager, ShowProgressId, _showProgress);
            VPDynamicEventManager.RegisterHandler(bindingManager, HideProgressId, _hideProgress);
            VPDynamicEventManager.RegisterHandler(bindingManager, ProgressVisibilityId, _setProgressVisibility);
        }

        #endregion

        #region Dialogs

        private void ShowSystemError(IVPException errorInfo)
        {
            // The detail is appended after a blank line only when present; for example, message
            // "Save failed" with detail "Disk full" gives two paragraphs.
            var text = string.IsNullOrEmpty(errorInfo.MessageDetail)
                ? errorInfo.Message
                : errorInfo.Message + Environment.NewLine + Environment.NewLine + errorInfo.MessageDetail;
            // An empty header caption falls back to the main window's title; the box is modal to
            // the owner.
            MessageBox.Show(_owner, text, string.IsNullOrEmpty(errorInfo.HeaderCaption) ? _owner.Title : errorInfo.HeaderCaption,
                MessageBoxButton.OK, ImageOf(errorInfo.Type));
        }

        private EVPDialogButtonTypes ShowUserRequest(IVPMessageContentOwner info)
        {
            MessageBoxButton buttons;
            // Flags are tested from the widest set down, so a value holding every YesNoCancel bit
            // becomes YesNoCancel even if Yes/No bits are set too. A Cancel bit alone gives
            // OK/Cancel, and anything else a plain OK box.
            if ((info.Buttons & EVPMessageButtons.YesNoCancelButton) == EVPMessageButtons.YesNoCancelButton)
                buttons = MessageBoxButton.YesNoCancel;
            else if ((info.Buttons & EVPMessageButtons.YesNoButton) == EVPMessageButtons.YesNoButton)
                buttons = MessageBoxButton.YesNo;
            else if ((info.Buttons & EVPMessageButtons.CancelButton) != 0)
                buttons = MessageBoxButton.OKCancel;
            else
                buttons = MessageBoxButton.OK;

            var text = string.IsNullOrEmpty(info.MessageDetail)
                ? info.Message
                : info.Message + Environment.NewLine + Environment.NewLine + info.MessageDetail;
            // Any Yes bit forces the question icon; otherwise the icon follows the message type.
            var image = (info.Buttons & EVPMessageButtons.YesButton) != 0 ? MessageBoxImage.Question : ImageOf(info.Type);
            // A top-most request is shown without an owner and with DefaultDesktopOnly; a normal
            // request is modal to the main window.
            var options = info.IsTopMost ? MessageBoxOptions.DefaultDesktopOnly : MessageBoxOptions.None;
            var result = info.IsTopMost
                ? MessageBox.Show(text, info.HeaderCaption, buttons, image, MessageBoxResult.None, options)
                : MessageBox.Show(_owner, text, info.HeaderCaption, buttons, image);

            // Yes, No, OK and Cancel map one-to-one to the framework's button types; any other
            // result, such as None, gives None.
            switch (result)
            {
                case MessageBoxResult.Yes:
                    return EVPDialogButtonTypes.YesButton;
                case MessageBoxResult.No:
                    return EVPDialogButtonTypes.NoButton;
                case MessageBoxResult.OK:
                    return EVPDialogButtonTypes.OkButton;
                case MessageBoxResult.Cancel:
                    return EVPDialogButtonTypes.CancelButton;
                default:
                    return EVPDialogButtonTypes.None;
            }
        }

        private EVPDialogButtonTypes ShowUserLogin()
        {
            // The user management is read when the dialog opens, not when the host is built, so
            // the one set up during start-up is used.
            var userManagement = VPBindingManager.Instance.UserManagement;
            // The user-management login is passed as the check for entered credentials. A true
            // result is reported as OK and anything else as Cancel.
            var loggedIn = VPInputDialog.Login(_owner,
                ZaldaVanLanguageManager.Instance.GetText(TextLoginCaption, "@Anmelden"),
                ZaldaVanLanguageManager.Instance.GetText(TextLoginFailed, "@Benutzer oder Kennwort ist falsch."),
                (user, password) => userManagement.Login(user, password));
            return loggedIn ? EVPDialogButtonTypes.OkButton : EVPDialogButtonTypes.CancelButton;
        }

        /// <summary>
        /// Error and Warning get their own icons; every other type, including unknown values, shows
        /// the information icon.
        /// </summary>
        private static MessageBoxImage ImageOf(EVPErrorTypes type)
        {
            switch (type)
            {
                case EVPErrorTypes.Error:
                    return MessageBoxImage.Error;
                case EVPErrorTypes.Warning:
                    return MessageBoxImage.Warning;
                default:
                    return MessageBoxImage.Information;
            }
        }

        #endregion

        #region Progress

        private void ShowProgress(ProgressAnimationColor color, string label, double fontSize, IVPProgressExtension extension)
        {
            // The previous extension is unsubscribed first, so a second ShowProgress never leaves
            // two handlers updating the same bar.
            DetachProgressExtension();
            _progressLabel.Text = label;
            _progressLabel.FontSize = fontSize;
            _progressBar.Foreground = BrushOf(color);
            // Without an extension there is no count to show, so the bar runs indeterminate.
            _progressBar.IsIndeterminate = extension == null;
            _progressExtension = extension;
            if (_progressExtension != null)
            {
                _progressExtension.ProgressChanged += OnProgressChanged;
                // One update right away makes the bar show the current state before the first
                // ProgressChanged event arrives.
                UpdateProgressBar();
            }
            _progressPanel.Visibility = Visibility.Visible;
            // The factory's flag mirrors whether this panel shows progress; HideProgress clears it
            // again.
            VPDialogProviderFactory.IsProgressActive = true;
        }

        private void HideProgress()
        {
            DetachProgressExtension();
            _progressPanel.Visibility = Visibility.Collapsed;
            VPDialogProviderFactory.IsProgressActive = false;
        }

        private void DetachProgressExtension()
        {
            if (_progressExtension != null)
                _progressExtension.ProgressChanged -= OnProgressChanged;
            // The field is cleared even when it was already null, so pending updates find nothing
            // to show.
            _progressExtension = null;
        }

        private void OnProgressChanged(object sender, EventArgs e)
        {
            // The update is marshalled to the UI thread, because WPF controls can only be changed
            // there, whichever thread raised the event.
            OnUiThread(UpdateProgressBar);
        }

        private void UpdateProgressBar()
        {
            // An update queued before the extension was detached does nothing once it runs.
            if (_progressExtension == null)
                return;
            // Maximum is at least 1 and Value is capped at Maximum. Count 0 with value 5 gives
            // Maximum 1 and Value 1; count 10 with value 12 gives Value 10.
            _progressBar.Maximum = Math.Max(1, _progressExtension.ProgressCount);
            _progressBar.Value = Math.Min(_progressBar.Maximum, _progressExtension.ProgressValue);
            _progressBar.ToolTip = _progressExtension.ProgressText;
        }

        private static Brush BrushOf(ProgressAnimationColor color)
        {
            switch (color)
            {
                case ProgressAnimationColor.Red:
                    return Brushes.Red;
                case ProgressAnimationColor.Green:
                    return Brushes.Green;
                case ProgressAnimationColor.Orange:
                    return Brushes.Orange;
                default:
                    // Any other colour, including unknown values, shows royal blue.
                    return Brushes.RoyalBlue;
            }
        }

        #endregion

        #region Thread

        private void OnUiThread(Action action)
        {
            // On the UI thread the action runs inline. From another thread, Dispatcher.Invoke
            // blocks the caller until the UI thread has run it, so a dialog request from a worker
            // waits for the user.
            if (_owner.Dispatcher.CheckAccess())
                action();
            else
                _owner.Dispatcher.Invoke(action);
        }

        private TResult OnUiThread<TResult>(Func<TResult> func)
        {
            // Same as the Action overload, with the function's result returned to the calling
            // thread.
            return _owner.Dispatcher.CheckAccess() ? func() : _owner.Dispatcher.Invoke(func);
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Meldet die Handler ab.
        /// </summary>
        public void Dispose()
        {
            // The extension is detached first, so no ProgressChanged reaches this host after
            // disposal.
            DetachProgressExtension();
            var owner = VPBindingManager.Instance;
            // The stored delegate instances are unregistered under the same ids and owner the
            // constructor used.
            VPDynamicEventManager.UnregisterHandler(owner, SystemErrorDialogId, _showSystemError);
            VPDynamicEventManager.UnregisterHandler(owner, UserRequestDialogId, _showUserRequest);
            VPDynamicEventManager.UnregisterHandler(owner, UserLoginDialogId, _showUserLogin);
            VPDynamicEventManager.UnregisterHandler(owner, ShowProgressId, _showProgress);
            VPDynamicEventManager.UnregisterHandler(owner, HideProgressId, _hideProgress);
            VPDynamicEventManager.UnregisterHandler(owner, ProgressVisibilityId, _setProgressVisibility);
        }

        #endregion
    }
}

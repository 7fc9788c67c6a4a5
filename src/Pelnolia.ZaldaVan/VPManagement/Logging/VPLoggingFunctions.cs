/*
 * Static logging front end. Each call goes to the LogManager of VPBindingManager when one is set;
 * otherwise the message is raised as a dynamic event on VPBindingManager, so a listener can still
 * receive it. Only Write also mirrors messages into the output window through OutputManager, and
 * only for the Error, Info and ProjectLog categories. ProjectLog messages go to the project
 * logbook controller, stamped with the current Windows user. Other messages go to the application
 * environment controller, tagged with the active project.
 */
using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.Logging
{
    [ComVisible(false)]
    public static class VPLoggingFunctions
    {
        #region Delegate

        public delegate void VPClearMessageDelegate(object sender);

        public delegate void VPDebugMessageDelegate(object sender, object message);

        public delegate void VPProjectInfoMessageDelegate(object sender, object message, IVPLogEntry logentry);

        #endregion

        public static void Write(object sender, object message, VPLogCategory category)
        {
            // message must be non-null when a LogManager is set, since ToString is called on it;
            // the event path passes it unchanged.
            if(VPBindingManager.Instance.LogManager != null)
                VPBindingManager.Instance.LogManager.Write(sender, message.ToString(), category);
            else
                VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, "{314FAC1B-1337-7420-9D5C-AC13075FD9B7}", message);

            // The output window is fed whether or not a LogManager exists.
            WriteToOutputWindow(sender, message, category);
        }

        public static void Debug(object sender, object message)
        {
            if (VPBindingManager.Instance.LogManager != null)
                VPBindingManager.Instance.LogManager.Write(sender, message.ToString(), VPLogCategory.Debug);
            else
                VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, "{314FAC1B-1337-7420-9D5C-AC13075FD9B7}", message);
        }

        public static void Error(object sender, object message)
        {
            if (VPBindingManager.Instance.LogManager != null)
                VPBindingManager.Instance.LogManager.Write(sender, message.ToString(), VPLogCategory.Error);
            else
                VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, "{314FAC1B-1337-7420-9D5C-AC13075FD9B7}", message);
        }

        public static void Info(object sender, object message)
        {
            if (VPBindingManager.Instance.LogManager != null)
                VPBindingManager.Instance.LogManager.Write(sender, message.ToString(), VPLogCategory.Info);
            else
                VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, "{314FAC1B-1337-7420-9D5C-AC13075FD9B7}", message);
        }

        /// <summary>
        /// Reports false when no LogManager is set, so callers can skip building costly debug text.
        /// </summary>
        public static bool IsDebugEnabled
        {
            get { return VPBindingManager.Instance.LogManager != null && VPBindingManager.Instance.LogManager.IsDebugEnabled; }
        }



        #region Private Member

        private static void WriteToOutputWindow(object sender, object message, VPLogCategory category)
        {
            EVPErrorTypes type;
            // Maps the log category to an output error type; Debug and any other category return
            // here without output.
            switch (category)
            {
                case VPLogCategory.Error:
                    type = EVPErrorTypes.Error;
                    break;
                case VPLogCategory.Info:
                case VPLogCategory.ProjectLog:
                    type = EVPErrorTypes.Info;
                    break;
                default:
                    return;
            }

            // Any failure while building or raising the entry, including a missing OutputManager,
            // is caught here so that logging never throws to the caller.
            try
            {
                if (category == VPLogCategory.ProjectLog)
                {
                    var logbookEntry = VPBindingManager.Instance.OutputManager.CreateDefaultOutputEntry(SVPOutputControllerIds.ProjectLogbookController);
                    logbookEntry.Message = message.ToString();
                    // MessageObject records who logged the entry, in the form Domain\User.
                    logbookEntry.MessageObject = string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName);

                    // In the logbook, Source is the caption of an IVPOutputOwner sender and is
                    // otherwise empty, whereas the other branch uses the sender's ToString.
                    var itemWithDefault = sender as IVPOutputOwner;
                    logbookEntry.Source = itemWithDefault != null ? itemWithDefault.Caption : string.Empty;

                    logbookEntry.ErrorType = VPBindingManager.Instance.OutputManager.CreateErrorType(type);
                    VPBindingManager.Instance.OutputManager.RaiseEvent(logbookEntry, SVPOutputControllerIds.ProjectLogbookController);
                }
                else
                {
                    var outpuEntry = VPBindingManager.Instance.OutputManager.CreateDefaultOutputEntry(SVPOutputControllerIds.AppEnvironmentController);
                    outpuEntry.Message = message.ToString();
                    outpuEntry.Source = sender == null ? string.Empty : sender.ToString();
                    outpuEntry.ErrorType = VPBindingManager.Instance.OutputManager.CreateErrorType(type);

                    // The active project is attached only while a solution is loaded.
                    if (VPBindingManager.Instance.ModelViewManager != null && VPBindingManager.Instance.ModelViewManager.ProjectManager.ProjectSolution != null)
                        outpuEntry.Project = VPBindingManager.Instance.ModelViewManager.ProjectManager.ProjectSolution.ActiveProject;

                    VPBindingManager.Instance.OutputManager.RaiseEvent(outpuEntry, SVPOutputControllerIds.AppEnvironmentController);
                }
            }
            catch (Exception ex)
            {
                if (VPBindingManager.Instance.LogManager != null)
                {
                    // Concatenating the exception calls its ToString, so the logged text includes
                    // the type, message and stack trace. Without a LogManager the failure is
                    // dropped silently.
                    var cw = "Fehler beim Laden des Error Output Controllers - " +
                               ex;
                    VPBindingManager.Instance.LogManager.Write(sender, cw, VPLogCategory.Info);
                }
            }
        }

        #endregion
    }
}

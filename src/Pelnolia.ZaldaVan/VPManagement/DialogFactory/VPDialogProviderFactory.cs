/*
 * Static entry point for message dialogs, progress display and view-model dialogs that shows
 * nothing itself. Each call hands its arguments to VPDynamicEventManager.InvokeHandler on
 * VPBindingManager.Instance under a fixed key, and the handler registered for that key does the
 * work and supplies any return value. Error dialogs and request dialogs share
 * ListOfDialogContexts, which records for each context object whether further dialogs for it are
 * suppressed. DoProgressRefresh pumps pending UI work only while IsProgressActive is set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;


namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
  /// <summary>
  /// Aufbau der Datum-Schnittstelle:
  ///          1) String Hilfetext
  ///          2) String Detailnachricht
  ///          3) String Icon optional
  ///          4) String Captiontext optional
  ///          5) EMessageButtons  //Info: MessageBoxButton Typen sollen vermieden werden
  ///          6) String Hilfe URL Link optional
  ///          7) boolean Hilfe URL ein. Ungenutzt wird angezeigt
  /// </summary>
  [ComVisible(false)]
  public static class VPDialogProviderFactory
  {
    static bool RefreshLocked { get; set; }
    /// <summary>
    /// Maps each context object to its suppression flag. Entries are added on first use and never
    /// removed in this class, and key equality follows the object's Equals and GetHashCode.
    /// </summary>
    public static Dictionary<Object, Boolean> ListOfDialogContexts { get; set; }
    public static bool IsProgressActive { get; set; }
    static VPDialogProviderFactory()
    {
      ListOfDialogContexts = new Dictionary<Object, Boolean>();
    }

    /// <summary>
    /// Registers an unseen context with flag false, so every non-null context yields true and only
    /// null yields false.
    /// </summary>
    private static Boolean ValidateDialogContext(Object context)
    {
      if (context == null)
      {
        return false;
      }
      if (!ListOfDialogContexts.ContainsKey(context))
      {
        ListOfDialogContexts.Add(context, false);
      }
      return ListOfDialogContexts.ContainsKey(context);
    }
    public static void ShowSystemErrorDialog(IVPException errorInfo)
    {
      // A context whose flag is true skips the dialog entirely. The flag comes from
      // DontShowNextTimes of an earlier dialog for the same context.
      if ((errorInfo.Context != null) && ValidateDialogContext(errorInfo.Context) && ListOfDialogContexts[errorInfo.Context])
      { 
        //Info: Fehlerbehandlung ist geblockt für den Kontext des Störenden Arguments solange bis der Wert anders belegt wird.
        return;
      }
      VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, "{875091E4-5CFC-4857-B6A5-82DDC07D8410}", errorInfo);

      //Info: Aktualisierung des Kontext wird erst NACH dem schließen des Meldedialoges durchgeführt.
      if (errorInfo.Context != null && ListOfDialogContexts.ContainsKey(errorInfo.Context))
      {
        // The context was registered before the handler ran, so for any non-null context this
        // entry exists and always takes the latest DontShowNextTimes.
        ListOfDialogContexts[errorInfo.Context] = errorInfo.DontShowNextTimes;
      }
    }


    /// <summary>
    /// Packs the parameters into a VPDialogProviderRequestArg. That class defaults to OkButton and
    /// an error icon, but this overload defaults to YesNoCancelButton and a help icon.
    /// </summary>
    public static EVPDialogButtonTypes ShowUserRequestDialog(string headerCaption, string message, string messageDetail = null, string helpLink = null, EVPMessageButtons buttons =EVPMessageButtons.YesNoCancelButton,  string iconSource = "/Pelnolia.Icons;component/Basic/Help_128.png", bool isTopMost = false, Object context = null)
    {
      VPDialogProviderRequestArg info = new VPDialogProviderRequestArg()
      {
        Buttons = buttons,
        HeaderCaption = headerCaption,
        HelpLink = helpLink,
        IconSource = iconSource,
        IsTopMost = isTopMost,
        Message = message,
        MessageDetail = messageDetail,
        Context = context
      };
      return ShowUserRequestDialog(info);
    }



    public static EVPDialogButtonTypes ShowUserRequestDialog(IVPMessageContentOwner info)
    {
      // While the context is suppressed, the caller gets a fixed answer instead of a dialog. It is
      // YesButton if Buttons shares any bit with YesNoCancelButton, otherwise OkButton.
      if ((info.Context != null) && ValidateDialogContext(info.Context) && ListOfDialogContexts[info.Context])
      {
        //Info: Fehlerbehandlung ist geblockt für den Kontext des Störenden Arguments solange bis der Wert anders belegt wird.
        return (((uint)info.Buttons & (uint)EVPMessageButtons.YesNoCancelButton) > 0
                 ? EVPDialogButtonTypes.YesButton
                 : EVPDialogButtonTypes.OkButton);
      }
      // The button type returned is whatever the registered handler reports.
      var result = VPDynamicEventManager.InvokeHandler<EVPDialogButtonTypes>(VPBindingManager.Instance, "{DF6B3E7E-3783-40B9-9113-2704E04D7A18}", info);

      //Info: Aktualisierung des Kontext wird erst NACH dem schließen des Meldedialoges durchgeführt.
      if (info.Context != null && ListOfDialogContexts.ContainsKey(info.Context))
      {
        ListOfDialogContexts[info.Context] = info.DontShowNextTimes;
      }
      return result;
    }

    public static EVPDialogButtonTypes ShowUserLoginDialog()
    {
      var result = VPDynamicEventManager.InvokeHandler<EVPDialogButtonTypes>(VPBindingManager.Instance, "{75AA1906-1CD7-4D49-86D5-A45AC5B0033C}");
      
      return result;
    }

    #region Progressfenster
    public static void ShowProgress(ProgressAnimationColor progressColor, string progressLabel, double fontsize = 16d, IVPProgressExtension progressExtension = null)
    {
      VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, "{A50F4E66-69D5-4AF9-9A13-AF1B55FCF07F}", progressColor, progressLabel,fontsize, progressExtension);
      
    }
    public static void HideProgress()
    {
      VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, "{97CB3A3D-F290-4774-8F45-81E54722C0BB}");
      
    }
    public static void SetProgressVisibility(bool isVisible)
    {
      VPDynamicEventManager.InvokeHandler(VPBindingManager.Instance, "{7EDD8307-D479-4799-ACF5-BE0E19036933}", isVisible);
      
    }
    #endregion


    #region Dialog ViewModel
    public static IVPDialogWindowFrame OpenDialog(IVPDialogFrameOwner viewModel, System.Windows.UIElement innerControl)
    {
      return VPDynamicEventManager.InvokeHandler<IVPDialogWindowFrame>(VPBindingManager.Instance, "{4833EC61-8E5F-4B07-88DB-3C7CC6BE8262}", viewModel, innerControl);
    }
    public static IVPDialogWindow OpenDialog(IVPDialogOwner viewModel)
    {
      return VPDynamicEventManager.InvokeHandler<IVPDialogWindow>(VPBindingManager.Instance, "{0040859F-2F57-45F0-8E4E-5BCF0E9D0D17}", viewModel);
    }
    public static IVPGroupDialogWindow OpenDialog(IVPGroupDialogOwner viewModel)
    {
      return VPDynamicEventManager.InvokeHandler<IVPGroupDialogWindow>(VPBindingManager.Instance, "{CD3BA07B-1762-4943-8936-F585889D69C5}", viewModel);
    }
    public static IVPDialogWizzardWindow OpenDialog(IVPDialogWizzardOwner viewModel)
    {
      return VPDynamicEventManager.InvokeHandler<IVPDialogWizzardWindow>(VPBindingManager.Instance, "{5AA1C7AC-C428-4739-8891-2F5A0E21E7FE}", viewModel);
    }
    #endregion


    /// <summary>
    /// Runs pending dispatcher work via VPBackgroundThreadingDispatcher.DoEvents. RefreshLocked is
    /// recomputed from IsProgressActive on each call, so nothing happens while progress is inactive
    /// or no WPF Application exists. The flag stays true during DoEvents and is reset in finally,
    /// even if DoEvents throws.
    /// </summary>
    public static void DoProgressRefresh()
    {
      RefreshLocked = !VPDialogProviderFactory.IsProgressActive;

      if (Application.Current == null || RefreshLocked)
      {
        return;
      }

      RefreshLocked = true;
      try
      {
        VPBackgroundThreadingDispatcher.DoEvents();
      }
      finally
      {
        RefreshLocked = false;
      }
    }


  }
}

using System;
using System.Runtime.InteropServices;
using System.Windows;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
  /// <summary>
  /// Every text property starts as an empty string, never null, with an OK button and the error
  /// icon. IsTopMost, Type, Context and DontShowNextTimes keep their type defaults.
  /// </summary>
  [ComVisible(false)]
  public class VPDialogProviderRequestArg : IVPMessageContentOwner
  {
    public string Message { get; set; }

    /// <summary>
    /// Hilfedetailierung zur detailierten Aufklärung der Fehlerursache / -herkunft
    /// </summary>
    public string MessageDetail { get; set; }
    public string IconSource { get; set; }
    public string HeaderCaption { get; set; }
    public EVPMessageButtons Buttons { get; set; }
    public string HelpLink { get; set; }
    public Boolean IsTopMost { get; set; }
    public EVPErrorTypes Type { get; set; }
    /// <summary>
    /// Gibt die Zugehörigkeit des Kontext-Objektes an
    /// Anhand des Kontextes kann der Fehleraufruf nach Aktivitätsstatus abgefragt werden
    /// So können redundante Fehlermeldungen vermieden werden.
    /// </summary>
    public Object Context { get; set; }
    /// <summary>
    /// Fehlermeldungen werden so lange unterdrückt wie dieser Wert aktiv ist.
    /// </summary>
    public Boolean DontShowNextTimes { get; set; }

    #region Konstruktor
    public VPDialogProviderRequestArg()
    {
      InitializeDefaults();
    }
    #endregion

    #region Methods
    protected void InitializeDefaults()
    {
      this.Buttons = EVPMessageButtons.OkButton;
      // This resource path points into another assembly. As a plain string it is only checked when
      // the view resolves it.
      this.IconSource = "/Pelnolia.Icons;component/Basic/Error_48.png";
      this.HeaderCaption = "";
      this.Message = "";
      this.MessageDetail = "";
      this.HelpLink = string.Empty;
    }
    #endregion
  }
}

/*
 * Base class for the view model of one wizard page, holding the shared wizard context and a
 * language manager; the constructor requires both to be non-null. Navigation is allowed by
 * default: OnProceeding and OnReturning return CanProceed and CanReturn, which are both true
 * unless overridden. CancelCurrentPageAction does nothing, and derived pages must implement
 * OpenPage.
 */
using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
  [ComVisible(false)]
  public abstract class VPWizardPageViewModelBase<TWizardContext> : VPObject, IVPWizardPageViewModel, IDisposable where TWizardContext : class, IDisposable
  {
    public IVPDialogContent Page { get; set; }
    protected TWizardContext WizardContext { get; private set; }

    public virtual bool CanReturn
    {
      get
      {
        return true;
      }
    }

    public virtual bool CanProceed
    {
      get
      {
        return true;
      }
    }

    protected IVPLanguageManager LanguageManager { get; private set; }

    protected VPWizardPageViewModelBase(TWizardContext wizardContext, IVPLanguageManager languageManager)
    {
      if (wizardContext == null)
      {
        throw new ArgumentNullException("wizardContext");
      }
      if (languageManager == null)
      {
        throw new ArgumentNullException("languageManager");
      }

      this.WizardContext = wizardContext;
      this.LanguageManager = languageManager;
    }

    /// <summary>
    /// Override this to run checks before moving forward; the base only returns CanProceed.
    /// </summary>
    public virtual bool OnProceeding()
    {
      return CanProceed;
    }

    public virtual bool OnReturning()
    {
      return CanReturn;
    }

    public virtual void CancelCurrentPageAction()
    {
    }

    public abstract void OpenPage(EVPDialogWizardNavigationDirection direction);
  }
}

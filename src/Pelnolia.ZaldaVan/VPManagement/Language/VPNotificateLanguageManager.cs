/*
 * Base for language managers that follow the global VPLanguageManager. On construction, OnLoad
 * subscribes to the global language-changed event, names the document after the declaring assembly
 * (for example, Foo.Bar.xml for assembly Foo.Bar) and adopts the current global language.
 * OnDispose removes that subscription.
 */
using System.Reflection;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Language
{
    [ComVisible(false)]
    public class VPNotificateLanguageManager : VPAbstractLanguageManager
    {
        protected override IVPLanguageManager Parent
        {
            get { return null; }
        }

        protected VPNotificateLanguageManager()
        {
            // Because OnLoad is virtual, an override runs before the derived constructor body.
            OnLoad();
        }

        protected virtual void OnLoad()
        {
            VPDynamicEventManager.RegisterHandler<VPLanguageItem>(VPLanguageManager.Instance, "{A1CB98A5-A7D9-4AEE-AC4E-A0CA18FB91E7}", OnLanguageChanged);
            DocumentName = Assembly.GetAssembly(GetType()).GetName().Name + ".xml";
            ActiveLanguageKey = VPLanguageManager.Instance.ActiveLanguageKey;
        }

        protected override void OnDispose()
        {
            VPDynamicEventManager.UnregisterHandler<VPLanguageItem>(VPLanguageManager.Instance, "{A1CB98A5-A7D9-4AEE-AC4E-A0CA18FB91E7}", OnLanguageChanged);
        
        }
    }
}

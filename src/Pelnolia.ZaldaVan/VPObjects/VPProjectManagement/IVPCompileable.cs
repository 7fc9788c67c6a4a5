/*
 * Contract for a compileable object: its compiler area plus Compile, OnBeforeCompile and
 * OnAfterCompile, each taking an isRecompile flag and returning bool.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement {
[ComVisible(false)]
    public interface IVPCompileable {
        #region Properties
        EVPCompilerArea ContextArea { get; }
        #endregion
        #region Public Methods
        bool Compile(bool isRecompile);
        bool OnBeforeCompile(bool isRecompile);
        bool OnAfterCompile(bool isRecompile);
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Controls;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Access to the error info.
    /// </summary>
    [ComVisible(false)]
    public interface IVPItemUIErrorInfo
    {
        /// <summary>
        /// Get the owner.
        /// </summary>
        IVPItemUIInfo Owner { get; set; }

        /// <summary>
        /// Error number
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// Error message as a string
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Setter and Getter for the CreateLanguageIndependentErrorText.
        /// </summary>
        Func<List<int>, string> CreateLanguageIndependentErrorText { get; set; }

        /// <summary>
        /// Getter and Setter for the Language independent error numbers.
        /// </summary>
        List<int> LanguageIndependentErrorNumbers { get; set; }

        /// <summary>
        /// Setter and Getter for the CreateLanguageIndependentCompilerErrorText.
        /// </summary>
        Func<List<int>, string> CreateLanguageIndependentCompilerErrorText { get; set; }

        /// <summary>
        /// Getter and Setter for the Language independent compiler error numbers.
        /// </summary>
        List<int> LanguageIndependentCompilerErrorNumbers { get; set; }

        /// <summary>
        /// Description as a string
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Access to the image object.
        /// </summary>
        Image ImageObject { get; }

        /// <summary>
        /// Source of the status error.
        /// </summary>
        string Source { get; set; }

        /// <summary>
        /// Line of the compile error.
        /// </summary>
        int Line { get; set; }

        /// <summary>
        /// Column of the compile error.
        /// </summary>
        int Column { get; set; }

        /// <summary>
        /// Copy all properties from given source.
        /// </summary>
        /// <param name="source"></param>
        void Copy(IVPItemUIErrorInfo source);

        /// <summary>
        /// Dispose all firing events, and releasing unmanaged resources.
        /// </summary>
        void OnDispose();
    }
}

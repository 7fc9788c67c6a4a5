/*
 * Contract for an exception object that also carries all the message content of
 * IVPMessageContentOwner, adds identity, context, source and sender data, and offers text
 * renderings, a flush step and a way to show itself.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Pelnolia.ZaldaVan.VPTypes.Enumeration;

    [ComVisibleAttribute(false)]
    public interface IVPException : IVPMessageContentOwner
    {
        #region Properties
        object Identifier
        {
            get;
            set;
        }

        object MessageContext
        {
            get;
            set;
        }

        /// <summary>
        /// ErrorCode has only a getter, so callers cannot change it through this interface.
        /// </summary>
        int ErrorCode
        {
            get;
        }

        string Source
        {
            get;
            set;
        }
        
        string OutputSourceCaption
        {
            get;
            set;
        }

        object Sender
        {
            get;
            set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Redeclaring ToString makes it part of the contract; any class already meets it through
        /// its object override.
        /// </summary>
        string ToString();

        /// <summary>
        /// The default withInnerException = true applies only when the call is made through this
        /// interface type.
        /// </summary>
        string ToNormalizedString(bool withInnerException = true);

        string ToShortString();

        void Flush();
         
        void ShowError();

        Func<List<int>, string> GetLanguageIndependentCompilerErrorFunction();
        #endregion
    }
}

// Stand-in for the device-dependent Pelnolia PLC compiler (IVPCompiler), an outside product that translates the
// programs of a CPU. There is no compiler here: the stand-in keeps its connection state, and Call reports through
// the argument and the log that nothing was compiled and returns false.

using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.CompilerManagement
{
    /// <summary>
    /// Stand-in for the PLC compiler.
    /// </summary>
    [ComVisible(false)]
    public class VPPlcCompiler : IVPCompiler
    {
        #region Constructors

        /// <summary>
        /// Creates the stand-in for the manager, with its handle and tag name.
        /// </summary>
        public VPPlcCompiler(IVPCompilerManager compilerManager, int handle, string tagName)
        {
            CompilerManager = compilerManager;
            Handle = handle;
            TagName = tagName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the owner of the compiler.
        /// </summary>
        public IVPCompilerOwner CompilerOwner { get; set; }

        /// <summary>
        /// Gets the manager that created the compiler.
        /// </summary>
        public IVPCompilerManager CompilerManager { get; private set; }

        /// <summary>
        /// Gets or sets the name of the compiler.
        /// </summary>
        public string TagName { get; set; }

        /// <summary>
        /// Gets the handle of the compiler.
        /// </summary>
        public int Handle { get; private set; }

        /// <summary>
        /// Gets whether the compiler is connected.
        /// </summary>
        public bool IsConnected { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the compiler message to the log.
        /// </summary>
        public void InvokeCompilerMessage(IVPException error)
        {
            if (error != null)
                VPLoggingFunctions.Write(this, error, VPLogCategory.Error);
        }

        /// <summary>
        /// Connects: the argument gets the handle of the compiler.
        /// </summary>
        public bool Connect(IVPCompilerArgument arg)
        {
            if (arg != null)
                arg.ContextHandle = Handle;
            IsConnected = true;
            return true;
        }

        /// <summary>
        /// Disconnects.
        /// </summary>
        public void Disconnect()
        {
            IsConnected = false;
        }

        /// <summary>
        /// There is no compiler behind the stand-in: reports that nothing was compiled and returns false.
        /// </summary>
        public bool Call(IVPCompilerArgument arg)
        {
            var error = new ZaldaVanException(this, "Call", TagName + ": no PLC compiler in this build, nothing was compiled.");
            if (arg != null)
                arg.Error = error;
            InvokeCompilerMessage(error);
            return false;
        }

        /// <summary>
        /// Caption of the output of the source: compiler name and source name.
        /// </summary>
        public string GetOutputCaption(IVPItem source)
        {
            return source == null ? TagName : string.Format("{0} - {1}", TagName, source.Name);
        }

        /// <summary>
        /// Disconnects the compiler.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }

        #endregion
    }
}

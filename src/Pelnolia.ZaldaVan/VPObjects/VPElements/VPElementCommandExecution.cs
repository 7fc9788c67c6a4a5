namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Input;
    using Pelnolia.ZaldaVan.VPManagement;
    using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
    using Pelnolia.ZaldaVan.VPObjects.VPData;
    using Pelnolia.ZaldaVan.VPObjects.VPFactories;

    using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

    /// <summary>
    /// Calls has implement capabilitys of command execution
    /// </summary>
    [ComVisible(false)]
    public class VPElementCommandExecution : VPElement, IVPCommandExecuter
    {
        /// <summary>
        /// The command list
        /// </summary>
        protected VPCommands CommandList;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="VPElementCommandExecution"/> class.
        /// </summary>
        /// <param name="owner">
        /// The owner device
        /// </param>
        /// <param name="data">
        /// The data item
        /// </param>
        /// <param name="ownerProject">
        /// The owner project
        /// </param>
        protected VPElementCommandExecution(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
        }
        #endregion


        /// <summary>
        /// Gets the vp command provider.
        /// </summary>
        /// <value>
        /// The command provider.
        /// </value>
        public IVPCommandExecuteProvider CommandProvider { get; protected set; }

        /// <summary>
        /// Initializes the commands.
        /// </summary>
        /// <returns>
        /// Returns an initialize state
        /// </returns>
        protected bool InitializeCommands()
        {
            // Generation runs only once while it succeeds. The result is true only if a command
            // list exists afterwards.
            if (this.CommandList == null)
            {
                this.CommandList = VPBindingManager.Instance.ModelViewManager.CommandManager.Factory.GenerateCommands(this);
            }

            return this.CommandList != null;
        }

        /// <summary>
        /// Gets the vp commands.
        /// </summary>
        /// <value>
        /// The commands.
        /// </value>
        public virtual VPCommand MainCommand
        {
            get
            {
                // Enumerating Commands generates the list on first use. The result is null if no
                // command is flagged as main.
                return (from cmd in this.Commands where cmd.IsMainCommand == true select cmd).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the vp commands.
        /// </summary>
        /// <value>
        /// The commands.
        /// </value>
        public virtual VPCommands Commands
        {
            get
            {
                // Shares the CommandList cache with InitializeCommands. If generation returns
                // null, every later access tries again.
                return this.CommandList ?? (this.CommandList = VPBindingManager.Instance.ModelViewManager.CommandManager.Factory.GenerateCommands(this));
            }
        }

        /// <summary>
        /// Provider implementation of IVPCommandExecuter,CommandCanExecute
        /// </summary>
        /// <param name="sender">
        /// The sender object
        /// </param>
        /// <param name="e">
        /// Executed arguments
        /// </param>
        public virtual void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Without a provider the call does nothing, so e.CanExecute keeps whatever value the
            // caller set.
            if (this.CommandProvider != null)
            {
                this.CommandProvider.CommandCanExecute(sender, e);
            }
        }

        /// <summary>
        /// Provider implementation of IVPCommandExecuter,CommandExecuted
        /// </summary>
        /// <param name="sender">
        /// The sender object
        /// </param>
        /// <param name="e">
        /// Executed arguments
        /// </param>
        public virtual void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.CommandProvider != null)
            {
                this.CommandProvider.CommandExecuted(sender, e);
            }
        }

        /// <summary>
        /// CommandList is emptied but not set to null, so after disposal Commands returns the empty
        /// list instead of generating a new one.
        /// </summary>
        protected override void OnDispose()
        {
            // The finally block makes sure base cleanup runs even if clearing the list or
            // disposing the provider throws.
            try
            {
                if (this.CommandList != null)
                {
                    this.CommandList.Clear();
                }

                if (this.CommandProvider != null)
                {
                    this.CommandProvider.Dispose();
                }
            }
            finally
            {
                base.OnDispose();
            }
        }
    }
}

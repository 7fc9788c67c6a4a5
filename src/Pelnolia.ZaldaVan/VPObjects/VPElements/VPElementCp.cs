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
    /// Represents element data for cpu base modules
    /// </summary>
    [ComVisible(false)]
    public class VPElementCp : VPElement, IVPCommandExecuter, IVPExchangeable
    {
        #region Private Field
        /// <summary>
        /// Internal creator to match naming convention.
        /// </summary>
        private class VPElementCpCreator : VPElementFactoryCreator
        {
            #region Creator/Disposer
            /// <summary>
            /// Used only for the CP element type. Any other data returns null so the factory can
            /// try other creators.
            /// </summary>
            public override VPElement Create(IVPItemOwner ownerDevice, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                {
                    return null;
                }

                // All three checks are exact, case-sensitive string comparisons. CP elements in
                // the EtherNET group are left to another creator.
                return (data.ItemClass.Value == "element") && (data.ItemBaseType.Value == "cpElement") && (data.ItemGroup.Value != "EtherNET") ? new VPElementCp(ownerDevice, data, ownerProject) : null;
            }
            #endregion
        }

        /// <summary>
        /// Register the creator in the ElementFactory.
        /// </summary>
        /// <returns>
        /// True, if was possible to register.
        /// </returns>
        public static bool RegisterCreator()
        {
            // Returns whatever the factory reports, so a refused registration is passed on as
            // false.
            return VPElementFactory.Instance.RegisterCreator(new VPElementCpCreator());
        }


        /// <summary>
        /// The is on board.
        /// </summary>
        private bool _isOnBoard;

        /// <summary>
        /// The generated commands.
        /// </summary>
        private VPCommands _commands;

        private const string AddDeviceCommand = "addDevice";

        #endregion

        #region Property
        /// <summary>
        /// Gets or sets a value indicating whether the cpd is an onboard resource.
        /// </summary>
        public bool IsOnBoard
        {
            get
            {
                return this._isOnBoard;
            }

            set
            {
                // OnBoardValues is rebuilt only when the flag actually changes. Each rebuild
                // reloads the stored configuration and discards unsaved edits. An element that is
                // never on board keeps OnBoardValues null.
                if (value != this._isOnBoard)
                {
                    this._isOnBoard = value;
                    this.OnBoardValues = new VPElementCpOnBoardValues(this, this.ItemData);
                }
            }
        }

        /// <summary>
        /// Gets or sets the current onboard values
        /// </summary>
        public VPElementCpOnBoardValues OnBoardValues { get; set; }

        /// <summary>
        /// Gets or sets the last possible input area adress
        /// </summary>
        public uint MaxInputAddressArea { get; set; }

        /// <summary>
        /// Gets or sets the last possible output area adress
        /// </summary>
        public uint MaxOutputAddressArea { get; set; }

        /// <summary>
        /// Gets or sets a value indicating wether the cp element is virtuell 
        /// </summary>
        public bool IsVirtuellCpElement { get; set; }

        /// <summary>
        /// Gets or sets a number that indicates how many childslots a interface module is providing
        /// </summary>
        public uint UiInterfaceChildSlotNumber { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="VPElementCp"/> class.
        /// </summary>
        /// <param name="owner">
        /// Logical owner manager
        /// </param>
        /// <param name="data">
        /// The data element.
        /// </param>
        /// <param name="ownerProject">
        /// The owner project.
        /// </param>
        protected VPElementCp(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            // Elements under a CPU or HMI component, and port elements, count as onboard. Setting
            // the flag here creates OnBoardValues during construction.
            if ((owner is VPObjects.VPComponents.Interfaces.ICmpCpu) || (owner is VPObjects.VPComponents.Interfaces.Hmi.Base.IVPHmiComponent))
            {
                this.IsOnBoard = true;
            }

            if (this is IVPElementPort)
            {
                this.IsOnBoard = true;
            }

            this.UiInterfaceChildSlotNumber = 0;

            // Commands are registered only when there is data and a model view manager. OnDispose
            // unregisters them under the same manager check.
            if ((data != null) && (VPBindingManager.Instance.ModelViewManager != null))
            {
                VPBindingManager.Instance.ModelViewManager.CommandManager.RegisterCommands(this, null);
            }
        }
        #endregion

        protected override void OnDispose()
        {
            // Unregistered before base disposal so the command manager no longer refers to this
            // element while it is torn down.
            if (VPBindingManager.Instance.ModelViewManager != null)
            {
                VPBindingManager.Instance.ModelViewManager.CommandManager.UnregisterCommands(this);
            }

            base.OnDispose();
        }

        /// <summary>
        /// Init component element
        /// </summary>
        public override void Init()
        {
            base.Init();

            this.IsVirtuellCpElement = false;

            if (this.ItemOwner is VPObjects.VPComponents.Interfaces.ICmpCpu)
            {
                // If the owner is a CPU but not this concrete type, or it has no technical
                // parameters, the maximum values keep their previous contents.
                var cpd = (this.ItemOwner as VPObjects.VPComponents.VPComponentCpu);
                if ((cpd != null) && (cpd.TechnicalParameters != null))
                {
                    // Converts an area size into the last valid address. For example, an input
                    // area of 128 gives 127.
                    this.MaxInputAddressArea = cpd.TechnicalParameters.InputAddressArea - 1;
                    this.MaxOutputAddressArea = cpd.TechnicalParameters.OutputAddressArea - 1;
                }
            }
            else
            {
                this.MaxInputAddressArea = 0;
                this.MaxOutputAddressArea = 0;
            }

            int isVirtuell = 0;
            // A missing or non-numeric isVirtuell value counts as 0. Without item data the value
            // also stays 0, so the element is not virtual.
            if ((this.ItemData != null) && (!int.TryParse(this.ItemData.Configurations.GetValue("isVirtuell", "value"), out isVirtuell)))
            {
                isVirtuell = 0;
            }

            // Any non-zero value marks the element as virtual, not only 1.
            if (isVirtuell == 0)
            {
                this.IsVirtuellCpElement = false;
            }
            else
            {
                this.IsVirtuellCpElement = true;
            }
        }

        /// <summary>
        /// Gets the vp commands.
        /// </summary>
        /// <value>
        /// The commands.
        /// </value>
        public VPCommand MainCommand
        {
            get
            {
                return (from cmd in this.Commands where cmd.IsMainCommand == true select cmd).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the vp commands.
        /// </summary>
        /// <value>
        /// The commands.
        /// </value>
        public VPCommands Commands
        {
            get
            {
                return this._commands ?? (this._commands = VPBindingManager.Instance.ModelViewManager.CommandManager.Factory.GenerateCommands(this));
            }
        }


        /// <summary>
        /// Every command is reported as executable: the initial value and every switch branch set
        /// true.
        /// </summary>
        public void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            if (e.Command is RoutedUICommand)
            {
                var nativeCommand = e.Command as RoutedUICommand;

                var text = nativeCommand.Name;
                switch (text)
                {
                    case null:
                        {
                            e.CanExecute = true;
                            break;
                        }


                    default:
                        {
                            e.CanExecute = true;
                        }
                        break;
                }
            }
        }

        public void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Null arguments are ignored, as are commands that are not RoutedUICommand.
            if (e == null)
            {
                return;
            }

            if (e.Command is RoutedUICommand)
            {
                var nativeCommand = e.Command as RoutedUICommand;
                switch (nativeCommand.Name)
                {
                    // addDevice is resolved from this element's own commands by Parameter, and may
                    // be null if none matches. Other names are resolved through the command
                    // manager. Nothing is raised when there is no event manager.
                    case AddDeviceCommand:
                        {
                            if (VPBindingManager.Instance.ModelViewManager.EventManager != null)
                            {
                                VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(
                                    this, this.Commands.FirstOrDefault((VPCommand command) => command.Parameter == AddDeviceCommand));
                            }

                            break;
                        }

                    default:
                        {
                            if (VPBindingManager.Instance.ModelViewManager.EventManager != null)
                            {
                                VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(
                                    this, VPBindingManager.Instance.ModelViewManager.CommandManager.GetCommand(nativeCommand));
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Exchange persistence data to current cache data
        /// </summary>
        /// <returns>
        /// State of success
        /// </returns>
        public virtual bool Exchange()
        {
            // Only onboard elements write back. This relies on OnBoardValues having been created
            // by the IsOnBoard setter.
            if (this.IsOnBoard)
            {
                this.OnBoardValues.Save();
            }

            return true;
        }
    }
}

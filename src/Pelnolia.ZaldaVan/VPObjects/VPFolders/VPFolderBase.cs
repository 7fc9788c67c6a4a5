using System.Linq;
using System.Windows.Input;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPFolders
{
    /// <summary>
    /// A folder element that executes its own commands. Commands are registered with the command
    /// manager on construction and unregistered on dispose, in both cases only while a
    /// ModelViewManager exists.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPFolderBase : VPElement, IVPCommandExecuter, IVPCommandExecuteProvider, IVPFolderOwner
    {
        #region Fields
        private VPCommands _commands;
        #endregion

        #region Methods

        /// <summary>
        /// The RegisterCreator
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public new static bool RegisterCreator()
        {
            // Hides VPElement.RegisterCreator and adds VPFolderBaseCreator to VPElementFactory.
            return VPElementFactory.Instance.RegisterCreator(new VPFolderBaseCreator());
        }

        /// <summary>
        ///  CreateDefaultFolder
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="data"></param>
        /// <param name="ownerProject"></param>
        /// <returns></returns>
        protected static VPFolderBase CreateDefaultFolder(IVPItemOwner owner,
                                                          IVPItemDataObject data,
                                                          IVPProject ownerProject)
        {
            return new VPFolderBase(owner, data, ownerProject);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VPFolderBase"/> class.
        /// </summary>
        /// <param name="owner">The owner<see cref="IVPItemOwner"/></param>
        /// <param name="data">The data<see cref="IVPItemDataObject"/></param>
        /// <param name="ownerProject">The ownerProject<see cref="IVPProject"/></param>
        protected VPFolderBase(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) :
            base(owner, data, ownerProject)
        {
            // Without a ModelViewManager the folder has no registered commands. OnDispose skips
            // unregistering under the same condition.
            if (VPBindingManager.Instance.ModelViewManager != null)
            {
                VPBindingManager.Instance.ModelViewManager.CommandManager.RegisterCommands(this);
            }
        }

        /// <summary>
        /// On Dispose
        /// </summary>
        protected override void OnDispose()
        {
            // Commands are unregistered before base disposal, so the command manager stops routing
            // to this folder before it is torn down.
            if (VPBindingManager.Instance.ModelViewManager != null)
            {
                VPBindingManager.Instance.ModelViewManager.CommandManager.UnregisterCommands(this);
            }
            base.OnDispose();
        }

        /// <summary>
        /// On Command CanExecute
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public virtual bool OnCommandCanExecute(object parameter)
        {
            // By default every command may execute. Derived folders override this to restrict it.
            return true;
        }

        /// <summary>
        /// On Command Executed
        /// </summary>
        /// <param name="cmd"></param>
        public virtual void OnCommandExecuted(VPCommand cmd)
        {
            if (VPBindingManager.Instance.ModelViewManager.EventManager != null)
            {
                VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(this, cmd);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Main Command of Commands
        /// </summary>
        public VPCommand MainCommand
        {
            // Returns the first command marked as main, or null when none is.
            get { return Commands.FirstOrDefault(cmd => cmd.IsMainCommand); }
        }

        /// <summary>
        /// Commands
        /// </summary>
        public VPCommands Commands
        {
            // Generated on first access and cached for the folder's lifetime. ModelViewManager
            // must be set at that point.
            get { return _commands ?? (_commands = VPBindingManager.Instance.ModelViewManager.CommandManager.Factory.GenerateCommands(this)); }
        }
        #endregion

        #region Interface IVPCommandExecuter

        /// <summary>
        /// CommandCanExecute
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = OnCommandCanExecute(e.Parameter);
        }

        /// <summary>
        /// CommandExecuted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e == null) return;
            // Only a RoutedUICommand is mapped back to a VPCommand. Other command types and null
            // args are ignored.
            if (!(e.Command is RoutedUICommand)) return;

            var cmd = e.Command as RoutedUICommand;
            OnCommandExecuted(VPBindingManager.Instance.ModelViewManager.CommandManager.GetCommand(cmd));
        }
        #endregion

        #region IVPExchangeable
        /// <summary>
        /// Tauscht die Unterordner und prüft die Daten des Ordners.
        /// </summary>
        public bool Exchange()
        {
            // Any stops at the first sub-item whose Exchange fails, so later sub-items are not
            // exchanged and Validate is skipped. Sub-items that are not IVPExchangeable are not
            // exchanged but are still passed to Validate.
            if (SubItems.OfType<IVPExchangeable>().Any(item => !item.Exchange()))
                return false;
            return ItemData.Validate(SubItems);
        }
        #endregion

        #region Class VPFolderBaseCreator
        /// <summary>
        /// Defines the <see cref="VPFolderBaseCreator" />
        /// </summary>
        internal class VPFolderBaseCreator : VPElementFactoryCreator
        {
            #region Methods

            /// <summary>
            /// The Create
            /// </summary>
            /// <param name="ownerDevice">The ownerDevice<see cref="IVPItemOwner"/></param>
            /// <param name="data">The data<see cref="IVPItemDataObject"/></param>
            /// <param name="ownerProject">The ownerProject<see cref="IVPProject"/></param>
            /// <returns>The <see cref="VPElement"/></returns>
            public override VPElement Create(IVPItemOwner ownerDevice, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data != null)
                {
                    // Both checks are case-sensitive. Null means this creator does not handle the
                    // data.
                    if (data.ItemClass.Value == "element")
                    {
                        if (data.ItemType.Value == "folder")
                        {
                            return new VPFolderBase(ownerDevice, data, ownerProject);
                        }
                    }
                }
                return null;
            }
            #endregion
        }
        #endregion
    }
}

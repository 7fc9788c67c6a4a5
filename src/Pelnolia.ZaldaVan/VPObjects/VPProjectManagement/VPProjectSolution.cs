/*
 * Represents a project solution: an item whose sub-items include its projects, which it creates,
 * initializes, names, saves and shuts down. The nested creator builds an instance only for data
 * marked as an "item" of type "projectSolution", and the constructor makes the first project
 * active. ExchangeData first writes the solution's metadata into ItemData, then exchanges every
 * project, validates and switches the data source, stopping at the first failing step. OnExit
 * disposes the solution and then walks the whole sub-item tree depth-first, calling OnExit on
 * every item that implements IVPClearModellOnExit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement
{
    [ComVisible(false)]
    public class VPProjectSolution :
        VPItem,
        IVPItemUIOwner,
        IVPProjectSolution,
        IVPItem,
        IVPGlobalEventCacheOwner,
        IVPExchangeable,
        IVPTreeItemExtension
    {
        /// <summary>
        /// Class for creation new project solution instances
        /// </summary>
        internal class VPProjectSolutionCreator : VPItemFactoryCreator
        {
            /// <summary>
            /// Creates new system software instances
            /// </summary>
            /// <param name="owner">Owner of this item</param>
            /// <param name="data">Needed data for creating item</param>
            /// <param name="ownerProject">Owner project of this item</param>
            /// <returns>New System Software Instance</returns>
            public override VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                // Both ItemClass and ItemType must match; any other combination returns null, so
                // this creator builds nothing for that data.
                if (data.ItemClass.Value == "item" && data.ItemType.Value == "projectSolution")
                {
                    return new VPProjectSolution(owner, data, ownerProject);
                }
                return null;
            }
        }

        #region property

        /// <summary>
        /// Mirrors TreeCaption, so the id follows the current language text and the configured
        /// name.
        /// </summary>
        public string AutomationId
        {
            get
            {
                return TreeCaption;
            }
        }

        /// <summary>
        /// Gets language manager for multi language support
        /// </summary>
        public IVPLanguageManager LanguageManager
        {
            get { return ZaldaVanLanguageManager.Instance; }
        }

        /// <summary>
        /// Gets or sets active project
        /// </summary>
        public IVPProject ActiveProject { get; set; }

        /// <summary>
        /// Gets or sets ui of this item
        /// </summary>
        public IVPItemUI ItemUI { get; set; }

        /// <summary>
        /// Gets or sets author
        /// </summary>
        public IVPUser Author { get; set; }

        /// <summary>
        /// Gets or sets comment of this solution
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                this.RaisePropertyChanged(p => p.Comment);
            }
        }

        private string _comment;

        /// <summary>
        /// Gets or sets Creator of project
        /// </summary>
        public string Creator
        {
            get
            {
                // A missing Author yields an empty string instead of a null dereference.
                if (Author == null) return string.Empty;
                return Author.FullName;
            }
            set
            {
                // The name is resolved through user management, and the change notification is
                // raised for Author, not for Creator.
                Author = VPBindingManager.Instance.UserManagement.GetUser(value);
                this.RaisePropertyChanged(p => p.Author);
            }
        }

        /// <summary>
        /// Gets or sets LastModificator of project
        /// </summary>
        public string LastModificator { get; set; }

        /// <summary>
        /// Gets or sets CreationTime of project
        /// </summary>
        public DateTime CreationTime
        {
            get
            {
                // Year 1 is the default DateTime, meaning the field was never set; the first read
                // stamps the current local time and keeps it, so later reads return that same
                // value.
                if (_creationTime.Year == 1)
                    _creationTime = DateTime.Now;
                return _creationTime;
            }
            set
            {
                _creationTime = value;
                this.RaisePropertyChanged(p => p.CreationTime);
            }
        }

        private DateTime _creationTime;

        /// <summary>
        /// Gets or sets LastModificationTime of project
        /// </summary>
        public DateTime LastModificationTime { get; set; }

        /// <summary>
        /// Gets projects that belongs to this solution
        /// </summary>
        public IEnumerable<IVPProject> Projects
        {
            // Rebuilt from SubItems on every access, so it keeps their order and reflects added or
            // removed projects immediately.
            get { return SubItems.OfType<IVPProject>().Select(item => item); }
        }

        /// <summary>
        /// Gets or sets project solution version
        /// </summary>
        public string CreatedOnVersion
        {
            // Stored in ItemData.Definitions under "sourceVersion"/"value";
            // SendMessageToAllSubItems writes it when message 2 arrives.
            get { return this.ItemData.Definitions.GetValue("sourceVersion", "value"); }
            set { this.ItemData.Definitions.SetValue("sourceVersion", "value", value, VPDataConvertFunction.EVPValueType.text); }
        }

        /// <summary>
        /// Gets solution tree branch caption
        /// </summary>
        public string TreeCaption
        {
            // Joins a localized label with the configured solution name, separated by one space.
            get { return string.Format("{0} {1}", ZaldaVanLanguageManager.Instance[5000072].Text, ItemData.Configurations.Name); }
        }

        /// <summary>
        /// Gets tree items
        /// </summary>
        public IEnumerable<object> TreeItems
        {
            get { return null; }
        }

        /// <summary>
        /// Gets business items that is needed in the solution/project tree
        /// </summary>
        public IEnumerable<VPObject> TreeBusinessItems
        {
            get { return null; }
        }

        #endregion properties

        #region constructor

        private VPProjectSolution(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            // ElementAt(0) needs at least one project among the sub-items at construction; with
            // none it throws ArgumentOutOfRangeException.
            ActiveProject = Projects.ElementAt(0);

            ItemUI = new VPItemUI(this) { IsItemTree = true, ItemTree = { IsExpanded = true }, };
        }

        #endregion constructor

        #region functions

        /// <summary>
        /// For message 2 the version is stamped as major.minor only (ToString(2), e.g. 3.1). The
        /// base call sits in a finally block, so sub-items still get the message if stamping
        /// throws. An exception from either step is passed to VPDebugProvider.Fail and not
        /// rethrown, and the outer finally raises the Name change for message 1 in every case.
        /// </summary>
        public override void SendMessageToAllSubItems(uint messageId)
        {
            try
            {
                try
                {
                    try
                    {
                        if (messageId == 2)
                        {
                            CreatedOnVersion = VPAssemblyHelper.AssemblyVersion.ToString(2);
                        }
                    }
                    finally
                    {
                        base.SendMessageToAllSubItems(messageId);
                    }
                }
                catch (Exception ex)
                {
                    VPDebugProvider.Fail(ex.Message, null);
                }
            }
            finally
            {
                if (messageId == 1)
                {
                    this.RaisePropertyChanged(p => p.Name);
                }
            }
        }

        public bool TestName(IVPProject source, string newProjectName)
        {
            // название проекта не должно совпадать с другими проектами
            return Projects.FirstOrDefault(prj => !Equals(prj, source) && prj.ItemData.Configurations.Name.ToUpper() == newProjectName.ToUpper()) == null;
        }

        public void CreateNewProject(string projectName)
        {
            // Author.Name is read below, so the current user must be non-null here.
            Author = VPBindingManager.Instance.UserManagement.CurrentUser;
            ItemData.Configurations.Name = projectName;
            // The solution and its active project receive the same name.
            ActiveProject.ItemData.Configurations.Name = projectName;
            ItemData.Configurations.Autor = Author.Name;
            ItemUI.ItemTree.IsExpanded = true;
            // The object is marked as new before the projects are initialized.
            this.SetObjectAsNew();
            InitializeProjectSolution();
        }

        public void InitializeProjectSolution()
        {
            // Cast<VPProject> throws InvalidCastException if any project is not a VPProject.
            foreach (var childProject in Projects.Cast<VPProject>())
                childProject.Init();
            if (ActiveProject != null)
            {
                // Clearing first means the next assignment always starts from null, even when the
                // same device was already active.
                ActiveProject.ActiveDevice = null;
                ActiveProject.ActiveDevice = ActiveProject.CpuDevices.FirstOrDefault();
                // With no CPU devices ActiveDevice stays null and nothing is flagged active.
                if (ActiveProject.ActiveDevice != null)
                    ActiveProject.ActiveDevice.IsActive = true;
            }
        }

        public bool ExchangeData()
        {
            // Progress advances once per call, whether or not the metadata below is written.
            VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();
            // The solution metadata is written only while the item info exists and is busy.
            if (ItemUI.IsItemInfo && ItemUI.ItemInfo.IsBusy)
            {
                // An existing LastModificator is kept; otherwise the current user's full name is
                // used, or the operating system user name when no user is logged in.
                if (string.IsNullOrEmpty(LastModificator))
                    LastModificator = VPBindingManager.Instance.UserManagement.CurrentUser != null ? VPBindingManager.Instance.UserManagement.CurrentUser.FullName : Environment.UserName;

                LastModificationTime = DateTime.Now;

                ItemData.Data.SetValue("description", ItemData.Configurations.Name);
                ItemData.Data.SetValue("sort", "elementary");
                // Both times are stored as UTC timestamps produced by the converter.
                ItemData.Definitions.SetValue("creationtime", "value", VPDataConvertFunction.GetUtcTimeStamp(CreationTime));
                ItemData.Definitions.SetValue("modificationUser", "value", LastModificator);
                ItemData.Definitions.SetValue("modificationtime", "value", VPDataConvertFunction.GetUtcTimeStamp(LastModificationTime));
                ItemData.Configurations.SetValue("name", "value", ItemData.Configurations.Name);
                ItemData.Configurations.Comment = Comment;
            }

            // Any stops at the first project whose ExchangeData returns false, so the projects
            // after it are not exchanged in this call.
            if (Projects.Cast<VPProject>().Any(proj => !proj.ExchangeData()))
            {
                VPLoggingFunctions.Write(this, "Exchange project data is failed", VPLogCategory.ProjectLog);
                return false;
            }

            // Validation runs only after every project exchanged successfully, and it receives the
            // projects for checking.
            if (!ItemData.Validate(Projects.Cast<VPProject>()))
            {
                VPLoggingFunctions.Write(this, "Validate of this solution is failed", VPLogCategory.ProjectLog);
                return false;
            }

            // The data source change is the last step; returning true means all three steps
            // succeeded.
            if (!ItemData.DataSourceChange(ItemData.Accessor.DataSource.TypeOfBinding))
            {
                VPLoggingFunctions.Write(this, "Changing object data source is failed", VPLogCategory.ProjectLog);
                return false;
            }
            return true;
        }

        bool IVPExchangeable.Exchange()
        {
            return ExchangeData();
        }

        /// <summary>
        /// Unlike InitializeProjectSolution, this sets ActiveProject only when it is null and
        /// leaves the devices untouched.
        /// </summary>
        void IVPProjectSolution.Init()
        {
            foreach (var childProject in Projects.Cast<VPProject>())
                childProject.Init();
            if (ActiveProject == null)
                ActiveProject = Projects.FirstOrDefault();
        }

        public void CloseSolution()
        {
            // Each project's Close is handed to BackgroundAction together with that project as its
            // argument.
            foreach (var childProject in Projects)
                VPApplicationDispatcherContainer.BackgroundAction(child =>
                {
                    child.Close();
                }, childProject);
        }

        public void OnExit()
        {
            // Dispose runs before the tree walk, so SubItems is read after disposal.
            Dispose();
            foreach (VPItem item in SubItems)
            {
                if (item is IVPClearModellOnExit)
                {
                    (item as IVPClearModellOnExit).OnExit();
                }

                OnExit(item);
            }
        }

        /// <summary>
        /// Recurses into every level of SubItems, calling OnExit on an item before descending into
        /// its children.
        /// </summary>
        private void OnExit(VPItem item)
        {
            foreach (VPItem subItem in item.SubItems)
            {
                if (subItem is IVPClearModellOnExit)
                {
                    (subItem as IVPClearModellOnExit).OnExit();
                }

                OnExit(subItem);
            }
        }

        #endregion functions
    }
}

/*
 * Builds the whole main window in code: a menu and tool bar from the command manager's UI command
 * groups plus a language menu, and a project tree of the project manager's items. It also builds a
 * catalog tree whose templates drag onto the project tree, tabbed documents, an output list polled
 * every second, and a status bar holding the dialog host's progress panel. The constructor makes
 * the window the model-view manager's ModelOwner and the command manager's owner. Closing asks the
 * project manager first, and Closed runs Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.DragDropManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPPlugins;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPGui
{
    /// <summary>
    /// Das Hauptfenster: Menü und Werkzeugleiste aus den Kommandogruppen, der Projektbaum aus den Baumeinträgen
    /// der VPItemUI, die Dokumente der Anwendungen, die Ausgabe und die Statuszeile mit Fortschritt. Es ist der
    /// ModelOwner des Model-View-Managers und der Besitzer der CommandBindings des Kommandomanagers.
    /// </summary>
    [ComVisible(false)]
    public class VPMainWindow : Window, IVPModelViewOwner, IVPCommandManagerOwner
    {
        #region Constants

        /// <summary>
        /// Name under which the command manager executes the compile on the active project.
        /// </summary>
        private const string CompileProjectCommand = "compileProject";
        /// <summary>
        /// Language text ids; each is passed to GetText together with an '@'-prefixed text.
        /// </summary>
        private const int TextNewProject = 5000344;
        private const int TextProjectName = 5000345;
        private const int TextOpenProject = 5000346;
        private const int TextRename = 5000347;
        private const int TextNewName = 5000348;
        private const int TextProjectTree = 5000349;
        private const int TextOutput = 5000350;
        private const int TextCatalog = 5000351;
        private const int TextLanguage = 5000352;
        private const int TextTime = 5000353;
        private const int TextSource = 5000354;
        private const int TextDevice = 5000355;
        private const int TextMessage = 5000356;
        /// <summary>
        /// Text shared by every language command; the language key given as the command's name
        /// tells the commands apart.
        /// </summary>
        private const string LanguageCommandText = "Language";

        #endregion

        #region Variables

        private readonly IVPModelViewManager _modelViewManager;
        private readonly Grid _root = new Grid();
        private readonly DockPanel _content = new DockPanel();
        private readonly Menu _menu = new Menu();
        private readonly ToolBar _toolBar = new ToolBar();
        private readonly TreeView _projectTree = new TreeView();
        private readonly TreeView _catalogTree = new TreeView();
        private readonly GroupBox _projectTreeBox = new GroupBox();
        private readonly GroupBox _catalogBox = new GroupBox();
        private readonly GroupBox _outputBox = new GroupBox();
        private readonly TabControl _documents = new TabControl();
        private readonly ListView _output = new ListView();
        /// <summary>
        /// Backing list of the output view; RefreshOutput replaces its content only when the
        /// signature changes.
        /// </summary>
        private readonly ObservableCollection<IVPOutputEntry> _outputEntries = new ObservableCollection<IVPOutputEntry>();
        /// <summary>
        /// Created while the window is built, so the timer ticks on the UI thread and RefreshOutput
        /// can change the collection directly.
        /// </summary>
        private readonly DispatcherTimer _outputTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private readonly VPDialogHost _dialogHost;
        /// <summary>
        /// Elements shown by ShowModalDialog; the content stays disabled while any of them remain.
        /// </summary>
        private readonly List<UIElement> _modalDialogs = new List<UIElement>();
        /// <summary>
        /// Filled from all command groups in the constructor; MainCommand searches it.
        /// </summary>
        private readonly VPCommands _commands = new VPCommands();
        /// <summary>
        /// Built once from the languages known at construction. The menu and the command bindings
        /// use these same command instances, so a menu click reaches the binding added in
        /// AddFrameworkBindings.
        /// </summary>
        private readonly Dictionary<VPLanguageItem, RoutedUICommand> _languageCommands = VPLanguageManager.Instance.Languages.ToDictionary(
            language => language, language => new RoutedUICommand(LanguageCommandText, language.Key.ToString(CultureInfo.InvariantCulture), typeof(VPMainWindow)));
        private VPProjectStatusMessage _statusMessage = new VPProjectStatusMessage();
        /// <summary>
        /// Quick commands of the active application, appended after the main quick commands in the
        /// tool bar; null when none is set.
        /// </summary>
        private VPCommandGroup _quickCommandGroup;
        /// <summary>
        /// Signature of the output last shown; it starts at -1, which differs from the 0 an empty
        /// list gives.
        /// </summary>
        private int _outputSignature = -1;
        /// <summary>
        /// Set once the project manager has agreed to exit, so later Closing events don't ask
        /// again.
        /// </summary>
        private bool _isClosingConfirmed;
        /// <summary>
        /// Mouse position in catalog-tree coordinates at the last left-button press; the drag
        /// threshold is measured from it.
        /// </summary>
        private Point _catalogDragStart;

        #endregion

        #region Events

        /// <summary>
        /// Raised on the UI thread through OnPropertyChanged; the status-bar bindings listen to it
        /// for StatusMessage.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised after the project tree roots were rebuilt for a "ProjectManager" notice.
        /// </summary>
        public event EventHandler ProjectContentChange;

        #endregion

        #region Constructors

        /// <summary>
        /// Baut das Fenster auf, setzt es als ModelOwner, liest die Kommandogruppen und meldet die Kommandos
        /// des Fensters und die Dialog-Handler an.
        /// </summary>
        public VPMainWindow(IVPModelViewManager modelViewManager)
        {
            _modelViewManager = modelViewManager;
            Title = "Pelnolia ZaldaVan";
            Width = 1280;
            Height = 800;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // The progress controls are created here and shared: the layout places them in the
            // status bar and the dialog host fills them.
            var progressLabel = new TextBlock { Margin = new Thickness(0, 0, 6, 0), VerticalAlignment = VerticalAlignment.Center };
            var progressBar = new ProgressBar { Width = 200, Height = 14 };
            var progressPanel = new StackPanel { Orientation = Orientation.Horizontal, Visibility = Visibility.Collapsed };
            progressPanel.Children.Add(progressLabel);
            progressPanel.Children.Add(progressBar);
            // BuildLayout must run before ApplyTexts, which reads the output view's columns by
            // index.
            BuildLayout(progressPanel);
            ApplyTexts();
            Content = _root;

            // The dialog host takes the finished window as owner of its dialogs and uses its
            // dispatcher.
            _dialogHost = new VPDialogHost(this, progressPanel, progressLabel, progressBar);
            // The framework bindings come first; ClearCommandBindings adds them again whenever it
            // clears this window's bindings.
            AddFrameworkBindings();

            _modelViewManager.ModelOwner = this;
            var commandManager = _modelViewManager.CommandManager;
            commandManager.Initialize(this);
            // Every command of every group is collected once, so MainCommand searches all of them.
            foreach (var command in commandManager.CommandGroups.SelectMany(group => group.Commands))
                _commands.Add(command);
            commandManager.RegisterCommands(this);
            // When the command manager changes its bindings, the menu and tool bar are rebuilt.
            commandManager.UpdateCommandBindingEvent += OnUpdateCommandBinding;
            BuildMenu();

            // Output is polled once a second; RefreshOutput skips the rebuild while the signature
            // stays the same.
            _outputTimer.Tick += (sender, e) => RefreshOutput();
            _outputTimer.Start();
            RefreshProjectTree();

            // The login check waits for Loaded, so the login dialog gets a visible owner window.
            Loaded += OnLoaded;
            Closing += OnClosing;
            // Dispose runs on Closed, after OnClosing has let the close go ahead.
            Closed += (sender, e) => Dispose();
        }

        #endregion

        #region Layout

        private void BuildLayout(Panel progressPanel)
        {
            var statusText = new TextBlock { Margin = new Thickness(4, 0, 12, 0) };
            // The bindings reach the message through the StatusMessage property with this window
            // as source; replacing StatusMessage raises PropertyChanged, so all three update.
            statusText.SetBinding(TextBlock.TextProperty, new Binding("StatusMessage.Message") { Source = this });
            statusText.SetBinding(TextBlock.ForegroundProperty, new Binding("StatusMessage.TextForeground") { Source = this });
            statusText.SetBinding(TextBlock.FontWeightProperty, new Binding("StatusMessage.TextWeight") { Source = this });
            var statusBar = new StatusBar();
            statusBar.Items.Add(statusText);
            statusBar.Items.Add(progressPanel);

            DockPanel.SetDock(_menu, Dock.Top);
            DockPanel.SetDock(_toolBar, Dock.Top);
            DockPanel.SetDock(statusBar, Dock.Bottom);
            _content.Children.Add(_menu);
            _content.Children.Add(_toolBar);
            _content.Children.Add(statusBar);

            BuildProjectTree();
            BuildCatalogTree();
            BuildOutput();

            var workspace = new Grid();
            // Columns are the project tree (300), a splitter, the documents taking the rest, a
            // splitter and the catalog (260); rows are the workspace, a splitter and the output
            // (180).
            workspace.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(300) });
            workspace.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            workspace.ColumnDefinitions.Add(new ColumnDefinition());
            workspace.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            workspace.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(260) });
            workspace.RowDefinitions.Add(new RowDefinition());
            workspace.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            workspace.RowDefinitions.Add(new RowDefinition { Height = new GridLength(180) });

            _projectTreeBox.Content = _projectTree;
            AddToGrid(workspace, _projectTreeBox, 0, 0);
            AddToGrid(workspace, new GridSplitter { Width = 4, HorizontalAlignment = HorizontalAlignment.Stretch }, 0, 1);
            AddToGrid(workspace, _documents, 0, 2);
            AddToGrid(workspace, new GridSplitter { Width = 4, HorizontalAlignment = HorizontalAlignment.Stretch }, 0, 3);
            _catalogBox.Content = _catalogTree;
            AddToGrid(workspace, _catalogBox, 0, 4);
            var splitter = new GridSplitter { Height = 4, HorizontalAlignment = HorizontalAlignment.Stretch };
            AddToGrid(workspace, splitter, 1, 0);
            // The horizontal splitter and the output span all five columns.
            Grid.SetColumnSpan(splitter, 5);
            _outputBox.Content = _output;
            AddToGrid(workspace, _outputBox, 2, 0);
            Grid.SetColumnSpan(_outputBox, 5);
            // The workspace is added last, so the DockPanel's last child fills the space between
            // the docked bars.
            _content.Children.Add(workspace);

            // _root holds the docked content and, on top of it, any dialogs added by
            // ShowModalDialog.
            _root.Children.Add(_content);
        }

        private static void AddToGrid(Grid grid, UIElement element, int row, int column)
        {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, column);
            grid.Children.Add(element);
        }

        private void BuildProjectTree()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var image = new FrameworkElementFactory(typeof(Image));
            image.SetValue(WidthProperty, 16d);
            image.SetValue(HeightProperty, 16d);
            image.SetValue(MarginProperty, new Thickness(0, 0, 4, 0));
            // Each node shows its ItemUI image and its caption in its own font weight; children
            // come from TreeItems.
            image.SetBinding(Image.SourceProperty, new Binding("ItemUI.ImageSource"));
            var caption = new FrameworkElementFactory(typeof(TextBlock));
            caption.SetBinding(TextBlock.TextProperty, new Binding("TreeCaption") { Mode = BindingMode.OneWay });
            caption.SetBinding(TextBlock.FontWeightProperty, new Binding("FontWeight"));
            panel.AppendChild(image);
            panel.AppendChild(caption);
            _projectTree.ItemTemplate = new HierarchicalDataTemplate { ItemsSource = new Binding("TreeItems"), VisualTree = panel };

            var style = new Style(typeof(TreeViewItem));
            // Two-way bindings keep the expanded and selected state in the tree item objects, so
            // setting IsSelected in code selects the node on screen.
            style.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, new Binding("IsExpanded") { Mode = BindingMode.TwoWay }));
            style.Setters.Add(new Setter(TreeViewItem.IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay }));
            // Items with IsVisible false are collapsed, so they take no space.
            style.Setters.Add(new Setter(VisibilityProperty, new Binding("IsVisible") { Converter = new BooleanToVisibilityConverter() }));
            _projectTree.ItemContainerStyle = style;

            // The menu starts empty and is filled on each opening from the node under the mouse.
            _projectTree.ContextMenu = new ContextMenu();
            _projectTree.ContextMenuOpening += OnProjectTreeContextMenuOpening;
            _projectTree.MouseDoubleClick += OnProjectTreeDoubleClick;
            _projectTree.AllowDrop = true;
            _projectTree.DragOver += OnProjectTreeDragOver;
            _projectTree.Drop += OnProjectTreeDrop;
        }

        /// <summary>
        /// Der Katalogbaum des aktiven Katalogs; ein Katalogeintrag mit Vorlage wird mit ihrem Datenobjekt
        /// (<see cref="VPDragDropManager.ItemDataFormat"/>) auf den Projektbaum gezogen.
        /// </summary>
        private void BuildCatalogTree()
        {
            var caption = new FrameworkElementFactory(typeof(TextBlock));
            caption.SetBinding(TextBlock.TextProperty, new Binding("TreeCaption") { Mode = BindingMode.OneWay });
            _catalogTree.ItemTemplate = new HierarchicalDataTemplate { ItemsSource = new Binding("SubItems"), VisualTree = caption };

            var style = new Style(typeof(TreeViewItem));
            style.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, new Binding("IsExpanded") { Mode = BindingMode.TwoWay }));
            style.Setters.Add(new Setter(TreeViewItem.IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay }));
            _catalogTree.ItemContainerStyle = style;

            // Bound once while the window is built; with no catalog manager or no active catalog
            // the source is null and the tree stays empty.
            _catalogTree.ItemsSource = VPBindingManager.Instance.CatalogManager?.ActiveCatalog?.CatalogItems;
            // Preview events run before the TreeView's own handling, so the press point is
            // recorded even when the click selects an item.
            _catalogTree.PreviewMouseLeftButtonDown += (sender, e) => _catalogDragStart = e.GetPosition(_catalogTree);
            _catalogTree.PreviewMouseMove += OnCatalogTreeMouseMove;
        }

        private void OnCatalogTreeMouseMove(object sender, MouseEventArgs e)
        {
            // Only a move with the left button held counts as a drag.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;
            var distance = e.GetPosition(_catalogTree) - _catalogDragStart;
            // A drag starts only after the move reaches the system minimum on one axis. With a
            // 4-pixel minimum, a move of (2, 3) is ignored and (5, 0) starts the drag.
            if (Math.Abs(distance.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(distance.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            // The catalog item comes from the data context of the element under the mouse; an item
            // without a data object starts no drag.
            var catalogItem = (e.OriginalSource as FrameworkElement)?.DataContext as IVPCatalogItem;
            var template = catalogItem?.DataObject;
            // The template is offered in the item format that OnProjectTreeDragOver and
            // OnProjectTreeDrop accept.
            if (template != null)
                DragDrop.DoDragDrop(_catalogTree, new DataObject(VPDragDropManager.ItemDataFormat, template), DragDropEffects.Copy);
        }

        private void BuildOutput()
        {
            var view = new GridView();
            // Column order matters: ApplyTexts sets the headers of columns 1 to 4 by index, while
            // column 0 (the error type) keeps an empty header.
            view.Columns.Add(new GridViewColumn { Header = "", DisplayMemberBinding = new Binding("ErrorType.UICaption"), Width = 80 });
            // {0:T} shows only the time of day of the time stamp.
            view.Columns.Add(new GridViewColumn { DisplayMemberBinding = new Binding("TimeStamp") { StringFormat = "{0:T}" }, Width = 80 });
            view.Columns.Add(new GridViewColumn { DisplayMemberBinding = new Binding("Source"), Width = 160 });
            view.Columns.Add(new GridViewColumn { DisplayMemberBinding = new Binding("DeviceName"), Width = 120 });
            view.Columns.Add(new GridViewColumn { DisplayMemberBinding = new Binding("Message"), Width = 700 });
            _output.View = view;
            _output.ItemsSource = _outputEntries;
            _output.ContextMenu = new ContextMenu();
            _output.ContextMenuOpening += OnOutputContextMenuOpening;
        }

        /// <summary>
        /// Das Kontextmenü der Ausgabe: die Aktionen des gewählten Eintrags.
        /// </summary>
        private void OnOutputContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var entry = _output.SelectedItem as IVPOutputEntry;
            var menu = _output.ContextMenu;
            // The menu is rebuilt at each opening; with no selected entry or no actions, Handled
            // cancels the opening.
            menu.Items.Clear();
            // An action that is not a VPActionItem gets a menu item without a command; the entry
            // is passed as command parameter.
            foreach (var action in entry?.Actions ?? Enumerable.Empty<IVPActionItem>())
                menu.Items.Add(new MenuItem { Header = action.UICaption, Command = (action as VPActionItem)?.ContextMenuItemClickCommand, CommandParameter = entry });
            if (menu.Items.Count == 0)
                e.Handled = true;
        }

        /// <summary>
        /// Die Texte des Fensters in der aktiven Sprache.
        /// </summary>
        private void ApplyTexts()
        {
            var texts = ZaldaVanLanguageManager.Instance;
            _projectTreeBox.Header = texts.GetText(TextProjectTree, "@Projekt");
            _catalogBox.Header = texts.GetText(TextCatalog, "@Katalog");
            _outputBox.Header = texts.GetText(TextOutput, "@Ausgabe");
            // Columns are addressed by their position as built in BuildOutput.
            var columns = ((GridView)_output.View).Columns;
            columns[1].Header = texts.GetText(TextTime, "@Zeit");
            columns[2].Header = texts.GetText(TextSource, "@Quelle");
            columns[3].Header = texts.GetText(TextDevice, "@Gerät");
            columns[4].Header = texts.GetText(TextMessage, "@Meldung");
        }

        #endregion

        #region Menu and tool bar

        private void OnUpdateCommandBinding(object sender, EventArgs e)
        {
            // OnUiThread queues the rebuild when the event arrives off the UI thread.
            OnUiThread(BuildMenu);
        }

        private void BuildMenu()
        {
            // Full rebuild: the menu is cleared, then one item per UI command group is added, then
            // the language menu, then the tool bar.
            _menu.Items.Clear();
            foreach (var group in _modelViewManager.CommandManager.UiCommandGroups)
                _menu.Items.Add(CreateMenuItem(group));
            _menu.Items.Add(CreateLanguageMenu());
            BuildToolBar();
        }

        /// <summary>
        /// Das Menü der Sprachen: je Sprache ein RoutedUICommand mit dem Text "Language" und dem Schlüssel der Sprache
        /// als Namen, den die Handler des Sprachmanagers ausführen (siehe <see cref="AddFrameworkBindings"/>).
        /// </summary>
        private MenuItem CreateLanguageMenu()
        {
            var languageMenu = new MenuItem { Header = ZaldaVanLanguageManager.Instance.GetText(TextLanguage, "@Sprache") };
            // Each entry targets this window, so the command reaches the language bindings here
            // wherever the focus is.
            foreach (var languageCommand in _languageCommands)
                languageMenu.Items.Add(new MenuItem
                {
                    Header = VPLanguageManager.Instance.GetText(languageCommand.Key.CaptionId, languageCommand.Key.Name),
                    Command = languageCommand.Value,
                    CommandTarget = this,
                });
            return languageMenu;
        }

        /// <summary>
        /// Die Beschriftung des Kommandos in der aktiven Sprache.
        /// </summary>
        private static string CaptionOf(VPCommand command)
        {
            // A caption id of 0 means the stored caption is used as it is.
            return command.CaptionId != 0 ? ZaldaVanLanguageManager.Instance.GetText(command.CaptionId, command.Caption) : command.Caption;
        }

        private void BuildToolBar()
        {
            _toolBar.Items.Clear();
            // Main quick commands of all groups come first, then those of the active application's
            // group.
            var quickCommands = _modelViewManager.CommandManager.UiCommandGroups.SelectMany(group => group.MainQuickCommands);
            if (_quickCommandGroup != null)
                quickCommands = quickCommands.Concat(_quickCommandGroup.QuickCommands);
            foreach (var command in quickCommands)
            {
                // Separators become tool-bar separators; other commands without a ModelCommand are
                // left out.
                if (command is VPCommandSeparator)
                    _toolBar.Items.Add(new Separator());
                else if (command.ModelCommand != null)
                    _toolBar.Items.Add(new Button { Content = CaptionOf(command), Command = command.ModelCommand, CommandTarget = this, ToolTip = CaptionOf(command) });
            }
        }

        private object CreateMenuItem(VPCommand command)
        {
            // Recursive: headers become bold items that can't be clicked, and commands with
            // sub-commands become submenus. Leaf commands run their ModelCommand with
            // ActivParameters on this window.
            if (command is VPCommandSeparator)
                return new Separator();

            var menuItem = new MenuItem { Header = CaptionOf(command) };
            if (command is VPCommandHeader)
            {
                menuItem.FontWeight = FontWeights.Bold;
                menuItem.IsHitTestVisible = false;
                return menuItem;
            }
            if (command.Commands.Count > 0)
            {
                // Invisible sub-commands are skipped; a command whose sub-commands are all
                // invisible gives an empty submenu.
                foreach (var subCommand in command.Commands.Where(subCommand => subCommand.IsVisible))
                    menuItem.Items.Add(CreateMenuItem(subCommand));
                return menuItem;
            }
            menuItem.Command = command.ModelCommand;
            menuItem.CommandParameter = command.ActivParameters;
            menuItem.CommandTarget = this;
            return menuItem;
        }

        #endregion

        #region Project tree

        private void RefreshProjectTree()
        {
            // One root per solution, taken from its ItemUI's tree item; ToList fixes the set of
            // roots until the next RefreshProjectTree.
            _projectTree.ItemsSource = _modelViewManager.ProjectManager.TreeBusinessItems
                .Select(solution => solution.ItemUI.ItemTree)
                .ToList();
        }

        private IVPTreeItem SelectedTreeItem
        {
            get { return _projectTree.SelectedItem as IVPTreeItem; }
        }

        private static IVPTreeItem TreeItemOf(object source)
        {
            var element = source as FrameworkElement;
            return element?.DataContext as IVPTreeItem;
        }

        private void OnProjectTreeContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The node under the mouse wins; a right-click on empty space falls back to the
            // selected node.
            var treeItem = TreeItemOf(e.OriginalSource) ?? SelectedTreeItem;
            var menu = _projectTree.ContextMenu;
            menu.Items.Clear();
            if (treeItem == null || treeItem.ItemUI == null)
            {
                e.Handled = true;
                return;
            }
            // Selecting the node first makes it the target of commands that use the selection,
            // such as rename without a parameter.
            treeItem.IsSelected = true;

            var command = treeItem.ItemUI.ItemUIOwner as VPCommand;
            // A node owned by a command shows just that command; otherwise its item menu is used,
            // keeping only its VPCommand entries.
            var commands = command != null ? new object[] { command } : treeItem.ItemUI.ItemMenu.MenuItems;
            foreach (var menuCommand in commands.OfType<VPCommand>())
                menu.Items.Add(CreateMenuItem(menuCommand));
            // An empty menu is not opened.
            if (menu.Items.Count == 0)
                e.Handled = true;
        }

        private void OnProjectTreeDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var treeItem = SelectedTreeItem;
            if (treeItem == null || treeItem.ItemUI == null)
                return;
            // The owning command itself is used, or else the main command of an owning command
            // executer. A node with neither leaves the double click unhandled, so the tree's
            // default handling goes on.
            var command = treeItem.ItemUI.ItemUIOwner as VPCommand
                          ?? (treeItem.ItemUI.ItemUIOwner as IVPCommandExecuter)?.MainCommand;
            if (command == null)
                return;
            e.Handled = true;
            _modelViewManager.DoCommand(command);
        }

        private void OnProjectTreeDragOver(object sender, DragEventArgs e)
        {
            // Copy is offered only for the item format and only while a solution is open; Handled
            // keeps the default effect from overriding this.
            e.Effects = e.Data.GetDataPresent(VPDragDropManager.ItemDataFormat) && _modelViewManager.ProjectManager.ProjectSolution != null
                ? DragDropEffects.Copy
                : DragDropEffects.None;
            e.Handled = true;
        }

        private void OnProjectTreeDrop(object sender, DragEventArgs e)
        {
            var data = e.Data.GetData(VPDragDropManager.ItemDataFormat) as IVPItemDataObject;
            var solution = _modelViewManager.ProjectManager.ProjectSolution;
            var dragDropManager = VPBindingManager.Instance.DragDropManager as VPDragDropManager;
            if (data == null || solution == null || dragDropManager == null)
                return;
            // The data is dropped into the active project; Handled reports whether the drag-drop
            // manager accepted it.
            e.Handled = dragDropManager.DropItemData(solution.ActiveProject, data);
        }

        #endregion

        #region Output

        private void RefreshOutput()
        {
            var outputManager = VPBindingManager.Instance.OutputManager;
            if (outputManager == null)
                return;
            // Collects the entries of all controllers, skipping controllers that return null and
            // deleted entries, sorted by time stamp.
            var entries = outputManager.Controllers.Values
                .SelectMany(controller => controller.GetOutputList() ?? Enumerable.Empty<IVPOutputEntry>())
                .Where(entry => !entry.Deleted)
                .OrderBy(entry => entry.TimeStamp)
                .ToList();
            // The signature is the count XOR the hash of the newest entry; three entries whose
            // last hashes to 8 give 3 ^ 8 = 11. The list is rebuilt only when this value changes.
            var signature = entries.Count == 0 ? 0 : entries.Count ^ entries[entries.Count - 1].GetHashCode();
            if (signature == _outputSignature)
                return;
            _outputSignature = signature;
            _outputEntries.Clear();
            foreach (var entry in entries)
                _outputEntries.Add(entry);
            // Brings the newest entry into view.
            _output.ScrollIntoView(entries.LastOrDefault());
        }

        #endregion

        #region IVPModelViewOwner

        public VPProjectStatusMessage StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                _statusMessage = value;
                // Raising PropertyChanged updates the status bar's three bindings.
                OnPropertyChanged(nameof(StatusMessage));
            }
        }

        public Panel MainUiContainer
        {
            // The root grid, not the docked content, so dialogs added to it sit above the disabled
            // content.
            get { return _root; }
        }

        public Window OwnerWindow
        {
            get { return this; }
        }

        public void OnPropertyChanged(string propertyName)
        {
            // Notices are delivered on the UI thread; from another thread they are queued with
            // BeginInvoke and the call returns at once.
            OnUiThread(() =>
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                // A language change applies the texts again and rebuilds the menu, including the
                // language menu.
                if (propertyName == "LanguageManager")
                {
                    ApplyTexts();
                    BuildMenu();
                }
                // A project manager change rebuilds the tree roots, then raises
                // ProjectContentChange.
                if (propertyName != "ProjectManager")
                    return;
                RefreshProjectTree();
                ProjectContentChange?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Beendet die Anwendung; das Schließen fragt den Projektmanager (OnExit).
        /// </summary>
        public void CloseApplication()
        {
            // Close raises Closing, where the project manager can still cancel.
            Close();
        }

        /// <summary>
        /// Wahr, wenn das Fenster dieses oder eines seiner Fenster ist und die Anwendung aktiv ist.
        /// </summary>
        public bool IsApplicationActiv(object window)
        {
            var candidate = window as Window;
            if (candidate == null)
                return false;
            // Own windows are this window, windows it owns, and the command manager's floated
            // windows. The second test only asks whether any window of the application is active,
            // not necessarily the candidate.
            var isOwn = ReferenceEquals(candidate, this) || ReferenceEquals(candidate.Owner, this)
                        || _modelViewManager.CommandManager.FloatedWindows.Contains(candidate);
            return isOwn && Application.Current.Windows.OfType<Window>().Any(item => item.IsActive);
        }

        /// <summary>
        /// Zeigt das Element modal über dem Fenster; der Rest ist gesperrt und unscharf.
        /// </summary>
        public void ShowModalDialog(UIElement dlg)
        {
            // Null and a dialog already shown are ignored, so each dialog is counted once.
            if (dlg == null || _modalDialogs.Contains(dlg))
                return;
            _modalDialogs.Add(dlg);
            _root.Children.Add(dlg);
            // Disabling _content blocks input everywhere except the dialogs, which sit beside it
            // in _root; the blur also goes to the floated windows.
            _content.IsEnabled = false;
            var effect = new BlurEffect { Radius = 3 };
            ApplyEffect(effect);
            _modelViewManager.CommandManager.FloatedWindowsApplyEffect(effect);
        }

        void IVPModelViewOwner.RemoveVisualChild(UIElement dlg)
        {
            // Only a dialog shown through ShowModalDialog is removed; the content is enabled and
            // unblurred again after the last one goes.
            if (!_modalDialogs.Remove(dlg))
                return;
            _root.Children.Remove(dlg);
            if (_modalDialogs.Count > 0)
                return;
            _content.IsEnabled = true;
            ApplyEffect(null);
            _modelViewManager.CommandManager.FloatedWindowsApplyEffect(null);
        }

        /// <summary>
        /// Holt das Dokument nach vorn, das die globalen Modelle des HMI-SVG-Editors zeigt.
        /// </summary>
        public void ReviewHmiSvgEditor()
        {
            // Null models are dropped, so a missing model can't match a tab whose content has a
            // null data context.
            var models = new object[] { _modelViewManager.GlobalSvgDynamicsModel, _modelViewManager.GlobalSvgPropertyTreeModel }
                .Where(model => model != null)
                .ToList();
            // The editor is the first tab whose content's DataContext is one of the models.
            var editor = _documents.Items.OfType<TabItem>()
                .FirstOrDefault(tab => tab.Content is FrameworkElement element && models.Contains(element.DataContext));
            if (editor != null)
                SelectApplication(editor);
        }

        /// <summary>
        /// Zeigt die Anwendung als Dokument; liefert das Dokument.
        /// </summary>
        public object ShowApplication(IVPItem mainModul, VPApplication application, object contentControl)
        {
            // Tag holds the application, so OnChangeActiveApplication and CloseDocument can find
            // the tab again by reference.
            var document = new TabItem { Header = application.Header, Content = contentControl, Tag = application };
            _documents.Items.Add(document);
            SelectApplication(document);
            return document;
        }

        public void OnChangeActiveApplication(VPApplication newApplication)
        {
            var document = _documents.Items.OfType<TabItem>().FirstOrDefault(tab => ReferenceEquals(tab.Tag, newApplication));
            if (document != null)
                SelectApplication(document);
        }

        /// <summary>
        /// Schließt die Anwendungen des Objekts und seiner Unterobjekte.
        /// </summary>
        public void CloseMainDocument(IVPItem item)
        {
            var applicationManager = _modelViewManager.ApplicationManager;
            // A device goes through CloseAllApplications; any other item goes through
            // CloseApplications.
            var device = item as VPObjects.VPModuls.IVPDevice;
            if (device != null)
                applicationManager.CloseAllApplications(device);
            else
                applicationManager.CloseApplications(item);
        }

        /// <summary>
        /// Entfernt die Dokumente des Objekts.
        /// </summary>
        public void CloseDocument(IVPItem modul)
        {
            // ToList copies the matches first, because removing tabs while enumerating the live
            // Items collection would throw.
            foreach (var document in _documents.Items.OfType<TabItem>()
                         .Where(tab => tab.Tag is VPApplication application && ReferenceEquals(application.Item, modul))
                         .ToList())
            {
                _documents.Items.Remove(document);
                // The command manager is told about each removed tab.
                _modelViewManager.CommandManager.RemoveFloatedWindow(document);
            }
        }

        public void SelectApplication(object contentPane)
        {
            // Anything other than a TabItem is ignored.
            var document = contentPane as TabItem;
            if (document == null)
                return;
            document.IsSelected = true;
            // The command manager is told which document is now selected.
            _modelViewManager.CommandManager.ActualizeActiveDocumentWindow(document);
        }

        public bool IsUsermanagementInitialize
        {
            get
            {
                // Forwards to the start-up machine published in Main; with no machine, reads give
                // false and writes are dropped.
                var startupMachine = VPBindingManager.Instance.FrameworkStartupMachine;
                return startupMachine != null && startupMachine.IsUsermanagementInitialize;
            }
            set
            {
                var startupMachine = VPBindingManager.Instance.FrameworkStartupMachine;
                if (startupMachine != null)
                    startupMachine.IsUsermanagementInitialize = value;
            }
        }

        public void InitializeUserManagement()
        {
            // Does nothing when no start-up machine is published.
            VPBindingManager.Instance.FrameworkStartupMachine?.InitializeUserManagement();
        }

        public void UnregisterFrameworkCommands()
        {
            _modelViewManager.CommandManager.UnregisterCommands(this);
        }

        public void ApplyEffect(Effect effect)
        {
            _content.Effect = effect;
        }

        public void ApplicationQuickCommandSetVisibility(object control, Visibility state)
        {
            var element = control as UIElement;
            if (element != null)
                element.Visibility = state;
        }

        /// <summary>
        /// Zeigt die Schnellkommandos der Gruppe (der aktiven Anwendung) in der Werkzeugleiste.
        /// </summary>
        public void ApplicationQuickCommandSetVisibility(VPCommandGroup commandGroup)
        {
            _quickCommandGroup = commandGroup;
            BuildToolBar();
        }

        #endregion

        #region IVPCommandExecuter

        public VPCommand MainCommand
        {
            // The first command flagged IsMainCommand, or null.
            get { return Commands.FirstOrDefault(command => command.IsMainCommand); }
        }

        /// <summary>
        /// Die Kommandos der Kommandogruppen der Anwendung.
        /// </summary>
        public VPCommands Commands
        {
            get { return _commands; }
        }

        /// <summary>
        /// Set by Dispose, where it also keeps a second call from running again.
        /// </summary>
        public bool IsObjectChangeNotificationSuspended { get; private set; }

        public void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A routed command the command manager doesn't know is left unhandled for other
            // bindings.
            var command = _modelViewManager.CommandManager.GetCommand(e.Command as RoutedUICommand);
            if (command == null)
                return;
            var hasSolution = _modelViewManager.ProjectManager.ProjectSolution != null;
            // New needs a logged-in user, Save and CloseProject need an open solution, and Open,
            // Close and the hidden login command are always enabled. Any other identifier is
            // disabled here.
            switch ((EZaldaVanCommandIdentifier)command.Identifier)
            {
                case EZaldaVanCommandIdentifier.New:
                    e.CanExecute = VPBindingManager.Instance.UserManagement?.CurrentUser != null;
                    break;
                case EZaldaVanCommandIdentifier.Open:
                case EZaldaVanCommandIdentifier.Close:
                case EZaldaVanCommandIdentifier.HiddenCommandShowLoginDialog:
                    e.CanExecute = true;
                    break;
                case EZaldaVanCommandIdentifier.Save:
                case EZaldaVanCommandIdentifier.CloseProject:
                    e.CanExecute = hasSolution;
                    break;
                default:
                    e.CanExecute = false;
                    break;
            }
            // Handled stops the routing once a known command was answered.
            e.Handled = true;
        }

        public void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var command = _modelViewManager.CommandManager.GetCommand(e.Command as RoutedUICommand);
            if (command == null)
                return;
            var projectManager = _modelViewManager.ProjectManager;
            switch ((EZaldaVanCommandIdentifier)command.Identifier)
            {
                case EZaldaVanCommandIdentifier.New:
                    var projectName = VPInputDialog.AskText(this, command.Caption,
                        ZaldaVanLanguageManager.Instance.GetText(TextProjectName, "@Name des neuen Projekts"),
                        ZaldaVanLanguageManager.Instance.GetText(TextNewProject, "@Neues Projekt"));
                    // A null name creates no project.
                    if (projectName != null)
                        projectManager.CreateNewProject(projectName);
                    break;
                case EZaldaVanCommandIdentifier.Open:
                    var entry = VPInputDialog.SelectProject(this,
                        ZaldaVanLanguageManager.Instance.GetText(TextOpenProject, "@Projekt öffnen"), projectManager.LastProjects);
                    // The chosen entry's connector id, id and name open the project;
                    // OnProjectOpened receives the outcome.
                    if (entry != null)
                        projectManager.OpenProject(entry.ConnectorId, entry.Id, entry.Name, OnProjectOpened);
                    break;
                case EZaldaVanCommandIdentifier.Save:
                    projectManager.SaveSolution();
                    break;
                case EZaldaVanCommandIdentifier.CloseProject:
                    projectManager.CloseProject();
                    break;
                case EZaldaVanCommandIdentifier.Close:
                    CloseApplication();
                    break;
                case EZaldaVanCommandIdentifier.HiddenCommandShowLoginDialog:
                    VPDialogProviderFactory.ShowUserLoginDialog();
                    break;
            }
            // Handled is set for every known command, including identifiers without a case, which
            // then do nothing.
            e.Handled = true;
        }

        private void OnProjectOpened(System.Text.StringBuilder messages, bool isOpened)
        {
            // Only a failure is reported: the collected messages go into an OK-only request titled
            // like the window.
            if (!isOpened)
                VPDialogProviderFactory.ShowUserRequestDialog(Title, messages.ToString(), buttons: EVPMessageButtons.OkButton);
        }

        #endregion

        #region Framework commands (VPModelCommands)

        private void AddFrameworkBindings()
        {
            // CanExecute accepts only an IVPException parameter, which guards the cast in the
            // execute handler.
            CommandBindings.Add(new CommandBinding(VPModelCommands.ShowErrorDialog,
                (sender, e) => VPDialogProviderFactory.ShowSystemErrorDialog((IVPException)e.Parameter),
                (sender, e) => e.CanExecute = e.Parameter is IVPException));
            // Compile is executed by name on the active project through the command manager; it is
            // enabled only while the active project is a command executer.
            CommandBindings.Add(new CommandBinding(VPModelCommands.CompileProject,
                (sender, e) => _modelViewManager.CommandManager.ExecuteCommand(ActiveProject, CompileProjectCommand),
                (sender, e) => e.CanExecute = ActiveProject != null));
            // Rename is enabled only when a target exists: the tree item of a passed item owner,
            // or else the selected node.
            CommandBindings.Add(new CommandBinding(VPModelCommands.ProjectTreeNodeRename, OnProjectTreeNodeRename,
                (sender, e) => e.CanExecute = RenameTarget(e.Parameter) != null));
            // Language commands are handled by the language manager's own handlers.
            foreach (var languageCommand in _languageCommands.Values)
                CommandBindings.Add(new CommandBinding(languageCommand,
                    VPLanguageManager.Instance.CommandExecuted, VPLanguageManager.Instance.CommandCanExecute));
        }

        private IVPCommandExecuter ActiveProject
        {
            get { return _modelViewManager.ProjectManager.ProjectSolution?.ActiveProject as IVPCommandExecuter; }
        }

        private IVPTreeItem RenameTarget(object parameter)
        {
            var owner = parameter as IVPItemUIOwner;
            // An owner without an item tree gives no target, even when a node is selected.
            if (owner != null)
                return owner.ItemUI != null && owner.ItemUI.IsItemTree ? owner.ItemUI.ItemTree : null;
            return SelectedTreeItem;
        }

        private void OnProjectTreeNodeRename(object sender, ExecutedRoutedEventArgs e)
        {
            var treeItem = RenameTarget(e.Parameter);
            if (treeItem == null)
                return;
            var newName = VPInputDialog.AskText(this,
                ZaldaVanLanguageManager.Instance.GetText(TextRename, "@Umbenennen"),
                ZaldaVanLanguageManager.Instance.GetText(TextNewName, "@Neuer Name"),
                treeItem.TreeCaption);
            // A null result keeps the old caption; otherwise the new name is written to the node's
            // TreeCaption.
            if (newName != null)
                treeItem.TreeCaption = newName;
        }

        #endregion

        #region IVPCommandManagerOwner

        public void ClearCommandBindings(UIElement ownerWindowContext = null)
        {
            OnUiThread(() =>
            {
                // Clearing this window also removes the framework bindings, so they are added
                // again at once; other elements are only cleared.
                var target = ownerWindowContext ?? this;
                target.CommandBindings.Clear();
                if (ReferenceEquals(target, this))
                    AddFrameworkBindings();
            });
        }

        public void AppendCommandBinding(CommandBinding commandBinding, UIElement ownerWindowContext = null)
        {
            // A null context means this window.
            OnUiThread(() => (ownerWindowContext ?? this).CommandBindings.Add(commandBinding));
        }

        public void AppendCommandBinding(CommandBinding[] commandBindings, UIElement ownerWindowContext = null)
        {
            OnUiThread(() => (ownerWindowContext ?? this).CommandBindings.AddRange(commandBindings));
        }

        #endregion

        #region Loading and closing

        /// <summary>
        /// Ist die Benutzerverwaltung noch nicht initialisiert, wird sie jetzt initialisiert; ist niemand
        /// angemeldet, erscheint der Anmeldedialog zum sichtbaren Hauptfenster (ein neues Projekt braucht den
        /// angemeldeten Benutzer als Autor).
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribed at once, so the check runs only on the first Loaded.
            Loaded -= OnLoaded;
            if (!IsUsermanagementInitialize)
                InitializeUserManagement();
            // Checked again after the initialization attempt: the login dialog appears only when
            // user management is ready and nobody is logged in.
            if (IsUsermanagementInitialize && VPBindingManager.Instance.UserManagement.CurrentUser == null)
                VPDialogProviderFactory.ShowUserLoginDialog();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // Once OnExit has agreed, later Closing events pass without asking again.
            if (_isClosingConfirmed)
                return;
            // When OnExit returns false, the close is cancelled and the flag stays unset, so the
            // next attempt asks again.
            if (!_modelViewManager.ProjectManager.OnExit())
            {
                e.Cancel = true;
                return;
            }
            _isClosingConfirmed = true;
        }

        /// <summary>
        /// Führt die Aktion im Thread der Oberfläche aus; aus einem anderen Thread wird sie in dessen
        /// Warteschlange gestellt (in der Reihenfolge der Aufrufe).
        /// </summary>
        private void OnUiThread(Action action)
        {
            // Unlike the dialog host, BeginInvoke is used here: callers on other threads don't
            // wait, and no result comes back.
            if (Dispatcher.CheckAccess())
                action();
            else
                Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Meldet Kommandos, Handler und Ausgabe ab und löst das Fenster vom Model-View-Manager.
        /// </summary>
        public void Dispose()
        {
            // A second call returns at once.
            if (IsObjectChangeNotificationSuspended)
                return;
            IsObjectChangeNotificationSuspended = true;
            _outputTimer.Stop();
            _modelViewManager.CommandManager.UpdateCommandBindingEvent -= OnUpdateCommandBinding;
            // The command manager removes its commands from this window before the dialog handlers
            // are unregistered.
            UnregisterFrameworkCommands();
            _dialogHost.Dispose();
            // The model owner is cleared only if it is still this window, so a newer owner set in
            // the meantime is kept.
            if (ReferenceEquals(_modelViewManager.ModelOwner, this))
                _modelViewManager.ModelOwner = null;
        }

        #endregion
    }
}

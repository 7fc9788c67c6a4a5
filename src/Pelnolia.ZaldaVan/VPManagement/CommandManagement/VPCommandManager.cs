/*
 * Keeps, for each registered executer, the WPF CommandBindings built from its commands and their
 * sub commands, and maps each RoutedUICommand back to its VPCommand. Bindings belong to a context:
 * null stands for the owner's main window, and its bindings are also appended to every floated
 * window, while any other element gets only the bindings registered for it. Registering appends
 * bindings straight away, but unregistering and explicit updates rebuild a whole context from the
 * registry, because the owner only offers clear and append. While IsCommandNotificationSuspended
 * is true, rebuilds are only recorded and then run when the flag is cleared. Until Initialize sets
 * an owner, registrations are stored but reach no window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Effects;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPPlugins;
using Pelnolia.ZaldaVan.VPTypes.Constants;

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    /// <summary>
    /// Der Kommandomanager: meldet die Kommandos jedes <see cref="IVPCommandExecuter"/> als WPF-CommandBindings
    /// beim Besitzer (Hauptfenster) und seinen schwebenden Fenstern an, findet Kommandos nach Name und
    /// RoutedUICommand, führt sie aus und fragt CanExecute, und hält die Kommandogruppen der Anwendung,
    /// die er aus der Kommando-Konfiguration liest.
    /// </summary>
    [ComVisible(false)]
    public class VPCommandManager : IVPCommandManager
    {
        #region Nested types

        /// <summary>
        /// Die CommandBindings eines angemeldeten Ausführers und das Fenster, in dem sie gelten.
        /// </summary>
        private sealed class VPCommandRegistration
        {
            /// <summary>
            /// The context is compared with ReferenceEquals in BindingsOf, so the same element
            /// instance must be passed when registering and when rebinding that window.
            /// </summary>
            public VPCommandRegistration(UIElement context, List<CommandBinding> bindings)
            {
                Context = context;
                Bindings = bindings;
            }

            public UIElement Context { get; }

            public List<CommandBinding> Bindings { get; }
        }

        #endregion

        #region Constants

        /// <summary>
        /// Wert des Attributs class der Knoten "item", die eine Kommandogruppe der Anwendung (Menü) beschreiben.
        /// </summary>
        public const string ApplicationCommandGroupClass = "application";

        #endregion

        #region Variables

        /// <summary>
        /// Guards the registry, the routed command map, the floated windows and the pending rebuild
        /// state; the owner's clear and append calls in RegisterCommands, RebindContext and
        /// AddFloatedWindow also run under it.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// One registration per executer: a second RegisterCommands for the same executer is
        /// ignored until it is unregistered, so commands it gains later are not bound.
        /// </summary>
        private readonly Dictionary<IVPCommandExecuter, VPCommandRegistration> _registrations = new Dictionary<IVPCommandExecuter, VPCommandRegistration>();
        /// <summary>
        /// If two executers register the same RoutedUICommand instance, the later one wins, and
        /// unregistering either removes the entry for both.
        /// </summary>
        private readonly Dictionary<RoutedUICommand, VPCommand> _routedCommands = new Dictionary<RoutedUICommand, VPCommand>();
        private readonly List<UIElement> _floatedWindows = new List<UIElement>();
        /// <summary>
        /// Non-main contexts whose rebuild was asked for while suspended; a set, so repeated
        /// requests rebuild once. The main window is tracked by _isMainContextPending instead.
        /// </summary>
        private readonly HashSet<UIElement> _pendingContexts = new HashSet<UIElement>();
        private readonly VPCommandFactory _factory = new VPCommandFactory();
        private IVPCommandManagerOwner _owner;
        private VPCommandGroups _commandGroups = new VPCommandGroups();
        private bool _isCommandNotificationSuspended;
        private bool _isMainContextPending;

        #endregion

        #region Events

        public event EventHandler UpdateCommandBindingEvent;

        #endregion

        #region Properties

        /// <summary>
        /// Solange wahr, werden die CommandBindings nach dem Abmelden nicht erneuert; beim Zurücksetzen
        /// werden die aufgeschobenen Fenster erneuert.
        /// </summary>
        public bool IsCommandNotificationSuspended
        {
            get { return _isCommandNotificationSuspended; }
            set
            {
                // The flag is written before the pending state is read, so a RebindContext running
                // after this point rebuilds at once instead of recording.
                _isCommandNotificationSuspended = value;
                if (value)
                    return;

                // The pending state is copied and reset under the lock, and the rebuilds run
                // afterwards from the copy.
                List<UIElement> contexts;
                bool mainContext;
                lock (_sync)
                {
                    contexts = _pendingContexts.ToList();
                    mainContext = _isMainContextPending;
                    _pendingContexts.Clear();
                    _isMainContextPending = false;
                }
                // The main window goes first, because rebuilding it also rebuilds every floated
                // window with the main bindings.
                if (mainContext)
                    RebindContext(null);
                foreach (var context in contexts)
                    RebindContext(context);
                // WPF re-queries CanExecute here, since OnActiveDeviceChanged did nothing while
                // suspended.
                OnActiveDeviceChanged();
            }
        }

        public VPCommandGroups CommandGroups
        {
            get { return _commandGroups; }
            set
            {
                // Null becomes an empty collection so lookups and UiCommandGroups never meet null;
                // the change flag stays set until UpdateCommandBinding clears it.
                _commandGroups = value ?? new VPCommandGroups();
                HasCommandGroupsChanged = true;
            }
        }

        public bool HasCommandGroupsChanged { get; private set; }

        public IVPCommandFactory Factory
        {
            get { return _factory; }
        }

        /// <summary>
        /// Die sichtbaren Kommandogruppen.
        /// </summary>
        public IEnumerable<VPCommandGroup> UiCommandGroups
        {
            // Filtered lazily, so IsVisible is read at enumeration time.
            get { return CommandGroups.Where(group => group.IsVisible); }
        }

        public IEnumerable<UIElement> FloatedWindows
        {
            get
            {
                // Hands out a copy, so callers can enumerate while windows are added or removed.
                lock (_sync)
                    return _floatedWindows.ToList();
            }
        }

        public UIElement ActiveDocumentWindow { get; private set; }

        public bool IgnoreCheckEmptyRegisteredCommands { get; set; }

        #endregion

        #region Initialization

        /// <summary>
        /// Übernimmt den Besitzer der CommandBindings, liest die Kommandogruppen der Anwendung aus der
        /// Kommando-Konfiguration und bindet alle schon angemeldeten Kommandos an den Besitzer.
        /// </summary>
        public bool Initialize(IVPCommandManagerOwner owner)
        {
            if (owner == null)
                return false;
            // The owner must be set first: RebindContext returns at once without one.
            _owner = owner;
            CommandGroups = ReadApplicationCommandGroups(owner);
            // Binds executers registered before Initialize, but only those for the main window or
            // a floated window, since only the null context is rebuilt; it also resets
            // HasCommandGroupsChanged set one line earlier.
            UpdateCommandBinding();
            return true;
        }

        private VPCommandGroups ReadApplicationCommandGroups(object businessObject)
        {
            var groups = new VPCommandGroups();
            var configurationManager = VPBindingManager.Instance.ConfigurationManager;
            // Without a configuration manager or a registered command interface configuration the
            // application simply has no command groups.
            if (configurationManager == null || !configurationManager.IsRegistered(SVPConfigurationConstants.CommandInterfacesId))
                return groups;

            var configuration = configurationManager[SVPConfigurationConstants.CommandInterfacesId];
            // Group nodes are collected from every content node, and only those with class
            // "application" become groups, each with the owner as business object.
            foreach (var groupNode in configuration.Content
                         .SelectMany(node => node.GetCommandGroups())
                         .Where(node => node.GetAttributByName("class") == ApplicationCommandGroupClass))
            {
                groups.Add(_factory.CreateCommandGroup(groupNode, businessObject));
            }
            return groups;
        }

        #endregion

        #region Command groups

        public bool Exists(VPCommandGroup commandGroup)
        {
            // Groups count as equal by Identifier, not by reference; null gives false.
            return commandGroup != null && CommandGroups.Any(group => group.Identifier == commandGroup.Identifier);
        }

        public VPCommandGroup GetCommandGroup(object tag)
        {
            return CommandGroups.FirstOrDefault(group => Equals(group.Tag, tag));
        }

        /// <summary>
        /// Hängt das Kommando an die Kommandogruppe mit der Kennung an.
        /// </summary>
        public bool AppendCommand(VPCommand cmd, int identifier)
        {
            var group = CommandGroups.FirstOrDefault(item => item.Identifier == identifier);
            // A null command, an unknown identifier or a command already in the group gives false,
            // and no change event is raised.
            if (cmd == null || group == null || group.Commands.Contains(cmd))
                return false;
            group.Commands.Add(cmd);
            OnCommandGroupsChanged();
            return true;
        }

        /// <summary>
        /// Übernimmt die Kommandogruppen des Plug-ins: die Kommandos einer schon vorhandenen Gruppe
        /// werden an diese angehängt, neue Gruppen hinzugefügt.
        /// </summary>
        public bool AppendCommands(VPPlugin plugin)
        {
            if (plugin == null || plugin.CommandGroups == null)
                return false;

            // Example: the application has group 5 and the plugin brings groups 5 and 7; group 7
            // is added as the plugin's own instance, while the commands of the plugin's group 5
            // that are missing are appended to the application's group 5. The event fires once,
            // only if something changed.
            var changed = false;
            foreach (var pluginGroup in plugin.CommandGroups)
            {
                var group = CommandGroups.FirstOrDefault(item => item.Identifier == pluginGroup.Identifier);
                if (group == null)
                {
                    CommandGroups.Add(pluginGroup);
                    changed = true;
                    continue;
                }
                // The plugin group was added as is on an earlier call, so its commands are already
                // there.
                if (ReferenceEquals(group, pluginGroup))
                    continue;
                foreach (var command in pluginGroup.Commands.Where(command => !group.Commands.Contains(command)))
                {
                    group.Commands.Add(command);
                    changed = true;
                }
            }
            if (changed)
                OnCommandGroupsChanged();
            return changed;
        }

        /// <summary>
        /// Entfernt die Kommandogruppen und Kommandos des Plug-ins.
        /// </summary>
        public bool RemoveCommands(VPPlugin plugin)
        {
            if (plugin == null || plugin.CommandGroups == null)
                return false;

            var changed = false;
            foreach (var pluginGroup in plugin.CommandGroups)
            {
                // First removes a group instance the plugin brought in whole; otherwise only its
                // commands are taken out of the application group with the same identifier, and
                // the `|=` keeps changed true once any removal succeeded.
                if (CommandGroups.Remove(pluginGroup))
                {
                    changed = true;
                    continue;
                }
                var group = CommandGroups.FirstOrDefault(item => item.Identifier == pluginGroup.Identifier);
                if (group == null)
                    continue;
                foreach (var command in pluginGroup.Commands)
                    changed |= group.Commands.Remove(command);
            }
            if (changed)
                OnCommandGroupsChanged();
            return changed;
        }

        private void OnCommandGroupsChanged()
        {
            // Marks the change and notifies listeners, but rebinds no window.
            HasCommandGroupsChanged = true;
            UpdateCommandBindingEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Registration

        /// <summary>
        /// Meldet die Kommandos (auch die der Untergruppen) des Ausführers als CommandBindings an:
        /// Executed und CanExecute gehen an den Ausführer.
        /// </summary>
        public void RegisterCommands(IVPCommandExecuter cmdExecuter, UIElement ownerWindowContext = null)
        {
            if (cmdExecuter == null)
                return;

            lock (_sync)
            {
                if (_registrations.ContainsKey(cmdExecuter))
                    return;
                var bindings = new List<CommandBinding>();
                // Sub commands are included through AllCommands; commands without a
                // RoutedUICommand get no binding, and Executed and CanExecute go to the executer.
                foreach (var command in AllCommands(cmdExecuter.Commands).Where(command => command.ModelCommand != null))
                {
                    _routedCommands[command.ModelCommand] = command;
                    bindings.Add(new CommandBinding(command.ModelCommand, cmdExecuter.CommandExecuted, cmdExecuter.CommandCanExecute));
                }
                // Stored even without bindings or owner, so a later Initialize or rebuild picks it
                // up.
                _registrations.Add(cmdExecuter, new VPCommandRegistration(ownerWindowContext, bindings));

                // Im Lock, damit das Anhängen nicht vor dem Leeren eines gleichzeitigen Erneuerns ankommt.
                if (_owner == null || bindings.Count == 0)
                    return;
                // Bindings of the main window are also appended to each floated window, as
                // RebindContext does; bindings for a specific context go only to that element.
                var bindingArray = bindings.ToArray();
                _owner.AppendCommandBinding(bindingArray, ownerWindowContext);
                if (ownerWindowContext == null)
                {
                    foreach (var floatedWindow in _floatedWindows)
                        _owner.AppendCommandBinding(bindingArray, floatedWindow);
                }
            }
        }

        /// <summary>
        /// Meldet die Kommandos des Ausführers ab und erneuert die CommandBindings seines Fensters.
        /// </summary>
        public void UnregisterCommands(IVPCommandExecuter cmdExecuter)
        {
            if (cmdExecuter == null)
                return;

            VPCommandRegistration registration;
            lock (_sync)
            {
                // Removed under the lock, while the rebuild of its context follows outside and
                // builds that window again from the remaining registrations.
                if (!_registrations.TryGetValue(cmdExecuter, out registration))
                    return;
                _registrations.Remove(cmdExecuter);
                foreach (var binding in registration.Bindings)
                    _routedCommands.Remove((RoutedUICommand)binding.Command);
            }
            // An executer without bindings left nothing in the window, so no rebuild is needed.
            if (registration.Bindings.Count > 0)
                RebindContext(registration.Context);
        }

        /// <summary>
        /// Erneuert die CommandBindings des Fensters und meldet die Änderung.
        /// </summary>
        public void UpdateCommandBinding(UIElement ownerWindowContext = null)
        {
            RebindContext(ownerWindowContext);
            // An explicit update counts as having taken up all group changes.
            HasCommandGroupsChanged = false;
            UpdateCommandBindingEvent?.Invoke(this, EventArgs.Empty);
        }

        public void UnregisterCommandBinding(UIElement ownerWindowContext = null)
        {
            // Only the window's bindings are cleared; registrations stay, so a later rebuild
            // restores them.
            _owner?.ClearCommandBindings(ownerWindowContext);
        }

        private void RebindContext(UIElement context)
        {
            if (_owner == null)
                return;

            lock (_sync)
            {
                // While suspended, the request is only recorded and the setter of
                // IsCommandNotificationSuspended carries it out later.
                if (IsCommandNotificationSuspended)
                {
                    if (context == null)
                        _isMainContextPending = true;
                    else
                        _pendingContexts.Add(context);
                    return;
                }
                // Clearing also removes the main bindings a floated window carries, hence they are
                // appended again below for a floated window. Example: A is registered for the main
                // window, B for floated window F; unregistering B clears F, appends nothing of its
                // own and then A's bindings.
                _owner.ClearCommandBindings(context);
                _owner.AppendCommandBinding(BindingsOf(context), context);
                if (context == null)
                    RebindFloatedWindows();
                else if (_floatedWindows.Contains(context))
                    _owner.AppendCommandBinding(BindingsOf(null), context);
            }
        }

        private CommandBinding[] BindingsOf(UIElement context)
        {
            // Every caller holds _sync; the result is a snapshot array of all registrations for
            // exactly this context.
            return _registrations.Values
                .Where(registration => ReferenceEquals(registration.Context, context))
                .SelectMany(registration => registration.Bindings)
                .ToArray();
        }

        /// <summary>
        /// Protokolliert die Ausführer, die beim Beenden noch angemeldet sind.
        /// </summary>
        public void CheckEmptyRegisteredCommands()
        {
            // The log lists the type names of the executers still registered, at debug level.
            if (IgnoreCheckEmptyRegisteredCommands)
                return;

            List<string> executers;
            lock (_sync)
                executers = _registrations.Keys.Select(executer => executer.GetType().Name).ToList();
            if (executers.Count > 0)
            {
                VPLoggingFunctions.Debug(this, string.Format("{0} command executer(s) not unregistered: {1}", executers.Count, string.Join(", ", executers)));
            }
        }

        #endregion

        #region Finding and executing

        public VPCommand GetCommand(RoutedUICommand cmd)
        {
            if (cmd == null)
                return null;
            lock (_sync)
            {
                VPCommand command;
                // Only commands of currently registered executers are found.
                return _routedCommands.TryGetValue(cmd, out command) ? command : null;
            }
        }

        /// <summary>
        /// Fragt, ob das Kommando mit dem Namen des Ausführers ausgeführt werden kann.
        /// </summary>
        public bool CanExecuteCommand(IVPCommandExecuter commandExecutor, string commandName, object commandParameter = null)
        {
            var command = FindCommand(commandExecutor, commandName);
            // The RoutedUICommand is asked with the executer's window as target, so routing
            // reaches the CommandBinding that delegates to the executer.
            return command != null && command.ModelCommand.CanExecute(commandParameter, GetCommandTarget(commandExecutor));
        }

        /// <summary>
        /// Führt das Kommando mit dem Namen des Ausführers aus, wenn es ausgeführt werden kann.
        /// </summary>
        public void ExecuteCommand(IVPCommandExecuter commandExecutor, string commandName, object commandParameter = null)
        {
            var command = FindCommand(commandExecutor, commandName);
            // A missing name is only logged; a command that cannot execute is skipped without a
            // message.
            if (command == null)
            {
                VPLoggingFunctions.Debug(this, string.Format("Command '{0}' not found", commandName));
                return;
            }
            var target = GetCommandTarget(commandExecutor);
            if (command.ModelCommand.CanExecute(commandParameter, target))
                command.ModelCommand.Execute(commandParameter, target);
        }

        private static VPCommand FindCommand(IVPCommandExecuter commandExecutor, string commandName)
        {
            if (commandExecutor == null || commandExecutor.Commands == null)
                return null;
            // Searches the executer's own command tree depth first and needs no registration, but
            // commands without a RoutedUICommand are passed over.
            return AllCommands(commandExecutor.Commands)
                .FirstOrDefault(command => command.Name == commandName && command.ModelCommand != null);
        }

        private IInputElement GetCommandTarget(IVPCommandExecuter commandExecutor)
        {
            lock (_sync)
            {
                VPCommandRegistration registration;
                // The executer's own window is the target; for the main context or an unregistered
                // executer the owner is used.
                if (_registrations.TryGetValue(commandExecutor, out registration) && registration.Context != null)
                    return registration.Context;
            }
            return _owner as IInputElement;
        }

        private static IEnumerable<VPCommand> AllCommands(IEnumerable<VPCommand> commands)
        {
            if (commands == null)
                yield break;
            // Each level is copied before iterating, so a parent is yielded before its sub
            // commands and a collection changed during the lazy walk does not throw.
            foreach (var command in commands.ToList())
            {
                yield return command;
                foreach (var subCommand in AllCommands(command.Commands))
                    yield return subCommand;
            }
        }

        /// <summary>
        /// Das aktive Gerät hat gewechselt: WPF fragt CanExecute aller Kommandos neu.
        /// </summary>
        public void OnActiveDeviceChanged()
        {
            if (IsCommandNotificationSuspended)
                return;
            // InvalidateRequerySuggested is queued through the dispatcher container instead of
            // being called directly.
            VPApplicationDispatcherContainer.BackgroundActionAsync(System.Windows.Input.CommandManager.InvalidateRequerySuggested);
        }

        #endregion

        #region Floated and document windows

        public void UpdateCommandBindingOfFloatedWindows()
        {
            if (_owner == null)
                return;
            lock (_sync)
                RebindFloatedWindows();
        }

        private void RebindFloatedWindows()
        {
            // The main bindings are computed once; each floated window is cleared, then gets the
            // main bindings and then its own.
            var bindings = BindingsOf(null);
            foreach (var floatedWindow in _floatedWindows)
            {
                _owner.ClearCommandBindings(floatedWindow);
                _owner.AppendCommandBinding(bindings, floatedWindow);
                _owner.AppendCommandBinding(BindingsOf(floatedWindow), floatedWindow);
            }
        }

        public void AddFloatedWindow(UIElement ownerWindowContext)
        {
            if (ownerWindowContext == null)
                return;
            lock (_sync)
            {
                // No duplicates; a new floated window gets the main bindings at once if an owner
                // exists.
                if (_floatedWindows.Contains(ownerWindowContext))
                    return;
                _floatedWindows.Add(ownerWindowContext);
                _owner?.AppendCommandBinding(BindingsOf(null), ownerWindowContext);
            }
        }

        public void RemoveFloatedWindow(UIElement ownerWindowContext)
        {
            bool removed;
            lock (_sync)
                removed = _floatedWindows.Remove(ownerWindowContext);
            // Only a window that was floated is cleared, while ActiveDocumentWindow is reset
            // whenever it is the removed element.
            if (removed)
                _owner?.ClearCommandBindings(ownerWindowContext);
            if (ReferenceEquals(ActiveDocumentWindow, ownerWindowContext))
                ActiveDocumentWindow = null;
        }

        public void ActualizeActiveDocumentWindow(UIElement documentWindow)
        {
            // Only records the window; no bindings are rebuilt.
            ActiveDocumentWindow = documentWindow;
        }

        public void FloatedWindowsApplyEffect(Effect modalDialogEffect)
        {
            // Works on a copy of the floated windows; passing null removes the effect again.
            foreach (var floatedWindow in FloatedWindows)
                floatedWindow.Effect = modalDialogEffect;
        }

        #endregion
    }
}

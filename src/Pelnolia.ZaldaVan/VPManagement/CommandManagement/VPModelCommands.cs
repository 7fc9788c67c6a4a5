using System.Runtime.InteropServices;
using System.Windows.Input;

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    /// <summary>
    /// RoutedCommand to used for commands in the solution explorer view
    /// </summary>
    [ComVisible(false)]
    public static class VPModelCommands
    {
        /// <summary>Show error message dialog</summary>
        private static readonly RoutedUICommand ShowError = new RoutedUICommand("Show error message dialog", "ShowError", typeof(VPModelCommands));
        /// <summary>Compile project</summary>
        private static readonly RoutedUICommand CompileProjectCmd = new RoutedUICommand("Compile Project", "CompileProjectCmd", typeof(VPModelCommands));
        /// <summary>Rename project tree node</summary>
        private static readonly RoutedUICommand ProjectTreeNodeRenameCmd = new RoutedUICommand("Rename project tree node is active", "ProjectTreeNodeRenameCmd", typeof(VPModelCommands));

        /// <summary>Show error message dialog</summary>
        public static RoutedUICommand ShowErrorDialog
        {
            get { return ShowError; }
        }

        /// <summary>Compile project</summary>
        public static RoutedUICommand CompileProject
        {
            // Only this command gets a default gesture. ShowErrorDialog and ProjectTreeNodeRename
            // are returned with whatever gestures callers add.
            get
            {
                // F6 is added on first read, not at type load. The count check stops later reads
                // from adding a second F6 gesture to the shared static command.
                if (CompileProjectCmd.InputGestures.Count == 0)
                {
                    //---------------------------------------------------------
                    //Add defaulf gestures
                    CompileProjectCmd.InputGestures.Add(new KeyGesture(Key.F6, ModifierKeys.None, "F6"));
                }
                return CompileProjectCmd;
            }
        }

        /// <summary>Rename project tree node</summary>
        public static RoutedUICommand ProjectTreeNodeRename
        {
            get { return ProjectTreeNodeRenameCmd; }
        }
    }
}

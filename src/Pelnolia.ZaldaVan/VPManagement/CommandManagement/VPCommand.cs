/*
 * Holds one command's display state (caption, visibility, flags for the menus and toolbars it
 * appears in), its RoutedUICommand, the object and parameters it acts on, and its sub commands.
 * Caption and IsVisible notify listeners only when their value really changes. The constructor
 * gives each command its own ItemUI, which disposal releases before the base object is disposed.
 */
using System.Runtime.InteropServices;
using System.Windows.Input;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    /// <summary>
    /// Kommando eines Objekts: Menü-, Toolbar- und Baumeintrag mit dem zugehörigen RoutedUICommand.
    /// </summary>
    [ComVisible(false)]
    public class VPCommand : VPObject, IVPItemUIOwner
    {
        #region Variables
        private string _caption;
        /// <summary>
        /// Starts as false, so a new command stays hidden until IsVisible is set to true.
        /// </summary>
        private bool _isVisible;
        #endregion

        #region Properties
        public int Identifier { get; set; }

        /// <summary>
        /// Name des Kommandos; zugleich der Name des RoutedUICommand.
        /// </summary>
        public string Name { get; set; }

        public virtual string Caption
        {
            get { return _caption; }
            set
            {
                // Skips equal values so bindings get no change event when nothing changed; string
                // equality here is ordinal, so setting null over null is also skipped.
                if (_caption == value)
                    return;
                _caption = value;
                this.RaisePropertyChanged(p => p.Caption);
            }
        }

        public int CaptionId { get; set; }

        public string Parameter { get; set; }

        public IVPItemUI ItemUI { get; set; }

        public bool IsMainCommand { get; set; }

        public bool IsMainQuickCommand { get; set; }

        public bool IsQuickCommand { get; set; }

        public bool IsProjectToolbarCommand { get; set; }

        public bool IsCatalogToolbarCommand { get; set; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // Same guard as for Caption: only a real switch of the flag raises the event.
                if (_isVisible == value)
                    return;
                _isVisible = value;
                this.RaisePropertyChanged(p => p.IsVisible);
            }
        }

        public RoutedUICommand ModelCommand { get; set; }

        /// <summary>
        /// Das Geschäftsobjekt, auf dem das Kommando ausgeführt wird.
        /// </summary>
        public object BusinessObject { get; set; }

        /// <summary>
        /// Die Parameter der aktuellen Ausführung.
        /// </summary>
        public object ActivParameters { get; set; }

        /// <summary>
        /// Unterkommandos (Untermenü).
        /// </summary>
        public VPCommands Commands { get; } = new VPCommands();
        #endregion

        #region Constructors
        public VPCommand()
        {
            // The command passes itself as owner, so every new command starts with an ItemUI.
            ItemUI = new VPItemUI(this);
        }
        #endregion

        #region Dispose
        protected override void OnDispose()
        {
            // ItemUI has a public setter and may already be null; it is disposed first, then the
            // references are dropped, and the base disposal runs last.
            ItemUI?.OnDispose();
            ItemUI = null;
            BusinessObject = null;
            ActivParameters = null;
            base.OnDispose();
        }
        #endregion
    }
}

/*
 * Data types for the language system: VPLanguageItem describes one selectable language as read
 * from Languages.xml, and VPLanguageTextItem holds a localized text with a tooltip and a tooltip
 * caption. The text item raises property-change notifications so bound views update.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPManagement.Language
{
    [ComVisible(false)]
    public class VPLanguageItem
    {
        public uint Key { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// Returning Name lets lists and combo boxes show the language name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public int CaptionId { get; set; }
    }

    [ComVisible(false)]
    public class VPLanguageTextItem : VPObjects.VPObject
    {
        private string _text;

        public string Text
        {
            get { return _text; }
            set
            {
                // Notifies only on an actual change, so assigning the same text twice raises one
                // notification.
                if (_text != value)
                {
                    _text = value;
                    this.RaisePropertyChanged(p => p.Text);
                }
            }
        }

        private string _tooltipCaption;

        public string TooltipCaption
        {
            get
            {
                // An unset caption yields a placeholder built from Id: with Id 42 it reads
                // "Tooltip Caption [ID:42]", so this getter never returns null or an empty string.
                if (string.IsNullOrEmpty(_tooltipCaption))
                    return string.Format("Tooltip Caption [ID:{0}]", _id);

                return _tooltipCaption;
            }
            set
            {
                if (_tooltipCaption != value)
                {
                    _tooltipCaption = value;
                    this.RaisePropertyChanged(p => p.TooltipCaption);
                }
            }
        }

        private string _tooltip;

        public string Tooltip
        {
            get
            {
                // The same placeholder rule applies: with Id 42 and no tooltip, "Tooltip [ID:42]"
                // is returned.
                if (string.IsNullOrEmpty(_tooltip))
                    return string.Format("Tooltip [ID:{0}]", _id);

                return _tooltip;
            }
            set
            {
                if (_tooltip != value)
                {
                    _tooltip = value;
                    this.RaisePropertyChanged(p => p.Tooltip);
                }
            }
        }

        private int _id;

        /// <summary>
        /// Id feeds both placeholders, but changing it raises no notification.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}

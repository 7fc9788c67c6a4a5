using System;
using System.Text;

namespace Pelnolia.ZaldaVan.VPTypes.Constants
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Definition der Methoden Laufleuchten Farben
    /// </summary>
    [ComVisible(false)]
    public static class SVPProgressAnimationColors
    {
        /// <summary>
        /// Four fully opaque colours (alpha 255). The field and its elements are writable, so a
        /// change made by any caller is seen everywhere the class is used.
        /// </summary>
        public static Color[] ProgressAnimationColors =
        { 
           Color.FromArgb(255, 220, 000, 000), 
           Color.FromArgb(255, 000, 220, 000), 
           Color.FromArgb(255, 000, 115, 255), 
           Color.FromArgb(255, 255, 150, 000) 
        };
    }

    /// <summary>
    /// single place for encoding stuff used in viper
    /// </summary>
    [ComVisible(false)]
    public class VPEncodings
    {
        /// <summary>
        /// Each read returns the shared Encoding.UTF8 instance, whose preamble is the UTF-8 byte
        /// order mark.
        /// </summary>
        public  static  Encoding UiEncoding {
            get
            {
                return Encoding.UTF8; 
            } 
        }

        /// <summary>
        /// Latin-1 maps one byte to one character, so characters above U+00FF cannot be encoded and
        /// are replaced on write. The encoding is looked up again on every read.
        /// </summary>
        public  static  Encoding CompilerEncoding
        {
            get
            {
                return Encoding.GetEncoding("ISO-8859-1");
            }
        }
    }


    /// <summary>
    /// Definiton der LED Farben
    /// </summary>
    /// <remarks>Die Farben sind einmalig definiert um in der gesamten Anwendung verwendet zu werden</remarks>
    [ComVisible(false)]
    public class SVPLedColors
    {
        /// <summary>
        /// Members of Brushes are frozen shared instances, so these fields can be used from any
        /// thread but cannot be modified.
        /// </summary>
        public static readonly System.Windows.Media.Brush OfflineBackground = Brushes.Silver;
        public static readonly System.Windows.Media.Brush OfflineForeground = Brushes.Gray;
        public static readonly System.Windows.Media.Brush OfflineForegroundEditor = Brushes.Transparent;

        public static readonly System.Windows.Media.Brush OnlineBackground = Brushes.Yellow;
        public static readonly System.Windows.Media.Brush OnlineForeground = Brushes.Green;

        public static readonly System.Windows.Media.Brush StopBackground = Brushes.Yellow;
        public static readonly System.Windows.Media.Brush StopForeground = Brushes.Orange;

        public static readonly System.Windows.Media.Brush RunBackground = Brushes.Transparent;
        public static readonly System.Windows.Media.Brush RunForeground = Brushes.MediumSeaGreen;
        
        public static readonly System.Windows.Media.Brush ErrorBackground = Brushes.Transparent;
        public static readonly System.Windows.Media.Brush ErrorForeground = Brushes.Red;
    }


    /// <summary>
    /// Definiton der Schalter Stellung
    /// </summary>
    [ComVisible(false)]
    public class SVPModeSwitchPosition
    {
        /// <summary>
        /// Switch positions as byte codes. 255 lies outside the three defined positions 0 to 2.
        /// </summary>
        public const byte STOP = 0;
        public const byte RUN = 1;
        public const byte RUNP = 2;
        public const byte Unknown = 255;
    }

    /// <summary>
    /// Definiton der ControllerIDs zur Ansteuerung in der AddOn Umgebung
    /// </summary>
    [ComVisible(false)]
    public class SVPOutputControllerIds
    {
        /// <summary>
        /// The ids are kept as strings and parsed on every property read. Guid.Parse ignores case,
        /// so the upper-case and lower-case forms below yield comparable Guid values.
        /// </summary>
        private const string S7Environment = "9ba07e04-f038-419e-80e1-31327c135723";
        private const string LogOutput = "c1a51dab-1153-42ee-9453-b3c8fe29cee9";
        private const string ProjectLogbook = "e7d7d5f6-22c4-456b-9e58-45bfd9e2029b";
        private const string Communication = "86799aac-6fa9-4705-b2c0-9bf15c11875c";
        private const string HmiEnvironment = "ED3D6134-8FBF-4A22-8ADC-32F46A17AAD8";
        private const string S7Consistency = "C8864310-7E41-44D8-8C36-E2CDD1513C51";

        public static Guid LogOutputController
        {
            get
            {
                return Guid.Parse(LogOutput);
            }
        }

        public static Guid AppEnvironmentController
        {
            get
            {
                return Guid.Parse(LogOutput);
            }
        }

        public static Guid S7EnvironmentController
        {
            get
            {
                return Guid.Parse(S7Environment);
            }
        }

        public static Guid HardwareConfigController
        {
            get
            {
                return Guid.Parse(S7Environment);
            }
        }

        public static Guid HmiEnvironmentController
        {
            get
            {
                return Guid.Parse(HmiEnvironment);
            }
        }

        public static Guid CommunicationController
        {
            get
            {
                return Guid.Parse(Communication);
            }
        }

        public static Guid ProjectLogbookController
        {
            get
            {
                return Guid.Parse(ProjectLogbook);
            }
        }

        public static Guid S7ConsistencyController
        {
            get
            {
                return Guid.Parse(S7Consistency);
            }
        }
        /// <summary>
        /// This is the id of the squiggle handler in CodeEditor. 
        /// <remarks>
        /// Currently compiler squiggles are published using this id to updater in 
        /// safe state of changes in editor.
        /// In the future, the compiler does not need to hold a squiggle handler object.
        /// </remarks>
        /// </summary>
        public const string CODEEDITOR_SQUIGGLE_OBJECT_ID = "{EFC7B562-EED2-4FB8-A729-FB7E3C887BCF}";

        /// <summary>
        /// Unlike the private ids above, this is exposed as the braced string, so code comparing it
        /// as text must use this exact form.
        /// </summary>
        public const string S7COMPILER_OBJECT_ID = "{44CD5A34-7299-4543-9589-68EF7643C949}";
    }

}

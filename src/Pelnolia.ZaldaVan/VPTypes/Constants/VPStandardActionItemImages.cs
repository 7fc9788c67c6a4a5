/*
 * Maps symbolic names to image resource paths for display items, held as compile-time string
 * constants, plus one reflection lookup that finds a value by name. Each value has the form
 * /AssemblyName;component/Folder/File.png, the relative resource reference that WPF resolves to a
 * resource inside the named assembly. A few entries point into Pelnolia.ZaldaVan.VPGui and most
 * point into Pelnolia.Icons. Code that knows the image at compile time reads a constant directly.
 * Code that has only the constant's name as text calls FindConstantValue, which scans the class's
 * public fields by name prefix and returns the literal of the first match. The class holds no
 * state, so it needs no setup and no particular call order.
 */
using System;
using System.Linq;

namespace Pelnolia.ZaldaVan.VPTypes.Constants
{
    /// <summary>
    /// Konstanten für die Anzeigebilder in VPStandardActionItem-Objekten
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class VPStandardActionItemImages
    {
        /// <summary>
        /// One of the few entries resolved from Pelnolia.ZaldaVan.VPGui rather than Pelnolia.Icons.
        /// The part before ";component" names the assembly that must carry the image as a resource,
        /// so if the file moves to another assembly, this prefix must change as well as the path.
        /// </summary>
        public const string SERVER16 = "/Pelnolia.ZaldaVan.VPGui;component/Images/Server16.png";
        public const string FOLDER_PELNOLIA = "/Pelnolia.ZaldaVan.VPGui;component/Images/FolderPELNOLIA16.png";

        /// <summary>
        /// Comes from the Environment folder, like the tree-state images further down whose names
        /// also begin with TREEITEM_. A prefix such as "TREEITEM_" passed to FindConstantValue
        /// therefore matches this field as well as all of those.
        /// </summary>
        public const string TREEITEM_ACTIVE = "/Pelnolia.Icons;component/Environment/Active_16.png";

        /// <summary>
        /// Because these are const, the compiler copies each string into every assembly that reads
        /// it. A changed value takes effect in those assemblies only after they are rebuilt.
        /// FindConstantValue, which reads the value at run time, sees the new value at once.
        /// FrameworkIconSmall and FrameworkIconLarge hold the same string, so they resolve to one
        /// resource.
        /// </summary>
        public const string FrameworkIconSmall = "/Pelnolia.ZaldaVan.VPGui;component/Images/PelnoliaSuiteLogo16";
        public const string FrameworkIconLarge = "/Pelnolia.ZaldaVan.VPGui;component/Images/PelnoliaSuiteLogo16";
        /// <summary>
        /// Has no size in its name or file name, so a single image serves every use of this
        /// constant.
        /// </summary>
        public const string FrameworkStartpageImage = "/Pelnolia.Icons;component/Images/PELNOLIA_STARTSCREEN.png";

        /// <summary>
        /// The message icons from here down to OK_128 come in sets of 16, 48 and 128. The number in
        /// each constant name is repeated in its file name, e.g. CRITICAL_ERROR_48 →
        /// CriticalError_48.png. NO_ and YES_ stop at 48, so code that picks a size by building a
        /// name must only ask for sizes that exist.
        /// </summary>
        public const string CRITICAL_ERROR_16 = "/Pelnolia.Icons;component/Basic/CriticalError_16.png";
        public const string CRITICAL_ERROR_48 = "/Pelnolia.Icons;component/Basic/CriticalError_48.png";
        public const string CRITICAL_ERROR_128 = "/Pelnolia.Icons;component/Basic/CriticalError_128.png";


        /// <summary>
        /// Prefix trace: FindConstantValue("ERROR_16") can only return this path. "ERROR" can match
        /// ERROR_16, ERROR_48 or ERROR_128, but never the CRITICAL_ERROR_ entries, because their
        /// names start with CRITICAL.
        /// </summary>
        public const string ERROR_16 = "/Pelnolia.Icons;component/Basic/Error_16.png";
        public const string ERROR_48 = "/Pelnolia.Icons;component/Basic/Error_48.png";
        public const string ERROR_128 = "/Pelnolia.Icons;component/Basic/Error_128.png";

        /// <summary>
        /// The constant name and the file name differ here: the QUESTION_ entries map to the Help_
        /// images, so a search of the icon folder for "Question" finds no file.
        /// </summary>
        public const string QUESTION_16 = "/Pelnolia.Icons;component/Basic/Help_16.png";
        public const string QUESTION_48 = "/Pelnolia.Icons;component/Basic/Help_48.png";
        public const string QUESTION_128 = "/Pelnolia.Icons;component/Basic/Help_128.png";

        public const string WARNING_16 = "/Pelnolia.Icons;component/Basic/Warning_16.png";
        public const string WARNING_48 = "/Pelnolia.Icons;component/Basic/Warning_48.png";
        public const string WARNING_128 = "/Pelnolia.Icons;component/Basic/Warning_128.png";

        public const string INFO_16 = "/Pelnolia.Icons;component/Basic/Info_16.png";
        public const string INFO_48 = "/Pelnolia.Icons;component/Basic/Info_48.png";
        public const string INFO_128 = "/Pelnolia.Icons;component/Basic/Info_128.png";

        /// <summary>
        /// The ABORT_ files are also named by NO_16 and NO_48 below, so replacing Abort_16.png or
        /// Abort_48.png changes what both sets show.
        /// </summary>
        public const string ABORT_16 = "/Pelnolia.Icons;component/Basic/Abort_16.png";
        public const string ABORT_48 = "/Pelnolia.Icons;component/Basic/Abort_48.png";
        public const string ABORT_128 = "/Pelnolia.Icons;component/Basic/Abort_128.png";

        /// <summary>
        /// CANCEL_ has its own Cancel_ files, separate from the Abort_ files used by ABORT_ and
        /// NO_.
        /// </summary>
        public const string CANCEL_16 = "/Pelnolia.Icons;component/Basic/Cancel_16.png";
        public const string CANCEL_48 = "/Pelnolia.Icons;component/Basic/Cancel_48.png";
        public const string CANCEL_128 = "/Pelnolia.Icons;component/Basic/Cancel_128.png";

        /// <summary>
        /// NO_ has no 128 entry. Its values repeat the ABORT_16 and ABORT_48 strings instead of
        /// referring to those constants, so editing ABORT_16 leaves NO_16 unchanged.
        /// </summary>
        public const string NO_16 =  "/Pelnolia.Icons;component/Basic/Abort_16.png";
        public const string NO_48 = "/Pelnolia.Icons;component/Basic/Abort_48.png";

        /// <summary>
        /// YES_ repeats the OK_16 and OK_48 strings as separate literals and has no 128 entry.
        /// </summary>
        public const string YES_16 = "/Pelnolia.Icons;component/Basic/OK_16.png";
        public const string YES_48 = "/Pelnolia.Icons;component/Basic/OK_48.png";

        /// <summary>
        /// FindConstantValue("OK") can match only OK_16, OK_48 or OK_128. OutputConsistencyOK16 and
        /// similar names start with Output, so they do not match.
        /// </summary>
        public const string OK_16 = "/Pelnolia.Icons;component/Basic/OK_16.png";
        public const string OK_48 = "/Pelnolia.Icons;component/Basic/OK_48.png";
        public const string OK_128 = "/Pelnolia.Icons;component/Basic/OK_128.png";

        /// <summary>
        /// The login icons follow the same 16/48/128 pattern and use the Basic folder, as the
        /// message icons above do.
        /// </summary>
        public const string LOGIN_16 = "/Pelnolia.Icons;component/Basic/Login_16.png";
        public const string LOGIN_48 = "/Pelnolia.Icons;component/Basic/Login_48.png";
        public const string LOGIN_128 = "/Pelnolia.Icons;component/Basic/Login_128.png";

        /// <summary>
        /// Taken from the Environment folder, not Basic, and only in sizes 16 and 48. IMPORT_128
        /// does not exist, so FindConstantValue("IMPORT_128") finds no field and returns
        /// string.Empty.
        /// </summary>
        public const string IMPORT_16 = "/Pelnolia.Icons;component/Environment/ProjectImport_16.png";
        public const string IMPORT_48 = "/Pelnolia.Icons;component/Environment/ProjectImport_48.png";

        /// <summary>
        /// LEFT_ and RIGHT_ come only in 16 and 48. Their file names keep the upper-case spelling
        /// of the constant names.
        /// </summary>
        public const string LEFT_16 = "/Pelnolia.Icons;component/Basic/LEFT_16.png";
        public const string LEFT_48 = "/Pelnolia.Icons;component/Basic/LEFT_48.png";
        public const string RIGHT_16 = "/Pelnolia.Icons;component/Basic/RIGHT_16.png";
        public const string RIGHT_48 = "/Pelnolia.Icons;component/Basic/RIGHT_48.png";

        public const string SAVE_AS_16 = "/Pelnolia.Icons;component/Basic/SaveAs_16.png";
        public const string SAVE_AS_48 = "/Pelnolia.Icons;component/Basic/SaveAs_48.png";

        /// <summary>
        /// Holds the same string as TREEITEM_NEW and TREEITEM_SUB_CHANGED_ADD further down. The
        /// three are separate literals, so they stay in step only if they are edited together.
        /// </summary>
        public const string ADDED_16 = "/Pelnolia.Icons;component/Environment/Added_16.png";
        public const string ADDED_48 = "/Pelnolia.Icons;component/Environment/Added_48.png";

        /// <summary>
        /// Holds the same string as TREEITEM_BUSY. The file is Changed_16.png, while the constant
        /// name uses CHANGE.
        /// </summary>
        public const string CHANGE_16 = "/Pelnolia.Icons;component/Environment/Changed_16.png";
        public const string CHANGE_48 = "/Pelnolia.Icons;component/Environment/Changed_48.png";

        public const string PASTE_16 = "/Pelnolia.Icons;component/Basic/Paste_16.png";
        public const string PASTE_48 = "/Pelnolia.Icons;component/Basic/Paste_48.png";

        /// <summary>
        /// Resolved from the S7Code/Monitoring subfolder, deeper than the other action icons. The
        /// path must match the folder layout inside Pelnolia.Icons exactly.
        /// </summary>
        public const string RESET_16 = "/Pelnolia.Icons;component/S7Code/Monitoring/Reset_16.png";
        public const string RESET_48 = "/Pelnolia.Icons;component/S7Code/Monitoring/Reset_48.png";
        #region import FBStandardLibary "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/..."
        /// <summary>
        /// Thirteen categories follow, each with six entries: a closed folder, an element and an
        /// open folder, each in sizes 16 and 32. Names put the size before the category
        /// (GraphicCatFolderClosed16Allgemein), while file names put the category first
        /// (AllgemeinClosed_16.png). When adding a category, copy all six lines so that
        /// FindConstantValue can find every combination of kind and size.
        /// </summary>
        public const string GraphicCatFolderClosed16Allgemein = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AllgemeinClosed_16.png";
        public const string GraphicCatFolderClosed32Allgemein = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AllgemeinClosed_32.png";
        public const string GraphicCatElement16Allgemein = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AllgemeinElement_16.png";
        public const string GraphicCatElement32Allgemein = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AllgemeinElement_32.png";
        public const string GraphicCatFolderOpen16Allgemein = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AllgemeinOpen_16.png";
        public const string GraphicCatFolderOpen32Allgemein = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AllgemeinOpen_32.png";
        /// <summary>
        /// Because the size comes before the category, a prefix such as "GraphicCatFolderClosed16"
        /// matches this field and the same entry in all thirteen categories. Only a full name such
        /// as "GraphicCatFolderClosed16Statusbit", which no other name starts with, selects exactly
        /// one image.
        /// </summary>
        public const string GraphicCatFolderClosed16Statusbit = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/StatusbitClosed_16.png";
        public const string GraphicCatFolderClosed32Statusbit = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/StatusbitClosed_32.png";
        public const string GraphicCatElement16Statusbit = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/StatusbitElement_16.png";
        public const string GraphicCatElement32Statusbit = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/StatusbitElement_32.png";
        public const string GraphicCatFolderOpen16Statusbit = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/StatusbitOpen_16.png";
        public const string GraphicCatFolderOpen32Statusbit = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/StatusbitOpen_32.png";
        public const string GraphicCatFolderClosed16Anweisungen = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AnweisungenClosed_16.png";
        public const string GraphicCatFolderClosed32Anweisungen = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AnweisungenClosed_32.png";
        public const string GraphicCatElement16Anweisungen = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AnweisungenElement_16.png";
        public const string GraphicCatElement32Anweisungen = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AnweisungenElement_32.png";
        public const string GraphicCatFolderOpen16Anweisungen = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AnweisungenOpen_16.png";
        public const string GraphicCatFolderOpen32Anweisungen = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/AnweisungenOpen_32.png";
        public const string GraphicCatFolderClosed16Bitverkn = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/BitverknClosed_16.png";
        public const string GraphicCatFolderClosed32Bitverkn = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/BitverknClosed_32.png";
        public const string GraphicCatElement16Bitverkn = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/BitverknElement_16.png";
        public const string GraphicCatElement32Bitverkn = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/BitverknElement_32.png";
        public const string GraphicCatFolderOpen16Bitverkn = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/BitverknOpen_16.png";
        public const string GraphicCatFolderOpen32Bitverkn = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/BitverknOpen_32.png";
        public const string GraphicCatFolderClosed16Mathefunktion = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/MathefunktionClosed_16.png";
        public const string GraphicCatFolderClosed32Mathefunktion = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/MathefunktionClosed_32.png";
        public const string GraphicCatElement16Mathefunktion = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/MathefunktionElement_16.png";
        public const string GraphicCatElement32Mathefunktion = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/MathefunktionElement_32.png";
        public const string GraphicCatFolderOpen16Mathefunktion = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/MathefunktionOpen_16.png";
        public const string GraphicCatFolderOpen32Mathefunktion = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/MathefunktionOpen_32.png";
        public const string GraphicCatFolderClosed16Programmsteuerung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ProgrammsteuerungClosed_16.png";
        public const string GraphicCatFolderClosed32Programmsteuerung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ProgrammsteuerungClosed_32.png";
        public const string GraphicCatElement16Programmsteuerung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ProgrammsteuerungElement_16.png";
        public const string GraphicCatElement32Programmsteuerung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ProgrammsteuerungElement_32.png";
        public const string GraphicCatFolderOpen16Programmsteuerung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ProgrammsteuerungOpen_16.png";
        public const string GraphicCatFolderOpen32Programmsteuerung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ProgrammsteuerungOpen_32.png";
        /// <summary>
        /// In the files, the category name is written as one word, SchiebenRotieren, in the same
        /// way as in the constant names, with no separator between the two parts.
        /// </summary>
        public const string GraphicCatFolderClosed16SchiebenRotieren = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/SchiebenRotierenClosed_16.png";
        public const string GraphicCatFolderClosed32SchiebenRotieren = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/SchiebenRotierenClosed_32.png";
        public const string GraphicCatElement16SchiebenRotieren = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/SchiebenRotierenElement_16.png";
        public const string GraphicCatElement32SchiebenRotieren = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/SchiebenRotierenElement_32.png";
        public const string GraphicCatFolderOpen16SchiebenRotieren = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/SchiebenRotierenOpen_16.png";
        public const string GraphicCatFolderOpen32SchiebenRotieren = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/SchiebenRotierenOpen_32.png";
        public const string GraphicCatFolderClosed16Umwandler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/UmwandlerClosed_16.png";
        public const string GraphicCatFolderClosed32Umwandler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/UmwandlerClosed_32.png";
        public const string GraphicCatElement16Umwandler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/UmwandlerElement_16.png";
        public const string GraphicCatElement32Umwandler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/UmwandlerElement_32.png";
        public const string GraphicCatFolderOpen16Umwandler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/UmwandlerOpen_16.png";
        public const string GraphicCatFolderOpen32Umwandler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/UmwandlerOpen_32.png";
        public const string GraphicCatFolderClosed16Vergleicher = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VergleicherClosed_16.png";
        public const string GraphicCatFolderClosed32Vergleicher = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VergleicherClosed_32.png";
        public const string GraphicCatElement16Vergleicher = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VergleicherElement_16.png";
        public const string GraphicCatElement32Vergleicher = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VergleicherElement_32.png";
        public const string GraphicCatFolderOpen16Vergleicher = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VergleicherOpen_16.png";
        public const string GraphicCatFolderOpen32Vergleicher = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VergleicherOpen_32.png";
        public const string GraphicCatFolderClosed16Verschieben = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VerschiebenClosed_16.png";
        public const string GraphicCatFolderClosed32Verschieben = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VerschiebenClosed_32.png";
        public const string GraphicCatElement16Verschieben = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VerschiebenElement_16.png";
        public const string GraphicCatElement32Verschieben = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VerschiebenElement_32.png";
        public const string GraphicCatFolderOpen16Verschieben = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VerschiebenOpen_16.png";
        public const string GraphicCatFolderOpen32Verschieben = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/VerschiebenOpen_32.png";
        /// <summary>
        /// The category appears as Wortverknuepfung in both the constant names and the file names,
        /// so a new entry must use that spelling in both places.
        /// </summary>
        public const string GraphicCatFolderClosed16Wortverknuepfung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/WortverknuepfungClosed_16.png";
        public const string GraphicCatFolderClosed32Wortverknuepfung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/WortverknuepfungClosed_32.png";
        public const string GraphicCatElement16Wortverknuepfung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/WortverknuepfungElement_16.png";
        public const string GraphicCatElement32Wortverknuepfung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/WortverknuepfungElement_32.png";
        public const string GraphicCatFolderOpen16Wortverknuepfung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/WortverknuepfungOpen_16.png";
        public const string GraphicCatFolderOpen32Wortverknuepfung = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/WortverknuepfungOpen_32.png";
        public const string GraphicCatFolderClosed16Zaehler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZaehlerClosed_16.png";
        public const string GraphicCatFolderClosed32Zaehler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZaehlerClosed_32.png";
        public const string GraphicCatElement16Zaehler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZaehlerElement_16.png";
        public const string GraphicCatElement32Zaehler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZaehlerElement_32.png";
        public const string GraphicCatFolderOpen16Zaehler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZaehlerOpen_16.png";
        public const string GraphicCatFolderOpen32Zaehler = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZaehlerOpen_32.png";
        public const string GraphicCatFolderClosed16Zeiten = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZeitenClosed_16.png";
        public const string GraphicCatFolderClosed32Zeiten = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZeitenClosed_32.png";
        public const string GraphicCatElement16Zeiten = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZeitenElement_16.png";
        public const string GraphicCatElement32Zeiten = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZeitenElement_32.png";
        public const string GraphicCatFolderOpen16Zeiten = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZeitenOpen_16.png";
        public const string GraphicCatFolderOpen32Zeiten = "/Pelnolia.Icons;component/S7Code/S7GraphicCatalog/ZeitenOpen_32.png";

        #endregion

        #region import MotionControl "/Pelnolia.Icons;component/MotionControl/..."

        /// <summary>
        /// The motion-control pair uses sizes 16 and 48, not the 16 and 32 of the catalogue block
        /// above. It has lower-case file names in its own MotionControl folder.
        /// </summary>
        public const string GraphicCatElement16MotionControl = "/Pelnolia.Icons;component/MotionControl/motioncontrol_achse_16.png";
        public const string GraphicCatElement48MotionControl = "/Pelnolia.Icons;component/MotionControl/motioncontrol_achse_48.png";

        #endregion

       
        

        /// <summary>
        /// FolderClose16 and FolderOpen16 exist only in size 16 and point to separate files.
        /// </summary>
        public const string FolderClose16 = "/Pelnolia.Icons;component/Basic/FolderClosed_16.png";
        public const string FolderOpen16 = "/Pelnolia.Icons;component/Basic/FolderOpen_16.png";
        /// <summary>
        /// ProjectClose16 and ProjectOpen16 hold the same path, Project_16.png, so an item that
        /// switches between the two keeps the same image.
        /// </summary>
        public const string ProjectClose16 = "/Pelnolia.Icons;component/Basic/Project_16.png";
        public const string ProjectOpen16 = "/Pelnolia.Icons;component/Basic/Project_16.png";
        public const string DataBase16 = "/Pelnolia.Icons;component/Basic/Database_16.png";
        public const string Window16 = "/Pelnolia.Icons;component/Basic/Window_16.png";
        /// <summary>
        /// PanelDevice, DriveDevice, SlioCouplerDevice and SlioCpuDevice carry no size in their
        /// names. PanelDevice holds the same string as HmiPanel128, and DriveDevice the same as
        /// DriveDevice48.
        /// </summary>
        public const string PanelDevice = "/Pelnolia.Icons;component/Images/hmi_panel.png";
        public const string DriveDevice = "/Pelnolia.Icons;component/Basic/DriveDevice_48.png";
        public const string SlioCouplerDevice = "/Pelnolia.Icons;component/Images/slio.png";
        public const string SlioCpuDevice = "/Pelnolia.Icons;component/Images/slioCpu.png";

        /// <summary>
        /// CpuComponent has only a 16 entry, while IoComponent below has both 16 and 48.
        /// </summary>
        public const string CpuComponent16 = "/Pelnolia.Icons;component/Basic/CpuComponent_16.png";

        public const string IoComponent16 = "/Pelnolia.Icons;component/Basic/IoComponent_16.png";
        public const string IoComponent48 = "/Pelnolia.Icons;component/Basic/IoComponent_48.png";
        public const string IoFolder16 = "/Pelnolia.Icons;component/Basic/IoFolder_16.png";
        public const string IoFolder48 = "/Pelnolia.Icons;component/Basic/IoFolder_48.png";
        public const string CpuFolder16 = "/Pelnolia.Icons;component/Basic/CpuFolder_16.png";
        public const string CpuFolder48 = "/Pelnolia.Icons;component/Basic/CpuFolder_48.png";
        /// <summary>
        /// The word order differs between names and files: CpuSlioFolder16 points to
        /// SlioCpuFolder_16.png, and CouplerSlioFolder16 points to SlioCouplerFolder_16.png. To
        /// trace an image to its file, search by file name, not by constant name.
        /// </summary>
        public const string CpuSlioFolder16 = "/Pelnolia.Icons;component/Basic/SlioCpuFolder_16.png";
        public const string CpuSlioFolder48 = "/Pelnolia.Icons;component/Basic/SlioCpuFolder_48.png";
        public const string CouplerSlioFolder16 = "/Pelnolia.Icons;component/Basic/SlioCouplerFolder_16.png";
        public const string CouplerSlioFolder48 = "/Pelnolia.Icons;component/Basic/SlioCouplerFolder_48.png";

        public const string Cpu200DeviceFolder16 = "/Pelnolia.Icons;component/Basic/cpuDevice200Folder_16.png";
        public const string Cpu200DeviceFolder48 = "/Pelnolia.Icons;component/Basic/cpuDevice200Folder_48.png";

        /// <summary>
        /// FindConstantValue("CpuDevice16") matches only this field. "CpuDevice" also matches
        /// CpuDevice48, CpuDeviceSlio16/48 and CpuDevice200V16/48, so the result is whichever of
        /// those six fields GetFields yields first.
        /// </summary>
        public const string CpuDevice16 = "/Pelnolia.Icons;component/Basic/CpuDevice_16.png";
        public const string CpuDevice48 = "/Pelnolia.Icons;component/Basic/CpuDevice_48.png";
        public const string CpuDeviceSlio16 = "/Pelnolia.Icons;component/Basic/CpuDeviceSlio_16.png";
        public const string CpuDeviceSlio48 = "/Pelnolia.Icons;component/Basic/CpuDeviceSlio_48.png";
        public const string CpuDevice200V16 = "/Pelnolia.Icons;component/Basic/CpuDevice200V_16.png";
        public const string CpuDevice200V48 = "/Pelnolia.Icons;component/Basic/CpuDevice200V_48.png";

        /// <summary>
        /// DriveDevice48 repeats the value of the size-less DriveDevice above.
        /// FindConstantValue("DriveDevice") can return DriveDevice, DriveDevice16 or DriveDevice48,
        /// depending on the order in which the fields are yielded.
        /// </summary>
        public const string DriveDevice16 = "/Pelnolia.Icons;component/Basic/DriveDevice_16.png";
        public const string DriveDevice48 = "/Pelnolia.Icons;component/Basic/DriveDevice_48.png";
        public const string DriveFolder16 = "/Pelnolia.Icons;component/Basic/DriveFolder_16.png";
        public const string DriveFolder48 = "/Pelnolia.Icons;component/Basic/DriveFolder_48.png";

        /// <summary>
        /// Each fieldbus folder below (general, EtherCAT, Profibus, Profinet) is a 16/48 pair from
        /// the Basic folder, with file names matching the constant names.
        /// </summary>
        public const string GeneralFieldbusFolder16 = "/Pelnolia.Icons;component/Basic/GeneralFieldbusFolder_16.png";
        public const string GeneralFieldbusFolder48 = "/Pelnolia.Icons;component/Basic/GeneralFieldbusFolder_48.png";

        public const string EtherCATFolder16 = "/Pelnolia.Icons;component/Basic/EtherCATFolder_16.png";
        public const string EtherCATFolder48 = "/Pelnolia.Icons;component/Basic/EtherCATFolder_48.png";

        public const string ProfibusFolder16 = "/Pelnolia.Icons;component/Basic/ProfibusFolder_16.png";
        public const string ProfibusFolder48 = "/Pelnolia.Icons;component/Basic/ProfibusFolder_48.png";

        public const string ProfinetFolder16 = "/Pelnolia.Icons;component/Basic/ProfinetFolder_16.png";
        public const string ProfinetFolder48 = "/Pelnolia.Icons;component/Basic/ProfinetFolder_48.png";

        /// <summary>
        /// Device files here drop the underscore before the size (GSD16.png), while the matching
        /// folder files keep it (GsdFolder_16.png). The ESI and GSDML groups below follow the same
        /// pattern, so new entries must copy the spelling of the actual files.
        /// </summary>
        public const string GsdDevice16 = "/Pelnolia.Icons;component/Basic/GSD16.png";
        public const string GsdDevice48 = "/Pelnolia.Icons;component/Basic/GSD48.png";
        public const string GsdFolder16 = "/Pelnolia.Icons;component/Basic/GsdFolder_16.png";
        public const string GsdFolder48 = "/Pelnolia.Icons;component/Basic/GsdFolder_48.png";

        public const string EsiDevice16 = "/Pelnolia.Icons;component/Basic/ESI16.png";
        public const string EsiDevice48 = "/Pelnolia.Icons;component/Basic/ESI48.png";
        public const string EsiFolder16 = "/Pelnolia.Icons;component/Basic/EsiFolder_16.png";
        public const string EsiFolder48 = "/Pelnolia.Icons;component/Basic/EsiFolder_48.png";

        /// <summary>
        /// FindConstantValue("Gsd") can match any of the eight GSD and GSDML entries, because
        /// "Gsdml" begins with "Gsd". Pass the full name to get one specific image.
        /// </summary>
        public const string GsdmlDevice16 = "/Pelnolia.Icons;component/Basic/GSDML16.png";
        public const string GsdmlDevice48 = "/Pelnolia.Icons;component/Basic/GSDML48.png";
        public const string GsdmlFolder16 = "/Pelnolia.Icons;component/Basic/GsdmlFolder_16.png";
        public const string GsdmlFolder48 = "/Pelnolia.Icons;component/Basic/GsdmlFolder_48.png";

        /// <summary>
        /// The library folder images come from S7Code, not Basic, unlike the device folders above.
        /// </summary>
        public const string LibraryFolder16 = "/Pelnolia.Icons;component/S7Code/Folder_Library_16.png";
        public const string LibraryFolder48 = "/Pelnolia.Icons;component/S7Code/Folder_Library_48.png";
        public const string CouplerSlio16 = "/Pelnolia.Icons;component/Basic/CouplerSlio_16.png";
        public const string CouplerSlio48 = "/Pelnolia.Icons;component/Basic/CouplerSlio_48.png";
        /// <summary>
        /// Only the Coupler200V pair lives in the Basic/200V subfolder.
        /// </summary>
        public const string Coupler200V16 = "/Pelnolia.Icons;component/Basic/200V/CouplerDevice200V_16.png";
        public const string Coupler200V48 = "/Pelnolia.Icons;component/Basic/200V/CouplerDevice200V_48.png"; 

        public const string Port16 = "/Pelnolia.Icons;component/Basic/Port_16.png";
        public const string Port48 = "/Pelnolia.Icons;component/Basic/Port_48.png";
        /// <summary>
        /// The constant says CpuAddressOverview, but the file says PlcAddressOverview.
        /// </summary>
        public const string CpuAddressOverview16 = "/Pelnolia.Icons;component/Basic/PlcAddressOverview_16.png";
        public const string CpuAddressOverview48 = "/Pelnolia.Icons;component/Basic/PlcAddressOverview_48.png"; 


        /// <summary>
        /// Basiselemente für die Darstellung von Baststeindaten
        /// </summary>
        public const string CodeUnitFolder16 = "/Pelnolia.Icons;component/S7Code/FolderCodeUnits_16.png";
        /// <summary>
        /// The summary above applies only to CodeUnitFolder16, the declaration it precedes. The
        /// code-unit entries from here to CodeUnitLinkedSFC16 have no doc text of their own.
        /// CodeUnitSysFolder16 has no 48 twin.
        /// </summary>
        public const string CodeUnitSysFolder16 = "/Pelnolia.Icons;component/S7Code/Folder_S_Library_16.png";
        /// <summary>
        /// Every kind except UDT has a plain entry and a V-prefixed entry (OB/VOB, FB/VFB, FC/VFC,
        /// DB/VDB, DI/VDI, SFB/VSFB, SFC/VSFC). Each points to its own file, so both files must
        /// exist in Pelnolia.Icons.
        /// </summary>
        public const string CodeUnitOB16 = "/Pelnolia.Icons;component/S7Code/CodeUnitOB_16.png";
        public const string CodeUnitVOB16 = "/Pelnolia.Icons;component/S7Code/CodeUnitVOB_16.png";
        /// <summary>
        /// FindConstantValue("CodeUnitFB") matches only CodeUnitFB16 and CodeUnitFB48, because the
        /// VFB and SFB names start differently. Include the size in the name to be sure which one
        /// comes back.
        /// </summary>
        public const string CodeUnitFB16 = "/Pelnolia.Icons;component/S7Code/CodeUnitFB_16.png";
        public const string CodeUnitVFB16 = "/Pelnolia.Icons;component/S7Code/CodeUnitVFB_16.png";
        public const string CodeUnitFC16 = "/Pelnolia.Icons;component/S7Code/CodeUnitFC_16.png";
        public const string CodeUnitVFC16 = "/Pelnolia.Icons;component/S7Code/CodeUnitVFC_16.png";
        public const string CodeUnitDB16 = "/Pelnolia.Icons;component/S7Code/CodeUnitDB_16.png";
        public const string CodeUnitVDB16 = "/Pelnolia.Icons;component/S7Code/CodeUnitVDB_16.png";
        public const string CodeUnitDI16 = "/Pelnolia.Icons;component/S7Code/CodeUnitDI_16.png";
        public const string CodeUnitVDI16 = "/Pelnolia.Icons;component/S7Code/CodeUnitVDI_16.png";
        public const string CodeUnitUDT16 = "/Pelnolia.Icons;component/S7Code/CodeUnitUDT_16.png";
        public const string CodeUnitSFB16 = "/Pelnolia.Icons;component/S7Code/CodeUnitSFB_16.png";
        public const string CodeUnitVSFB16 = "/Pelnolia.Icons;component/S7Code/CodeUnitVSFB_16.png";
        public const string CodeUnitSFC16 = "/Pelnolia.Icons;component/S7Code/CodeUnitSFC_16.png";
        public const string CodeUnitVSFC16 = "/Pelnolia.Icons;component/S7Code/CodeUnitVSFC_16.png";
        /// <summary>
        /// The name puts Linked before the kind, but the file puts it after: CodeUnitLinkedSFB16 →
        /// CodeUnitSFB_Linked_16.png.
        /// </summary>
        public const string CodeUnitLinkedSFB16 = "/Pelnolia.Icons;component/S7Code/CodeUnitSFB_Linked_16.png";
        public const string CodeUnitLinkedSFC16 = "/Pelnolia.Icons;component/S7Code/CodeUnitSFC_Linked_16.png";


        /// <summary>
        /// This 48 set mirrors the 16 set above entry for entry, except for the system folder.
        /// Replacing 16 with 48 in a code-unit name therefore gives an existing constant for every
        /// entry except CodeUnitSysFolder16.
        /// </summary>
        public const string CodeUnitFolder48 = "/Pelnolia.Icons;component/S7Code/FolderCodeUnits_48.png";
        public const string CodeUnitOB48 = "/Pelnolia.Icons;component/S7Code/CodeUnitOB_48.png";
        public const string CodeUnitVOB48 = "/Pelnolia.Icons;component/S7Code/CodeUnitVOB_48.png";
        public const string CodeUnitFB48 = "/Pelnolia.Icons;component/S7Code/CodeUnitFB_48.png";
        public const string CodeUnitVFB48 = "/Pelnolia.Icons;component/S7Code/CodeUnitVFB_48.png";
        public const string CodeUnitFC48 = "/Pelnolia.Icons;component/S7Code/CodeUnitFC_48.png";
        public const string CodeUnitVFC48 = "/Pelnolia.Icons;component/S7Code/CodeUnitVFC_48.png";
        public const string CodeUnitDB48 = "/Pelnolia.Icons;component/S7Code/CodeUnitDB_48.png";
        public const string CodeUnitVDB48 = "/Pelnolia.Icons;component/S7Code/CodeUnitVDB_48.png";
        public const string CodeUnitDI48 = "/Pelnolia.Icons;component/S7Code/CodeUnitDI_48.png";
        public const string CodeUnitVDI48 = "/Pelnolia.Icons;component/S7Code/CodeUnitVDI_48.png";
        public const string CodeUnitUDT48 = "/Pelnolia.Icons;component/S7Code/CodeUnitUDT_48.png";
        public const string CodeUnitSFB48 = "/Pelnolia.Icons;component/S7Code/CodeUnitSFB_48.png";
        public const string CodeUnitVSFB48 = "/Pelnolia.Icons;component/S7Code/CodeUnitVSFB_48.png";
        public const string CodeUnitSFC48 = "/Pelnolia.Icons;component/S7Code/CodeUnitSFC_48.png";
        public const string CodeUnitVSFC48 = "/Pelnolia.Icons;component/S7Code/CodeUnitVSFC_48.png";
        public const string CodeUnitLinkedSFB48 = "/Pelnolia.Icons;component/S7Code/CodeUnitSFB_Linked_48.png";
        public const string CodeUnitLinkedSFC48 = "/Pelnolia.Icons;component/S7Code/CodeUnitSFC_Linked_48.png";

        /// <summary>
        /// FindConstantValue("SymbolTable") matches only SymbolTable16 and SymbolTable48.
        /// SystemSymbolTable and FolderSymbolTables start with other letters, so they do not match.
        /// </summary>
        public const string SymbolTable16 = "/Pelnolia.Icons;component/S7Code/SymbolTable_16.png";
        public const string SymbolTable48 = "/Pelnolia.Icons;component/S7Code/SymbolTable_48.png";
        public const string SystemSymbolTable16 = "/Pelnolia.Icons;component/S7Code/SystemSymbolTable_16.png";
        public const string SystemSymbolTable48 = "/Pelnolia.Icons;component/S7Code/SystemSymbolTable_48.png";
        public const string FolderSymbolTables16 = "/Pelnolia.Icons;component/S7Code/FolderSymbolTables_16.png";
        public const string FolderSymbolTables48 = "/Pelnolia.Icons;component/S7Code/FolderSymbolTables_48.png";
        public const string WatchTable16 = "/Pelnolia.Icons;component/S7Code/WatchTable_16.png";
        public const string WatchTable48 = "/Pelnolia.Icons;component/S7Code/WatchTable_48.png";
        public const string FolderWatchTables16 = "/Pelnolia.Icons;component/S7Code/FolderWatchTables_16.png";
        public const string FolderWatchTables48 = "/Pelnolia.Icons;component/S7Code/FolderWatchTables_48.png";

        public const string Output16 = "/Pelnolia.Icons;component/Basic/Output_16.png";
        public const string Output48 = "/Pelnolia.Icons;component/Basic/Output_48.png";
        /// <summary>
        /// The file names here are lower case and carry extra parts such as "_1". Copy them exactly
        /// as written, not from the constant name.
        /// </summary>
        public const string Preferences16 = "/Pelnolia.Icons;component/Basic/preferences_1_16.png";
        public const string Preferences48 = "/Pelnolia.Icons;component/Basic/preferences_1_48.png";
        public const string Picture16 = "/Pelnolia.Icons;component/Basic/picture_16.png";
        public const string Picture48 = "/Pelnolia.Icons;component/Basic/picture_48.png";
        public const string ColorChooser16 = "/Pelnolia.Icons;component/Basic/Color_chooser_16.png";
        public const string ColorChooser48 = "/Pelnolia.Icons;component/Basic/Color_chooser_48.png";

        /// <summary>
        /// Has no 48 entry. Its file name, Programmierfehler_16.png, does not follow the constant
        /// name.
        /// </summary>
        public const string OutputProgramEnvironment16 = "/Pelnolia.Icons;component/Basic/Programmierfehler_16.png";

        /// <summary>
        /// The consistency images are a base pair followed by pairs for error, warning, OK, new,
        /// run and auto, all from the Environment folder in sizes 16 and 48. Because they share the
        /// OutputConsistency prefix, pass the full name to FindConstantValue.
        /// </summary>
        public const string OutputConsistency16 = "/Pelnolia.Icons;component/Environment/Consistency_16.png";
        public const string OutputConsistency48 = "/Pelnolia.Icons;component/Environment/Consistency_48.png";
        public const string OutputConsistencyError16 = "/Pelnolia.Icons;component/Environment/Consistency_Error_16.png";
        public const string OutputConsistencError48 = "/Pelnolia.Icons;component/Environment/Consistency_Error_48.png";
        public const string OutputConsistencyWarning16 = "/Pelnolia.Icons;component/Environment/Consistency_Warning_16.png";
        public const string OutputConsistencyWarning48 = "/Pelnolia.Icons;component/Environment/Consistency_Warning_48.png";
        public const string OutputConsistencyOK16 = "/Pelnolia.Icons;component/Environment/Consistency_OK_16.png";
        public const string OutputConsistencyOK48 = "/Pelnolia.Icons;component/Environment/Consistency_OK_48.png";
        public const string OutputConsistencyNew16 = "/Pelnolia.Icons;component/Environment/Consistency_New_16.png";
        public const string OutputConsistencyNew48 = "/Pelnolia.Icons;component/Environment/Consistency_New_48.png";
        public const string OutputConsistencyRun16 = "/Pelnolia.Icons;component/Environment/Consistency_Run_16.png";
        public const string OutputConsistencyRun48 = "/Pelnolia.Icons;component/Environment/Consistency_Run_48.png";
        /// <summary>
        /// The name says Auto, but the file says AutoCorrect.
        /// </summary>
        public const string OutputConsistencyAuto16 = "/Pelnolia.Icons;component/Environment/Consistency_AutoCorrect_16.png";
        public const string OutputConsistencyAuto48 = "/Pelnolia.Icons;component/Environment/Consistency_AutoCorrect_48.png";

        // 0.Wert filtert alles heraus
        public const string FilterAll = "/Pelnolia.Icons;component/Basic/ActiveItemGray16.png";

        public const string GoTo16 = "/Pelnolia.Icons;component/Environment/GoTo_16.png";
        public const string GoTo48 = "/Pelnolia.Icons;component/Environment/GoTo_48.png";

        public const string Wizard16 = "/Pelnolia.Icons;component/Basic/Wizard_16.png";
        public const string Wizard48 = "/Pelnolia.Icons;component/Basic/Wizard_48.png";

        /// <summary>
        /// FindConstantValue("Dokument") matches only Dokument16 and Dokument48. The folder entries
        /// start with Folder, and their files are DokumentClosed_ and DokumentOpen_, without the
        /// word Folder.
        /// </summary>
        public const string Dokument16 = "/Pelnolia.Icons;component/Environment/Dokument_16.png";
        public const string Dokument48 = "/Pelnolia.Icons;component/Environment/Dokument_48.png";
        public const string FolderDokumentClosed16 = "/Pelnolia.Icons;component/Environment/DokumentClosed_16.png";
        public const string FolderDokumentClosed48 = "/Pelnolia.Icons;component/Environment/DokumentClosed_48.png";
        public const string FolderDokumentOpen16 = "/Pelnolia.Icons;component/Environment/DokumentOpen_16.png";
        public const string FolderDokumentOpen48 = "/Pelnolia.Icons;component/Environment/DokumentOpen_48.png";

        /// <summary>
        /// Tree-item state images drawn from the Connectivity, Environment and Basic folders, all
        /// in size 16 only. TREEITEM_BUSY and TREEITEM_NEW reuse the CHANGE_16 and ADDED_16
        /// strings.
        /// </summary>
        public const string TREEITEM_ONLINE = "/Pelnolia.Icons;component/Connectivity/Online_16.png";
        public const string TREEITEM_RUN = "/Pelnolia.Icons;component/Connectivity/PLCStart_16.png";
        public const string TREEITEM_STOP = "/Pelnolia.Icons;component/Connectivity/PLCStop_16.png";
        public const string TREEITEM_BUSY = "/Pelnolia.Icons;component/Environment/Changed_16.png";
        public const string TREEITEM_NEW = "/Pelnolia.Icons;component/Environment/Added_16.png";
        public const string TREEITEM_DELETE = "/Pelnolia.Icons;component/Environment/Removed_16.png";
        public const string TREEITEM_ERROR = "/Pelnolia.Icons;component/Environment/ConfigError_16.png";
        public const string TREEITEM_WARNING = "/Pelnolia.Icons;component/Environment/Inconsistence_16.png";
        /// <summary>
        /// FindConstantValue("TREEITEM_COMPARE") matches both compare entries, so the full name is
        /// needed to tell equal from different.
        /// </summary>
        public const string TREEITEM_COMPARE_EQUAL = "/Pelnolia.Icons;component/Basic/Status_Green_16.png";
        public const string TREEITEM_COMPARE_DIFFERENT = "/Pelnolia.Icons;component/Basic/Status_Red_16.png";

        /// <summary>
        /// Three of these four repeat strings from above: ADD equals TREEITEM_NEW, ALERT equals
        /// TREEITEM_WARNING and ERROR equals TREEITEM_ERROR. Only LOCKED points to a file of its
        /// own.
        /// </summary>
        public const string TREEITEM_SUB_CHANGED_ADD = "/Pelnolia.Icons;component/Environment/Added_16.png";
        public const string TREEITEM_SUB_CHANGED_ALERT = "/Pelnolia.Icons;component/Environment/Inconsistence_16.png";
        public const string TREEITEM_SUB_CHANGED_LOCKED = "/Pelnolia.Icons;component/Environment/Locked_16.png";
        public const string TREEITEM_SUB_CHANGED_ERROR = "/Pelnolia.Icons;component/Environment/ConfigError_16.png";

        /// <summary>
        /// S7-Datentypen (LST)
        /// </summary>
        public const string DATATYPE_UNKNOWN = "/Pelnolia.Icons;component/S7Code/S7Datatypes/Unknown_16.png";
        /// <summary>
        /// The summary above covers only DATATYPE_UNKNOWN. These four entries share its
        /// S7Code/S7Datatypes folder and exist only in size 16.
        /// </summary>
        public const string DATATYPE_ELEMENTAR = "/Pelnolia.Icons;component/S7Code/S7Datatypes/Elementar_16.png";
        public const string DATATYPE_COMBINE = "/Pelnolia.Icons;component/S7Code/S7Datatypes/Combine_16.png";
        public const string DATATYPE_PARAMETER = "/Pelnolia.Icons;component/S7Code/S7Datatypes/Parameter_16.png";
        public const string DATATYPE_TIME = "/Pelnolia.Icons;component/S7Code/S7Datatypes/Time_16.png";

        /// <summary>
        /// HMI
        /// </summary>
        public const string HmiPanel16 = "/Pelnolia.Icons;component/HMI/Device/Device_Panel_16.png";
        public const string HmiMoviconPanel16 = "/Pelnolia.Icons;component/HMI/Device/Movicon_Device_Panel_16.png";
        public const string HmiPanel48 = "/Pelnolia.Icons;component/HMI/Device/Device_Panel_48.png";
        public const string HmiMoviconPanel48 = "/Pelnolia.Icons;component/HMI/Device/Movicon_Device_Panel_48.png";
        /// <summary>
        /// Unlike HmiPanel16 and HmiPanel48, which come from HMI/Device, the 128 entry comes from
        /// the Images folder and holds the same string as PanelDevice.
        /// </summary>
        public const string HmiPanel128 = "/Pelnolia.Icons;component/Images/hmi_panel.png";
        
        /// <summary>
        /// HMI Resource
        /// </summary>
        public const string HmiResource16 = "/Pelnolia.Icons;component/HMI/Resource/Resource_16.png";
        /// <summary>
        /// Action entries put an underscore between the base name and the action
        /// (HmiResource_Add16), with the size following directly. FindConstantValue("HmiResource")
        /// matches all six resource entries.
        /// </summary>
        public const string HmiResource_Add16 = "/Pelnolia.Icons;component/HMI/Resource/Resource_Add_16.png";
        public const string HmiResource_Delete16 = "/Pelnolia.Icons;component/HMI/Resource/Resource_Delete_16.png";
        public const string HmiResource_Export16 = "/Pelnolia.Icons;component/HMI/Resource/Resource_Export_16.png";
        public const string HmiResource_Image16 = "/Pelnolia.Icons;component/HMI/Resource/Resource_Image_16.png";
        public const string HmiResource_SVG16 = "/Pelnolia.Icons;component/HMI/Resource/Resource_SVG_16.png";

        /// <summary>
        /// HMI Display
        /// </summary>
        public const string HmiDisplay16 = "/Pelnolia.Icons;component/HMI/Display/Display_16.png";
        /// <summary>
        /// FindConstantValue("HmiDisplay") matches HmiDisplay16, the three HmiDisplay_ actions and
        /// both HmiDisplayFolder entries, so a shorter prefix does not pick out one image.
        /// </summary>
        public const string HmiDisplay_Export16 = "/Pelnolia.Icons;component/HMI/Display/Display_Export_16.png";
        public const string HmiDisplay_Import16 = "/Pelnolia.Icons;component/HMI/Display/Display_Import_16.png";
        public const string HmiDisplay_Start16 = "/Pelnolia.Icons;component/HMI/Display/Display_Start_16.png";

        /// <summary>
        /// Rotation toolbar images for 0, 90, 180, 270 and 360. The angle comes before the size, so
        /// "HmiRotate" matches all five, while "HmiRotate90" matches only HmiRotate90_16.
        /// </summary>
        public const string HmiRotate0_16 = "/Pelnolia.Icons;component/HMI/Display/ToolBar/ToolBar_Rotate_0_16.png";
        public const string HmiRotate90_16 = "/Pelnolia.Icons;component/HMI/Display/ToolBar/ToolBar_Rotate_90_16.png";
        public const string HmiRotate180_16 = "/Pelnolia.Icons;component/HMI/Display/ToolBar/ToolBar_Rotate_180_16.png";
        public const string HmiRotate270_16 = "/Pelnolia.Icons;component/HMI/Display/ToolBar/ToolBar_Rotate_270_16.png";
        public const string HmiRotate360_16 = "/Pelnolia.Icons;component/HMI/Display/ToolBar/ToolBar_Rotate_360_16.png";

        /// <summary>
        /// HMI DisplayFolder
        /// </summary>
        public const string HmiDisplayFolder16 = "/Pelnolia.Icons;component/HMI/DisplayFolder/DisplayFolder_16.png";
        public const string HmiDisplayFolder48 = "/Pelnolia.Icons;component/HMI/DisplayFolder/DisplayFolder_48.png";

        /// <summary>
        /// HMI Project
        /// </summary>
        public const string HmiProject16 = "/Pelnolia.Icons;component/HMI/Project/Project_16.png";
        public const string HmiMoviconProject16 = "/Pelnolia.Icons;component/HMI/Project/Movicon_Project_16.png";

        /// <summary>
        /// The name carries no size, but the file name ends in _16.
        /// </summary>
        public const string PlcAnalyzer = "/Pelnolia.Icons;component/PlcAnalyzer/PlcAnalyzerTool_16.png";

        /// <summary>
        /// Suche nach einen statischen Wert
        /// </summary>
        /// <param name="name">z.B.: SERVER16</param>
        /// <returns>z.B.: SERVER16 -> /Pelnolia.ZaldaVan.VPGui;component/Images/Server16.png</returns>
        public static string FindConstantValue(string name)
        {
            // GetFields() with no arguments returns the type's public fields, and here every one
            // of them is a constant. It is called again on each lookup. The filter is a prefix
            // test with StartsWith(string), which compares by the current culture and is
            // case-sensitive: "SERVER" finds SERVER16, but "server16" finds nothing. If several
            // names share the prefix, the first one yielded wins, and reflection does not fix the
            // order of fields. A null name makes StartsWith throw ArgumentNullException.
            var field = typeof(VPStandardActionItemImages).GetFields().FirstOrDefault(f => f.Name.StartsWith(name));
            // default(FieldInfo) is null, so this tests whether FirstOrDefault found a field.
            if (field != default(System.Reflection.FieldInfo))
            {
                // GetRawConstantValue reads the literal stored for a const field. Every public
                // field here is a const string, so it yields the path and ToString returns that
                // text. Trace: "CodeUnitUDT48" matches only CodeUnitUDT48 and returns
                // /Pelnolia.Icons;component/S7Code/CodeUnitUDT_48.png.
                return field.GetRawConstantValue().ToString();
            }
            // Reached when no field name starts with the given text, e.g. "Server16", because the
            // match is case-sensitive. Callers receive string.Empty, not null, so a null check
            // will not detect a miss.
            return string.Empty;
        }
    }
}

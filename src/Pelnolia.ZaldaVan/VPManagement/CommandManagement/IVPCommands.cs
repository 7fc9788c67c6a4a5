#region Imports




using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    #region Definitions

	/// <summary>
    /// Gruppenidentifier für VirtualPlan commandos die in den
    /// UserInterface angezeigt werden
    /// </summary>
	
    [ComVisibleAttribute(false)]
    public enum VPCommandGroupIdentifier
    {
        /// <summary>
        /// FILE starts at 1 and the next members count up implicitly: VIEW is 2, LANGUAGE 3, up to
        /// EXTRA at 7.
        /// </summary>
        FILE = 1,
        VIEW,
        LANGUAGE,
        WINDOW,
        HELP,
        THEME,
        EXTRA,
        /// <summary>
        /// Explicit values restart the count: PROJECT 100, MODULE 101, HW_CONFIGUARTION 102,
        /// S7_PROJECT 103. No member has 104.
        /// </summary>
        MNEMONIC = 15,
        PROJECT = 100,
        MODULE,
        HW_CONFIGUARTION,
        S7_PROJECT,
        /// <summary>
        /// AG 105 is followed by S7_BLOCK 106, S7_NETWORK 107 and SIMULATION 108.
        /// </summary>
        AG = 105,
        S7_BLOCK,
        S7_NETWORK,
        SIMULATION,
        DISPLAY = 201
    }

    #endregion
}

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
    #region Definitions

	/// <summary>
    /// VirtualPlan identifier for system commands
    /// </summary>
	
    [ComVisibleAttribute(false)]
    public enum EZaldaVanCommandIdentifier
    {
        #region Commands                    

		/// <summary>
        /// Create a new project.
        /// </summary>
		New	   = -1000,
	 
        /// <summary>
        /// Open a existing project.
        /// </summary>
        Open   = -1001,
        
        /// <summary>
        /// Save the current project.
        /// </summary>
        Save   = -1002,
        
		/// <summary>
        /// Close the currently selected document or the whole main window, dependent on the main window state.
        /// </summary>
        Close  = -1003,

        /// <summary>
        /// Close the current project.
        /// </summary>
		CloseProject		= -1004,

        /// <summary>
        /// Delete a project from the file system.
        /// </summary>
		DeleteProject		= -1005,                                      

        /// <summary>
        /// Import a project.
        /// </summary>
		ImportProject		= -1006,      

        /// <summary>
        /// Save the current project by the given name.
        /// </summary>
		SaveAs				= -1007,

        /// <summary>
        /// Initiate a consistency check.
        /// </summary>
        ConsistencyCheck    = -1008,

        /// <summary>
        /// Export project.
        /// </summary>
        MultiExportProject = -1009,//File Menu

        /// <summary>
        /// Switch to the StartPage.
        /// </summary>
        StartPage			= -1010,

        /// <summary>
        /// Switch to the SolutionExplorer.
        /// </summary>
        ProjectSolution       = -1011,

        /// <summary>
        /// Switch to the Catalog.
        /// </summary>
		MainCatalog			= -1012,	

        /// <summary>
        /// Switch to the Outputwindow.
        /// </summary>
		OutputWindow		= -1013,

        /// <summary>
        /// No member uses -1015 or -1016, so values here are not contiguous.
        /// </summary>
        ProjectHistory      = -1014,

        /// <summary>
        /// Open the dialog an install a new GSD .gsd-File.
        /// </summary>
		InstallNewGsdFile	= -1017,

        /// <summary>
        /// Open the dialog an install a new ESI .xml-File.
        /// </summary>
		InstallNewEsiFile	= -1018,

        /// <summary>
        /// Open the dialog an install a new GSDML .xml-File.
        /// </summary>
        InstallNewGsdmlFile = -1019,

        /// <summary>
        /// Install a new S7 library.
        /// </summary>
        InstallNewS7Library = -100010,

        /// <summary>
        /// Values resume at -1020 after -1019; the library value above lies outside this -10xx run.
        /// </summary>
        StartPlcSimulation	= -1020,

        StopPlcSimulation   = -1021,

        PlcSimulationSettings = -1022,

        /// <summary>
        /// No member uses -1023 or -1024.
        /// </summary>
        ThemeItem           = -1025,

        // Help menu items

        Help                = -1080,

        About               = -1081,

        Settings            = -1085,

        /// <summary>
        /// From here the values move to -1100 and step irregularly, up to -1120.
        /// </summary>
        ShowSymbolCache     = -1100,

        // Debug tools
        ShowDebugFUP        = -1101,

        ShowSCLCompileDebuger = -1102,

        ShowObjectGraphDebugger = -1103,

        ShowDebugEventCache = -1110,

        ShowEditEhernetDevices = -1120,

       
		#endregion

        #region Hidden commands

        /// <summary>
        /// Show error messages.
        /// </summary>
		HiddenCommandShowError					= -10000,

        /// <summary>
        /// Let the user switch in s7/HW/IEC mode
        /// </summary>
        HiddenCommandShowUserRequest            = -10001,	//=>UserData

        /// <summary>
        /// Let the user switch in cpu mode
        /// </summary>
        HiddenCommandShowUserDefined            = -10002,	//=>UserData

        /// <summary>
        /// Let the user show a login portal to change user
        /// </summary>
        HiddenCommandShowLoginDialog            = -10003,

        /// <summary>
        /// Rename a node of the project tree
        /// </summary>
        HiddenCommandProjectTreeNodeRename      = -11000,

        #endregion

    }

    #endregion
}

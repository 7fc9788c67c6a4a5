using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Bestimmt den Typ der Aktion.
    /// </summary>
    [ComVisible(false)]
    public enum EVPActionTypes : uint
    {
        /// <summary>
        /// Kontext im Editor öffen       
        /// </summary>
        OpenContext,

        /// <summary>
        /// Baustein-Kopfdaten bearbeiten        
        /// </summary>
        HeaderConfiguration,

        /// <summary>
        /// Schnittstelle bearbeiten       
        /// </summary>
        InterfaceRelation,

        /// <summary>
        /// Schnittstelle von anderem Baustein aktualisieren       
        /// </summary>
        InterfaceTimestamp,

        /// <summary>
        /// Variable bearbeiten       
        /// </summary>
        VariableRelation,

        /// <summary>
        /// Variablendeklaration bearbeiten       
        /// </summary>
        VariableBlockReferenceRelation,

        /// <summary>
        /// Baustein kompilieren       
        /// </summary>
        CompileRequirement,

        /// <summary>
        /// Zu Anweisungszeile in einem Netzwerk navigieren       
        /// </summary>
        JumpToContextNetworkCodeLine,

        /// <summary>
        /// Code-Einheit erstellen       
        /// </summary>
        CreateCodeUnit,

        /// <summary>
        /// Schnittstelle des aufrufenden Bausteins manuell reparieren       
        /// </summary>
        ManualSyncCallParametersInCallingBlock,

        /// <summary>
        /// Schnittstelle des aufrufenden Bausteins automatisch reparieren       
        /// </summary>
        AutomaticSyncCallParametersInCallingBlock,

        /// <summary>
        /// Schnittstelle des aufrufenden Bausteins reparieren in ERROR-Zustand.       
        /// </summary>
        ManualFunctionCallParameterErrorInCallingBlock,

        /// <summary>
        /// Keine Aktion.
        /// </summary>
        None = uint.MaxValue,
                
        /// <summary>
        /// Erste freie benutzerdefinierte Aktion.
        /// </summary>
        UserAction1 = 0x100,

        /// <summary>
        /// Zweite freie benutzerdefinierte Aktion.
        /// </summary>
        UserAction2,

        /// <summary>
        /// Dritte freie benutzerdefinierte Aktion.
        /// </summary>
        UserAction3,

        /// <summary>
        /// Vierte freie benutzerdefinierte Aktion.
        /// </summary>
        UserAction4,

        /// <summary>
        /// Fünfte freie benutzerdefinierte Aktion.
        /// </summary>
        UserAction5,

        /// <summary>
        /// Sechste freie benutzerdefinierte Aktion.
        /// </summary>
        UserAction6,

        /// <summary>
        /// siebte freie benutzerdefinierte Aktion.
        /// </summary>
        UserAction7,

        /// <summary>
        /// Achte freie benutzerdefinierte Aktion.
        /// </summary>
        UserAction8,

        /// <summary>
        /// Neunte freie benutzerdefinierte Aktion.
        /// </summary>
        UserAction9,

        /// <summary>
        /// 10. freie benutzerdefinierte Aktion.
        /// </summary>
        UserAction10,

        /// <summary>
        /// Start für eine dynmamisch Aktion.
        /// </summary>
        DynamicUserActionStart=ushort.MaxValue
    }
}

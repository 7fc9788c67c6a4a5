namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Message ids sent through the item tree (IVPMessages.SendMessageToAllSubItems).
    /// The receivers test the numbers: 1 refreshes the name, 2 marks the item as added.
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum EVPMessages : uint
    {
        ProjectIsSaved = 1,
        ProjectItemNewCreated = 2,
        ProjectItemInitFinished = 3,
    }
}

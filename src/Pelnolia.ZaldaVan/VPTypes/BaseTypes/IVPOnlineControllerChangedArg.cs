/*
 * Argument for online controller changes: a response status and untyped Data that receivers must
 * cast.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes {
    [ComVisible(false)]
public interface IVPOnlineControllerChangedArg {
	#region Properties
	EVPComStatus ResponseStatus { get; }
	object Data { get; }
	#endregion
}
}

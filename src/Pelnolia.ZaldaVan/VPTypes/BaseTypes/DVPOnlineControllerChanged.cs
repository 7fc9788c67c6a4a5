/*
 * Handler signature passing the sender and an IVPOnlineControllerChangedArg named state.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes {
    [ComVisible(false)]
public delegate void DVPOnlineControllerChanged(object sender, IVPOnlineControllerChangedArg state);
}

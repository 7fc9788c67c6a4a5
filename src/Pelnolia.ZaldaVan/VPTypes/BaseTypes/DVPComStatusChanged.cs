/*
 * Handler signature for a communication status change, passing the sender and an EVPComStatus.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes {
    [ComVisible(false)]
public delegate void DVPComStatusChanged(object sender, EVPComStatus state);
}

/*
 * Contract for device identity and IPv4 settings held as plain read-write strings. With no access
 * modifier the interface is internal to its assembly, and it enforces no format on MAC, address,
 * mask or gateway.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using System;

    using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;

    interface IVPDeviceInfo
    {
        string Type
        {
            get;
            set;
        }

        string Description
        {
            get;
            set;
        }

        string Mac
        {
            get;
            set;
        }

        string IpV4
        {
            get;
            set;
        }

        string SubNetMask
        {
            get;
            set;
        }

        string GateWay
        {
            get;
            set;
        }
    }
}

/*
 * Contract describing one network adapter: descriptive text, hardware and broadcast MAC, subnet
 * mask, an ordering number, and both a current IPv4 and IPv6 address and lists of addresses, every
 * member read-write.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public interface IVPNetworkAdapter
    {        
        string BroadcastMac
        {
            get;set;
        }

        string Description
        {
            get;set;
        }

        string ActualIpV4Address
        {
            get;set;
        }

       string ActualIpV6Address
        {
            get;set;
        }

        string SubnetMask
        {
            get;set;
        }

        string MacAddress
        {
            get;set;
        }

        short OrderId
        {
            get;set;
        }

        /// <summary>
        /// The lists can be replaced as whole objects, and nothing here requires the current
        /// addresses to appear in them.
        /// </summary>
        List<string> IpV4Addresses
        {
            get;set;
        }

        List<string> IpV6Addresses
        { get; set; }

    }
 }

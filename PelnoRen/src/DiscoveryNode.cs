/*
 * Carries the addressing data kept for one discovered node. The default constructor gives each
 * node its own new vDataIP4, and the IpAddressInfo setter swaps in the caller's object. The class
 * does not implement IDisposable, so it never disposes the vDataIP4 it holds.
 */
using System;

namespace PelnoRen
{
    /// <summary>
    /// Holds the IP address, network number and MAC address of a discovered node.
    /// </summary>
    public class DiscoveryNode
    {
        private vDataIP4 _IpAddress;
        private UInt16 _networkNumber;
        /// <summary>
        /// Only one byte is kept here.
        /// </summary>
        private byte _macAddress;
        public DiscoveryNode()
        {
            _IpAddress = new vDataIP4();
            _networkNumber =0 ;
            _macAddress = 0;
        }
        public vDataIP4 IpAddressInfo
        {
            get
            {
                return _IpAddress;
            }
            // Stores the reference itself, so the node and the caller share one vDataIP4, and
            // disposing either frees it for both.
            set
            {
                _IpAddress = value;
            }
        }
        public UInt16 NetworkNumber
        {
            get
            {
                return _networkNumber;
            }
            set
            {
                _networkNumber = value;
            }
        }
        public byte MacAddress
        {
            get
            {
                return _macAddress;
            }
            set
            {
                _macAddress = value;
            }
        }
    }
}

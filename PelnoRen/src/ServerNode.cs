/*
 * Keeps four address parts as 16-bit values; each int is cast, so 70000 becomes 4464.
 */
using System;

namespace PelnoRen
{
    public  class ServerNode
    {
        public UInt16[] addr;
        public ServerNode(int ip1, int ip2, int ip3, int ip4)
        {
            addr = new UInt16[4];
            addr[0] = (UInt16)ip1;
            addr[1] = (UInt16)ip2;
            addr[2] = (UInt16)ip3;
            addr[3] = (UInt16)ip4;
        }
    }
}

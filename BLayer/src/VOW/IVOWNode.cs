/*
 * Contract for a tree node: owning manager, identity, display strings, free Tag, typed data,
 * self-deletion, and cloning.
 */
using System;

namespace BLayer.VOW
{
    public interface IVOWNode<T> : ICloneable where T: IVOWNodeData
    {
        IVOWMgr VOWMgr { get; set; }
        Guid    NodeID { get; set; }
        string  NodeName { get; set;  }
        string  NodeCaption { get; set;  }
        object  Tag { get; set; }
        T       Data { get; set; }
        void    DeleteFromVOW();
    }
}

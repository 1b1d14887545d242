using System;
using System.Collections.Generic;

namespace BLayer.VOW
{
    /// <summary>
    /// List of child nodes. Add is guarded by the list's lock and raises OnItemAddedEvent, through
    /// which the owning node sets the child's parent link. XmlSerializer fills the list through
    /// Add too, so a loaded tree gets its parent links the same way.
    /// </summary>
    public class CSynchronizedList<T> : List<T>
    {
        private object m_lock = new object();

        public event EventHandler<ItemAddedEventArgs<T>> OnItemAddedEvent;

        public CSynchronizedList()
        {
        }

        public new void Add(T item)
        {
            lock (m_lock)
            {
                base.Add(item);
            }
            EventHandler<ItemAddedEventArgs<T>> handler = OnItemAddedEvent;
            if (handler != null)
            {
                handler(this, new ItemAddedEventArgs<T>(item));
            }
        }

        /// <summary>
        /// Copies the list, cloning every item that can be cloned. The copy has no OnItemAddedEvent
        /// handler, so its items keep no parent link.
        /// </summary>
        public object Clone()
        {
            CSynchronizedList<T> copy = new CSynchronizedList<T>();
            lock (m_lock)
            {
                foreach (T item in this)
                {
                    ICloneable cloneable = item as ICloneable;
                    copy.Add(cloneable != null ? (T)cloneable.Clone() : item);
                }
            }
            return copy;
        }
    }

    public class ItemAddedEventArgs<T> : EventArgs
    {
        public ItemAddedEventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }
    }

    public class VisitNodeEventHandlerArgs<T> : EventArgs
    {
        public VisitNodeEventHandlerArgs(T node, ReasonVOWNodeVisitEnum reason)
        {
            Node = node;
            ReasonForVisitingNode = reason;
        }

        public T Node { get; private set; }
        public ReasonVOWNodeVisitEnum ReasonForVisitingNode { get; private set; }
    }
}

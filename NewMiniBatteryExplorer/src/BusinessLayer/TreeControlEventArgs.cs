/*
 * Event argument types for a tree control: one carries a selected node of type T, the other a node
 * plus the chosen context menu option of type G. Values come in through the constructors and stay
 * writable through the properties afterwards.
 */
using System;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    public class CTreeControlNodeSelectedEventArgs<T> : EventArgs
    {
        private T m_treeNode;

        public CTreeControlNodeSelectedEventArgs(T treeNode)
        {
            m_treeNode = treeNode;
        }

        public T TreeNode
        {
            get { return m_treeNode; }
            set { m_treeNode = value; }
        }
    }

    /// <summary>
    /// T and G are unconstrained, so either may be a value type, or a reference type that was
    /// passed as null.
    /// </summary>
    public class CTreeControlContextMenuSelectedEventArgs<T,G> : EventArgs
    {
        private T m_treeNode;
        private G m_contextMenuOption;

        public CTreeControlContextMenuSelectedEventArgs(T treeNode , G contextMenuOption )
        {
            m_treeNode = treeNode;
            m_contextMenuOption = contextMenuOption;
        }

        public T TreeNode
        {
            get { return m_treeNode; }
            set { m_treeNode = value; }
        }
        public G ContextMenuOption
        {
            get { return m_contextMenuOption; }
            set { m_contextMenuOption = value; }
        }
    }
}

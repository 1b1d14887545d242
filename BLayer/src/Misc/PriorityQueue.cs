using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace BLayer.Misc
{
    /// <summary>
    /// A key-and-payload pair stored in the heap. A larger key means higher priority.
    /// </summary>
    public class HeapNode<T>
    {
        private int m_key;
        private T m_value;

        public HeapNode()
        {
            m_key = 0;
            m_value = default(T);
        }

        public HeapNode(int key, T value)
        {
            m_key = key;
            m_value = value;
        }

        public int Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public T Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
    
    /// <summary>
    /// A binary max-heap stored in a list whose slot 0 is a placeholder. The real items occupy
    /// indices 1..Count-1, so a parent is i/2 and the children are 2i and 2i+1. Every public member
    /// takes m_rwLock.
    /// </summary>
    public class CPriorityQueue<T>
    {

        private List<HeapNode<T>> m_items;
        private object m_rwLock;

        public CPriorityQueue()
        {
            m_rwLock = new object();
            m_items = new List<HeapNode<T>>();
            // The placeholder keeps the index arithmetic 1-based. The size is always the list
            // count minus 1.
            HeapNode<T> item0 = new HeapNode<T>();
            m_items.Add(item0);
        }
        
        #region operations in heap tree

        /// <summary>
        /// Return the root of heap tree;
        /// </summary>
        /// <returns></returns>
        private HeapNode<T> Root()
        {
            HeapNode<T> node = null;
            // A count of 1 means only the placeholder is present, so an empty heap returns null.
            if (m_items.Count > 1)
            {
                node = m_items[1];
            }
            return node;
        }

        /// <summary>
        /// Return the parent index of node i
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private int Parent(int i)
        {
            // Integer division: the nodes at 6 and 7 both have parent 3. Index 1 maps to 0, the
            // placeholder, which is why the loops stop at i > 1.
            int p = i / 2;
            return p;
        }

        /// <summary>
        /// Return the left node index of current node i
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private int Left(int i)
        {
            int l = 2 * i;
            return l;
        }

        /// <summary>
        /// return the  right node of current node i
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private int Right(int i)
        {
            int r = 2 * i + 1;
            return r;
        }

        /// <summary>
        /// Exchange 2 items of the list items
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        private void ExchangeItems(int i, int j)
        {
            HeapNode<T> node;
            node = m_items[i];
            m_items[i] = m_items[j];
            m_items[j] = node;
        }

        /// <summary>
        /// Juct nodes in a max heap tree
        /// </summary>
        /// <param name="i"></param>
        private void MaxHeapify(int i)
        {
            int left = Left(i);
            int right = Right(i);
            // This is the index of the last real item, because slot 0 is not part of the heap.
            int count = m_items.Count - 1;
            int maxIndex;
            if ((left <= count) &&          //in the range of the heap
                (m_items[left].Key > m_items[i].Key))
            {
                maxIndex = left;
            }
            else
            {
                maxIndex = i;
            }

            if ((right <= count) &&         //in the range of the heap
                (m_items[right].Key > m_items[maxIndex].Key))
            {
                maxIndex = right;
            }

            // The recursion continues only while a child outranks the node. Its depth is bounded
            // by the tree height, roughly log2 of the size.
            if (maxIndex != i)
            {
                ExchangeItems(i, maxIndex);
                MaxHeapify(maxIndex);
            }
        }

        /// <summary>
        /// Turn the list items into a max heap tree
        /// </summary>
        private void BuildMaxHeap()
        {
            int count = m_items.Count - 1;
            for (int i = (int)Math.Floor((1.0 * count) / 2); i <= 1; i--)
            {
                MaxHeapify(i);
            }
        }

        /// <summary>
        /// Increase the key if node i to key
        /// </summary>
        /// <param name="i"></param>
        private void HeapIncreaseKey(int i, int key)
        {
            // Keys may only rise here, because moving a node toward the root is the only direction
            // this loop restores.
            if (key < m_items[i].Key)
            {
                Debug.WriteLine("New key is smaller than current");
                return;
            }
            m_items[i].Key = key;
            // Sift up: the node swaps with its parent while the parent's key is smaller, so equal
            // keys do not move.
            while ((i > 1) && (m_items[Parent(i)].Key < m_items[i].Key))
            {
                ExchangeItems(i, Parent(i));
                i = Parent(i);
            }
        }
        #endregion

        #region supported operations of CPrioprityQueue

        //operation - Insert the node into a CPriprityQueue
        public void Insert(HeapNode<T> node)
        {
            lock (m_rwLock)
            {
                int key = node.Key;
                // The node enters with the lowest possible key. Raising it to the real key can
                // then never be refused by HeapIncreaseKey, and it sifts to the right place. The
                // caller's node object is stored and later mutated, not copied.
                node.Key = Int32.MinValue;
                m_items.Add(node);
                HeapIncreaseKey(m_items.Count - 1, key);
            }
        }

        //return the maxium in the CPriorityQueue without removing it
        public HeapNode<T> Max()
        {
            HeapNode<T> node = null;
            lock (m_rwLock)
            {
                node = this.Root();
            }
            return node;
        }

        // remove  the maxium in the CPriorityQueue and return it
        public HeapNode<T> ExtractMax()
        {
            HeapNode<T> node = null;
            lock (m_rwLock)
            {
                // Max takes the same lock again. Monitor locks are re-entrant on the same thread,
                // so this does not block.
                node = this.Max();
                if (null == node)
                {
                    Debug.WriteLine("heap is empty");
                    return null;
                }

                // The last item replaces the root and is then sifted down. With a single item it
                // overwrites itself, is removed, and MaxHeapify finds nothing to compare.
                m_items[1] = m_items[m_items.Count - 1];
                m_items.RemoveAt(m_items.Count - 1);

                this.MaxHeapify(1);
            }
            return node;
        }

        //Empty the Queue by setting it root!
        public void ClearAll()
        {
            lock (m_rwLock)
            {
                // The placeholder in slot 0 is kept so the index arithmetic still holds after
                // clearing.
                HeapNode<T> root = m_items[0];
                m_items.Clear();
                m_items.Add(root);
            }
        }

        //return the count/size of the CPriorityQueue
        public int Size
        {
            get
            {
                int count = 0;
                lock (m_rwLock)
                {
                    // The count excludes the placeholder, so an empty queue reports 0.
                    count = m_items.Count - 1;
                }
                return count;
            }
        }

        //return true or false to indicat the node is exsited
        public bool Exists(T value)
        {
            bool result = false;
            lock (m_rwLock)
            {
                HeapNode<T> node = this.FindNode(value);
                result = (null != node);
            }

            return result;
        }

        //return the node if find it
        public HeapNode<T> FindNode(T value)
        {
            HeapNode<T> node = null;
            lock (m_rwLock)
            {
                // A linear scan from 1 skips the placeholder and returns the first match in array
                // order, not the highest key. A null Value throws on Equals.
                for (int i = 1; i < m_items.Count; i++)
                {
                    if (m_items[i].Value.Equals(value))
                    {
                        node = m_items[i];
                        break;
                    }
                }
            }
            return node;
        }

        //Change the key of a node while return the count of the node found
        public int IncreaseKey(T value, int n_newKey)
        {
            int count = 0;
            lock (m_rwLock)
            {
                // Every node with an equal Value is raised. A new key below a node's current key
                // is refused for that node but still counted.
                for (int i = 1; i < m_items.Count; i++)
                {
                    if (m_items[i].Value.Equals(value))
                    {
                        HeapNode<T> node = m_items[i];
                        // A successful raise swaps the node toward the root. Index i then holds a
                        // different node, which the scan continues from.
                        this.HeapIncreaseKey(i,n_newKey);
                        count++;
                    }
                }
            }
            return count;
        }

        #endregion
    }
}

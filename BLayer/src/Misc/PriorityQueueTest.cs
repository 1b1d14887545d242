using System;
using System.Linq;

namespace BLayer.Misc
{
    using System.Diagnostics;

    /// <summary>
    /// Self-test for CPriorityQueue using Debug.Assert, so the checks only run in builds where
    /// DEBUG is defined.
    /// </summary>
    public class PriorityQueueTest
    {
        internal enum Enum_BatchItem
        {
            enNone = 0,
            enJaime,
            enDonis,
            enPat,
            enLabiendo,
            enDavid,
            enWeyman,
            enPeter,
            enDrozd,
        }

        /// <summary>
        /// Shared by the insert and extract tests; each clears it first, so they do not depend on
        /// order.
        /// </summary>
        private CPriorityQueue<Object> m_q;

        public PriorityQueueTest()
        {
            m_q = new CPriorityQueue<Object>();
        }

        /// <summary>
        /// The later tests build their own queues, so only the first two use the shared one.
        /// </summary>
        public void DoTests()
        {
            DoTest01_Insert();
            DoTest02_Extract();
            DoTest03_IncreasePriority();
            DoTest04_Find();
            DoTest05_FindAndIncreasePriority();
        }

        private void DoTest01_Insert()
        {
            Debug.WriteLine("Entering DoTest01_Insert...");

            HeapNode<Object> node;
            // Clearing first keeps this test independent of anything left in the shared queue.
            m_q.ClearAll();

            // On an empty queue, ExtractMax and Max both return null and throw nothing.
            node = m_q.ExtractMax();
            Debug.Assert(null == node, "q should be empty, node null");

            node = m_q.Max();
            Debug.Assert(null == node, "q should be empty, node null");

            // testing the q when there are no nodes in it.

            // add 1st node
            m_q.Insert(new HeapNode<Object>(1, "one"));
            Debug.Assert(m_q.Size == 1, "count is wrong");
            node = m_q.Max();
            Debug.Assert(node.Key == 1, "max is wrong");

            // add 2nd node, it is the new max, testing
            //      that "append" is used on an array list.
            m_q.Insert(new HeapNode<Object>(2, "two"));
            Debug.Assert(m_q.Size == 2, "count is wrong");
            node = m_q.Max();
            Debug.Assert(node.Key == 2, "max is wrong");

            // add 3rd node, it is the new max, forcing a reheap
            m_q.Insert(new HeapNode<Object>(3, "three"));
            Debug.Assert(m_q.Size == 3, "count is wrong");
            node = m_q.Max();
            Debug.Assert(node.Key == 3, "max is wrong");

            // add 4th node, it is the new max, forcing a reheap
            m_q.Insert(new HeapNode<Object>(10, "ten"));
            Debug.Assert(m_q.Size == 4, "count is wrong");
            node = m_q.Max();
            Debug.Assert(node.Key == 10, "max is wrong");

            // add 5th node, it is not the new max, nothing changes
            m_q.Insert(new HeapNode<Object>(5, "five"));
            Debug.Assert(m_q.Size == 5, "count is wrong");
            node = m_q.Max();
            Debug.Assert(node.Key == 10, "max is wrong");

            // add 6th node, it has same value as node 4
            m_q.Insert(new HeapNode<Object>(10, "ten_2"));
            Debug.Assert(m_q.Size == 6, "count is wrong");
            node = m_q.Max();
            Debug.Assert(node.Key == 10, "max is wrong");
            
            Debug.WriteLine("...Ending DoTest01_Insert");
        }

        private void DoTest02_Extract()
        {
            Debug.WriteLine("Entering DoTest02_Extract...");
            HeapNode<Object> node;

            // Resets whatever DoTest01 left behind.
            m_q.ClearAll();

            // extract a node from an empty q
            node = m_q.ExtractMax();
            Debug.Assert(null == node, "q should be empty, node null");
            
            // add 6 nodes
            m_q.Insert(new HeapNode<Object>(1, "one"));
            m_q.Insert(new HeapNode<Object>(2, "two"));
            m_q.Insert(new HeapNode<Object>(3, "three"));
            m_q.Insert(new HeapNode<Object>(4, "four"));
            m_q.Insert(new HeapNode<Object>(5, "five"));
            m_q.Insert(new HeapNode<Object>(6, "six"));

            // extract them all in order, testing that the heap
            // remains a heap after each extraction
            node = m_q.ExtractMax();
            Debug.Assert(node.Key == 6, "max is wrong");
            node = m_q.ExtractMax();
            Debug.Assert(node.Key == 5, "max is wrong");
            node = m_q.ExtractMax();
            Debug.Assert(node.Key == 4, "max is wrong");
            node = m_q.ExtractMax();
            Debug.Assert(node.Key == 3, "max is wrong");
            node = m_q.ExtractMax();
            Debug.Assert(node.Key == 2, "max is wrong");
            node = m_q.ExtractMax();
            Debug.Assert(node.Key == 1, "max is wrong");
            Debug.Assert(m_q.Size == 0, "count is wrong");

            // q is back to being empty

            // add another set of nodes, including a repeated key, and check that
            // they come back in the order added.
            m_q.Insert(new HeapNode<Object>(5, "five"));
            m_q.Insert(new HeapNode<Object>(20, "twenty"));
            m_q.Insert(new HeapNode<Object>(1, "one"));
            m_q.Insert(new HeapNode<Object>(10, "ten"));
            m_q.Insert(new HeapNode<Object>(20, "twenty_2"));
            m_q.Insert(new HeapNode<Object>(0, "zero"));

            node = m_q.ExtractMax();
            Debug.Assert(node.Key == 20, "max is wrong");
            Debug.Assert( node.Value.ToString() == "twenty", "content is wrong" );
            node = m_q.ExtractMax();
            Debug.Assert(node.Key == 20, "max is wrong");
            Debug.Assert(node.Value.ToString() == "twenty_2", "content is wrong"); 

            // add another node and check that you get it back correctly
            m_q.Insert(new HeapNode<Object>(15, "fifteen"));
            node = m_q.Max();
            Debug.Assert( node.Key == 15, "max is wrong" );
            Debug.Assert( m_q.Size == 5, "count is wrong" );

            Debug.WriteLine("...Ending DoTest02_Extract");
        }

        /// <summary>
        /// Public, unlike the other tests, so it can be called on its own.
        /// </summary>
        public void DoTest03_IncreasePriority()
        {
            Debug.WriteLine("Entering DoTest02_IncreasePriority...");
            // A fresh queue, so this test does not depend on the shared one.
            CPriorityQueue<String> q = new CPriorityQueue<string>();
            HeapNode<String> node;

            q.Insert(new HeapNode<String>(5, "five"));
            q.Insert(new HeapNode<String>(20, "twenty"));
            q.Insert(new HeapNode<String>(1, "one"));
            q.Insert(new HeapNode<String>(10, "ten"));
            q.Insert(new HeapNode<String>(20, "twenty_2"));
            q.Insert(new HeapNode<String>(0, "zero"));

            // element at the very end of a sorted heap array
            q.IncreaseKey("zero", 25);
            node = q.Max();
            Debug.Assert( node.Key == 25, "max is wrong" );

            // increase key to same value
            q.IncreaseKey("zero", 25);
            node = q.Max();
            Debug.Assert(node.Key == 25, "max is wrong");

            // element in beginning or middle of array
            q.IncreaseKey("one", 30);
            node = q.Max();
            Debug.Assert(node.Key == 30, "max is wrong");

            // decreasing the priority of an item
            q.IncreaseKey("ten", 15);
            node = q.Max();
            Debug.Assert(node.Key == 30, "max is wrong");

            // Expected order after the changes: 30, 25, 20, 20, 15, 5; a seventh extract returns
            // null.
            node = q.ExtractMax();
            Debug.Assert(node.Key == 30, "max is wrong");
            node = q.ExtractMax();
            Debug.Assert(node.Key == 25, "max is wrong");
            node = q.ExtractMax();
            Debug.Assert(node.Key == 20, "max is wrong");
            node = q.ExtractMax();
            Debug.Assert(node.Key == 20, "max is wrong");
            node = q.ExtractMax();
            Debug.Assert(node.Key == 15, "max is wrong");
            node = q.ExtractMax();
            Debug.Assert(node.Key == 5, "max is wrong");
            node = q.ExtractMax();
            Debug.Assert(null == node, "there should be no more nodes");
            

            Debug.WriteLine("...Ending DoTest02_IncreasePriority");
        }

        private void DoTest04_Find()
        {
            Debug.WriteLine("Entering DoTest04_Find...");
            CPriorityQueue<String> q = new CPriorityQueue<String>();

            q.Insert(new HeapNode<String>(5, "five"));
            q.Insert(new HeapNode<String>(20, "twenty"));
            q.Insert(new HeapNode<String>(1, "one"));
            q.Insert(new HeapNode<String>(10, "ten"));
            q.Insert(new HeapNode<String>(20, "twenty_2"));
            q.Insert(new HeapNode<String>(0, "zero"));

            HeapNode<String> node;
            // A value not in the queue gives null, not an exception.
            node = q.FindNode("not");
            Debug.Assert(node == null, "found, should be null");
            node = q.FindNode("five");
            Debug.Assert(node.Key == 5, "not found");
            node = q.FindNode("zero");
            Debug.Assert(node.Key == 0, "not found");
            node = q.FindNode("ten");
            Debug.Assert(node.Key == 10, "not found");
            node = q.FindNode("one");
            Debug.Assert(node.Key == 1, "not found");
            node = q.FindNode("twenty");
            Debug.Assert(node.Key == 20, "not found");
            // With equal keys, each node is still found by its own value.
            node = q.FindNode("twenty_2");
            Debug.Assert(node.Key == 20, "not found");
 
            Debug.WriteLine("...Ending DoTest04_Find");
        }

        private void DoTest05_FindAndIncreasePriority()
        {
            Debug.WriteLine("Entering DoTest05_FindTAndIncreasePriority...");
            // Checks the queue with an enum value type, where lookup relies on value equality, not
            // reference equality.
            CPriorityQueue<Enum_BatchItem> q = new CPriorityQueue<Enum_BatchItem>();

            q.Insert(new HeapNode<Enum_BatchItem>(10, Enum_BatchItem.enJaime));
            q.Insert(new HeapNode<Enum_BatchItem>(9, Enum_BatchItem.enDonis));

            // Add a new item, increase its priority and check that we're getting the right
            // at the top of the queue
            HeapNode<Enum_BatchItem> node;
            node = q.FindNode(Enum_BatchItem.enDonis);
            // Raising 9 to 14 puts it above the 10 already at the top.
            q.IncreaseKey(node.Value, 14);
            node = null;
            node = q.Max();
            Debug.Assert(node.Value == Enum_BatchItem.enDonis, "wrong node");

            Debug.WriteLine("...Ending DoTest05_FindTAndIncreasePriority");
        }
    }
}

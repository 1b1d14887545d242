/*
 * Keeps a list of objects in a growable object array plus a count. Each change to the contents
 * increments a version number, which enumerators check. The IList members go through the protected
 * List* methods, which check IsReadOnly and IsFixedSize. Those call the Internal* methods, which
 * validate the value, run a cancelable before-hook, change the array and then run an after-hook.
 * Inserts and sets are rolled back if their after-hook throws. The Array* methods change the
 * storage directly, with no validation, hooks or read-only checks. Derived classes customise
 * behaviour by overriding the virtual On* hooks and the two size/read-only properties.
 */
using System;
using System.Collections;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Collections
{
    [System.ComponentModel.ListBindable(false)]
    public abstract class ListBase : IList
    {
        /// <summary>
        /// Walks the list by index. It snapshots the list's version at creation, so any change to
        /// the list after that makes the next MoveNext throw.
        /// </summary>
        private class Enumerator : IEnumerator
        {
#region Private Members

            private ListBase m_listBase;
            private int      m_currentIndex;
            private int      m_version;

#endregion

#region Constructors / Destructors

            internal Enumerator(ListBase list)
            {
                m_listBase    = list;
                m_currentIndex = -1;
                m_version      = list.m_version;
            }

#endregion

#region IEnumerator Members

            public object Current
            {
                get
                {
                    // Reads through ListGetItem, so reading Current before the first MoveNext
                    // (index -1) or after the end (index == Count) fails its range check.
                    return m_listBase.ListGetItem(m_currentIndex);
                }
            }

            public bool MoveNext()
            {
                // The version only changes on content mutations, so growing capacity alone does
                // not break an enumeration in progress.
                if (m_version != m_listBase.m_version)
                    throw new InvalidOperationException("Collection was modified; enumeration operation may not execute.");

                ++m_currentIndex;

                if (m_currentIndex < m_listBase.m_count)
                    return true;

                // Pins the index at Count, so calling MoveNext again after the end keeps returning
                // false instead of walking further.
                m_currentIndex = m_listBase.m_count;
                return false;
            }

            public void Reset()
            {
                m_currentIndex = -1;
            }

#endregion
        }

        /// <summary>
        /// Used only when growing from an empty array; otherwise capacity doubles.
        /// </summary>
        private const Int32 DefaultCapacity = 16;
        private object[]    m_array         = null;
        /// <summary>
        /// Only the first m_count slots are items; slots from m_count up to m_array.Length are
        /// spare capacity and are set to null when items are removed.
        /// </summary>
        private Int32       m_count         = 0;
        /// <summary>
        /// Excluded from serialization; incremented by each content change so live enumerators can
        /// detect modification.
        /// </summary>
        [NonSerialized]
        private Int32       m_version       = 0;

#region IList Members

        /// <summary>
        /// The explicit IList members only forward to the protected List* methods, so derived
        /// classes can publish strongly typed versions under the plain names.
        /// </summary>
        void IList.RemoveAt(Int32 index)
        {
            ListRemoveAt(index);
        }

        void IList.Insert(Int32 index, object value)
        {
            ListInsert(index, value);
        }

        void IList.Remove(object value)
        {
            ListRemove(value);
        }

        bool IList.Contains(Object value)
        {
            return ListContains(value);
        }

        void IList.Clear()
        {
            ListClear();
        }

        Int32 IList.IndexOf(object value)
        {
            return ListIndexOf(value);
        }

        Int32 IList.Add(object value)
        {
            return ListAdd(value);
        }

        object IList.this[Int32 index]
        {
            get
            {
                return ListGetItem(index);
            }
            set
            {
                ListSetItem(index, value);
            }
        }

#endregion

#region Protected IList Equivalent Members

        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removal, insertion, clear and add are refused for both read-only and fixed-size lists;
        /// only ListSetItem lets a fixed-size list change.
        /// </summary>
        protected void ListRemoveAt(Int32 index)
        {
            if (this.IsReadOnly || this.IsFixedSize)
                throw new NotSupportedException("Cannot remove an item from a ReadOnly or FixedSize list.");

            InternalRemoveAt(index);
        }

        protected void ListInsert(Int32 index, Object value)
        {
            if (this.IsReadOnly || this.IsFixedSize)
                throw new NotSupportedException("Cannot insert an item in a ReadOnly or FixedSize list.");

            InternalInsert(index, value);
        }

        protected void ListRemove(Object value)
        {
            if (this.IsReadOnly || this.IsFixedSize)
                throw new NotSupportedException("Cannot remove an item from a ReadOnly or FixedSize list.");

            InternalRemove(value);
        }

        // List.Contains can be implemented as is
        protected bool ListContains(Object value)
        {
            // The search stops at m_count so spare capacity slots are never matched; Array.IndexOf
            // compares with Equals.
            return (Array.IndexOf(m_array, value, 0, m_count) != -1);
        }

        protected void ListClear()
        {
            if (this.IsReadOnly || this.IsFixedSize)
                throw new NotSupportedException("Cannot clear a ReadOnly or FixedSize list.");

            InternalClear();
        }

        // List.IndexOf can be implemented as is
        protected Int32 ListIndexOf(Object value)
        {
            return Array.IndexOf(m_array, value, 0, m_count);
        }

        protected Int32 ListAdd(Object value)
        {
            if (this.IsReadOnly || this.IsFixedSize)
                throw new NotSupportedException("Cannot add an item to a ReadOnly or FixedSize list.");

            return InternalAdd(value);
        }

        protected Object ListGetItem(Int32 index)
        {
            // null values can exist here
            if (index < 0 || index >= m_count)
                ThrowException.ThrowArgumentOutOfRangeException("index", index, "The index must be greater than or equal to 0 and less than Count.");

            return m_array[index];
        }

        protected void ListSetItem(Int32 index, Object value)
        {
            // Only IsReadOnly is checked, so fixed-size lists can still replace items in place.
            if (this.IsReadOnly)
                throw new NotSupportedException("Cannot set the value of an item contained in a ReadOnly list.");

            InternalSetItem(index, value);
        }
#endregion

#region Protected Array Equivalent Members

        /// <summary>
        /// Exposes the whole backing array, including the null spare slots beyond Count, so callers
        /// must bound their loops by Count.
        /// </summary>
        protected Array Array
        {
            get { return m_array; }
        }

        protected Int32 ArrayAdd(Object value)
        {
            Int32 newIndex = m_count;

            // Grows through EnsureCapacity; with an empty array and Count 0 this allocates
            // DefaultCapacity slots before storing at index 0.
            if (m_count == m_array.Length)
                EnsureCapacity(m_count + 1);

            m_array[newIndex] = value;
            ++m_count;
            ++m_version;

            return newIndex;
        }

        protected void ArrayInsert(Int32 index, Object value)
        {
            if (index < 0 || index > m_count)
                ThrowException.ThrowArgumentOutOfRangeException("index", index, "The index must be greater than or equal to 0 and less than or equal to Count.");

            if (m_count == m_array.Length)
                EnsureCapacity(m_count + 1);

            // Shifts the tail right by one; for items [A,B,C] and index 1, B and C move to slots 2
            // and 3, and the value goes into slot 1.
            if (index < m_count)
                Array.Copy(m_array, index, m_array, index + 1, m_count - index);

            m_array[index] = value;
            ++m_count;
            ++m_version;
        }

        protected void ArrayRemoveAt(Int32 index)
        {
            if (index < 0 || index >= m_count)
                ThrowException.ThrowArgumentOutOfRangeException("index", index, "The index must be greater than or equal to 0 and less than Count.");

            // Decrementing first makes m_count the index of the old last slot. After the tail
            // shifts left, that slot holds a duplicate and is nulled.
            --m_count;

            if (index < m_count)
                Array.Copy(m_array, index + 1, m_array, index, m_count - index);

            m_array[m_count] = null;
            ++m_version;
        }

        protected void ArrayClear()
        {
            // Replaces the array rather than clearing it, so capacity drops to zero and the next
            // add grows to DefaultCapacity.
            m_array   = new object[0];
            m_count   = 0;
            ++m_version;
        }

        protected void ArrayInit(Object[] objects)
        {
            m_count  = objects.Length;
            // The new array is sized exactly to the input, so the next add doubles it; for 3
            // objects, capacity goes from 3 to 6.
            m_array  = new Object[m_count];

            objects.CopyTo(m_array, 0);

            ++m_version;
        }

        // Ownership of child shouldn't be changed, just new contained index
        internal bool ArraySetChildIndex(Object child, Int32 newIndex)
        {
            // Moves an existing item to a clamped position without the validation hooks, shifting
            // the items between its old and new positions by one.
            if (child == null)
                throw new ArgumentNullException("child");

            Int32 index = ListIndexOf(child);

            if (index == -1)
                throw new ArgumentException("The specified child does not exist in this collection.", "child");

            // Clamps out-of-range targets. With 4 items, -5 becomes 0 and 10 becomes 3, so this
            // never throws for a bad index.
            if (newIndex < 0)
                newIndex = 0;

            if (newIndex >= m_count)
                newIndex = m_count - 1;

            if (newIndex == index)
                return false;

            // Example with [A,B,C,D]: moving D from 3 to 1 copies B and C one slot right, giving
            // [A,B,B,C], then writes D into slot 1 to get [A,D,B,C]. Moving B from 1 to 3 copies C
            // and D left to get [A,C,D,D], then writes B into slot 3 to get [A,C,D,B].
            if (newIndex < index)
                Array.Copy(m_array, newIndex, m_array, newIndex + 1, index - newIndex);
            else
                Array.Copy(m_array, index + 1, m_array, index, newIndex - index);

            m_array[newIndex] = child;
            ++m_version;

            return true;
        }

#endregion

#region ListBase implementation of IList

        // internal is used here because it is only accessible by classes that are in the 
        // same assembly and classes derived from this one, which is exactly what we want
        protected internal Int32 InternalAdd(Object value)
        {
            // Order is validate, before-hook, store, after-hook. A cancel from OnInsert makes the
            // call return -1 without touching the list.
            OnValidate(value);

            Boolean cancel =  false;
            Int32 index    = m_count;
            
            // The index starts at Count, and OnInsert receives it by reference.
            OnInsert(ref index, value, ref cancel);
            
            if (!cancel)
            {
                if (m_count == m_array.Length)
                    EnsureCapacity(m_count + 1);

                m_array[index] = value;
                ++m_count;
                ++m_version;

                try
                {
                    OnInsertComplete(index, value);
                }
                catch // failed OICs are not eaten
                {
                    // If the after-hook throws, the just-added last slot is dropped and nulled.
                    // The version is bumped again so enumerators started in between also fail, and
                    // then the exception is rethrown.
                    --m_count;
                    m_array[m_count] = null;
                    ++m_version;

                    throw;
                }

                return index;
            }

            return -1;
        }

        protected internal void InternalInsert(Int32 index, Object value)
        {
            // The range check comes before validation, so Insert at Count appends, and anything
            // beyond Count fails before any hook runs.
            if( index < 0 || index > m_count )
                ThrowException.ThrowArgumentOutOfRangeException("index", index, "The index must be greater than or equal to 0 and less than or equal to Count.");

            OnValidate(value);

            Boolean cancel =  false;
            OnInsert(ref index, value, ref cancel);

            if (!cancel)
            {
                if (m_count == m_array.Length)
                    EnsureCapacity(m_count + 1);

                if (index < m_count)
                    Array.Copy(m_array, index, m_array, index + 1, m_count - index);

                m_array[index] = value;
                ++m_count;
                ++m_version;

                try
                {
                    OnInsertComplete(index, value);
                }
                catch // failed OICs are not eaten
                {
                    // Reverses the shift done above: the tail moves back left over the inserted
                    // slot and the duplicated last slot is nulled.
                    --m_count;

                    if (index < m_count)
                        Array.Copy(m_array, index + 1, m_array, index, m_count - index);
                    
                    m_array[m_count] = null;
                    ++m_version;

                    throw;
                }
            }
        }

        protected internal void InternalRemoveAt(Int32 index)
        {
            if (index < 0 || index >= m_count)
                ThrowException.ThrowArgumentOutOfRangeException("index", index, "The index must be greater than or equal to 0 and less than Count.");

            // The value is read before the hook so both hooks are told which item is going.
            Object value   = m_array[index];
            Boolean cancel = false;

            OnRemove(index, value, ref cancel);

            if (!cancel)
            {
                --m_count;

                if (index < m_count)
                    Array.Copy(m_array, index + 1, m_array, index, m_count - index);

                m_array[m_count] = null;
                ++m_version;

                // Unlike insert and set, a failing OnRemoveComplete leaves the item removed.
                OnRemoveComplete(index, value);
            }
        }

        protected internal void InternalRemove(Object value)
        {
            // OnValidate runs first, so removing null throws under the default validation; a value
            // that is not found is silently ignored.
            OnValidate(value);

            Int32 index = ListIndexOf(value);

            if (index != -1)
                InternalRemoveAt(index);
        }

        protected internal void InternalClear()
        {
            Boolean cancel = false;

            OnClear(ref cancel);

            if (!cancel)
            {
                // As in ArrayClear, capacity drops to zero; OnClear sees the items still in place.
                m_array    = new object[0];
                m_count    = 0;
                ++m_version;

                OnClearComplete();
            }
        }

        protected internal void InternalSetItem(Int32 index, Object value)
        {
            if (index < 0 || index >= m_count)
                ThrowException.ThrowArgumentOutOfRangeException("index", index, "The index must be greater than or equal to 0 and less than Count.");

            OnValidate(value);

            Object oldValue = m_array[index];
            Boolean cancel  = false;

            // The old value is captured so OnSetComplete can be given both values and the slot can
            // be restored if that hook throws.
            OnSet(index, oldValue, value, ref cancel);

            if (!cancel)
            {
                m_array[index] = value;
                ++m_version;

                try
                {
                    OnSetComplete(index, oldValue, value);
                }
                catch // failed OSCs are not eaten
                {
                    // Restores the previous item and rethrows.
                    m_array[index] = oldValue;
                    throw;
                }
            }
        }

        public void CopyTo(Array array, Int32 startIndex)
        {
            // The room left in the destination is its upper bound plus 1 minus startIndex. With a
            // 10-slot array and startIndex 7 there are 3 slots, so 4 items throw.
            if (m_count > (array.GetUpperBound(0) + 1 - startIndex))
                throw new ArgumentException("Destination array is not long enough.");
            
            Array.Copy(m_array, 0, array, startIndex, m_count);
        }

        public bool IsSynchronized
        {
            get{ return m_array.IsSynchronized; }
        }

        public Int32 Count
        {
            get{ return m_count; }
        }

        public object SyncRoot
        {
            get{ return m_array.SyncRoot; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new Enumerator(this);
        }

#endregion

#region Constructors / Destructors

        protected ListBase()
        {
            // Starts with an empty array; the first add allocates DefaultCapacity slots.
            m_array = new object[0];
        }

        protected ListBase(Int32 initialCapacity)
        {
            // A given capacity is doubled when exceeded; with 4 slots the fifth add grows the
            // array to 8.
            m_array = new object[initialCapacity];
        }

        // template is for copy constructors
        protected ListBase(ListBase template) : this()
        {
            // Makes a shallow copy: the item references are copied into an array sized exactly to
            // the template's count, and the version starts fresh.
            if (template == null)
                throw new ArgumentNullException("template");

            m_count = template.m_count;

            if (m_count != 0)
            {
                m_array = new object[m_count];
                Array.Copy(template.m_array, 0, m_array, 0, m_count);
            }
            else
            {
                m_array = new object[0];
            }
        }

#endregion

#region Private and Protected Utility Members

        // ensures space for minimum number of additional items
        protected void EnsureCapacity(Int32 min)
        {
            // Grows by doubling, or to DefaultCapacity from an empty array, and never below min.
            // Capacity 0 with min 1 gives 16, capacity 16 with min 17 gives 32, and capacity 3
            // with min 10 gives 10.
            Int32 capacity = m_array.Length;

            if (capacity >= min)
                return;

            // if capacity is 0, set capacity to default
            Int32 newCapacity = capacity == 0 ? DefaultCapacity : capacity * 2;

            // make sure newCapacity is AT LEAST min
            if (newCapacity < min)
                newCapacity = min;

            Object[] newArray = new Object[newCapacity];
            Array.Copy(m_array, 0, newArray, 0, capacity);
            m_array = newArray;
        }

#endregion

#region Virtual Change Management

        /// <summary>
        /// Before-hooks may set cancel to abort the change; after-hooks run once the array and
        /// version are updated. All of them do nothing by default.
        /// </summary>
        protected virtual void OnInsert(ref Int32 index, Object value, ref Boolean cancel)
        {
        }

        protected virtual void OnInsertComplete(Int32 index, Object value)
        {
        }

        protected virtual void OnRemove(Int32 index, Object value, ref Boolean cancel)
        {
        }

        protected virtual void OnRemoveComplete(Int32 index, Object value)
        {
        }

        protected virtual void OnClear(ref Boolean cancel)
        {
        }

        protected virtual void OnClearComplete()
        {
        }

        protected virtual void OnSet(Int32 index, Object oldValue, Object newValue, ref Boolean cancel)
        {
        }

        protected virtual void OnSetComplete(Int32 index, Object oldValue, Object newValue)
        {
        }

        protected virtual void OnValidate(Object value)
        {
            // The default validation rejects only null; Add, Insert, Remove and set all call it
            // first.
            if (value == null)
                throw new ArgumentNullException("value");
        }
#endregion
    }
}

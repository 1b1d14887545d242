/*
 * NotifyListBase turns a ListBase into a source of change notifications. Its hooks subscribe to an
 * item's Changed event when the item is inserted or set, and unsubscribe when it is removed,
 * replaced or cleared. List changes and item changes both raise the list's own Changed event.
 * ButtonCaptionList builds on it as a fixed-size list of string captions, seeded with 13 defaults
 * and indexed by the Buttons type. Its captions can be replaced but not added or removed through
 * the IList members.
 */
using System;
using Xceed.Utils.Collections;

namespace Xceed.Zip.Sfx
{
    // This automatically raises a Changed event when anything within a watched collection changes
    public class NotifyListBase : ListBase, INotifyChanges
    {
#region INotifyChanges Members and Shortcuts

        /// <summary>
        /// Backing delegate for the explicitly implemented Changed event.
        /// </summary>
        ChangedEventHandler m_Changed;

        event ChangedEventHandler INotifyChanges.Changed
        {
            add{ m_Changed += value; }
            remove{ m_Changed -= value; }
        }

        private void OnChanged()
        {
            if (m_Changed != null)
                m_Changed(this, new EventArgs());
        }

        internal void OnItemChanged(Object sender, EventArgs e)
        {
            OnChanged();
        }

#endregion

#region IList T implementation

        protected override void OnInsertComplete(Int32 index, Object value)
        {
            // Inserted items that raise Changed are watched, so their changes bubble up as this
            // list's Changed.
            INotifyChanges inc = value as INotifyChanges;

            if (inc != null)
                inc.Changed += new ChangedEventHandler(OnItemChanged);

            OnChanged();
        }

        protected override void OnRemoveComplete(Int32 index, Object value)
        {
            INotifyChanges inc = value as INotifyChanges;

            // Removing a new delegate works because delegate equality compares the target and
            // method, which match the one added on insert.
            if (inc != null)
                inc.Changed -= new ChangedEventHandler(OnItemChanged);

            OnChanged();
        }

        protected override void OnClear(ref Boolean cancel)
        {
            // Walks the whole backing array, including spare null slots, which fail the cast and
            // are skipped.
            foreach (Object value in Array)
            {
                INotifyChanges inc = value as INotifyChanges;

                if (inc != null)
                    inc.Changed -= new ChangedEventHandler(OnItemChanged);
            }

            // Raised from the before-hook, so handlers run while the items are still in place.
            OnChanged();
        }

        protected override void OnSetComplete(Int32 index, Object oldValue, Object newValue)
        {
            // Detaches the replaced item first, then attaches the new one, so only current items
            // stay subscribed.
            INotifyChanges inc = oldValue as INotifyChanges;

            if (inc != null)
                inc.Changed -= new ChangedEventHandler(OnItemChanged);

            inc = newValue as INotifyChanges;

            if (inc != null)
                inc.Changed += new ChangedEventHandler(OnItemChanged);

            OnChanged();
        }

#endregion

#region Constructors / Destructors

        internal NotifyListBase(){}

        // template is for copy constructors
        internal NotifyListBase(NotifyListBase template) : base(template)
        {}

#endregion
    }

    public class ButtonCaptionList : NotifyListBase
    {
        /// <summary>
        /// Thirteen default captions, loaded in order by the constructor, so their positions are
        /// the list indexes used with Buttons.
        /// </summary>
        private static readonly String[] DefaultButtonCaptions = new String[]
        {
            "&Ok", "&Cancel", "&Abort", "&Skip", "Al&ways skip", "&Yes",
            "&No", "A&ll", "N&one", "&Continue", "&Exit", "&Agree", "&Refuse"
        };

#region Constructors / Destructors

        internal ButtonCaptionList()
        {
            // Uses InternalAdd, which skips the fixed-size check that would make ListAdd throw.
            foreach (String caption in DefaultButtonCaptions)
                InternalAdd(caption);
        }

        internal ButtonCaptionList(ButtonCaptionList template) : base(template){}

#endregion

#region Strongly Typed Bits

        public bool Contains(String value)
        {
            return ListContains(value);
        }

        // Note: Return Buttons type instead of Int32.
        public Buttons IndexOf(String value)
        {
            // A missing caption gives -1, cast to Buttons.
            return (Buttons)ListIndexOf(value);
        }

        // Note: Overload this as well so it uses Buttons as the type for index.
        public String this[Buttons index]
        {
            get
            {
                return (String)ListGetItem((Int32)index);
            }
            set
            {
                ListSetItem((Int32)index, value);
            }
        }

        public void Clear()
        {
            // Blanks each caption instead of removing it, since a fixed-size list refuses
            // clearing. Each assignment raises Changed, so 13 captions raise 13 events.
            for (Int32 i = 0; i < this.Count; ++i)
                this[(Buttons)i] = String.Empty;
        }

#endregion

#region Overridden IList Behaviour

        // Note: FixedSize is now true because the list size is fixed (this way all the Buttons indices match correctly).
        public override bool IsFixedSize
        {
            // Fixed size makes Add, Insert, Remove, RemoveAt and Clear throw through the List*
            // checks, while the indexer's set still works.
            get { return true; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

#endregion

#region Validation

        protected override void OnValidate(Object value)
        {
            base.OnValidate(value);

            // After the base null check, only strings are accepted, so setting a caption to null
            // or to a non-string throws.
            if (!(value is String))
                throw new ArgumentException("Only string types can be added to a ButtonCaptionList.", "value");
        }

#endregion
    }
}

/*
 * Holds one shared instance that records the selected string's battery ID, string ID, MMX value
 * and an X/Y position, and lets any caller raise a click notification through it. Assigning
 * CurrentString copies the IDs and MMX from the string object and its parent battery. Each value
 * can also be set directly through its property.
 */
using System;

using BLayer.VOW.Entities;

namespace BLayer.Misc
{
    public class InterCellLookupClass
    {
        public class InterCellLookupClassArgs : EventArgs
        {
            public int PositionX = 0;
            public int PositionY = 0;
            public UInt16 BatteryID = 0;
            public UInt16 StringID = 0;
            public UInt16 StringMMX = 0;

            public InterCellLookupClassArgs()
            {
            }

            /// <summary>
            /// This constructor leaves PositionX and PositionY at 0; callers set them separately.
            /// </summary>
            public InterCellLookupClassArgs(UInt16 batteryID, UInt16 stringID, UInt16 MMX)
            {
                BatteryID = batteryID;
                StringID = stringID;
                StringMMX = MMX;

            }
        }


        #region Singleton

        private static InterCellLookupClass _Instance;
        private StringBO _CurrentString = null;
        
        private UInt16 _mmx = 0;
        private UInt16 _BatteryID = 0;
        private UInt16 _StringID = 0;
        private int _PositionX = 0;
        private int _PositionY = 0;
        static private object _Lock = new object();

        /// <summary>
        /// A public delegate field rather than an event, so any caller can replace or invoke it
        /// directly.
        /// </summary>
        public EventHandler<InterCellLookupClassArgs> OnInterCellsClicked = null;

        private InterCellLookupClass()
        {
            Init();
        }

        public static InterCellLookupClass Instance
        {
            get
            {
                // The lock is taken on every access, and it ensures that only one instance is
                // created even when several threads call this at the same time.
                lock (_Lock)
                {
                    if (_Instance == null)
                        _Instance = new InterCellLookupClass();
                }

                return _Instance;
            }
        }

        private void Init()
        {

        }

        #endregion

        public UInt16 BatteryID
        {
            get
            {
                return _BatteryID;
            }
            set
            {
                _BatteryID = value;
            }
        }

        public UInt16 StringID
        {
            get
            {
                return _StringID;
            }
            set
            {
                _StringID = value;
            }
        }

        public UInt16 MMX
        {
            get
            {
                return _mmx;
            }

            set
            {
                _mmx = value;
            }
        }

        public int PositionX
        {
            get
            {
                return _PositionX;
            }

            set
            {
                _PositionX = value;
            }
        }

        public int PositionY
        {
            get
            {
                return _PositionY;
            }

            set
            {
                _PositionY = value;
            }
        }

        public StringBO CurrentString
        {
            get
            {
                return _CurrentString;
            }

            set
            {
                _CurrentString = value;

                // Assigning null stores null but keeps the previously copied IDs and MMX.
                if (_CurrentString != null)
                {
                    this._StringID = this._CurrentString.Data.ID;
                    this._BatteryID = this._CurrentString.BatteryBOParent.Data.ID;
                    this._mmx = this._CurrentString.Data.MMX;
                }

            }
        }

        public void FireOnInterCellsClicked(object Sender, InterCellLookupClassArgs args)
        {
            // Does nothing when no handler is attached.
            if (OnInterCellsClicked != null)
                OnInterCellsClicked(Sender, args);
        }
    }
}

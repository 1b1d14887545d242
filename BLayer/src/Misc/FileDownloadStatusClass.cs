/*
 * Provides one lazily created, shared instance that records which battery string is current and
 * the download status of the string history and resistance history files. Assigning CurrentString
 * also copies that string's ID, its parent battery's ID and its MMX value into the separate ID
 * properties. Those IDs can also be set directly, and both statuses start as DontGetFiles.
 */
using System;
using BLayer.VOW.Entities;
using System.Data.SqlClient;

namespace BLayer.Misc
{
    public class FileDownloadStatusClass
    {
        private static object _Lock = new object();
        private static FileDownloadStatusClass _Instance;
        private StringBO _CurrentString = null;
        private UInt16 _mmx = 0;
        private UInt16 _BatteryID = 0;
        private UInt16 _StringID = 0;

        private EnumFileDownloadStatus _Status_StringHistory = EnumFileDownloadStatus.DontGetFiles;
        private EnumFileDownloadStatus _Status_ResistanceHistory = EnumFileDownloadStatus.DontGetFiles;

        #region Constructor

        private FileDownloadStatusClass()
        {
            Init();

        }
        public static FileDownloadStatusClass Instance
        {
            get
            {
                // The check and the creation happen together inside the lock, so threads that ask
                // for Instance at the same time all get the same object.
                lock (_Lock)
                {
                    if (FileDownloadStatusClass._Instance == null)
                        FileDownloadStatusClass._Instance = new FileDownloadStatusClass();
                }

                return FileDownloadStatusClass._Instance;
            }
        }


        #endregion

        private void Init()
        {
        }

        #region Properties

        /// <summary>
        /// The ID setters write only their own field, so setting one directly can leave it
        /// different from the ID held in CurrentString.
        /// </summary>
        public UInt16 BatteryID
        {
            get { return _BatteryID; }
            set { _BatteryID = value; }
        }

        public UInt16 StringID
        {
            get { return this._StringID; }
            set { this._StringID = value; }
        }

        public UInt16 MMX
        {
            get { return this._mmx; }
            set { this._mmx = value; }
        }

        public StringBO CurrentString
        {
            get { return this._CurrentString; }
            set
            {
                this._CurrentString = value;

                // Assigning null clears the current string but keeps the IDs that were copied from
                // the previous one.
                if (this._CurrentString != null)
                {
                    // Reads Data and BatteryBOParent.Data without checking them for null. If
                    // either is null the setter throws after _CurrentString has already been
                    // replaced.
                    this._StringID = this._CurrentString.Data.ID;
                    this._BatteryID = this._CurrentString.BatteryBOParent.Data.ID;
                    this._mmx = this._CurrentString.Data.MMX;
                }

            }
        }

        public EnumFileDownloadStatus Status_ResistanceHistory
        {
            get { return _Status_ResistanceHistory; }
            set { _Status_ResistanceHistory = value; }
        }

        public EnumFileDownloadStatus Status_StringHistory
        {
            get { return _Status_StringHistory; }
            set { _Status_StringHistory = value; }
        }


        #endregion

    }
}

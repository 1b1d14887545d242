using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace BLayer.Misc
{
    /// <summary>
    /// Process-wide singleton that records status messages with timestamps and writes them to the
    /// startup log. History writes and Save both take _LockLogging, so a save never sees the list
    /// change while it is being enumerated.
    /// </summary>
    public class StatusUpdateClass
    {
        string _StatusBar;
        public EventHandler<StatusUpdateChangedArgs> OnStatusChanged = null;
        public EventHandler<SaveProgressArgs> OnSaveProgressChanged = null;

        #region Inner class
        [Serializable]
        public struct StatusListItem
        {
            public string Status;
            public DateTime StatusTime;
        }


        public class SaveProgressArgs : EventArgs
        {
            public int Progress = 0;
            public int MaxProgess = 0;

            /// <summary>
            /// Progress is clamped to Max. For example, (5, 3) gives Progress 3 and MaxProgess 3.
            /// </summary>
            public SaveProgressArgs(int current,int Max)
            {
                this.Progress = current;
                if (current > Max) Progress = Max;
                this.MaxProgess = Max;
            }
        }


        public class StatusUpdateChangedArgs : EventArgs
        {
            public DateTime StatusTime;

            public enum EnumSaveCategory
            {
                ApplicationStartup,
                CovDataReceived,
                AppCategory
            }

            /// <summary>
            /// The FireOnStatusChanged methods never set this field, so their events always carry
            /// ApplicationStartup.
            /// </summary>
            public EnumSaveCategory Category = EnumSaveCategory.ApplicationStartup;

            public string NewStatus = "";
            public bool bDisplayInStatusBar = false;

            public StatusUpdateChangedArgs()
            {
            }
        }

        #endregion

        private void Init()
        {
        }

        int _SaveProgress = 0;

        bool _vowPopulationInProgress = false;

        /// <summary>
        /// Guarded by the static _Lock, the same lock the Instance getter uses.
        /// </summary>
        public bool VowPopulationInProgress
        {
            get
            {
                lock (_Lock)
                {
                    return _vowPopulationInProgress;
                }
            }

            set
            {
                lock (_Lock)
                {
                    _vowPopulationInProgress = value;
                }
            }
        }

        bool _bEnableLoggingCovDataToLog = false;

        public bool bEnableLoggingCovDataToLog
        {
            get
            {
                lock (_Lock)
                {
                    return _bEnableLoggingCovDataToLog;
                }
            }

            set
            {
                lock (_Lock)
                {
                    _bEnableLoggingCovDataToLog = value;
                }
            }
        }

        object _StatusLock = new object();
        object _writerLock = new object();
        
        object _LockLogging = new object();

        List<StatusUpdateClass.StatusListItem> _StatusHistoryList = new List<StatusUpdateClass.StatusListItem>();

        public List<StatusUpdateClass.StatusListItem> StatusHistoryList
        {
            get { return _StatusHistoryList; }
        }


        /// <summary>
        /// Read without a lock. During a save it moves from 0 up to the history count.
        /// </summary>
        public int SaveProgress
        {
            get { return _SaveProgress; }
        }

        /// <summary>
        /// This is the whole history size, not a snapshot taken at save time.
        /// </summary>
        public int SaveProgressMax
        {
            get { return _StatusHistoryList.Count; }
        }

        

        private StatusUpdateClass()
        {
            Init();
        }


        #region Singleton pattern
        private static object _Lock = new object();
        private static StatusUpdateClass _Instance = null;

        /// <summary>
        /// The lock keeps two threads from each creating an instance on first access.
        /// </summary>
        public static StatusUpdateClass Instance
        {
            get
            {
                lock (_Lock)
                {
                    if (_Instance == null)
                        _Instance = new StatusUpdateClass();
                }

                return _Instance;
            }
        }
        #endregion    

        public void Clear_StatusHistoryList()
        {
            _StatusHistoryList.Clear();
        }

        /*Saves a text file called StartUpLog*/
        public void Save()
        {
            try
            {
                // While this lock is held, LogStatusNoEvents calls from other threads block. This
                // keeps the foreach below from failing with a "collection modified" exception.
                Monitor.Enter(_LockLogging);
                string l_filename = "StartupLog.txt";
                if (File.Exists(l_filename))
                {
                    File.Delete(l_filename);


                }

                StreamWriter writer = File.CreateText(l_filename);

                _SaveProgress = 0;
                int cnt = _StatusHistoryList.Count;
                foreach (StatusUpdateClass.StatusListItem item in _StatusHistoryList)
                {
                    writer.WriteLine("{0}\t\tStatus:[ {1} ]", item.StatusTime.ToLongTimeString(), item.Status);

                    _SaveProgress++;

                    // Progress handlers run on the saving thread while the logging lock is held.
                    if (OnSaveProgressChanged != null)
                    {
                        OnSaveProgressChanged(this, new SaveProgressArgs(_SaveProgress, cnt));
                    }
                }


                writer.Close();
                writer.Dispose();


            }
            catch (Exception e)
            {
                Debug.WriteLine(string.Format("Unable to serialize StatusListItem: {0}", e.ToString()));
                // The exception is rethrown, so the caller still sees the failure after the debug
                // trace.
                throw;
            }
            finally
            {
                // Wakes any threads waiting on this lock through Monitor.Wait before the lock is
                // released.
                Monitor.PulseAll(_LockLogging);
                Monitor.Exit(_LockLogging);
            }
        }

        /// <summary>
        /// Returns the stored timestamp so that a caller's event can carry the same time as the
        /// history entry.
        /// </summary>
        public DateTime LogStatusNoEvents(string Status)
        {
            StatusListItem item;
            lock (_LockLogging)
            {
                item = new StatusListItem();
                item.Status = Status;
                item.StatusTime = DateTime.Now;
                _StatusHistoryList.Add(item);
            }

            return item.StatusTime;

        }


        public void FireOnStatusChanged(Object Sender, bool bDisplayInStatusBar, string Status)
        {
            _StatusBar = Status;



            StatusUpdateChangedArgs Args = new StatusUpdateChangedArgs();
            Args.NewStatus = _StatusBar;
            Args.bDisplayInStatusBar = bDisplayInStatusBar;
            // Logs first, so the history entry exists before any handler runs.
            Args.StatusTime = this.LogStatusNoEvents(Status);


            if (OnStatusChanged != null)
            {
                OnStatusChanged(Sender, Args);
            }
        }

        public void FireOnStatusChangedCovs(Object Sender, string Status)
        {
            // Messages are dropped entirely, with no history entry and no event, unless logging is
            // enabled. They never request status bar display.
            if (_bEnableLoggingCovDataToLog)
            {
                _StatusBar = Status;

                StatusUpdateChangedArgs Args = new StatusUpdateChangedArgs();
                Args.NewStatus = _StatusBar;
                Args.bDisplayInStatusBar = false;
                Args.StatusTime = this.LogStatusNoEvents(Status);

                if (OnStatusChanged != null)
                {
                    OnStatusChanged(Sender, Args);
                }
            }
        }



    }
}

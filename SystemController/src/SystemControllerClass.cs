using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

using PelnoRen;
using NordeTra.FdmHelpers;


using DLHelper;
using BLayer.Misc;
using BLayer.VOW;
using BLayer.VOW.Entities;
using SystemController.FDM_ReportsClasses;
using DischargeHistoryFileData = NordeTra.FdmHelpers.DischargeHistoryFileData;


namespace SystemController
{
    /// <summary>
    /// Single shared controller: the constructor is private and every outside caller reaches it
    /// through Instance. Dispose here only releases the hardware client; the FIFOs, engines and
    /// state machines stay in place.
    /// </summary>
    public sealed class SystemControllerClass : IDisposable
    {
        public enum  EnumtheadIDs
        {
            V_CommandThead,
            V_StatusThead,
            S_CommandThead,
            S_StatusThread,
        };

        #region Member variables

        /// <summary>
        /// Guards the lazy creation in Instance, so two threads asking for the controller at the
        /// same moment still get one object.
        /// </summary>
        private static readonly Object _SingletonLock = new Object();
        /// <summary>
        /// One second in milliseconds. TerminateThreads waits this long between signalling stop and
        /// releasing the client. The download thread sleeps this long before its first pass, and
        /// the progress engine uses it as its polling interval.
        /// </summary>
        public const int threadTerminateTimeout = 1000;

        /// <summary>
        /// Created in the constructor, so ActiveSessionInfo is non-null even before Init unless a
        /// caller assigns null.
        /// </summary>
        private ActiveSessionData         m_activeSessionInfo;
        /// <summary>
        /// The seven FIFOs below are created only in Init; before Init runs, their public getters
        /// return null and the command thread would fail on m_VelocityRequestFifo.
        /// </summary>
        private blockingFifoClass         m_CmdFifo;
        private blockingFifoClass         m_StatusFifo;
        private blockingFifoClass         m_VelocityStatusFifo;
        private blockingFifoClass         m_VelocityRequestFifo;
        private blockingFifoClass         m_VelocityRxDataFifo;
        private blockingFifoClass         m_StringRealTimeDataFifo;
        private blockingFifoClass         m_fifoCellRealTimeDataFifo;
        /// <summary>
        /// Lazily created by Instance under _SingletonLock and kept for the life of the process.
        /// </summary>
        private static SystemControllerClass         m_instance;
        public  SignalingEventsClass      _signals;
        /// <summary>
        /// Created by StartAllThreads; it runs vCmdThreadRunHandler with this controller as its
        /// argument.
        /// </summary>
        private Thread                    _SystemControllerThread;
        /// <summary>
        /// Created by Init when still null, or supplied earlier through vDefaultClientInstance;
        /// Dispose and DisposeReleaseClient set it back to null.
        /// </summary>
        private vClient                   _vClientInstance;
        private String                    _ControllerName;
        private CVOWMgr                   _mgr;
        /// <summary>
        /// Stamped by the bCOVsAreDoneRegistering setter each time the flag is set to true; read by
        /// TimeSinceCOVRegistrationComplete.
        /// </summary>
        private static DateTime           _COVRegisteredCompleteTime;

        /// <summary>
        /// Carries the pause, stop and stop-ack events plus the last thread status. Both the
        /// command thread and the download thread poll its stop request, and Init sets its pause
        /// request so the command loop can run.
        /// </summary>
        public SignalingEventsClass m_signalingData = new SignalingEventsClass();
        /// <summary>
        /// Manual-reset gate that the command thread waits on after every state pass. The download
        /// engine resets it while it sends filters and while it transfers a file, then sets it
        /// again; Init and Terminate set it so the loop is never left waiting when it must stop.
        /// </summary>
        public ManualResetEvent Event_MainProcessingThread = new ManualResetEvent(false);

        public AutoResetEvent Event_RequestResponseReady = new AutoResetEvent(false);

        // Constructor is declared private to prevent classes from
        // instantiating it directly.

        #endregion


        #region GUI_SysController State machine information
        private StateMachine _uiStateMachine = new StateMachine("SysControllerUIStateMachine");

        /// <summary>
        /// Gets a handle to the velocity command state machine.
        /// </summary>
        public StateMachine VCmdStateMachine { get { return _VCmdStateMachine; } }
        /// <summary>
        /// Its states are loaded by vCmd_States.Load_VCmd_StateMachineStates in Init, and the
        /// command thread advances it one ProcessStates pass per loop.
        /// </summary>
        private StateMachine _VCmdStateMachine = new StateMachine("velocityCommandStateMachine");

        #endregion

        #region File Download Engine

        /// <summary>
        /// Gets its SystemController and CurrentClient in Init; its worker thread is started by
        /// StartAllThreads.
        /// </summary>
        private FileDownloadEngine _DownloadEngine = new FileDownloadEngine();

        /// <summary>
        /// Forwards to the engine's one-argument form, which always adds the handler.
        /// </summary>
        public void Register_FileDownLoadStatusChanged(EventHandler<DownloadedFileEventArgs> handler)
        {
            DownloadEngine.Register_FileDownLoadStatusChanged(
                handler);
        }

        /// <summary>
        /// Forwards to the engine: true adds the handler and false removes it. To remove, pass the
        /// same delegate instance that was used to add, because the engine stores handler.Invoke.
        /// </summary>
        public void Register_FileDownLoadStatusChanged(EventHandler<DownloadedFileEventArgs> handler, bool b_registerDeRegister)
        {
            DownloadEngine.Register_FileDownLoadStatusChanged(
                handler, b_registerDeRegister);
        }

        #endregion

        /// <summary>
        /// Settable, but Init wires SystemController and vClient into whatever engine is assigned
        /// at that time; an engine assigned after Init keeps its unset references.
        /// </summary>
        public CovParsingEngine CovProcessingEngine { get { return _CovProcessingEngine; } set { _CovProcessingEngine = value; } }
        private CovParsingEngine _CovProcessingEngine = new CovParsingEngine();

        #region DOWNLOAD PROGRESS
        /// <summary>
        /// As with CovProcessingEngine, a replacement must be assigned before Init so that it
        /// receives this controller and the client before its thread starts.
        /// </summary>
        public FileDownloadEngine DownloadEngine { get { return _DownloadEngine; } set { _DownloadEngine = value; } }

        private DownloadProgressEngine _ProgressEngine = new DownloadProgressEngine();
        /// <summary>
        /// Started with the other engines in StartAllThreads; it finds the hardware record through
        /// Instance rather than through a reference held here.
        /// </summary>
        public DownloadProgressEngine ProgressEngine { get { return _ProgressEngine; } set { _ProgressEngine = value; } }
        
        #endregion

        public string ControllerName { get { return _ControllerName; } set { _ControllerName = value; } }
        
        #region Client Initialization

        ConfigFile_IO _configFile = new ConfigFile_IO();
        /// <summary>
        /// Only stored and returned by Heartbeat; nothing in this class changes it.
        /// </summary>
        private UInt64 _Heartbeat = 0;
        /// <summary>
        /// Cached connection state. It is refreshed only when bHardwareConnectioned is read or
        /// SetClientConnecting runs, yet the download thread and HistoryFiles_Get read the field
        /// directly, so they see a change only after someone reads the property.
        /// </summary>
        private EnumConnectionStatus _HardwareConnectioned = EnumConnectionStatus.NotConnected;

        public ConfigFile_IO ConfigFile { get { return _configFile; } }

        /// <summary>
        /// Stored for callers; HistoryFiles_Get takes its own filter argument and does not read
        /// this one.
        /// </summary>
        private FilterBaseClass _FileDownloadFilter = new FilterBaseClass();
        public FilterBaseClass FileDownloadFilter
        {
            get{return _FileDownloadFilter;}
            set{_FileDownloadFilter=value;}
        }




        #endregion

        #region Getters/Setters

        /// <summary>
        /// True only while the command state machine's current state equals EXECUTING_COMMAND; the
        /// state number is compared as Int32.
        /// </summary>
        public bool bInCommandState
        {
            get
            {
                bool b = (_VCmdStateMachine.CurrentState == (Int32)(vCmd_States.vCMDStateMachineStates.EXECUTING_COMMAND));
                return b;
            }
        }

        /// <summary>
        /// Flag set and read by callers through bVowIsPopulated; nothing else in this class uses
        /// it.
        /// </summary>
        bool _bVowIsPopulated = false;

        /// <summary>
        /// Stored and returned only; no code in this class reads it to change its behaviour.
        /// </summary>
        private bool _bEnableBackgroundProcessing = true;
        public bool EnableBackgroundProcessing
        {
            get { return _bEnableBackgroundProcessing; }
            set
            {
                _bEnableBackgroundProcessing = value;
            }
        }


        /// <summary>
        /// Init replaces the manager created in the constructor, so a caller that read VOW before
        /// Init holds a different object from the one in use afterwards.
        /// </summary>
        public CVOWMgr VOW { get{return _mgr;}  set{_mgr=value;}}

        public bool bVowIsPopulated { get { return _bVowIsPopulated; } set { _bVowIsPopulated = value; } }

        /// <summary>
        /// Static, so the flag and its time stamp are shared across the process rather than held
        /// per controller.
        /// </summary>
        private static bool _bCOVsAreDoneRegistering = false;
        private static object _bCOVsAreDoneRegisteringLOCK = new Object();

        /// <summary>
        /// Reads and writes go through _bCOVsAreDoneRegisteringLOCK. Setting true re-stamps
        /// _COVRegisteredCompleteTime each time; setting false leaves the old stamp in place.
        /// </summary>
        public static bool bCOVsAreDoneRegistering
        {
            get
            {
                bool b;
                lock (_bCOVsAreDoneRegisteringLOCK)
                {
                    b = _bCOVsAreDoneRegistering;
                }
                return b;
            }
            set
            {
                lock (_bCOVsAreDoneRegisteringLOCK)
                {
                    _bCOVsAreDoneRegistering = value;
                    if (value)
                    {
                        _COVRegisteredCompleteTime = DateTime.Now;
                    }
                }


            }
        }
        /// <summary>
        /// Elapsed time since the flag was last set to true. For example, a flag set at 10:00:00
        /// and read at 10:00:05 gives 5 seconds. The getter throws while the flag is false, so
        /// check bCOVsAreDoneRegistering first.
        /// </summary>
        public static TimeSpan TimeSinceCOVRegistrationComplete
        {
            get
            {
                if (bCOVsAreDoneRegistering)
                    return (DateTime.Now - _COVRegisteredCompleteTime);
                else
                    throw new System.Exception("Do not try to get timespan before COVs are done registering");
            }
        }

        /// <summary>
        /// Builds a new record on every read from the current schema resolutions; both ambient
        /// temperature slots take the same AmbientTemperature resolution. The download engine
        /// passes this record to the history and discharge readers.
        /// </summary>
        public NormalizationStringHistoryRec Normalization_RealtimeData
        {
            get
            {
                return new NormalizationStringHistoryRec()
                {
                    OverallVoltage = FDM_DataDefintionClass.Strings_Configuration.OverallVoltage.Resolution,
                    AmbientTemperature1 = FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.Resolution,
                    AmbientTemperature2 = FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.Resolution,
                    FloatCurrent = FDM_DataDefintionClass.Strings_Configuration.FloatCurrent.Resolution,
                    RippleCurrent = FDM_DataDefintionClass.Strings_Configuration.RippleCurrent.Resolution,
                    StringCurrent = FDM_DataDefintionClass.Strings_Configuration.StringCurrent.Resolution,
                    CellVoltage = FDM_DataDefintionClass.CELL.CellVoltage.Resolution,
                    CellTemperature = FDM_DataDefintionClass.CELL.CellTemperature.Resolution
                };
            }
        }

        public UInt64 Heartbeat
        {
            set
            {
                _Heartbeat = value;
            }
            get
            {
                return _Heartbeat;
            }
        }

        /// <summary>
        /// Refreshes the cached state from the client on every read. If the client reports
        /// connected, the result is Connected and the connecting flag is cleared. If it is not
        /// connected but SetClientConnecting(true) was called, the result is Connecting; otherwise
        /// it is NotConnected. With no client, the last cached value is returned unchanged.
        /// </summary>
        public EnumConnectionStatus bHardwareConnectioned
        {
            get
            {
                if (null != _vClientInstance)
                {
                    if (_vClientInstance.bClientConnected)
                    {
                        _HardwareConnectioned = EnumConnectionStatus.Connected;
                        if (_bClientConnecting)
                        {
                            _bClientConnecting = false;
                        }
                        return _HardwareConnectioned;
                    }
                    else if (_bClientConnecting)
                    {
                        _HardwareConnectioned = EnumConnectionStatus.Connecting;
                    }
                    else
                    {
                        _HardwareConnectioned = EnumConnectionStatus.NotConnected;
                    }


                }

                return _HardwareConnectioned;
            }

        }
        bool _bClientConnecting = false;
        /// <summary>
        /// Has no effect when there is no client or it is already connected. Setting true also
        /// resets the cached state to NotConnected, so the next read of bHardwareConnectioned
        /// reports Connecting; exceptions thrown by the client here are swallowed.
        /// </summary>
        public void SetClientConnecting(bool bConnecting)
        {
            if (null == _vClientInstance) return; 
            
            try
            {
                if (_vClientInstance.bClientConnected)
                        return;

                _bClientConnecting = bConnecting;
                if (bConnecting)
                {
                    _HardwareConnectioned = EnumConnectionStatus.NotConnected;
                }
                
            }
            catch
            {
            }
      }

        bool _bDisableReconnect = false;
      /// <summary>
      /// Stored and returned only; nothing in this class reads it.
      /// </summary>
      public bool bDisableReconnect
      {
          get{return _bDisableReconnect;}
          set{_bDisableReconnect = value;}
      }

        bool _bVerboseDebugLogging = false;
        /// <summary>
        /// Makes Init run once; a second call returns at once without rebuilding the FIFOs or the
        /// client.
        /// </summary>
        bool _bInit = false;
       /// <summary>
       /// The setter pushes the flag into the client right away via SetLogging. When it is set
       /// before Init, Init also uses it to choose the argument for the new vClient.
       /// </summary>
       public bool bVerboseDebugLogging
       {
           get{return _bVerboseDebugLogging;}
           set
           {
               _bVerboseDebugLogging = value; 
               SetLogging(_bVerboseDebugLogging);
           }
       }

       object _ConnectingLock = new object();

        #endregion

        #region External Getters
        /// <summary>
        /// Returns an empty string when no client exists, so callers need no null check.
        /// </summary>
        public String VersionUnmanagedClientBuildData
        {
            get
            {
                String s = "";
                if (_vClientInstance != null)
                    s = _vClientInstance.GetVersionBuildData();
                return s;
            }
        }
        public String VersionUnmanagedClientVersionNumber
        {
            get
            {
                String s = "";
                if (null != _vClientInstance)
                    s = _vClientInstance.GetVersionNumber();
                return s;
            }
        }

        /// <summary>
        /// A fixed string in this class, not queried from the client.
        /// </summary>
        public String VelocityVersion { get { return "4.14"; } }
        /// <summary>
        /// Empty unless a client exists and reports itself connected; only then is its IP string
        /// read.
        /// </summary>
        public String ConnectionIP
        {
            get
            {
                string ip = "";
                if (_vClientInstance != null)
                    if (_vClientInstance.bClientConnected)
                        ip = _vClientInstance.ConnectionIpAddress.IpString;
                return ip;
            }
        }

        public ActiveSessionData ActiveSessionInfo { get { return m_activeSessionInfo; } set { m_activeSessionInfo = value; } }
        #endregion

        #region Events

        /// <summary>
        /// Each event is a plain delegate field; handlers run on the thread that calls the matching
        /// Fire method, and a handler registered twice runs twice.
        /// </summary>
        EventHandler _CellEntitiesLoaded = null;
        EventHandler _SAMBAMTablesLoaded = null;
        EventHandler<StartupReportsEventArgs> _TotalStartupReportsLoaded = null;
        EventHandler<ConnectionStateChangeEventArgs> _ConnectionStateChange = null;

        /// <summary>
        /// Null handlers are ignored; there is no matching removal method for this event.
        /// </summary>
        public void Register_CellEntitiesLoaded(EventHandler handler)
        {
            if (null != handler)
                _CellEntitiesLoaded += handler;
        }
        public void Fire_CellEntitiesLoaded()
        {
            if (null != _CellEntitiesLoaded)
                _CellEntitiesLoaded(this, new EventArgs());
        }

        public void Register_SAMBAMTablesLoaded(EventHandler handler)
        {
            if (null != handler)
                _SAMBAMTablesLoaded += handler;
        }
        public void Fire_SAMBAMTablesLoaded()
        {
            if (null != _SAMBAMTablesLoaded)
                _SAMBAMTablesLoaded(this, new EventArgs());
        }

        public void Register_TotalStartupReportsLoaded(EventHandler<StartupReportsEventArgs> handler)
        {
            if (null != handler)
                _TotalStartupReportsLoaded += handler;
        }
        public void Fire_TotalStartupReportsLoaded(StartupReportsEventArgs args)
        {
            if (null != _TotalStartupReportsLoaded)
                _TotalStartupReportsLoaded(this, args);
        }


        /// <summary>
        /// Adds the handler when the flag is true and removes it when false. In both cases it
        /// overwrites ConnectionTimeout on the shared instance with the given timeout.
        /// </summary>
        public void Register_ConnectionStateChange(EventHandler<ConnectionStateChangeEventArgs> handler, TimeSpan timeout, bool b_registerOrDeRegister)
        {
            if (b_registerOrDeRegister)
            {

                _ConnectionStateChange += handler;
            }
            else
            {
                _ConnectionStateChange -= handler;
            }
            Instance.ConnectionTimeout = timeout;

        }

        

        /// <summary>
        /// Invokes the handlers synchronously on the calling thread with this controller as sender.
        /// </summary>
        public void Fire_ConnectionStateChange(ConnectionStateChangeEventArgs args)
        {
            if (null != _ConnectionStateChange)
            {

                _ConnectionStateChange(this, args);
            }
        }
        private List<FileReaderStringAlarmHistoryRec> _StringAlarmHistoryList = new List<FileReaderStringAlarmHistoryRec>();



        #endregion


        #region History Files

        /// <summary>
        /// Queues a download only while the cached state is Connected; otherwise the request is
        /// dropped with no event. The new request starts in FilterDataChanged, so the download
        /// thread first writes the filter to the server before waiting for the COV.
        /// </summary>
        public void HistoryFiles_Get(EnumFileToDownload FileToGet, FilterBaseClass Filter)
        {
            
            // Shares LockArrivedCOV with HistoryFiles_ClearAllRequests, so an add and a clear
            // issued from this class do not interleave.
            lock (LockArrivedCOV)
            {

                if (_HardwareConnectioned == EnumConnectionStatus.Connected)
                {
                    downloadInfoClass DInfo = new downloadInfoClass(FileToGet);
                    DInfo.FileDownloadStatus = EnumFileDownloadStatus.FilterDataChanged;
                    DInfo.FileFilterInfo = Filter;
                    DownloadEngine.DownloadFile(DInfo, true);
                }
            }
        }

        /// <summary>
        /// A request counts as pending if a request for the same type sits in the queue or is the
        /// one being worked on now. Both checks read shared state without a lock, so the answer is
        /// a snapshot.
        /// </summary>
        public bool HistoryFiles_AlreadyQueued(EnumFileToDownload filetype)
        {
            // check current downloads (if not complete) and requests in the queue for the file type already requested
            // if already requested, return true
            if (DownloadEngine.IsRequestAlreadyInQ(filetype)) 
                return true; // already queued!

            System.Diagnostics.Debug.WriteLine("HistoryFiles_AlreadyQueued: FileDownloadEngine.FileDownloadInProgress = " + FileDownloadEngine.FileDownloadInProgress);

            // FileTypeCurrentlyBeingDownloaded can still hold the previous type after a download
            // ends, so it is only trusted while FileDownloadInProgress is also true.
            if (FileDownloadEngine.FileDownloadInProgress && 
                FileDownloadEngine.FileTypeCurrentlyBeingDownloaded == filetype)
            {
                System.Diagnostics.Debug.WriteLine("HistoryFiles_AlreadyQueued: FileDownloadEngine.FileTypeCurrentlyBeingDownloaded = " + FileDownloadEngine.FileTypeCurrentlyBeingDownloaded);
                return true; // being downloaded!
            }
            return false; // no conflicts--not queued, not being downloaded!
        }

        /// <summary>
        /// Counts the queued requests only. The request being processed has already been taken off
        /// the queue and is not included.
        /// </summary>
        public uint NumberOfFileDownloadRequestsInQueue
        {
            get
            {
                return (uint) DownloadEngine.GetNumberOfRequestsQueued();
            }
        }
        /// <summary>
        /// Empties the queue but does not stop the request the download thread is already working
        /// on.
        /// </summary>
        public void HistoryFiles_ClearAllRequests()
        {
            lock (LockArrivedCOV)
            {

                DownloadEngine.ClearDownloadList();
            }
        }

        /// <summary>
        /// Static, so it serializes these calls across every controller object; the download thread
        /// does not take this lock.
        /// </summary>
        private static object LockArrivedCOV = new object();

        /// <summary>
        /// Reads the static flag in FileDownloadEngine, which the download thread sets when a
        /// filter is sent and clears when the request ends.
        /// </summary>
        public bool bFileDowloadInProgress
        {
            get { return FileDownloadEngine.FileDownloadInProgress; }
        }

        #endregion

        #region Connection

        /// <summary>
        /// Reads and writes go through _ConnectionTimoutEnabled_lock; each set is also written to
        /// the debug output.
        /// </summary>
        public bool ConnectionTimoutEnabled
        {
            get
            {
                bool b;
                lock (_ConnectionTimoutEnabled_lock)
                {
                    b = _ConnectionTimoutEnabled;
                }
                return b;
            }
            set
            {
                lock(_ConnectionTimoutEnabled_lock)
                {
                    _ConnectionTimoutEnabled = value;
                }
                System.Diagnostics.Debug.WriteLine("ConnectionTimoutEnabled set to " + value);
            }
        }

        /// <summary>
        /// Defaults to four minutes; Register_ConnectionStateChange overwrites it with the timeout
        /// given at each registration or removal.
        /// </summary>
        private TimeSpan m_connectionTimeout = new TimeSpan(0, 4, 0);
        public TimeSpan ConnectionTimeout
        {
            get
            {
                return m_connectionTimeout;
            }
            set
            {
                m_connectionTimeout = value;
            }
        }

        /// <summary>
        /// The message is dropped when there is no client or the client is not connected.
        /// </summary>
        public void LogClient(String Msg)
        {
            if(_vClientInstance != null)
                if(_vClientInstance.bClientConnected)
                {
                    _vClientInstance.LogToFile(Msg);
                }
        }

        private bool                         _ConnectionTimoutEnabled = true;
        private bool                         m_allowIPConnectionsNoNetworkNumNoMacAddr = false;
        private object                       _ConnectionTimoutEnabled_lock = new Object();

        /// <summary>
        /// Stored and returned only; nothing in this class reads it.
        /// </summary>
        public bool allowIPConnectionsNoNetworkNumNoMacAddr
        {
            get { return m_allowIPConnectionsNoNetworkNumNoMacAddr; }
            set { m_allowIPConnectionsNoNetworkNumNoMacAddr = value; }
        }
        #endregion

        /// <summary>
        /// Assigning a client before Init makes Init keep it instead of creating one. Assigning
        /// after Init does not update the engines, which keep the reference they were given in
        /// Init.
        /// </summary>
        public vClient vDefaultClientInstance
        {
            get { return _vClientInstance; }
            set { _vClientInstance = value; }
        }

        // For the threads used ---
        public blockingFifoClass fifoCmd { get { return m_CmdFifo; } }
        /// <summary>
        /// The remaining FIFO getters return null until Init has created the queues.
        /// </summary>
        public blockingFifoClass fifoStatus { get { return m_StatusFifo; } }
        public blockingFifoClass fifoVelocityCmd { get { return m_VelocityRequestFifo; } }
        public blockingFifoClass fifoVelocityStatus { get { return m_VelocityStatusFifo; } }
        public blockingFifoClass fifoVelocityData { get { return m_VelocityRxDataFifo; } }
        public blockingFifoClass fifoStringRealTimeDataFifo { get { return m_StringRealTimeDataFifo; } }
        public blockingFifoClass fifoCellRealTimeDataFifo { get { return m_fifoCellRealTimeDataFifo; } }

        #region UI states
        public StateMachine uiStateMachine { get { return _uiStateMachine; } }

        #endregion

        #region Statics
        /// <summary>
        /// Resolution values copied from the schema in Init; they stay 0 until then.
        /// GetFloatNormalization(0) returns 1, so any scaling done before Init leaves values
        /// unchanged.
        /// </summary>
        public static int OvNorm = 0;
        public static int ScNorm = 0;
        public static int CellVoltageNorm = 0;
        public static int CellTempNorm = 0;
        public static int InterCellVoltageNorm = 0;
        public static int StringAmbTemp = 0;
        #endregion

        /// <summary>
        /// Private so that Instance stays the only way in; it creates the manager and session data
        /// but no FIFOs or client, which wait for Init.
        /// </summary>
        private SystemControllerClass()
        {
            _mgr = new CVOWMgr();
            m_activeSessionInfo = new ActiveSessionData();

        }

        ~SystemControllerClass()
        {
        
        }

        #region Initialization

        /// <summary>
        /// Sets up everything the threads need, in order: the FIFOs, then the client, then the
        /// engine wiring, then the state machine, then the events. It must run before
        /// StartSysContoller, because the command thread uses the FIFOs and blocks on the pause
        /// event that this method sets.
        /// </summary>
        public void Init()
        {
            if (_bInit) return;

            _bInit = true;
            // Replaces the manager the constructor made; references taken from VOW before this
            // point refer to the old one.
            _mgr = new CVOWMgr();

            SystemControllerClass.InitFDMSchemaFields();


            // Synchronization blocking fifo queue for command processing -- must be initialized here.
            m_CmdFifo = new blockingFifoClass();
            m_StatusFifo = new blockingFifoClass();
            m_VelocityRequestFifo = new blockingFifoClass();
            m_VelocityStatusFifo = new blockingFifoClass();
            m_VelocityRxDataFifo = new blockingFifoClass();
            m_StringRealTimeDataFifo = new blockingFifoClass();
            m_fifoCellRealTimeDataFifo = new blockingFifoClass();

            // Keeps a client assigned through vDefaultClientInstance; only creates one when none
            // was supplied, passing the current verbose flag.
            if (null == _vClientInstance)
            {
                if (bVerboseDebugLogging)
                {
                    _vClientInstance = new vClient(true);
                }
                else
                {
                    _vClientInstance = new vClient(false);
                }


                SetLogging(bVerboseDebugLogging);
            }

            // The engines keep these references. The download thread copies them once when it
            // starts, so they must be in place before StartAllThreads.
            DownloadEngine.SystemController = this;
            DownloadEngine.CurrentClient = this.vDefaultClientInstance;

            CovProcessingEngine.SystemController = this;
            CovProcessingEngine.vClient = this.vDefaultClientInstance;
            vCmd_States.Load_VCmd_StateMachineStates(this);

            // The command loop waits on this event at the top of each pass. Setting it here lets
            // the loop run; resetting it elsewhere would hold the loop before its next pass.
            m_signalingData.m_evSignalPauseRequest.Set();
          
            this.Event_MainProcessingThread.Set();
            // The resolutions are read from the schema definition classes here; they reflect
            // whatever InitFDMSchemaFields(client) has loaded by the time Init runs.
            OvNorm = FDM_DataDefintionClass.Strings_Configuration.OverallVoltage.Resolution;
            ScNorm = FDM_DataDefintionClass.Strings_Configuration.StringCurrent.Resolution;
            CellVoltageNorm = FDM_DataDefintionClass.CELL.CellVoltage.Resolution;
            CellTempNorm = FDM_DataDefintionClass.CELL.CellTemperature.Resolution;
            InterCellVoltageNorm = FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellVoltage.Resolution;
            StringAmbTemp = FDM_DataDefintionClass.Strings_Configuration.HighAmbientTemperature.Resolution;


        }

        /// <summary>
        /// Sets the stop request, which the command and download loops check with a 5 ms wait. It
        /// also sets the main-processing gate, so a command thread waiting on that gate wakes and
        /// reaches its stop check.
        /// </summary>
        private void Terminate()
        {      
            m_signalingData.m_evSignalStopRequest.Set();
            this.Event_MainProcessingThread.Set();
        }

        /// <summary>
        /// TimeOut is only written to the console. The method waits the fixed one-second
        /// threadTerminateTimeout to give the threads time to see the stop request before the
        /// client is released, and it returns false whether or not that succeeds.
        /// </summary>
        public bool TerminateThreads(int TimeOut)
        {
            string s;
            bool bStop = false;
            try
            {
                s = string.Format("TerminateThreads {0}", TimeOut);
                Console.WriteLine(s);
                Terminate();
                Thread.Sleep(SystemControllerClass.threadTerminateTimeout);
                Dispose();
            }
            catch (SystemException e)
            {
                s = "TerminateThreads :: (" + e.Message + ")";
                System.Diagnostics.Debug.WriteLine(s);
            }
            return bStop;
        }

        /// <summary>
        /// Same sequence as TerminateThreads, but releases the client through DisposeReleaseClient,
        /// which passes true to DeleteClient.
        /// </summary>
        public bool TerminateThreadsReleaseClient()
        {
            string s;
            bool bStop = false;
            try
            {
                s = string.Format("TerminateThreadsReleaseClient: invoked");
                Console.WriteLine(s);
                Terminate();
                Thread.Sleep(SystemControllerClass.threadTerminateTimeout);
                DisposeReleaseClient();
            }
            catch (SystemException e)
            {
                s = "TerminateThreads :: (" + e.Message + ")";
                System.Diagnostics.Debug.WriteLine(s);
            }
            return bStop;
        }

        /// <summary>
        /// Exceptions of these two types are written to the console and swallowed, so a caller
        /// cannot tell from this method whether the threads started.
        /// </summary>
        public void StartSysContoller()
        {
            string s;
            try
            {
                StartAllThreads();
            }
            catch (DebugExceptionClass e)
            {
                s = "StartSysContoller :: (" + e.Message + ")";
                Console.WriteLine(s);
            }
            catch (SystemException e)
            {
                s = "StartSysContoller :: (" + e.Message + ")";
                Console.WriteLine(s);
            }
            return;
        }

        /// <summary>
        /// Deletes the client with false, waits 300 ms, then clears the reference. Afterwards
        /// connection-dependent getters return empty strings or cached states, while the engines
        /// still hold the old client object.
        /// </summary>
        public void Dispose()
        {
            if (vDefaultClientInstance != null)
            {
                vDefaultClientInstance.DeleteClient(false);
                Thread.Sleep(300);
            }
            if (_vClientInstance != null)
                _vClientInstance = null;
        }

        /// <summary>
        /// Identical to Dispose except that DeleteClient is passed true.
        /// </summary>
        public void DisposeReleaseClient()
        {
            if (vDefaultClientInstance != null)
            {
                vDefaultClientInstance.DeleteClient(true);
                Thread.Sleep(300);
            }
            if (_vClientInstance != null)
                _vClientInstance = null;
        }
        #endregion

        #region static stuff: singleton accessor and controller thread runnable
        /// <summary>
        /// Creates the instance on first use under _SingletonLock. When the current process name
        /// contains "devenv", no instance is created and null is returned, so callers in such a
        /// process receive null. Construction exceptions are rethrown to the caller.
        /// </summary>
        public static SystemControllerClass Instance
        {
            get
            {

                lock ((_SingletonLock))
                {

                    if (null == m_instance)
                    {

                        try
                        {
                            bool b = System.Diagnostics.Process.GetCurrentProcess().ProcessName.IndexOf("devenv") != -1;
                            if (!b)
                                m_instance = new SystemControllerClass();

                        }
                        catch (Exception e)
                        {
                            int hr = System.Runtime.InteropServices.Marshal.GetHRForException(e);
                            throw e;
                        }
                    }
                }
                return m_instance;
            }
        }

        private static void InstantiateMyTypeFail(System.AppDomain domain)
        {
            try
            {
                // NEXT STATMENT CREATE and INIT an instance of a type.
                domain.CreateInstance("Assembly text name, Version, Culture, PublicKeyToken", "MyType");
            }

            catch (System.Exception e)
            {
                Console.WriteLine();
                Console.WriteLine(e.Message);
            }
        }



        // This routine starts up the command processing thread and the engine threads.
        private void StartAllThreads()
        {
            string s;
            s = "StartAllThreads";
            Console.WriteLine(s);


            // The controller thread is a background thread, so it does not keep the process alive;
            // it receives this controller as its start argument.
            ParameterizedThreadStart vCmdhreadRunHandlerArgs = new ParameterizedThreadStart(vCmdThreadRunHandler);
            _SystemControllerThread = new Thread(vCmdhreadRunHandlerArgs);
            _SystemControllerThread.Priority = ThreadPriority.Normal;
            _SystemControllerThread.Name = "SystemController Thread";
            _SystemControllerThread.IsBackground = true;
            _SystemControllerThread.Start(this);

            // The engine threads start right after the controller thread; the download thread
            // reads the SystemController and client set in Init.
            DownloadEngine.StartThread();
            CovProcessingEngine.StartThread();
            ProgressEngine.StartThread();

        }

        /// <summary>
        /// Returns true if the stop-ack event is signalled within TimeOut milliseconds and false on
        /// timeout.
        /// </summary>
        bool bWaitOnAllThreadsToFinish(int TimeOut)
        {
            string s = "bWaitOnAllThreadsToFinish:: START";
            Console.WriteLine(s);
            bool allThreadFinished = this.m_signalingData.m_evSignalStopAck.WaitOne(TimeOut, false);
            s = string.Format("bWaitOnAllThreadsToFinish:: Finished? {0}\n", allThreadFinished);
            Console.WriteLine(s);
            return allThreadFinished;
        }

        static void InitFDMSchemaFields()
        {
        }

        /// <summary>
        /// Loads every schema group against the given client in a fixed order. Init does not call
        /// it, so callers run it separately. The first failure is written to the console and
        /// rethrown, which leaves the later groups unloaded.
        /// </summary>
        public void InitFDMSchemaFields(vClient client)
        {
            try
            {
                FDM_DataDefintionClass.BAM.Initialize(client);
                FDM_DataDefintionClass.Battery.Initialize(client);
                FDM_DataDefintionClass.CELL.Initialize(client);
                FDM_DataDefintionClass.Customer.Initialize(client);
                FDM_DataDefintionClass.Linker_ConfigAndSetup.Initialize(client);
                FDM_DataDefintionClass.Linker_DeviceStatusAndControl.Initialize(client);
                FDM_DataDefintionClass.Linker_Protocol.Initialize(client);
                FDM_DataDefintionClass.Linker_Provisioning.Initialize(client);
                FDM_DataDefintionClass.Discharges.Initialize(client);
                FDM_DataDefintionClass.Location.Initialize(client);
                FDM_DataDefintionClass.SAM.Initialize(client);
                FDM_DataDefintionClass.Strings_AlarmsConfig.Initialize(client);
                FDM_DataDefintionClass.Strings_Configuration.Initialize(client);
                FDM_StartupWiz_EquipmentOwnerInfo.Initialize(client);
                FDM_DataDefintionClass.FDM_HardwareStartup.Initialize(client);
                FDM_DataDefintionClass.FileTransferFilters.Initialize(client);
                FDM_DataDefintionClass.InterTier.Initialize(client);

            }
            catch (Exception e)
            {
                Console.WriteLine("Failed:SystemControllerClass InitFDMSchemaFields(): " + e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Does nothing without a client. It enables general logging according to the flag and
        /// turns data, COV and read-cache logging off on every call.
        /// </summary>
        private void SetLogging(bool bEnable)
        {
            if (null != _vClientInstance)
            {
                _vClientInstance.EnableLogging = bEnable;
                _vClientInstance.EnableDataLogging = false;
                _vClientInstance.EnableCovDataLogging = false;
                _vClientInstance.EnableReadCacheLogging = false;
            }
        }
        #endregion

        #region Thread: V_CommandHandler
        /// <summary>
        /// This routine processes any new Commands waiting to be processed.
        /// </summary>
        /// <param name="args">The system controller instance.</param>
        public static void vCmdThreadRunHandler(Object args)
        {
            string s;
            UInt64 loopCnt;
            bool bExitThreadLoop = false;
            // args must be the SystemControllerClass passed by StartAllThreads; any other object
            // makes this cast throw before the loop starts.
            SystemControllerClass SystemController = (SystemControllerClass)args;

            try
            {
                // Waits two seconds before the first pass, then publishes Starting as the thread's
                // status.
                Thread.Sleep(2000);
                // The Message property of the velocity request FIFO serves as this thread's status
                // text; it moves through Starting, Paused, Running and then done or stopped.
                SystemController.m_VelocityRequestFifo.Message = "Starting";
                SystemController.m_signalingData.m_LastStatus.State = ThreadStatusArgs.States.StartNormal;
                loopCnt = 1;

                Thread.Sleep(50);
                // Each pass waits on the pause event, checks the stop request, runs one state
                // machine pass, waits on the main-processing gate and sleeps 10 ms.
                // bExitThreadLoop is never set to true, so the loop ends only through the breaks.
                do
                {
                    SystemController.m_VelocityRequestFifo.Message = "Paused";
                    // Blocks indefinitely until the pause request event is set; Init sets it.
                    SystemController.m_signalingData.m_evSignalPauseRequest.WaitOne(Timeout.Infinite, false);
                    SystemController.m_VelocityRequestFifo.Message = "Running";
                    SystemController.m_signalingData.m_LastStatus.State = ThreadStatusArgs.States.Running;
                    loopCnt++;

                    // Polls the stop request for 5 ms each pass; Terminate sets it together with
                    // the main-processing gate so the thread cannot stay parked below.
                    if (SystemController.m_signalingData.m_evSignalStopRequest.WaitOne(5, false))
                    {
                        s = string.Format("\r\n Velocity Thread Requested to stop\r\n");
                        Console.WriteLine(s);
                        break;
                    }

                    if (null != SystemController)
                        SystemController.VCmdStateMachine.ProcessStates();
                    else
                        break;

                    // This wait lets the download engine hold the state machine. The engine resets
                    // the gate while sending filters and transferring files, so a pass that
                    // finishes during that time waits here until the engine sets it again.
                    SystemController.Event_MainProcessingThread.WaitOne(Timeout.Infinite, false);


                    Thread.Sleep(10);
                } while (!bExitThreadLoop);

                try
                {
                    // After a stop, unregisters every COV, drains the client's FIFO by reading
                    // FifoData until its size is 0 or it yields null, then clears the local data
                    // FIFO. Errors here are logged and swallowed so the final status is still
                    // written.
                    if (SystemController.vDefaultClientInstance != null)
                    {
                        SystemController.vDefaultClientInstance.CovUnRegisterForAll();
                        ReportFifoData info = null;
                        do
                        {
                            if (SystemController.vDefaultClientInstance.FifoSize == 0)
                            {
                                break;
                            }
                            info = SystemController.vDefaultClientInstance.FifoData;


                        } while (info != null);

                        SystemController.fifoVelocityData.ClearFifoData();
                    }

                }
                catch (Exception e)
                {

                    s = string.Format("SystemException :: System Controller thread:: {0}", e.Message);
                    Console.WriteLine(s);

                }
                SystemController.m_VelocityRequestFifo.Message = "done";
                SystemController.m_signalingData.m_LastStatus.State = ThreadStatusArgs.States.Stopped;
            }
            catch (DebugExceptionClass e)
            {
                // In each failure path the thread marks itself stopped and returns without
                // updating m_LastStatus, so that status keeps its last value, normally Running.
                SystemController.m_VelocityRequestFifo.Message = "stopped";
                s = "SystemException :: System Controller thread:: (" + e.Message + ")";
                Console.WriteLine(s);
                return;
            }
            catch (ThreadAbortException tae)
            {
                SystemController.m_VelocityRequestFifo.Message = "stopped";
                s = "ThreadAbortException :: System Controller thread:: (" + tae.Message + ")";
                Console.WriteLine(s);
                return;
            }
            catch (SystemException e)
            {
                SystemController.m_VelocityRequestFifo.Message = "stopped";
                s = "SystemException :: System Controller thread::";
                Console.WriteLine(s);
                s = "SystemException :: System Controller thread:: (" + e.Message + ")";
                Console.WriteLine(s);
                return;
            }

        }
        #endregion Thread: velocityCommands


        /// <summary>
        /// Computes 10^resolution and returns its reciprocal as the factor that scales stored
        /// integers down. For example, resolution 3 gives 1000 and returns 0.001, and resolution 0
        /// returns 1. Only an underflow to 0 (a very negative resolution) hits the guard, which
        /// yields 1.
        /// </summary>
        public static float GetFloatNormalization(int resolution)
        {
            double val = Math.Pow(10.0, (double)resolution);
            if (val == 0.0)
                val = 1.0;

            val = 1.0 / val;

            return (float)val;

        }

        /// <summary>
        /// Returns 10^resolution itself, the inverse of GetFloatNormalization. Resolution 2 gives
        /// 100, and GetFloatNormalization(2) × SetFloatNormalization(2) = 1.
        /// </summary>
        public static float SetFloatNormalization(int resolution)
        {
            double val = Math.Pow(10.0, (double)resolution);
            if (val == 0.0)
                val = 1.0;

            return (float)val;

        }
        /// <summary>
        /// Loads StringRTData.bin from the application base directory into the string history store
        /// for the first string of the battery found at MMX 0, then logs the elapsed milliseconds.
        /// A battery must exist at MMX 0, and its string list must be non-empty.
        /// </summary>
        public static void CreateOverallStringParamatersTestFile()
        {
            string filename = System.AppDomain.CurrentDomain.BaseDirectory + "StringRTData.bin";
            BatteryBO b = Instance.VOW.FindBatteryByMMX(0);
            List<StringBO> sList = Instance.VOW.FindStrings(b.Data.ID);
            
            if( null != sList )
            {
                NormalizationStringHistoryRec norms = Instance.Normalization_RealtimeData;

                vHelper_FileReaderStringHistoryDB HistoryFileReader;

                HistoryFileReader = new vHelper_FileReaderStringHistoryDB(norms);

                ushort StringID = sList[0].Data.ID;
                ushort BatteryID = b.Data.ID;
               
                ushort TotalMeasurementPoints = sList[0].Data.TotalMeasurementPoints;


                int rec_cnt = 0;
                int cur_cnt = 0;
                int totalTime = 0;
                string s;
                totalTime = System.Environment.TickCount;
                // Every stored string history record is deleted first, not only this string's, so
                // after the call the store holds just the file's contents.
                rec_cnt = HistoryFileReader.DeleteAllStringHistoryRecords();
                rec_cnt = HistoryFileReader.ReadAll(filename, StringID, BatteryID, true);
                totalTime = System.Environment.TickCount - totalTime;
                s = string.Format("Total Time Str DB INSERT: {0} ms", totalTime);
                Console.WriteLine(s);
            }
        }






        #region GUI Strlength fields

        /// <summary>
        /// Each limit here is one less than the width of the matching schema field; for example, a
        /// field width of 33 allows 32 characters. These are only meaningful after the schema
        /// groups have been loaded.
        /// </summary>
        public int GuiStrLength_BatteryName { get { return FDM_DataDefintionClass.Battery.BatteryName.FieldWidth - 1; } }

        public int GuiStrLength_CustomerName { get { return FDM_DataDefintionClass.Customer.Name.FieldWidth - 1; } }
        public int GuiStrLength_CustomerAddress { get { return FDM_DataDefintionClass.Customer.StreetAddress.FieldWidth - 1; } }
        public int GuiStrLength_CustomerCity { get { return FDM_DataDefintionClass.Customer.City.FieldWidth - 1; } }
        public int GuiStrLength_CustomerState { get { return FDM_DataDefintionClass.Customer.State.FieldWidth - 1; } }
        public int GuiStrLength_CustomerZipcode { get { return FDM_DataDefintionClass.Customer.ZipCode.FieldWidth - 1; } }
        public int GuiStrLength_CustomerContactName { get { return FDM_DataDefintionClass.Customer.ContactPerson.FieldWidth - 1; } }
        public int GuiStrLength_CustomerPhone { get { return FDM_DataDefintionClass.Customer.PhoneNumber.FieldWidth - 1; } }
        public int GuiStrLength_CustomerPhoneExt { get { return FDM_DataDefintionClass.Customer.PhoneExtension.FieldWidth - 1; } }
        public int GuiStrLength_CustomerCellPhone { get { return FDM_DataDefintionClass.Customer.CellPhoneNumber.FieldWidth - 1; } }
        public int GuiStrLength_CustomerFax { get { return FDM_DataDefintionClass.Customer.FaxNumber.FieldWidth - 1; } }
        public int GuiStrLength_CustomerEmail { get { return FDM_DataDefintionClass.Customer.EMailAddress.FieldWidth - 1; } }

        public int GuiStrLength_DialInPhoneNumber { get { return FDM_DataDefintionClass.Linker_ConfigAndSetup.DialInPhoneNumber.FieldWidth - 1; } }
        public int GuiStrLength_DialOutPhoneNumber { get { return FDM_DataDefintionClass.Linker_ConfigAndSetup.DialOutPhoneNumber.FieldWidth - 1; } }

        public int GuiStrLength_LocationName { get { return FDM_DataDefintionClass.Location.Name.FieldWidth - 1; } }
        public int GuiStrLength_LocationAddress { get { return FDM_DataDefintionClass.Location.StreetAddress.FieldWidth - 1; } }
        public int GuiStrLength_LocationCity { get { return FDM_DataDefintionClass.Location.City.FieldWidth - 1; } }
        public int GuiStrLength_LocationState { get { return FDM_DataDefintionClass.Location.State.FieldWidth - 1; } }
        public int GuiStrLength_LocationZipcode { get { return FDM_DataDefintionClass.Location.ZipCode.FieldWidth - 1; } }
        public int GuiStrLength_LocationContactName { get { return FDM_DataDefintionClass.Location.ContactPerson.FieldWidth - 1; } }
        public int GuiStrLength_LocationPhone { get { return FDM_DataDefintionClass.Location.PhoneNumber.FieldWidth - 1; } }
        public int GuiStrLength_LocationPhoneExt { get { return FDM_DataDefintionClass.Location.PhoneExtension.FieldWidth - 1; } }
        public int GuiStrLength_LocationCellPhone { get { return FDM_DataDefintionClass.Location.CellPhoneNumber.FieldWidth - 1; } }
        public int GuiStrLength_LocationFax { get { return FDM_DataDefintionClass.Location.FaxNumber.FieldWidth - 1; } }
        public int GuiStrLength_LocationEmail { get { return FDM_DataDefintionClass.Location.EMailAddress.FieldWidth - 1; } }

        public int GuiStrLength_StringNames { get { return FDM_DataDefintionClass.Strings_Configuration.StringName.FieldWidth - 1; } }

        public int GuiStrLength_cboCellManufacturer { get { return FDM_DataDefintionClass.Strings_Configuration.MonoblocManufacturer.FieldWidth - 1; } }
        public int GuiStrLength_cboCellModelNumber { get { return FDM_DataDefintionClass.Strings_Configuration.MonoblocModelNumber.FieldWidth - 1; } }
        /// <summary>
        /// These four limits are fixed numbers, not taken from the schema.
        /// </summary>
        public int GuiStrLength_CellCapacity { get { return 4; } }
        public int GuiStrLength_CellResistance { get { return 5; } }
        public int GuiStrLength_NumMeasurementPoints { get { return 4; } }
        public int GuiStrLength_VoltageMeasurementPoint { get { return 4; } }

        public int GuiStrLength_AgentInfoName { get { return FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation__StartupEngineerName.FieldWidth - 1; } }
        public int GuiStrLength_AgentInfoCompanyName { get { return FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation_StartupCompanyName.FieldWidth - 1; } }
        public int GuiStrLength_AgentInfoCompanyAddress { get { return FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation_StartupCompanyStreetAddress.FieldWidth - 1; } }
        public int GuiStrLength_AgentInfoCompanyCity { get { return FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation_StartupCompanyCity.FieldWidth - 1; } }
        public int GuiStrLength_AgentInfoCompanyState { get { return FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation_StartupCompanyState.FieldWidth - 1; } }
        public int GuiStrLength_AgentInfoCompanyZip { get { return FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation_StartupCompanyZipCode.FieldWidth - 1; } }
        public int GuiStrLength_AgentInfoPhone { get { return FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation_StartupEngineerPhoneNumber.FieldWidth - 1; } }
        public int GuiStrLength_AgentInfoEmail { get { return FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation_StartEngineerEMailAddress.FieldWidth - 1; } }
        public int GuiStrLength_AgentInfoPONumber { get { return FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation_StartupPOnumber.FieldWidth - 1; } }

        public int GuiStrLength_EquipmentOwnerInfoSiteID { get { return FDM_StartupWiz_EquipmentOwnerInfo.m_SiteInformation__str_sys_siteIdentifier.FieldWidth - 1; } }
        public int GuiStrLength_EquipmentOwnerInfoTagNumber { get { return FDM_StartupWiz_EquipmentOwnerInfo.m_LinkerConfiguration__str_lnk_equipmentTagNumber.FieldWidth - 1; } }

        public int GuiStrLength_BAMEquipmentTagNumber { get { return FDM_DataDefintionClass.BAM.m_equipmentTagNumber.FieldWidth - 1; } }

        public int GuiStrLength_SAMEquipmentTagNumber { get { return FDM_DataDefintionClass.SAM.m_SAMConfiguration__str_sam_equipmentTagNumber.FieldWidth - 1; } }



        #endregion






    #region File Transfer Procesing Engine
    
    /// <summary>
    /// Owns the queue of download requests and the worker thread that processes them one at a time.
    /// Its static flags are shared by every instance and are read by SystemControllerClass to
    /// report on downloads.
    /// </summary>
    public class FileDownloadEngine
    {

        #region STATIC MEMBERS
        /// <summary>
        /// Set when a request's filter is sent. It is cleared when a request fails, times out,
        /// completes, falls to the default case or throws, and also at the end of
        /// GetStringHistoryFilesFromServer.
        /// </summary>
        private static bool _bFileDownloadInProgress = false;
        public static bool FileDownloadInProgress
        {
            get
            {
                return _bFileDownloadInProgress;
            }
            set
            {
                _bFileDownloadInProgress = value;
            }
        }
        /// <summary>
        /// Set when the thread dequeues a request and reset to NotDefined_Last only when a dequeue
        /// attempt returns nothing. After a download finishes it keeps the last type until then,
        /// which is why readers pair it with FileDownloadInProgress.
        /// </summary>
        private static EnumFileToDownload _FileTypeCurrentlyBeingDownloaded = EnumFileToDownload.NotDefined_Last;
        public static EnumFileToDownload FileTypeCurrentlyBeingDownloaded
        {
            get 
            {
                return _FileTypeCurrentlyBeingDownloaded;
            }
            private set
            {
                _FileTypeCurrentlyBeingDownloaded = value;
            }
        }

        /// <summary>
        /// 100 ms. A duplicate detail point is moved later by this much, once per step, until it
        /// reaches a dataset without a matching point.
        /// </summary>
        private static TimeSpan TimeToAdd = new TimeSpan(0, 0, 0, 0, 100);
        #endregion
        /// <summary>
        /// Held by the download thread around the filter send and around each COV queue check.
        /// DownloadProgressEngine has its own lock object, so the two do not exclude each other.
        /// </summary>
        public object ThreadLock = new Object();
        #region MEMBERS

        /// <summary>
        /// Set by Init. The thread copies it once at start and uses that copy only to ask for the
        /// file size; the other client calls go through
        /// SystemControllerClass.Instance.vDefaultClientInstance.
        /// </summary>
        private vClient _CurrentClient;
        public vClient CurrentClient
        {
            get
            {
                return _CurrentClient;
            }
            set
            {
                _CurrentClient = value;
            }
        }
        /// <summary>
        /// Must be set before StartThread; the thread reads it once and then uses it for the stop
        /// event, the connection state and the main-processing gate.
        /// </summary>
        private SystemControllerClass _SystemController;
        public SystemControllerClass SystemController
        {
            get
            {
                return _SystemController;
            }
            set
            {
                _SystemController = value;
            }
        }


        /// <summary>
        /// Responses are expected here as downloadInfoClass objects; the thread clears it when it
        /// starts and takes one item per WaitingOnCOV pass.
        /// </summary>
        private blockingFifoClass _CovResponseQueue = new blockingFifoClass();
        public blockingFifoClass CovResponseQueue
        {
            get
            {
                return _CovResponseQueue;
            }
            set
            {
                _CovResponseQueue = value;
            }
        }


        /// <summary>
        /// Requests are appended at the tail by DownloadFile and taken from the head by the thread,
        /// so they are handled in arrival order.
        /// </summary>
        private blockingFifoClass _FileRequestFifo = new blockingFifoClass();
        // For the threads used ---
        protected blockingFifoClass FileRequestFifo { get { return _FileRequestFifo; } }
        protected int FifoSize { get { return _FileRequestFifo.FifoSize; } }

        public UInt32 GetNumberOfRequestsQueued()
        {
            return (UInt32)this.FifoSize;
        }
        /// <summary>
        /// Scans a snapshot of the queue and stops at the first request with the same
        /// FileToDownload; the request now being processed is no longer in the queue and is not
        /// found here. Every queued item must be a downloadInfoClass.
        /// </summary>
        public bool IsRequestAlreadyInQ(EnumFileToDownload fileType)
        {
            bool bAlreadyRequested = false;
            object[] reqs = _FileRequestFifo.ToArray();
            foreach (object o in reqs)
            {
                downloadInfoClass req = (downloadInfoClass)o;
                if (req != null)
                    System.Diagnostics.Debug.WriteLine("IsRequestAlreadyInQ: req.FileToDownload = " + req.FileToDownload);
                if (req.FileToDownload == fileType)
                {
                    bAlreadyRequested = true;
                    break;
                    
                }
            }
            return bAlreadyRequested;
        }

        /// <summary>
        /// Empties the request queue; a request already taken by the thread keeps running.
        /// </summary>
        public void ClearDownloadList()
        {
            _FileRequestFifo.ClearFifoData();
        }


        /// <summary>
        /// Handlers are stored as handler.Invoke delegates; see the Register methods for how
        /// removal matches.
        /// </summary>
        private EventHandler<DownloadedFileEventArgs> _FileDownLoadStatusChanged = null;

        private Thread _Thread = null;
        #endregion

        #region METHODS

        /// <summary>
        /// Appends the request to the tail; the thread takes requests from the head, so they run in
        /// the order queued.
        /// </summary>
        public void DownloadFile(downloadInfoClass dInfo, bool bNoDuplicates)
        {
            _FileRequestFifo.AddToTail(dInfo);
        }

        void DebugKeepQueueFilled(Object inObj)
        {
            downloadInfoClass info = (downloadInfoClass)inObj;
            int count = 0;
            while (true)
            {
                System.Threading.Thread.Sleep(SystemControllerClass.threadTerminateTimeout);
                if ( _FileRequestFifo.FifoSize < 2)
                {
                    System.Diagnostics.Debug.WriteLine("DebugKeepQueueFilled: adding request to queue. Count = " + ++count);
                    _FileRequestFifo.AddToTail(info);
                }
                bool bKeepGoing = true;
            }
        }

        public void DownloadFile(downloadInfoClass dInfo)
        {

               _FileRequestFifo.AddToTail(dInfo);

        }

        /// <summary>
        /// Pulls items from the head of the request queue and returns the first non-null one. It
        /// returns false with dInfo null when no attempt within the current queue size yields an
        /// item.
        /// </summary>
        protected bool bGetTail(out downloadInfoClass dInfo)
        {
            dInfo = null;
            for (int index = 0; index < this.FifoSize; index++)
            {
                object inDataElem = null;
                if (_FileRequestFifo.GetDataFromHead(ref inDataElem))
                {
                    if (null != inDataElem)
                    {
                        dInfo = (downloadInfoClass)inDataElem;
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns V_Error without calling the client when it is null. Otherwise it reads
        /// ServerFilename into LocalFilePath at ADMIN level with a 10 MB buffer and prints a banner
        /// to the debug output when the result is not V_Ok.
        /// </summary>
        public static V_ErrorCodes DownloadHistoryFile(vClient client, string LocalFilePath, string ServerFilename)
        {
            V_ErrorCodes lRc = V_ErrorCodes.V_Error;
            if (null == client)
                return lRc;

            System.Diagnostics.Debug.WriteLine("DownloadHistoryFile:" + DateTime.Now + ": downloading " + LocalFilePath);

            lRc = client.readFile(LocalFilePath, ServerFilename, EnumSecLevel.ADMIN, (10 * 1024 * 1024)); // 10Mb Buffer

            System.Diagnostics.Debug.WriteLine("DownloadHistoryFile:" + DateTime.Now + ": download done with status " + lRc);

            if (lRc != V_ErrorCodes.V_Ok)
            {
                System.Diagnostics.Debug.WriteLine("**********************************************");
                System.Diagnostics.Debug.WriteLine("*                                            *");
                System.Diagnostics.Debug.WriteLine("*           FILE DOWNLOAD FAILED             *");
                System.Diagnostics.Debug.WriteLine("*                                            *");
                System.Diagnostics.Debug.WriteLine("**********************************************");
            }

            return lRc;
        }


        /// <summary>
        /// sizeInBytes is 0 unless the client call fills it. The client must be non-null, since no
        /// check is made before the call.
        /// </summary>
        public static V_ErrorCodes GetFileSizeInBytes(vClient client, string filename, out UInt32 sizeInBytes)
        {
            sizeInBytes = 0;
            System.Diagnostics.Debug.WriteLine("GetFileSizeInBytes:" + DateTime.Now + " filename:" + filename);

            V_ErrorCodes lRc = V_ErrorCodes.V_Error;

            lRc = client.getServerFileSize(filename, EnumSecLevel.ADMIN, out sizeInBytes);

            System.Diagnostics.Debug.WriteLine("GetFileSizeInBytes:" + DateTime.Now + " size=" + lRc);

            if (lRc != V_ErrorCodes.V_Ok)
            {
                System.Diagnostics.Debug.WriteLine("*********************************************");
                System.Diagnostics.Debug.WriteLine("*                                           *");
                System.Diagnostics.Debug.WriteLine("*        GetFileSizeInBytes FAILED          *");
                System.Diagnostics.Debug.WriteLine("*                                           *");
                System.Diagnostics.Debug.WriteLine("*********************************************");
            }

            return lRc;
        }

        /// <summary>
        /// Asks the client how many bytes it has read from the server so far for the current
        /// transfer; DownloadProgressEngine divides this by the total size it was given.
        /// </summary>
        public static V_ErrorCodes GetBytesDownloaded(vClient client, string filename, out UInt32 sizeInBytes)
        {
            sizeInBytes = 0;

            V_ErrorCodes lRc = V_ErrorCodes.V_Error;

            lRc = client.getBytesReadFromServer(out sizeInBytes);

            if (lRc != V_ErrorCodes.V_Ok)
            {
                System.Diagnostics.Debug.WriteLine("*********************************************");
                System.Diagnostics.Debug.WriteLine("*                                           *");
                System.Diagnostics.Debug.WriteLine("*        GetBytesDownloaded FAILED          *");
                System.Diagnostics.Debug.WriteLine("*                                           *");
                System.Diagnostics.Debug.WriteLine("*********************************************");
            }

            return lRc;
        }
        /// <summary>
        /// Uses the shared controller's client, which is what the progress thread calls each
        /// second.
        /// </summary>
        public static V_ErrorCodes GetBytesDownloaded(string filename, out UInt32 sizeInBytes)
        {
            return (GetBytesDownloaded(SystemControllerClass.Instance.vDefaultClientInstance, filename, out sizeInBytes));

        }


        /// <summary>
        /// Downloads a fixed list of six files again and again and compares each with a reference
        /// copy. A failed file ends only the current pass; the outer loop continues until runs
        /// reaches Int32.MaxValue - 1, and the result of the last file attempted is returned.
        /// </summary>
        public static bool ExecuteDownloadTest(vClient client)
        {
            List<string> expectedFiles = new List<string>();

            expectedFiles.Add("d.hex");
            expectedFiles.Add("dischrg.hex");
            expectedFiles.Add("l.hex");
            expectedFiles.Add("linker.hex");
            expectedFiles.Add("longname1.hex");
            expectedFiles.Add("longname2.hex");

            int runs = 1;
            bool bSuccessfulDownload = false;
            do
            {
                System.Diagnostics.Debug.WriteLine("ExecuteDownloadTest: starting test run: " + runs++);

                foreach (string filename in expectedFiles)
                {
                    System.Diagnostics.Debug.WriteLine("ExecuteDownloadTest: downloading file:" + filename);
                    bSuccessfulDownload = dloadFile(client, filename);
                    if (!bSuccessfulDownload)
                    {
                        System.Diagnostics.Debug.WriteLine("ExecuteDownloadTest: failed on file:" + filename);
                        break;
                    }
                    System.Diagnostics.Debug.WriteLine("ExecuteDownloadTest: done downloading file:" + filename);
                }
            } while (runs < Int32.MaxValue - 1);

            return bSuccessfulDownload;
        }


        /// <summary>
        /// Deletes the local copy in the current directory, hashes the reference copy, downloads
        /// the file with a 100 MB buffer and hashes the result. Because the reference is hashed
        /// first, a missing reference file throws before any transfer starts.
        /// </summary>
        private static bool dloadFile(vClient client, string fileName)
        {
            //Download file from linker to current directory.
            System.IO.File.Delete(fileName);

            string sig1 = Compute_MD5Hash_FromFile(@"C:\file_dload_testfiles\" + fileName);

            V_ErrorCodes lRc = client.readFile(fileName, fileName, EnumSecLevel.ADMIN, 100 * 1024 * 1024);

            if (lRc != V_ErrorCodes.V_Ok)
            {
                System.Diagnostics.Debug.WriteLine("Download error - file:" + fileName + " result:" + lRc);
                return false;
            }

            string sig2 = Compute_MD5Hash_FromFile("." + "\\" + fileName);
            if (sig1 != sig2)
            {
                System.Diagnostics.Debug.WriteLine("Download error - file:" + fileName + " MDFs do not match" + lRc);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Opens the file read-only with FileShare.ReadWrite, so it can be hashed while another
        /// handle has it open. It returns the 16-byte MD5 digest as a 24-character Base64 string.
        /// </summary>
        public static string Compute_MD5Hash_FromFile(string FileNameAndPath)
        {
            using (System.IO.FileStream _inputStream = new System.IO.FileStream(FileNameAndPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                var md5Gen = new System.Security.Cryptography.MD5CryptoServiceProvider();
                // Compute the hash of the file.
                return Convert.ToBase64String(md5Gen.ComputeHash(_inputStream));
            }
        }


        /// <summary>
        /// Writes the filter for the request's file type to the server through the shared client
        /// and reports the time taken and the status. It returns V_Error for a null request or for
        /// a file type other than the five handled here, and in those cases contacts nothing.
        /// </summary>
        public V_ErrorCodes SendHistoryFileFiltersToServer(ref downloadInfoClass dInfo)
        {
            V_ErrorCodes lr = V_ErrorCodes.V_Error;

            if (dInfo == null)
                return lr;

            string s = "";
            int TimeStart = 0;
            int TotalTime = 0;

            EnumFileToDownload fileToGet = dInfo.FileToDownload;

            TimeStart = Environment.TickCount;

            switch (fileToGet)
            {
                case EnumFileToDownload.StringHistory:
                    lr = FDM_DataDefintionClass.FileTransferFilters.Write_FileFilter_StringHistory(SystemControllerClass.Instance.vDefaultClientInstance, dInfo.FileFilterInfo);
                    TotalTime = Environment.TickCount - TimeStart;
                    s = string.Format("Filter - StringHistory: {0} ms {1}", TotalTime, lr.ToString());
                    StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);
                    break;

                case EnumFileToDownload.ResistanceHistory:
                    lr = FDM_DataDefintionClass.FileTransferFilters.Write_FileFilter_ResistanceDataHistory(SystemControllerClass.Instance.vDefaultClientInstance, dInfo.FileFilterInfo);
                    TotalTime = Environment.TickCount - TimeStart;
                    s = string.Format("Filter - ResistanceHistory: {0} ms {1}", TotalTime, lr.ToString());
                    StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);
                    break;

                case EnumFileToDownload.DischargeSummaryFileTransfer:
                    lr = FDM_DataDefintionClass.FileTransferFilters.Write_FileFilter_DischargeSummary(SystemControllerClass.Instance.vDefaultClientInstance, dInfo.FileFilterInfo);
                    TotalTime = Environment.TickCount - TimeStart;
                    s = string.Format("Filter - DischargeSummrary History: {0} ms {1}", TotalTime, lr.ToString());
                    StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);
                    break;

                case EnumFileToDownload.DischargeHistoryFileTransfer:
                    lr = FDM_DataDefintionClass.FileTransferFilters.Write_FileFilter_DischargeHistory(SystemControllerClass.Instance.vDefaultClientInstance, dInfo.FileFilterInfo);
                    TotalTime = Environment.TickCount - TimeStart;
                    s = string.Format("Filter - DischargeHistory (Data) History: {0} ms {1}", TotalTime, lr.ToString());
                    StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);
                    break;

                case EnumFileToDownload.EventHistoryFileTransfer:
                    lr = FDM_DataDefintionClass.FileTransferFilters.Write_FileFilter_EventHistory(SystemControllerClass.Instance.vDefaultClientInstance, dInfo.FileFilterInfo);
                    TotalTime = Environment.TickCount - TimeStart;
                    s = string.Format("Filter - Event History File: {0} ms {1}", TotalTime, lr.ToString());
                    StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);
                    break;
            }

            return lr;

        }

        /// <summary>
        /// Writes every field of the request to the debug output between two rows of stars.
        /// </summary>
        private void SendDownloadInfoToDebug(downloadInfoClass dInfo)
        {
            System.Diagnostics.Debug.WriteLine("********************************");
            System.Diagnostics.Debug.WriteLine("FileDownLoadEngine: DownloadInfo");
            System.Diagnostics.Debug.WriteLine(dInfo.FiledownloadName);
            System.Diagnostics.Debug.WriteLine(dInfo.FileDownloadStatus);
            System.Diagnostics.Debug.WriteLine(dInfo.FileFilterInfo);
            System.Diagnostics.Debug.WriteLine(dInfo.FileToDownload);
            System.Diagnostics.Debug.WriteLine(dInfo.FriendlyName);
            System.Diagnostics.Debug.WriteLine(dInfo.LocalFilename);
            System.Diagnostics.Debug.WriteLine(dInfo.NumRecords);
            System.Diagnostics.Debug.WriteLine(dInfo.PercentDone);
            System.Diagnostics.Debug.WriteLine(dInfo.ServerFilename);
            System.Diagnostics.Debug.WriteLine(dInfo.Tag);
            System.Diagnostics.Debug.WriteLine(dInfo.Time_CovArrivedTime);
            System.Diagnostics.Debug.WriteLine(dInfo.Time_End);
            System.Diagnostics.Debug.WriteLine(dInfo.Time_FileFilterCommand);
            System.Diagnostics.Debug.WriteLine(dInfo.Time_GetFileFromServerTime);
            System.Diagnostics.Debug.WriteLine(dInfo.Time_LoadToDatabase);
            System.Diagnostics.Debug.WriteLine(dInfo.Time_Start);
            System.Diagnostics.Debug.WriteLine("********************************");

        }


        /// <summary>
        /// Despite its name, this handles all five file types. It downloads the server file, then
        /// loads it into the database in the way that suits its type, recording record counts and
        /// times on dInfo. The return value is the download status only; load results are reported
        /// through dInfo and status messages. The in-progress flag is cleared on every path that
        /// reaches the end.
        /// </summary>
        protected static V_ErrorCodes GetStringHistoryFilesFromServer(ref downloadInfoClass dInfo)
        {
            Console.WriteLine("In GetStringHistoryFiles: Enter");
            V_ErrorCodes lr = V_ErrorCodes.V_Ok;
            String BaseDir = System.AppDomain.CurrentDomain.BaseDirectory;
            string s = "";
            int TimeStart = 0;
            int TimeStop = 0;
            int TotalTime = 0;
            int TotalTimeDl = 0;

            // FileFilterInfo must be set on the request; its battery and string IDs select which
            // stored records are replaced.
            ushort currentBattID = dInfo.FileFilterInfo.BatteryID;
            ushort currentStringID = dInfo.FileFilterInfo.StringID;
            // Retrieve from linker (and save off the file)
            TimeStart = Environment.TickCount;
            TotalTimeDl = TimeStart;

            // BaseDir now holds the full path under the application base directory, which the
            // readers below open; the download itself is given LocalFilename as it stands.
            BaseDir = System.IO.Path.Combine(BaseDir, dInfo.LocalFilename);
            lr = DownloadHistoryFile(SystemControllerClass.Instance.vDefaultClientInstance, dInfo.LocalFilename, dInfo.ServerFilename); 

            TotalTime = Environment.TickCount - TimeStart;
            dInfo.Time_GetFileFromServerTime = TotalTime;

            s = string.Format("Total Time DownloadHistoryFile[{0}]: {1} ms {2}", dInfo.LocalFilename, TotalTime, lr.ToString());
            StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);

            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);
            RawSqlDataHelperClass rawDataHelper = new RawSqlDataHelperClass();
            // Stays empty when there is no default hardware record, and the empty value is then
            // used when clearing and stamping discharge and event records.
            string linkerSerialNumber = string.Empty;
            HardwareBO hardware = SystemControllerClass.Instance.VOW.FindDefaultHardware();
            if (hardware != null)
            {
                linkerSerialNumber = hardware.Data.SerialNumber;
            }

            switch (dInfo.FileToDownload)
            {
                // The string's existing history and cell history are deleted before the file is
                // read, so the file replaces the stored records for this string; nothing is loaded
                // if the download failed.
                case EnumFileToDownload.StringHistory:

                    if (lr == V_ErrorCodes.V_Ok)
                    {
                        NormalizationStringHistoryRec norms = SystemControllerClass.Instance.Normalization_RealtimeData;
                        vHelper_FileReaderStringHistoryDB HistoryFileReader;
                        HistoryFileReader = new vHelper_FileReaderStringHistoryDB(norms);
                        TimeStart = Environment.TickCount;
                        int rc;
                        rc = HistoryFileReader.DeleteStringHistoryRecords(currentStringID);
                        rc = HistoryFileReader.DeleteStringCellHistoryRecords(currentStringID);
                        rc = HistoryFileReader.ReadAll(BaseDir, currentStringID, currentBattID, true);
                        dInfo.NumRecords = rc;

                        TotalTime = Environment.TickCount - TimeStart;
                        dInfo.Time_LoadToDatabase = TotalTime;

                        s = string.Format(" DB INSERT: [{0}] Total Time Str {1} ms NumRecords=[{2}]", BaseDir, TotalTime, dInfo.NumRecords);
                        StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);
                    }
                    break;

                // Both test types are passed as 0 when deleting this string's resistance records,
                // before the new file is read.
                case EnumFileToDownload.ResistanceHistory:
                    TimeStart = Environment.TickCount;
                    if (V_ErrorCodes.V_Ok == lr)
                    {
                        // Now insert the values to the DB!

                        int batteryTestType = 0;
                        int stringTestType = 0;

                        vHelper_FileReaderResistance2 HistoryFileReader = new vHelper_FileReaderResistance2();
                        TimeStart = Environment.TickCount;
                        HistoryFileReader.DeleteResistanceRecords(currentStringID, batteryTestType, stringTestType);
                        int rc = HistoryFileReader.ReadAll(BaseDir, currentStringID, currentBattID, true);
                        dInfo.NumRecords = rc;
                        TotalTime = Environment.TickCount - TimeStart;
                        dInfo.Time_LoadToDatabase = TotalTime;

                        s = string.Format("DB INSERT: [{0}] Total Time Str {1} ms NumRecords=[{2}]", BaseDir, TotalTime, dInfo.NumRecords);
                        StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);
                    }
                    break;

                // Summary records are read into a list that is kept on dInfo.Tag. Stored summary
                // data for this hardware serial number, battery and string is cleared even when
                // the file holds no records, so an empty file leaves no summaries; each record is
                // stamped with the serial number before it is written.
                case EnumFileToDownload.DischargeSummaryFileTransfer:
                    {
                        TimeStart = Environment.TickCount;
                        if (V_ErrorCodes.V_Ok == lr)
                        {
                            #region Read Summary Data

                            NormalizationStringHistoryRec norms = SystemControllerClass.Instance.Normalization_RealtimeData;
                            vHelper_DischargesData summaryData = new vHelper_DischargesData();
                            summaryData.SetNormalizations(norms.OverallVoltage, norms.StringCurrent, norms.CellVoltage,
                                norms.CellTemperature, 1, norms.AmbientTemperature1, 1);

                            TimeStart = Environment.TickCount;
                            List<DischargesSummaryData> HistoryFileReader = summaryData.ReadAll_SummaryData(BaseDir, true);
                            dInfo.Tag = HistoryFileReader;
                            TotalTime = Environment.TickCount - TimeStart;
                            dInfo.Time_LoadToDatabase = TotalTime;
                            s = string.Format("Total Time DischargesSummaryData Raw Read: {0} ms, NumRecords=[{1}]", TotalTime, HistoryFileReader.Count);
                            dInfo.NumRecords = HistoryFileReader.Count;


                            DataLayer.DataTableMethods.ClearDischargeData(linkerSerialNumber, dInfo.FileFilterInfo.BatteryID, dInfo.FileFilterInfo.StringID, true, false);

                            if (dInfo.NumRecords > 0)
                            {
                                foreach (DischargesSummaryData summaryRec in HistoryFileReader)
                                {
                                    summaryRec.LinkerSerialNumber = linkerSerialNumber;
                                }
                                RawSqlDataHelperClass helper = new RawSqlDataHelperClass();
                                helper.DischargeHistory.WriteSummaryHistoryRecords(HistoryFileReader);
                            }




                            #endregion Read Summary Data
                        }
                        break;
                    }

                // Detail points are read, and when there are any, stored history for the first
                // point's DischargeID is cleared. Every point is stamped with the serial number,
                // then sorted, regrouped by MassageDischargeDetailData and sorted again. The
                // result is stored both on the string object and in the database.
                case EnumFileToDownload.DischargeHistoryFileTransfer:
                    TimeStart = Environment.TickCount;
                    if (V_ErrorCodes.V_Ok == lr)
                    {
                        #region Read Detail Data


                        NormalizationStringHistoryRec norms = SystemControllerClass.Instance.Normalization_RealtimeData;

                        vHelper_DischargesData detailData = new vHelper_DischargesData();

                        detailData.SetNormalizations(norms.OverallVoltage, norms.StringCurrent, norms.CellVoltage,
                            norms.CellTemperature, 3, norms.AmbientTemperature1, 3);

                        List<DischargeHistoryFileData> HistoryFileReader = detailData.ReadAll_DischargeHistoryFileData(BaseDir, true);


                        if (HistoryFileReader.Count > 0)
                        {


                            DataLayer.DataTableMethods.ClearDischargeHistoryData(linkerSerialNumber, dInfo.FileFilterInfo.BatteryID, dInfo.FileFilterInfo.StringID, HistoryFileReader[0].DischargeID, false);
                            foreach (DischargeHistoryFileData dataPoint in HistoryFileReader)
                            {
                                dataPoint.LinkerSerialNumber = linkerSerialNumber;
                            }

                            // The first sort matters because CreateDataSets keeps datasets in
                            // order of first appearance and FixSplitFrames compares neighbours.
                            // The second sort is needed because moved duplicates land in datasets
                            // appended at the end of the collection.
                            HistoryFileReader = SortDischargeDetails(HistoryFileReader);
                            HistoryFileReader = MassageDischargeDetailData(HistoryFileReader);
                            HistoryFileReader = SortDischargeDetails(HistoryFileReader);

                            System.Diagnostics.Debug.WriteLine("***************** AFTER TWEAKING and RESORTING *****************");

                            SaveDischargeDataToVOW(currentBattID, currentStringID, HistoryFileReader);


                            rawDataHelper.DischargeHistory.WriteHistoryDataPointsRecords(HistoryFileReader, dInfo.FileFilterInfo.BatteryID, dInfo.FileFilterInfo.StringID);
                        }

                        // Tag holds the processed list, which is empty when the file held no
                        // points.
                        dInfo.Tag = HistoryFileReader;

                        TotalTime = Environment.TickCount - TimeStart;
                        dInfo.Time_LoadToDatabase = TotalTime;
                        s = string.Format("Total Time DischargesSummaryData Raw Read: {0} ms, TotalRecords=[{1}]", TotalTime, HistoryFileReader.Count);
                        dInfo.NumRecords = HistoryFileReader.Count;
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);
                        StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);



                        #endregion Read Detail Data
                    }
                    break;
                // The alarm history reader calls StringHistNormCallback for each record to scale
                // peak and threshold values. It reads the file with the serial number, battery and
                // string IDs, and its return value becomes NumRecords.
                case EnumFileToDownload.EventHistoryFileTransfer:
                    {
                        if (V_ErrorCodes.V_Ok == lr)
                        {
                            #region Read Summary Data

                                fnNormalizedValueFromStringAlarmHistory callBack;
                                callBack = new fnNormalizedValueFromStringAlarmHistory(StringHistNormCallback);
                                vHelper_FileReaderStringAlarmHistoryDB HistoryFileReader2;

                                HistoryFileReader2 = new vHelper_FileReaderStringAlarmHistoryDB(callBack);

                                TimeStart = Environment.TickCount;

                                int rc;
                                rc = HistoryFileReader2.ReadAll(BaseDir, linkerSerialNumber, currentBattID, currentStringID, false);
                                dInfo.NumRecords = rc;
                                TotalTime = Environment.TickCount - TimeStart;
                                dInfo.Time_LoadToDatabase = TotalTime;

                                s = string.Format(" DB INSERT: [{0}] Total Time Str {1} ms NumRecords=[{2}]", BaseDir, TotalTime, dInfo.NumRecords);
                                StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);

                            #endregion Read Summary Data
                        }
                        break;
                    }
            }
            // Cleared whatever the download or load result, so a finished transfer no longer
            // counts as in progress for HistoryFiles_AlreadyQueued.
            _bFileDownloadInProgress = false;
            return lr;
        }

        /// <summary>
        /// Replaces the string's detail set for the first point's DischargeID with a new set
        /// holding copies of every point. Because the old set is removed before the new one is
        /// added, the collection keeps one set per ID, which the SingleOrDefault lookup relies on,
        /// since it throws when two sets match.
        /// </summary>
        private static void SaveDischargeDataToVOW(ushort BatteryID, ushort StringID, List<DischargeHistoryFileData> DataPoints)
        {
            if (DataPoints == null || DataPoints.Count == 0)
                return;

            HardwareBO hardware = SystemControllerClass.Instance.VOW.FindDefaultHardware();
            StringBO oString = SystemControllerClass.Instance.VOW.FindBatteryString(BatteryID, StringID);

            // use first data point's DischargeID to find a match in the DischargeHistoryDetailCollection
            DischargeHistoryDetailDataSet detailSet = oString.DischargeHistoryDetailCollection.SingleOrDefault(c => c.DischargeID == DataPoints[0].DischargeID);
            if (null != detailSet) // remove it if it exists, and add a new one
                oString.DischargeHistoryDetailCollection.Remove(detailSet);

            detailSet = new DischargeHistoryDetailDataSet();
            detailSet.DischargeID = DataPoints[0].DischargeID;

            // Now copy the list over and add it to the string object
            detailSet.DataPoints = new List<BLayer.VOW.Entities.DischargeHistoryFileData>();
            foreach (DischargeHistoryFileData dp in DataPoints)
            {
                BLayer.VOW.Entities.DischargeHistoryFileData historyData = new BLayer.VOW.Entities.DischargeHistoryFileData
                {
                    DischargeID = dp.DischargeID,
                    CellNumber = dp.CellNumber,
                    LinkerSerialNumber = dp.LinkerSerialNumber,
                    MeasuredValue = dp.MeasuredValue,
                    MeasurementTime = dp.MeasurementTime,
                    MeasuredType = (BLayer.VOW.Entities.EnumDischargeMeasType)dp.MeasuredType,
                };

                detailSet.DataPoints.Add(historyData);
            }
            oString.DischargeHistoryDetailCollection.Add(detailSet);
        }

        /// <summary>
        /// Returns a new list ordered by measurement time and then by cell number; the LINQ
        /// ordering is stable, so points with equal time and cell keep their input order. The input
        /// list is left unchanged.
        /// </summary>
        private static List<DischargeHistoryFileData> SortDischargeDetails(List<DischargeHistoryFileData> DataPoints)
        {
            List<DischargeHistoryFileData> reOrderedDetail = new List<DischargeHistoryFileData>();


            // Re-order and resort the array to align the frames.
            var orderedDetail = from disch in DataPoints orderby disch.MeasurementTime, disch.CellNumber select disch;

            foreach (DischargeHistoryFileData disch in orderedDetail)
                reOrderedDetail.Add(disch);

            List<DischargeHistoryFileData> nextList = reOrderedDetail;
            return nextList;
        }

        /// <summary>
        /// Data sets are created that hold the detail points sharing the same
        /// measurement time. Dividing the list into separate dataset objects
        /// makes it easier to handle split frames and duplicates.
        /// 
        /// Also NOTE: that the dataset collection will be in the order of
        /// first occurrence in the list. The detail points
        /// within the dataset will be in the same order as the list.
        /// </summary>
        private static List<DDDataSet> CreateDataSets(List<DischargeHistoryFileData> DataPoints)
        {
            List<DDDataSet> dataSetCollection = new List<DDDataSet>();

            bool bAdded;
            DDDataSet dataSet;
            foreach (DischargeHistoryFileData disch in DataPoints)
            {
                // search through the data set collection for the date time.
                bAdded = false;
                foreach (DDDataSet ds in dataSetCollection)
                {
                    if (ds.DSDateTime == disch.MeasurementTime)
                    {
                        ds.DetailList.Add(disch);
                        bAdded = true;
                        break;
                    }
                }


                if (!bAdded)
                {
                    // create a new dataset for this datetime and these detail points
                    dataSet = new DDDataSet(disch.MeasurementTime);
                    dataSet.DetailList.Add(disch);
                    dataSetCollection.Add(dataSet);
                }

            }
            return dataSetCollection;
        }
        
        /// <summary>
        /// One group of detail points sharing a measurement time; DSDateTime is the group key.
        /// </summary>
        private class DDDataSet
        {
            public DateTime DSDateTime;
            public List<DischargeHistoryFileData> DetailList;

            public DDDataSet(DateTime dateTime)
            {
                DSDateTime = dateTime;
                DetailList = new List<DischargeHistoryFileData>();
            }
        }
            

        /// <summary>
        /// Compares each pair of neighbouring datasets. The lower set's highest cell is its last
        /// non-string reading, and the upper set's lowest cell is its first non-string reading.
        /// When the upper set starts at the next cell number, its points are retimed to the lower
        /// set's time, moved into it, and the upper set is removed. Example: cells 1–12 at 10:00:00
        /// and cells 13–24 at 10:00:01 become one set at 10:00:00.
        /// </summary>
        private static void FixSplitFrames(List<DDDataSet> collection)
        {
            DDDataSet prev = null;
            DDDataSet next = null;
            bool bShiftDataDetails = false;
            for (int index = 0; index < collection.Count(); index++)
            {
                if (!bShiftDataDetails)
                {
                    prev = next;
                }
                else
                {
                    // After a merge, stepping the index back makes the enlarged set be compared
                    // with the set that moved into the removed one's place. A third block with
                    // cells 25–36 therefore joins the same set.
                    index--;
                    bShiftDataDetails = false;
                }
                next = collection[index];
                if (null == prev)
                    continue;

                // Used only if every point in the lower set is a whole-string reading; in that
                // case the point count minus one stands in for the highest cell.
                UInt16 maxCellNumberInLowerBatch = (ushort)(prev.DetailList.Count - 1);

                for (int i = prev.DetailList.Count() - 1; i > -1; i--)
                {
                    // If we're not looking at the entire string highest cell measured
                    // point then we have a highest cell number.
                    if (!IsStringReading(prev.DetailList[i].MeasuredType))
                    {
                        maxCellNumberInLowerBatch = prev.DetailList[i].CellNumber;
                        break;
                    }
                }
                UInt16 lowestCellNumberInUpperBatch = next.DetailList.First().CellNumber;
       
                for (int i = 0; i < next.DetailList.Count; i++)
                {
                    // NOTE: we need to skip over whole string measurement point
                    // summaries or else this may not work when there is a split frame.
                    if (!IsStringReading(next.DetailList[i].MeasuredType))
                    {
                        lowestCellNumberInUpperBatch = next.DetailList[i].CellNumber;
                        break;
                    }
                }
                        // if it's a split frame (the cell numbers are sequential) then
                        // the upper batch is merged into the lower one with its date time.
                        if (lowestCellNumberInUpperBatch == (maxCellNumberInLowerBatch + 1))
                        {
                            foreach (DischargeHistoryFileData disch in next.DetailList)
                            {
                                disch.MeasurementTime = prev.DSDateTime;    // change the datetime accordingly
                                prev.DetailList.Add(disch);
                            }
                            collection.Remove(next);
                            bShiftDataDetails = true;
                        }
                        
            }
        }





        /// <summary>
        /// Within each dataset, when two points share cell, time and measured type, the later one
        /// is moved to a later dataset and removed here. Stepping next back re-checks the point
        /// that slid into its slot. Count is read on each pass, so datasets appended during the
        /// walk are checked too.
        /// </summary>
        private static void FixDuplicateTimes(List<DDDataSet> collection)
        {
            for (int index = 0; index < collection.Count; index++)
            {
                DDDataSet ds = collection[index];
                for (int prev = 0; prev < ds.DetailList.Count - 1; prev++)
                {
                    for (int next = prev + 1; next < ds.DetailList.Count; next++)
                    {
                        // we have a duplicate cell numbered detail point.
                        // change it's date time and add it to an existing
                        // or new dataset, then remove it from this one.
                        if(IsSameDetail(ds.DetailList[prev],ds.DetailList[next]))
                        {
                            AddToNewOrExistingDataSet(ds.DetailList[next], collection);

                            ds.DetailList.Remove(ds.DetailList[next]);

                            // now go through the search again since we removed an item from the detail list.
                            next--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the point 100 ms later, changing its MeasurementTime in place. If a dataset at
        /// that time already holds the same cell and type, it recurses and tries 100 ms later
        /// again. Example: a duplicate at 10:00:00 whose 10:00:00.100 slot is taken ends up at
        /// 10:00:00.200, in a dataset appended to the end of the collection.
        /// </summary>
        private static void AddToNewOrExistingDataSet(DischargeHistoryFileData dischargeDetail, List<DDDataSet> collection)
        {
            // Shift the date time so that the detail lands in a later dataset.
            DateTime NewDateTime = dischargeDetail.MeasurementTime.Add(TimeToAdd);

            dischargeDetail.MeasurementTime = NewDateTime;

            DDDataSet newDataSet;
            newDataSet = collection.SingleOrDefault(delegate(DDDataSet DS) { return DS.DSDateTime == NewDateTime; });
            if (null != newDataSet)
            {
                // We have to check the existing dataset to make sure that this detail does not already exist
                // within this dataset. We need to recurse if it already exists.
                var dname = from det in newDataSet.DetailList where det.CellNumber == dischargeDetail.CellNumber && det.MeasuredType == dischargeDetail.MeasuredType select det;
                if (null != dname && dname.Count() >0)
                {
                    AddToNewOrExistingDataSet(dischargeDetail, collection);
                    return;
                }
                newDataSet.DetailList.Add(dischargeDetail);
            }
            else
            {// create a new data set with the recalculated date time and add the detail
                newDataSet = new DDDataSet(NewDateTime);
                newDataSet.DetailList.Add(dischargeDetail);
                collection.Add(newDataSet);
            }
        }
        
        /// <summary>
        /// Two points match when cell number, measurement time and measured type are all equal; the
        /// measured value is not compared.
        /// </summary>
        private static bool IsSameDetail(DischargeHistoryFileData d1, DischargeHistoryFileData d2)
        {
            if (d1.CellNumber == d2.CellNumber && d1.MeasurementTime == d2.MeasurementTime && d1.MeasuredType == d2.MeasuredType)
                return true;
            return false;
        }

        /// <summary>
        /// Groups the detail points by time, merges split frames, moves duplicate
        /// points to later times and rebuilds the list from the datasets.
        /// </summary>
        /// <param name="DataPoints"></param>
        /// <returns></returns>
        public static List<DischargeHistoryFileData> MassageDischargeDetailData(List<DischargeHistoryFileData> DataPoints)
        {
            // A null or empty list is returned unchanged.
            if (DataPoints == null || DataPoints.Count == 0)
                return DataPoints;

            // Split frames are merged before duplicates are handled, so whole-string readings that
            // end up sharing one time after a merge can then be moved out as duplicates.
            List<DDDataSet> collection = CreateDataSets(DataPoints);
            int x = 0;
            foreach (DDDataSet level in collection)
            {
                System.Diagnostics.Debug.WriteLine("Coll:" + x++ + " DateTime:" + level.DSDateTime + " Count:" + level.DetailList.Count);
            }
            // Split frames are fixed first, then the duplicates are moved.
            FixSplitFrames(collection);  
            FixDuplicateTimes(collection);


            // Refills and returns the same list object, in dataset order and then in point order
            // within each dataset. Callers must re-sort, because moved points sit in datasets
            // appended at the end.
            DataPoints.Clear();

            foreach (DDDataSet ds in collection)
            {
                foreach (DischargeHistoryFileData disch in ds.DetailList) 
                    DataPoints.Add(disch);
            }
            return DataPoints;
        }
        #endregion

        /// <summary>
        /// These three measured types count as whole-string readings; FixSplitFrames skips them
        /// when finding cell ranges.
        /// </summary>
        private static bool IsStringReading(NordeTra.FdmHelpers.EnumDischargeMeasType MeasurementType)
        {
            if ((MeasurementType == NordeTra.FdmHelpers.EnumDischargeMeasType.OverAllVoltage) ||
                    (MeasurementType == NordeTra.FdmHelpers.EnumDischargeMeasType.SetCurrent) ||
                    (MeasurementType == NordeTra.FdmHelpers.EnumDischargeMeasType.DischargeWholeStrEndCurr))
                return true;
            return false;
        }


        #region Normalization
        /// <summary>
        /// Looks up the field for the event's identifier, first among the string configuration
        /// fields and then among the cell fields. When found, the peak and threshold are multiplied
        /// by 10^-resolution; for example, resolution 2 turns a peak of 1234 into 12.34. Otherwise
        /// both values are copied unscaled.
        /// </summary>
        public static void StringHistNormCallback(CStringAlarmHistoryNormalization rec)
        {
            Enum_EventIdentifier alarmid = (Enum_EventIdentifier)rec.eventIdentifier;

            PelnoRen.CDataPointInfo info = null;

            info = global::SystemController.FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.CheckFDMField_ActualReadings(alarmid);
            if (null == info)
            {
                info = global::SystemController.FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CheckFDMField_ActualReadings(alarmid);
            }

            if (null != info)
            {
                float NormResult = SystemControllerClass.GetFloatNormalization(info.Resolution);
                rec.norm_eventPeakValue = NormResult * rec.eventPeakValue;
                float sugar = NormResult;
                rec.norm_eventThreshold = sugar * rec.eventThreshold;
            }
            else
            {
                rec.norm_eventPeakValue = rec.eventPeakValue;
                rec.norm_eventThreshold = rec.eventThreshold;
            }
        }
        #endregion
        #region Event Interface
        /// <summary>
        /// Adds handler.Invoke, a delegate whose target is the given handler; null handlers are
        /// ignored.
        /// </summary>
        public void Register_FileDownLoadStatusChanged(EventHandler<DownloadedFileEventArgs> handler)
        {
            if (null != handler)
                _FileDownLoadStatusChanged += handler.Invoke;   
        }


        /// <summary>
        /// True adds and false removes. Removal matches only if the same delegate instance is
        /// passed as when adding, because each call wraps it in a fresh handler.Invoke delegate
        /// bound to that instance.
        /// </summary>
        public void Register_FileDownLoadStatusChanged(EventHandler<DownloadedFileEventArgs> handler, bool b_registerDeRegister)
        {
            if (null == handler)
                return;

            if (b_registerDeRegister)
            {
                _FileDownLoadStatusChanged += handler.Invoke;
            }
            else
            {
                _FileDownLoadStatusChanged -= handler.Invoke;
            }
        }
        /// <summary>
        /// Called from the download thread, so handlers run on that thread, and UI handlers must
        /// switch threads themselves.
        /// </summary>
        public void Fire_FileDownLoadStatusChanged(DownloadedFileEventArgs args)
        {
            if (null != _FileDownLoadStatusChanged)
            {
                _FileDownLoadStatusChanged(this, args);
            }
        }
        #endregion

        #region FDM Thread
        /// <summary>
        /// Starts the background worker with this engine as its argument; SystemController and
        /// CurrentClient must be set first.
        /// </summary>
        public void StartThread()
        {
            ParameterizedThreadStart tInfo = new ParameterizedThreadStart(vDownLoadThread);
            _Thread = new Thread(tInfo);
            _Thread.Priority = ThreadPriority.Normal;
            _Thread.Name = ("Download Engine");
            _Thread.IsBackground = true;
            _Thread.Start(this);
        }

        /// <summary>
        /// The outer loop waits for a connection and a queued request, then takes one request off
        /// the queue. The inner loop steps that request through its states every 100 ms until it is
        /// downloaded, fails, times out, throws, the connection drops or a stop is requested. Only
        /// one request is in progress at a time.
        /// </summary>
        public static void vDownLoadThread(object parms)
        {
            string s;
            bool bRunning = true;
            System.Diagnostics.Debug.WriteLine("vDownLoadThread: bProcessRunning=false (vDownLoadThread init)");
            bool bProcessRunning = false;
            bool bRequestInProgress = false;
            V_ErrorCodes lRc = V_ErrorCodes.V_Ok;

            // The controller and the client are copied once here, so later changes to the engine's
            // properties do not reach this thread.
            FileDownloadEngine dLoader = ((FileDownloadEngine)parms);

            SystemControllerClass sysController = dLoader._SystemController;
            vClient cbVelocityClient = dLoader._CurrentClient;
            int TimeSet = 0;
            Thread.Sleep(SystemControllerClass.threadTerminateTimeout);
            downloadInfoClass FileToGetObject;

            DownloadedFileEventArgs args;

            try
            {
                s = string.Format("\r\n Download Engine Thread Started\r\n");
                Console.WriteLine(s);


                // Drops any COV responses left over from before the thread started, so a stale
                // response cannot complete the first request.
                dLoader._CovResponseQueue.ClearFifoData();
                do
                {
                    if (sysController.m_signalingData.m_evSignalStopRequest.WaitOne(5, false))
                    {
                        s = string.Format("\r\n Download Engine Thread Requested to stop\r\n");
                        Console.WriteLine(s);
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);
                        break;
                    }

                    // Reads the cached connection field; while it is not Connected, the loop spins
                    // with only the 5 ms stop wait between checks.
                    if (sysController._HardwareConnectioned != EnumConnectionStatus.Connected)
                        continue;

                    if (dLoader.FifoSize == 0)
                    {
                        Thread.Sleep(100);
                        continue;
                    }

                    // A failed dequeue also resets the current type, so HistoryFiles_AlreadyQueued
                    // stops matching the previous request.
                    if (!dLoader.bGetTail(out FileToGetObject) || FileToGetObject == null)
                    {
                        FileTypeCurrentlyBeingDownloaded = EnumFileToDownload.NotDefined_Last;
                        Thread.Sleep(100);
                        continue; // no requests
                    }
                    FileTypeCurrentlyBeingDownloaded = FileToGetObject.FileToDownload;

                    s = string.Format("\t\tGot File DownLoad Request [{0}]", FileToGetObject.FileToDownload.ToString());
                    Console.WriteLine(s);
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);


                    // 1) get the filter object
                    // 2) set the filter
                    // 3) add the download list
                    // 4) when the arrived cov is seen be aware the download thread is waiting on it
                    // 5) once it arrives, process appropriatly and alert the UI.

                    System.Diagnostics.Debug.WriteLine("vDownLoadThread: bProcessRunning=true");
                    // Once the inner loop starts, the request is off the queue; if the connection
                    // drops or a stop is requested, the loop is left and the request is not
                    // re-queued, and no event is raised for it.
                    bProcessRunning = true;
                    // TimeSet marks when the filter was accepted; it is the start of the 120 s COV
                    // wait.
                    TimeSet = 0;
                    while (bProcessRunning)
                    {
                        Thread.Sleep(100);

                        if (sysController._HardwareConnectioned != EnumConnectionStatus.Connected)
                            break;

                        if (sysController.m_signalingData.m_evSignalStopRequest.WaitOne(5, false))
                        {
                            s = string.Format("\r\n Download Engine Thread Requested to stop\r\n");
                            Console.WriteLine(s);
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);
                            break;
                        }




                        #region Start State Machine

                        try
                        {
                            System.Diagnostics.Debug.WriteLine("FileDownloadEngine: FileToGetObject.FileDownloadStatus = " + FileToGetObject.FileDownloadStatus);

                            switch (FileToGetObject.FileDownloadStatus)
                            {

                                // Resets the main-processing gate so the command thread holds
                                // after its current pass, then sends the filter under ThreadLock.
                                // It waits 175 ms and reopens the gate. Success moves the request
                                // to WaitingOnCOV and starts the wait clock. Failure raises a
                                // Failed event with a new downloadInfoClass built from the
                                // request, and the request ends.
                                case EnumFileDownloadStatus.FilterDataChanged:
                                    {
                                        // Event wait on the monitor processing thread...
                                        sysController.Event_MainProcessingThread.Reset();
                            lock (dLoader.ThreadLock)
                                {
                                    int TimeStart = Environment.TickCount;
                                    FileToGetObject.Time_Start = TimeStart;
                                    _bFileDownloadInProgress = true;
                                    lRc = dLoader.SendHistoryFileFiltersToServer(ref FileToGetObject);
                                    int TotalTime = Environment.TickCount - TimeStart;
                                    FileToGetObject.Time_FileFilterCommand = TotalTime;

                                    // Give the front page a chance to update.
                                    Thread.Sleep(175);

                                    sysController.Event_MainProcessingThread.Set();

                                    if (lRc == V_ErrorCodes.V_Ok)
                                    {
                                        s = string.Format("\r\n Download Engine - FilterDataChanged - SUCCESS\r\n");
                                        Console.WriteLine(s);
                                        FileToGetObject.FileDownloadStatus = EnumFileDownloadStatus.WaitingOnCOV;
                                        
                                        TimeSet = Environment.TickCount;
                                    }
                                    if (lRc != V_ErrorCodes.V_Ok)
                                    {
                                        // Failed!
                                        args = new DownloadedFileEventArgs();
                                        args.DownLoadInfo = new downloadInfoClass(FileToGetObject);


                                        args.DownLoadInfo.FileDownloadStatus = EnumFileDownloadStatus.Failed;


                                        dLoader.Fire_FileDownLoadStatusChanged(args);

                                        s = string.Format("\t\t =FIRE FILE HERE EVENT [{0}]", "Failed");
                                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);
                                        Console.WriteLine(s);

                                        s = "*** File Download FAILED ***";
                                        StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);

                                        System.Diagnostics.Debug.WriteLine("vDownLoadThread: bProcessRunning=false");
                                        bProcessRunning = false;
                                        _bFileDownloadInProgress = false;
                                    }
                                    }
                                }
                                break;

                                // Takes at most one response per pass. A response for the same
                                // file type with COV_Arrived moves the request on; any other
                                // response is discarded. When a response was taken, the break
                                // leaves the switch at once, skipping the timeout check and the
                                // 100 ms sleep for that pass.
                                case EnumFileDownloadStatus.WaitingOnCOV:
                                    {
                                        // Check the response queue....
                                        lock (dLoader.ThreadLock)
                                        {
                                            object o = null;
                                            dLoader._CovResponseQueue.GetDataFromHead(ref o);
                                            if (null != o)
                                            {
                                                downloadInfoClass info = (downloadInfoClass)o;
                                                if (FileToGetObject.FileToDownload == info.FileToDownload)
                                                {
                                                    if (info.FileDownloadStatus == EnumFileDownloadStatus.COV_Arrived)
                                                    {
                                                        FileToGetObject.FileDownloadStatus = info.FileDownloadStatus;
                                                        FileToGetObject.Time_CovArrivedTime = Environment.TickCount - FileToGetObject.Time_FileFilterCommand;
                                                    }
                                                }
                                                break;
                                            }
                                        }

                                        int TimeNow = Environment.TickCount;
                                        int TimeDelta = TimeNow - TimeSet;
                                        // Times out 120 s after the filter was accepted; for
                                        // example, with TimeSet at tick 1,000,000, a pass at tick
                                        // 1,120,001 gives a delta of 120,001 and times out. Before
                                        // failing, the cached record count is checked, and a count
                                        // above 0 is treated as if the COV had arrived.
                                        if (TimeDelta > 120000)
                                        {
                                            System.Diagnostics.Debug.WriteLine("FileDownloadEngine: wait on COV timed out");
                                            ushort UnknownNumRecords = 0;
                                            lRc = FDM_DataDefintionClass.FileTransferFilters.Read_RecordCountFromCache(SystemControllerClass.Instance.vDefaultClientInstance, FileToGetObject.FileToDownload, ref UnknownNumRecords);
                                            if (lRc == V_ErrorCodes.V_Ok && UnknownNumRecords > 0)
                                            {
                                                FileToGetObject.NumRecords = (int)UnknownNumRecords;
                                                FileToGetObject.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                                                break;
                                            }
                                            args = new DownloadedFileEventArgs();
                                            args.DownLoadInfo = new downloadInfoClass(FileToGetObject);
                                            args.DownLoadInfo.FileDownloadStatus = EnumFileDownloadStatus.Failed;
                                            dLoader.Fire_FileDownLoadStatusChanged(args);


                                            s = string.Format("*** COV Wait Timed out Status [{0}] time [{1} ms]***", "failed", TimeDelta);
                                            StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);
                                            Console.WriteLine(s);

                                            s = "*** File Download FAILED ***";
                                            StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);

                                            System.Diagnostics.Debug.WriteLine("vDownLoadThread: bProcessRunning=false");
                                            bProcessRunning = false;
                                            _bFileDownloadInProgress = false;
                                        }

                                    }
                                    Thread.Sleep(100);
                                    break;
                                // Holds the command thread again, reads the file size through the
                                // copied client and publishes it on the hardware record for the
                                // progress engine. It then downloads and loads the file and clears
                                // the progress record. The status moves to Downloaded whatever lRc
                                // holds, and lRc only reaches the log line below.
                                case EnumFileDownloadStatus.COV_Arrived:
                                    {
                                        // Event wait on the monitor processing thread...
                                        sysController.Event_MainProcessingThread.Reset();
                                        s = string.Format("\r\n Download Engine - COV_Arrived\r\n");
                                        Console.WriteLine(s);
                                        System.Diagnostics.Debug.WriteLine(s);
                                        System.Diagnostics.Debug.WriteLine(DateTime.Now);
                                        s = string.Format("Download Engine - COV_Arrived");
                                        StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, false, s);
                                        //first- Get the file from the server
                                        UInt32 fileSize = 0;
                                        lRc = FileDownloadEngine.GetFileSizeInBytes(cbVelocityClient, FileToGetObject.ServerFilename, out fileSize);
                                        // A size of 0 is recorded as no records; the download and
                                        // load still run below.
                                        if (fileSize < 1)
                                        {
                                            FileToGetObject.NumRecords = 0;
                                        }
                                        #region File Transfer block
                                        WriteFileDownloadDataToVow(0, fileSize, FileToGetObject.ServerFilename, true);
                                        lRc = FileDownloadEngine.GetStringHistoryFilesFromServer(ref FileToGetObject);
                                        WriteFileDownloadDataToVow(0, 0, string.Empty, false);                                      
                                        #endregion

                                        FileToGetObject.FileDownloadStatus = EnumFileDownloadStatus.Downloaded;
                                        // Measured from Time_CovArrivedTime as it was set on
                                        // arrival, giving the millisecond figure printed below.
                                        FileToGetObject.Time_GetFileFromServerTime = Environment.TickCount - FileToGetObject.Time_CovArrivedTime;
                                        s = string.Format("\t\t File::[{0}], Status::[{1}], FileGetTime=[{2} ms]", FileToGetObject.FileDownloadStatus.ToString(), lRc.ToString(), FileToGetObject.Time_GetFileFromServerTime);
                                        Console.WriteLine(s);
                                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);

                                        sysController.Event_MainProcessingThread.Set();
                                    }
                                    break;

                                // Nothing happens in this state; the inner loop keeps passing
                                // until the connection drops or a stop is requested.
                                case EnumFileDownloadStatus.InProgress:
                                    break;

                                // Only logs; the status stays the same, so the message repeats on
                                // each 100 ms pass until the connection drops or a stop is
                                // requested. LoadFileFromDisk below behaves the same way.
                                case EnumFileDownloadStatus.ReLoadFileFromDisk:
                                    s = string.Format("\t\t =[{0}]", "ReLoadFileFromDisk");
                                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);
                                    Console.WriteLine(s);
                                    break;

                                // Deletes the local file under the application base directory and
                                // marks the request Downloaded, so the next pass raises the
                                // completion event. An exception sets Failed instead, which the
                                // default case then ends without an event.
                                case EnumFileDownloadStatus.PurgeFileFromDisk:
                                    try
                                    {
                                        string baseDir = System.AppDomain.CurrentDomain.BaseDirectory;
                                        baseDir += FileToGetObject.LocalFilename;

                                        System.IO.File.Delete(baseDir);
                                        FileToGetObject.PercentDone = 100;
                                        FileToGetObject.FileDownloadStatus = EnumFileDownloadStatus.Downloaded;
                                    }
                                    catch
                                    {
                                        FileToGetObject.FileDownloadStatus = EnumFileDownloadStatus.Failed;
                                        s = string.Format("\t\t =[{0}]", "PurgeFileFromDisk - Failed");
                                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);
                                        Console.WriteLine(s);
                                    }
                                    break;

                                case EnumFileDownloadStatus.LoadFileFromDisk:
                                    s = string.Format("\t\t =[{0}]", "LoadFileFromDisk");
                                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);
                                    Console.WriteLine(s);
                                    break;

                                // Final state: stamps the end time, raises the event with a new
                                // downloadInfoClass built from the request, clears the in-progress
                                // flags and leaves the inner loop.
                                case EnumFileDownloadStatus.Downloaded:
                                    s = string.Format("\r\n Download Engine - Downloaded\r\n");
                                    Console.WriteLine(s);

                                    // No more changes to the FileToGetObject beyond this!
                                    FileToGetObject.Time_End = Environment.TickCount;
                                    args = new DownloadedFileEventArgs();
                                    args.DownLoadInfo = new downloadInfoClass(FileToGetObject);

                                    dLoader.Fire_FileDownLoadStatusChanged(args);

                                    s = string.Format("\t\t =FIRE FILE HERE EVENT [{0}] DOWNLOADED", FileToGetObject.FileToDownload.ToString());
                                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);
                                    Console.WriteLine(s);
                                    _bFileDownloadInProgress = false;
                                    System.Diagnostics.Debug.WriteLine("vDownLoadThread: bProcessRunning=false (downloaded)");
                                    bProcessRunning = false;
                                    break;

                                // Covers Failed and any other status without its own case: the
                                // request ends without an event.
                                default:
                                    System.Diagnostics.Debug.WriteLine("vDownLoadThread: bProcessRunning=false (default)");
                                    bProcessRunning = false;
                                    _bFileDownloadInProgress = false;
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception ends the current request. The gate is reopened first
                            // so the command thread is not left held, and the outer loop goes on
                            // to the next request.
                            System.Diagnostics.Debug.WriteLine("CRASH in FileDownloadEngine");
                            sysController.Event_MainProcessingThread.Set();
                            System.Diagnostics.Debug.WriteLine(e.Message);
                            System.Diagnostics.Debug.WriteLine("vDownLoadThread: bProcessRunning=false (crash)");
                            bProcessRunning = false;
                            _bFileDownloadInProgress = false;
                        }
                        #endregion
                    }// while (bProcessRunning)
                } while (bRunning);

            }
            catch (ThreadAbortException tae)
            {
                s = "ThreadAbortException :: File Download thread:: (" + tae.Message + ")";
                Console.WriteLine(s);
                return;
            }
            catch (SystemException e)
            {
                s = "SystemException :: File Download thread::";
                Console.WriteLine(s);
                s = "SystemException :: File Download thread:: (" + e.Message + ")";
                Console.WriteLine(s);
            }
        }

        /// <summary>
        /// Writes the progress fields that DownloadProgressEngine polls onto the default hardware
        /// record; it returns false and writes nothing when no such record exists.
        /// </summary>
        private static bool WriteFileDownloadDataToVow(ushort progress, UInt32 size, string filename, bool InProgress)
        {
            HardwareBO hardware = SystemControllerClass.Instance.VOW.FindDefaultHardware();
            if (null == hardware)
            {
                return false;
            }
            hardware.Data.FileDownloadProgress = progress;
            hardware.Data.FileDownloadTotalSize = size;
            hardware.Data.FileDownloadFileName = filename;
            hardware.Data.FileDownloadInProgress = InProgress;
            return true;


        }

        #endregion
    }
    #endregion

    #region Download Progress Engine

    /// <summary>
    /// Runs a background poller that, once a second, turns the bytes the client has read into a
    /// percentage on the default hardware record. It does this only while that record says a
    /// download is in progress and holds a non-zero total size.
    /// </summary>
    public class DownloadProgressEngine
    {
        private Thread _Thread;
        public object ThreadLock = new Object();

        public void StartThread()
        {
            ParameterizedThreadStart tInfo = new ParameterizedThreadStart(vDownloadProgressThread);
            _Thread = new Thread(tInfo);
            _Thread.Priority = ThreadPriority.Normal;
            _Thread.Name = ("Download Progress Engine");
            _Thread.IsBackground = true;
            _Thread.Start(this);
        }

        public void vDownloadProgressThread(object parms)
        {
            while (true)
            {
                Thread.Sleep(SystemControllerClass.threadTerminateTimeout);
                lock (ThreadLock)
                {
                    HardwareBO hardware = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                    if (null != hardware && hardware.Data.FileDownloadInProgress && hardware.Data.FileDownloadTotalSize != 0)
                    {
                        float percentDone = 0f;
                        UInt32 bytesDownloaded;
                        FileDownloadEngine.GetBytesDownloaded(hardware.Data.FileDownloadFileName, out bytesDownloaded);
                        if (hardware.Data.FileDownloadTotalNumberOfFilesInDownload > 1)
                        {
                            hardware.Data.FileDownloadTotalBytesDownloaded += (ushort)bytesDownloaded;
                            percentDone = hardware.Data.FileDownloadTotalBytesDownloaded / (float)hardware.Data.FileDownloadTotalSize * 100f;
                        }
                        // Example: 250,000 bytes read of a 1,000,000-byte total gives 25.
                        percentDone = (float)bytesDownloaded / (float)hardware.Data.FileDownloadTotalSize * 100f;
                        // The cast to ushort drops the fraction, so 25.9 is stored as 25.
                        hardware.Data.FileDownloadProgress = (ushort)Math.Abs(percentDone);
                    }
                }
            }
        }
    }

    #endregion

        /// <summary>
        /// The values match the states reported by bHardwareConnectioned; only Connected lets the
        /// download thread and HistoryFiles_Get act.
        /// </summary>
        public enum EnumConnectionStatus
        {
            NotConnected = 0,
            Connected = 1,
            Connecting = 2,
        }
    }


}

/*
 * Runs a background thread that, while the hardware reports itself connected, repeatedly asks
 * CovProcessingClass to drain pending change-of-value records from a vClient. It also exposes a
 * simple event for COV notifications. StartThread passes the engine itself to vCovDownLoadThread,
 * which reads the SystemController and vClient properties once, so both must be assigned before
 * starting. The thread polls the controller's stop-request event between passes and ends on a stop
 * request or on any SystemException. A static GetCovData variant reads one FIFO record, counts
 * heartbeat records on the controller and hands every other record to CovParsing.LookupNewCov.
 */
using System;
using System.Threading;
using SystemController.FDM_ReportsClasses;
using PelnoRen;
using DLHelper;
using System.Media;
using BLayer.VOW.Entities;
using BLayer.VOW;
using BLayer.Misc;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace SystemController
{
    public class CovParsingEngine
    {

        #region Thread Members
        /// <summary>
        /// Environment.TickCount value stamped by GetCovData whenever a record, heartbeat or data,
        /// is read; it is static, so every engine instance shares it.
        /// </summary>
        public static  Int32 HeartBeatStartTime = 0;
        Thread _Thread;

        vClient _CurrentClient = null;              // Instance member holding default instance of velocity
        SystemControllerClass _SystemController = null;
        static int UpCommTime = 0;
        static V_ErrorCodes UpStatus = V_ErrorCodes.Success;
        /// <summary>
        /// Read by the COV thread only once at thread start, so replacing the client afterwards
        /// does not affect a running thread.
        /// </summary>
        public vClient vClient
        {
            get { return _CurrentClient; }
            set { _CurrentClient = value; }
        }
        public SystemControllerClass SystemController
        {
            get { return _SystemController; }
            set { _SystemController = value; }
        }
        #endregion

        #region Members and Events
        EventHandler<CovEventArgs> _CovEventReceived = null;
        #endregion

        public CovParsingEngine()
        {
        }

        /// <summary>
        /// this method creates the background thread that flushes COVs from the client.
        /// </summary>
        public void StartThread()
        {
            // The engine instance is the thread argument; as a background thread it does not keep
            // the process alive on shutdown.
            ParameterizedThreadStart ts = new ParameterizedThreadStart(vCovDownLoadThread);            // Init member thread
            _Thread = new Thread(ts);
            _Thread.Priority = ThreadPriority.Normal;
            _Thread.Name = "COV Download Engine";
            _Thread.IsBackground = true;
            _Thread.Start(this);
        }

        #region Event Processing

        public void Register_CovEventHandler(EventHandler<CovEventArgs> handler)
        {
            // Null handlers are ignored; each registration adds a new delegate wrapping
            // handler.Invoke, so registering the same handler twice makes it run twice per event.
            if (handler != null) _CovEventReceived += new EventHandler<CovEventArgs>(handler.Invoke);
        }
        public void Fire_CovEventReceived(CovEventArgs args)
        {
            // The engine is passed as sender; with no registered handlers nothing happens.
            if (_CovEventReceived != null) _CovEventReceived(this, args);
        }
        #endregion

        public static void CheckUpTimeAndReConnect()
        {
        }

        public static void GetCovData(SystemControllerClass Controller, vClient client)
        {
            String sOutText = "";
            bool bValidCovData = true;

            try
            {
                CovParsing cp = new CovParsing();
                ReportFifoData fifoData = client.FifoData;
                if (null != fifoData)
                {
                    // A record counts as a heartbeat only when both its report ID and field offset
                    // match the linker heartbeat definition; heartbeats bump Controller.Heartbeat
                    // and are not passed to LookupNewCov.
                    if (fifoData.ReportID == FDM_DataDefintionClass.Linker_ConfigAndSetup.HeartBeat.ReportID)
                        if (fifoData.Offset == FDM_DataDefintionClass.Linker_ConfigAndSetup.HeartBeat.FieldOffset)
                        {
                            HeartBeatStartTime = Environment.TickCount;
                            Controller.Heartbeat++;
                            bValidCovData = false;
                        }
                    if (bValidCovData)
                    {
                        //Reset the hearbeat so that when it's time to check, we are good to go
                        HeartBeatStartTime = Environment.TickCount;
                        cp.LookupNewCov(fifoData, Controller);
                    }
                }
            }
            catch (SystemException ex)
            {
                // Exceptions are only written to the console, so a failing record is dropped and
                // the caller goes on with its next read.
                sOutText = "SystemException :: System Controller thread:: (" + ex.Message + ")";
                System.Console.WriteLine(sOutText);
            }
        }

        #region COV Thread Function
        public static void vCovDownLoadThread(Object parms)
        {
            String sOutText;
            #region Member Variables
            bool bGetCovs = true;
            bool bHasValidClient = false;
            V_ErrorCodes vErr = V_ErrorCodes.Success;               // Detailed error return
            // The thread argument must be the owning CovParsingEngine; its controller and client
            // are captured here, before the startup sleep.
            CovParsingEngine covParseEngine = (CovParsingEngine)parms;
            SystemControllerClass Controller = covParseEngine._SystemController;
            vClient client = covParseEngine.vClient;
            int iTimeCounter = 0;

            Thread.Sleep(1000); //give a little time for the system to setup the serial port

            #endregion
            try
            {
                sOutText = String.Format("\r\n COV Parsing Engine Thread Started\r\n");
                System.Console.WriteLine(sOutText);
                do
                {
                    // Waits at most 5 ms for the stop request, so this outer loop doubles as the
                    // polling loop while the hardware is disconnected.
                    if (Controller.m_signalingData.m_evSignalStopRequest.WaitOne(5, false) == true)
                    {
                        sOutText = String.Format("\r\n COV Parsing Engine Thread Requested to stop\r\n");
                        Console.WriteLine(sOutText);
                        client.LogToFile(sOutText);
                        break; //exit the while(true) cov download loop and end thread.
                    }
                    else
                    {
                        // In a do-while, continue re-evaluates bGetCovs, which stays true, so a
                        // disconnected controller is re-polled about every 5 ms until it connects
                        // or a stop is requested.
                        if (Controller.bHardwareConnectioned != SystemControllerClass.EnumConnectionStatus.Connected) continue;

                        bHasValidClient = true;

                        int time = 0;
                        // Each pass sleeps 100 ms, checks connection and stop, flushes, then
                        // sleeps 70 ms, giving one flush roughly every 175 ms plus flush time.
                        // Losing the connection or a stop request breaks only this inner loop; the
                        // outer loop then checks the stop event itself before exiting.
                        while (bHasValidClient)
                        {
                            Thread.Sleep(100); //give it some space to process
                            if (Controller.bHardwareConnectioned != SystemControllerClass.EnumConnectionStatus.Connected) break;
                            if (Controller.m_signalingData.m_evSignalStopRequest.WaitOne(5, false) == true)
                            {
                                sOutText = String.Format("\r\n Cov Parsing Engine Thread Requested to stop\r\n");
                                Console.WriteLine(sOutText);
                                client.LogToFile(sOutText);
                                break;
                            }
                            CovProcessingClass.FlushCovsFromClient(Controller, client);
                            Thread.Sleep(70);
                        }
                    }

                } while (bGetCovs);
            }
            catch (ThreadAbortException ex)
            {
                // ThreadAbortException derives from SystemException, so it has to be caught first
                // to be reported separately; either catch ends the thread without restarting the
                // loop.
                sOutText = "ThreadAbortException :: Cov Parsing thread:: (" + ex.Message + ")";
                System.Console.WriteLine(sOutText);
            }
            catch (SystemException ex)
            {
                sOutText = "SystemException :: Cov Parsing thread::";
                System.Console.WriteLine(sOutText);
                sOutText = "SystemException :: Cov Parsing thread:: (" + ex.Message + ")";
                System.Console.WriteLine(sOutText);
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries no data; handlers learn only that a COV event happened and which engine raised it.
    /// </summary>
    public class CovEventArgs : EventArgs
    {
        public CovEventArgs()
            : base()
        { }
    }
}

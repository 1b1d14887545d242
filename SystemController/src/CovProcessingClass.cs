/*
 * Drains change-of-value records from a vClient's FIFO and watches for connection loss based on
 * how long it has been since a COV was seen. FlushCovsFromClient is the entry point: it first
 * refreshes the COV timestamp or checks it against the timeout, then makes FifoSize calls to
 * GetCovData, which drops heartbeat records and passes the rest to CovParsing.LookupNewCov. On
 * timeout the download queue is cleared and a disconnected event is raised on the controller
 * singleton. Static helpers also trigger cache reads, cache resets and COV registration through
 * SystemControllerClass.Instance.vDefaultClientInstance.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;

using PelnoRen;
using DLHelper;
using SystemController.FDM_ReportsClasses;
using BLayer.Misc;
using BLayer.VOW.Entities;
using BLayer.VOW;
using System.Runtime.CompilerServices;
using System.Media;
using Microsoft.Win32;

namespace SystemController
{
    public class CovProcessingClass
    {
        static int UpCommTime = 0;
        static V_ErrorCodes UpStatus = V_ErrorCodes.Success;
        /// <summary>
        /// Time of the last observed COV, shared by all callers; it starts at class initialization,
        /// so the first timeout is measured from then.
        /// </summary>
        static DateTime m_timeLastCOV = DateTime.Now;

        /// <summary>
        /// Unlike CovParsingEngine.GetCovData, heartbeats here are dropped without touching
        /// Controller.Heartbeat or any tick stamp.
        /// </summary>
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
                    if (fifoData.ReportID == FDM_DataDefintionClass.Linker_ConfigAndSetup.HeartBeat.ReportID)
                        if (fifoData.Offset == FDM_DataDefintionClass.Linker_ConfigAndSetup.HeartBeat.FieldOffset)
                        {
                            bValidCovData = false;
                        }
                    if (bValidCovData)
                    {
                        cp.LookupNewCov(fifoData, Controller);
                    }
                }
            }
            catch (SystemException ex)
            {
                sOutText = "SystemException :: System Controller thread:: (" + ex.Message + ")";
                System.Console.WriteLine(sOutText);
            }
        }

        /// <summary>
        /// Reads the linker device cache through the default client rather than a passed-in one.
        /// </summary>
        public static void ReadAllCaches()
        {
            vClient client = SystemControllerClass.Instance.vDefaultClientInstance;
            FDM_DataDefintionClass.Linker_ConfigAndSetup.COV_ReadCache_LinkerDevice(client);
        }

        private static void ResetEntireCache()
        {
            Debug.WriteLine("ResetEntireCache: invoked");
            //Re-read all cahce data
            FDM_DataDefintionClass.Linker_ConfigAndSetup.ResetEntireCache(SystemControllerClass.Instance.vDefaultClientInstance);
            Debug.WriteLine("ResetEntireCache: complete");
        }

        /// <summary>
        /// Registers the default client for all COVs at security level Ch3; the returned error code
        /// is kept only in a local.
        /// </summary>
        public static void RegisterForCOVs()
        {
            try
            {
                Debug.WriteLine("RegisterForCOVs: invoked");
                // Cleared while registration runs so other code reading bCOVsAreDoneRegistering
                // can tell it is still in progress.
                SystemControllerClass.bCOVsAreDoneRegistering = false;
                vClient client = SystemControllerClass.Instance.vDefaultClientInstance;
                V_ErrorCodes vErr = client.CovRegisterForAll(EnumSecLevel.Ch3);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
            finally
            {
                // Set in finally, so the flag becomes true again even when registration throws; it
                // marks completion, not success.
                SystemControllerClass.bCOVsAreDoneRegistering = true;
                Debug.WriteLine("RegisterForCOVs: complete");
            }
        }

        /// <summary>
        /// bGotCOV is whether the client currently reports a COV available; a true value restarts
        /// the timeout window.
        /// </summary>
        private static void CheckConnectionStatus(vClient client, bool bGotCOV)
        {
            TimeSpan ts = SystemControllerClass.Instance.ConnectionTimeout;
            // Timeout checking is skipped entirely for timeouts under 30 seconds, when it is
            // disabled, or for offline-database sessions.
            if (ts.TotalSeconds < 30 || !SystemControllerClass.Instance.ConnectionTimoutEnabled) return;
            if (SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType == ConnectionTypeEnum.OfflineDatabase)
                return;

            if (bGotCOV)
            {
                m_timeLastCOV = DateTime.Now;

            }
            else
            {
                // Example: with a 60 s timeout and the last COV at t = 0, a call at t = 61 s with
                // no COV clears downloads, raises enDisconnected and resets the stamp to 61 s, so
                // the next disconnect can fire only after t = 121 s.
                TimeSpan ts2 = DateTime.Now - m_timeLastCOV;
                if (ts2 > ts)
                {
                    //this means for certain amount of time we did not get any COV, which there has to be at least have 30 seconds of heabteats
                    string sOutText = "COV Parsing: Lost Connection!";
                    Console.WriteLine(sOutText);
                    Debug.WriteLine(sOutText);

                    //Clear the DL queue so that all DL gets put in the "failed" state which is also
                    //now means timed out;
                    ClearDownloadQueue();

                    //Fire a connection lost event
                    SystemControllerClass.Instance.Fire_ConnectionStateChange(new ConnectionStateChangeEventArgs(ConnectionStateChangeEventArgs.Enum_ConnectionState.enDisconnected));

                    //Reset the time last COV just in case we keep gettign disconnected event
                    m_timeLastCOV = DateTime.Now;
                }
                else
                {
                    //Dont do anything, time not yet to time out
                }


            }
        }

        static void ClearDownloadQueue()
        {
            // Holding the download engine's ThreadLock keeps the clear from interleaving with
            // other code that locks the same object.
            lock (SystemControllerClass.Instance.DownloadEngine.ThreadLock)
            {
                //now clear the list
                SystemControllerClass.Instance.DownloadEngine.ClearDownloadList();
            }
        }


        private static DateTime lastHeartbeatDisplay = DateTime.MinValue;
        private static TimeSpan hbTimeSpan = new TimeSpan(0, 0, 3);
        /// <summary>
        /// Does nothing unless the controller is non-null, connected and has default hardware in
        /// its VOW.
        /// </summary>
        public static void FlushCovsFromClient(SystemControllerClass Controller, vClient client)
        {
            if (null != Controller)
            {
                if (Controller.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
                {
                    HardwareBO hardware = Controller.VOW.FindDefaultHardware();
                    if (null == hardware)
                    {
                        return;
                    }

                    // The timeout check runs only once the VOW is populated; until then the stamp
                    // keeps moving, so the timeout counts from population rather than from an
                    // older COV.
                    if (Controller.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected && Controller.bVowIsPopulated)
                    {
                        CheckConnectionStatus(client, client.IsCovAvailable);
                    }
                    else
                    {
                        //Because we don't have a connection, need to disable the connection checking system because we are not in connected state
                        //but still receiving COVs
                        m_timeLastCOV = DateTime.Now;
                    }

                    if (client.IsCovAvailable)
                    {
                        // The count is read before the loop and the loop makes that many
                        // GetCovData calls; NumCurrentCovsToProcess shows what remains, e.g. a
                        // FIFO of 3 reports 3, then 2, 1 and 0 before each call.
                        int i = client.FifoSize;
                        hardware.NumCurrentCovsToProcess = (UInt32)i;
                        if (i > Constants.CovsFlushCount)
                        {
                            i = client.FifoSize;
                            while (i-- > 0)
                            {
                                hardware.NumCurrentCovsToProcess = (UInt32)i;
                                GetCovData(Controller, client);
                            }
                        }
                        else
                        {
                            i = client.FifoSize;
                            hardware.NumCurrentCovsToProcess = (UInt32)i;
                            while (i-- > 0)
                            {
                                hardware.NumCurrentCovsToProcess = (UInt32)i;
                                GetCovData(Controller, client);
                            }

                        }
                    }
                }
            }
        }

    }
}

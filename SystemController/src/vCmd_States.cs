/*
 * Runs the command side of the controller as a set of static handlers that the controller's
 * command state machine calls once for each lifecycle event. Idle takes at most one
 * msgStatusDataClass per pass from fifoVelocityCmd and moves to a target state, passing the
 * command along as the payload. Target states store that payload on enter, do their work on setup
 * or run, post tokens such as SUCCESS, FAILED or DONE to fifoVelocityStatus, and then move back to
 * Idle. While connected, Idle also polls resistance tests, download progress and string operating
 * modes. Hardware-startup messages go through a dispatcher table that is filled at load time, and
 * the nested OPERATIONS helpers do the individual hardware writes and post their own status. All
 * state is static and shared, so a handler that reads SavedPayLoad depends on its enter event
 * having run first.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using static SystemController.StateMachine;
using BLayer.VOW;
using BLayer.VOW.Entities;
using BLayer.Misc;


using PelnoRen;
using SystemController.FDM_ReportsClasses;

using FDM = SystemController.FDM_ReportsClasses.FDM_DataDefintionClass;
using BLayer.HW;
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;

namespace SystemController
{
    /// <summary>
    /// Static host for the command state machine: each vCmd_State_* handler is registered against a
    /// vCMDStateMachineStates value and is called once per lifecycle event (enter, setup, run,
    /// cleanup, exit). All state lives in static fields, so only one machine instance can use this
    /// class at a time.
    /// </summary>
    public class vCmd_States
    {

        #region 'CUSTOM FIELDS'

        private static BLayer.VOW.Entities.LocationData vReport_Location = null;
        private static BLayer.VOW.Entities.CustomerData vReport_Customer = null;
        private static BLayer.VOW.Entities.HardwareData vReport_Linker = null;

        /// <summary>
        /// Idle_UpdateDiagData_Counter and Idle_UpdateDiagData_CounterLimit hold
        /// Environment.TickCount values. Both start at 0, so the resistance-test check runs on the
        /// first connected idle pass. After that it runs about every 5000 ms.
        /// </summary>
        private static int Idle_UpdateDiagData_CounterLimit = 0;
        private static int Idle_UpdateDiagData_Counter = 0;

        /// <summary>
        /// Starting at DateTime.Now means the first operating-mode poll waits a full
        /// TimeBetweenStringOpModeChecks (45 s) after the class is loaded.
        /// </summary>
        private static DateTime LastStringOperatingModeCheck = DateTime.Now;
        /// <summary>
        /// UpdateStringOperatingModes compares this with DateTime.Now minus
        /// LastStringOperatingModeCheck. Changing it changes both the steady poll interval and how
        /// long the first poll waits after the class loads.
        /// </summary>
        private static TimeSpan TimeBetweenStringOpModeChecks = new TimeSpan( 0, 0, 45 );
        /// <summary>
        /// This lock protects only the _UpdateInProgress flag. The poll itself runs outside the
        /// lock, so a slow hardware read never holds it.
        /// </summary>
        private static object _UpdateStringOperatingModesLock = new object( );
        /// <summary>
        /// req and rsp are shared, reused objects for the operating-mode poll. rsp keeps whatever
        /// the last string left in it, so the debug line after a non-STRING_SAM string prints the
        /// previous result.
        /// </summary>
        private static HardwareStartupConfig.StringUpdateOperatingModeReq req = new HardwareStartupConfig.StringUpdateOperatingModeReq( );
        private static CAbsHWResponse rsp = new CAbsHWResponse( );

        /// <summary>
        /// Maps hardware-startup message IDs to handler and after-handler pairs. It is filled by
        /// RegisterDispatcherCallbacks and used in vCmd_State_HardwareStartup.
        /// </summary>
        private static CMessageDispatcher<vClient> m_dispatcher = new CMessageDispatcher<vClient>();

        /// <summary>
        /// StartTickCount is set just before a connect attempt. vCmd_State_ConnectionSuccess
        /// subtracts it from the current tick count to report ConnectionTime.
        /// </summary>
        private static int StartTickCount = 0;
        /// <summary>
        /// Read only by the ConnectionSuccess run event. It is a static field, not a constant,
        /// unlike IdleStateSpinTime.
        /// </summary>
        private static int SleepTime = 40;

        #endregion


        /// <summary>
        /// Idle handles at most one command per pass, so this also caps command throughput. At 50
        /// ms it is at most about twenty commands a second, less the time each pass spends on its
        /// own work.
        /// </summary>
        private const int IdleStateSpinTime = 50;

        /// <summary>
        /// Guards UpdateStringOperatingModes against re-entry. It is read and written only under
        /// _UpdateStringOperatingModesLock.
        /// </summary>
        private static bool _UpdateInProgress;

        /// <summary>
        /// Written on enter by the retry and Ethernet discovery states. CreateClient reads the
        /// machine's SavedPayLoad, not this field.
        /// </summary>
        private static object PayLoad;
        /// <summary>
        /// Retry budget for connection attempts. It is set to 3 when RETRY or
        /// DiscoverHardwareByEthernet is dequeued, decremented in the retry state, and checked in
        /// the failure state.
        /// </summary>
        private static int Retries;
        /// <summary>
        /// Elapsed milliseconds from StartTickCount to the ConnectionSuccess setup event. Because
        /// StartTickCount is taken just before CreateClient, the value includes client creation. It
        /// is posted first as plain text and later inside the SUCCESS status.
        /// </summary>
        private static int ConnectionTime;

        /// <summary>
        /// Result of Discovery_Start, kept across events. The enter event sets it and the run event
        /// reads it. If no client exists it keeps its previous value.
        /// </summary>
        private static V_ErrorCodes gStatus;
        /// <summary>
        /// The list handed in by the extended-discovery request, plus a cursor into it. Each run
        /// event describes one entry and then advances the cursor.
        /// </summary>
        private static List<DiscoveryInfo> m_discoveryInfoList;
        /// <summary>
        /// The index runs from 0 up to the list's Count. Once it equals Count, the next run event
        /// posts DONE instead of describing an entry.
        /// </summary>
        private static int m_discoveryInfoIndex;

        #region 'VelocityCmd States'

        // static utility methods..
        static private void vCmd_State_AppStartup(object src, StateMachineEventArgs mea)
        {
            // Entry state for the command machine. Enter, setup, cleanup and exit do nothing, so
            // the only work is the hand-off to Idle on the run event.
            string msg;

            // Print some debug info
            vCMDStateMachineStates lastState = (vCMDStateMachineStates)mea._LastState;
            // The first value printed is the current state and the second is the state the machine
            // came from, both cast back to the enum so they print as names.
            msg = String.Format("Last STATE: UI_State_AppStartup [{0}] ID[{1}]",
                (vCMDStateMachineStates)mea._currentState, (vCMDStateMachineStates)lastState);
            Console.WriteLine(msg);

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent: break;
                case StateMachineEvents.StateSetupEvent: break;
                case StateMachineEvents.StateRunEvent:
                    // No payload is passed, because Idle reads its work from fifoVelocityCmd and
                    // never from the transition payload.
                    mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle); // let's go to idle..
                    break;
                case StateMachineEvents.StateCleanupEvent: break;
                case StateMachineEvents.StateExitEvent: break;
            }

            msg = String.Format("CURRENT STATE: vCmd_State_AppStartup [{0}] Event[{1}]  Num Event is fifo={2}",
                mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            // Debug.WriteLine is compiled out of release builds, so this trailer appears only in
            // debug builds, unlike the Console line above.
            System.Diagnostics.Debug.WriteLine(msg);
        }



        /// <summary>
        /// Rebuilds the view of the world (VOW) from the connected hardware during the setup event,
        /// posts SUCCESS or FAILED, and then always returns to Idle.
        /// </summary>
        private static void vCmd_State_ReloadVOW(object src, StateMachineEventArgs mea)
        {
            // Print some debug info
            string msg = String.Format("CURRENT STATE: vCmd_State_ReloadVOW [{0}] ID[{1}]", mea._currentState, mea._EventID);
            Console.WriteLine(msg);

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateSetupEvent:

                    // This is a local status only. The outcome reaches the app through the SUCCESS
                    // or FAILED message posted below, never through a return value.
                    V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_OK;

                    // With no client, the break leaves the state without posting status and
                    // without moving to Idle.
                    if (SystemControllerClass.Instance.vDefaultClientInstance == null)
                    {
                        error = V_ErrorCodes.ERROR_CODE_VCLIENT_NOT_CREATED;
                        break;
                    }
                    try
                    {

                        // StartTickCount is shared with the connection states. Setting it here
                        // overwrites any connect timing that ConnectionSuccess has not yet
                        // reported.
                        StartTickCount = Environment.TickCount;
                        error = V_ErrorCodes.ERROR_CODE_OK;

                        // error is always OK at this point, so GetVOW always runs. GetVOW catches
                        // its own exceptions, so SUCCESS is posted even if population failed.
                        if (error == V_ErrorCodes.ERROR_CODE_OK)
                        {
                            GetVOW();
                        }



                        if (error == V_ErrorCodes.ERROR_CODE_OK)
                        {
                            // We did it..
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.SUCCESS));
                        }
                        else
                        {
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                        }

                    }
                    catch
                    {
                        // GetVOW catches its own exceptions, so only a failure while posting to
                        // the status FIFO can reach this handler.
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                        msg = "EXCEPTION CREATING CLIENT"; Console.WriteLine(msg);
                    }
                    finally
                    {
                        // Runs on both success and exception, so a failed reload never leaves the
                        // machine stuck in this state.
                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle); // let's go to idle..
                    }

                    break;
                // Enter, run and cleanup are not handled, so this state does all of its work
                // during setup and moves on through the transition in finally.
                case StateMachineEvents.StateExitEvent: break;
            }

        }






        /// <summary>
        /// Main loop state. Each run event sleeps IdleStateSpinTime (50 ms), takes at most one
        /// command from fifoVelocityCmd, and dispatches it by Message into a transition. While
        /// connected, it then services resistance tests, download progress and operating-mode
        /// polling.
        /// </summary>
        private static void vCmd_State_Idle(object src, StateMachineEventArgs mea)
        {
            // msg is filled only on the exception path and by the per-command console lines.
            string msg = "";

            // we need vCMD to complete, then call our async methods 
            vCMDStateMachineStates lastState = (vCMDStateMachineStates)mea._LastState;


            // The whole handler is wrapped so that an exception from a command or from any
            // background helper is logged and swallowed. The machine then keeps calling Idle on
            // later passes.
            try
            {
                switch (mea._StateEvent)
                {
                    case StateMachineEvents.StateEnterEvent: break;
                    case StateMachineEvents.StateSetupEvent: break;
                    case StateMachineEvents.StateRunEvent:


                        // This sleep sets the idle polling rate, because the machine calls the run
                        // event again after each pass.
                        Thread.Sleep( IdleStateSpinTime );

                        // Commands queued while another state runs wait in fifoVelocityCmd until
                        // Idle's next pass. Ethernet discovery is the exception: it dequeues and
                        // drops anything that is not DONE or a cancel.
                        object node = null;

                        // poll for a event -
                        if (SystemControllerClass.Instance.fifoVelocityCmd.FifoSize > 0)
                        {
                            // get a reference to the event..
                            SystemControllerClass.Instance.fifoVelocityCmd.GetDataFromHead(ref node);
                            // A null head or a node that is not a msgStatusDataClass exits the run
                            // event early. That skips the background polling below for this pass,
                            // and the dequeued item is dropped.
                            if (null == node) break;


                            msgStatusDataClass thisCageEvent = null; // init..

                            // The is test followed by a cast behaves like an as cast: anything in
                            // the FIFO that is not a msgStatusDataClass is discarded, and the rest
                            // of this pass is skipped.
                            if (node is msgStatusDataClass)
                            {
                                thisCageEvent = (msgStatusDataClass)node;
                            }
                            else
                            {
                                break;
                            }


                            // The state switches on Message here, while the update states switch
                            // on MessageID. Senders must fill whichever field the receiving state
                            // reads.
                            switch (thisCageEvent.Message)
                            {
                                // Case labels are const strings, so matching is exact and
                                // case-sensitive, and a Message that matches no case is dropped
                                // without any status. The "Connecting" notice is posted before the
                                // transition, so the app sees it ahead of anything the connection
                                // states post.
                                case TransitionStrings.CONNECT_TO_DEFAULT_CONNECTION:
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Connecting"));
                                        // The node goes along as the transition payload. Target
                                        // states copy it into SavedPayLoad (or PayLoad) on their
                                        // enter event.
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_ConnectToHardware, node);

                                        msg = "\n\nRequest to velocity Thread to connect to hardware."; Console.WriteLine(msg);
                                        msg = "\n\nTransitioning to connection state.."; Console.WriteLine(msg);
                                    }
                                    break;
                                // No status is posted here. The disconnect state posts SUCCESS or
                                // FAILED itself during its setup event.
                                case TransitionStrings.DISCONNECT_HARDWARE:
                                    {
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_DisconnectFromHardware, node);

                                        msg = "\n\nRequest to velocity Thread to DISCONNECT from hardware."; Console.WriteLine(msg);
                                    }
                                    break;
                                // The reconnect state calls ReconnectClient on the existing client
                                // and does not read the payload, but the node is still passed so
                                // the transition carries it.
                                case TransitionStrings.RECONNECT_HARDWARE:
                                    {
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_ReConnectToHardware, node);

                                        msg = "\n\nRequest to velocity Thread to RECONNECT to hardware."; Console.WriteLine(msg);
                                    }
                                    break;
                                // The reload state ignores the payload and rebuilds the VOW from
                                // the connected client.
                                case TransitionStrings.RELOAD_VOW:
                                    {
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_ReloadVOW, node);

                                        msg = "\n\nRequest to velocity Thread to RELOAD VOW."; Console.WriteLine(msg);
                                    }
                                    break;


                                case TransitionStrings.RETRY:
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Connecting"));
                                        // The node must carry a HardwareBO in its Payload. The
                                        // retry state stores it in SavedPayLoad, and CreateClient
                                        // casts it on every attempt.
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_ConnectionRetry, node);

                                        msg = "\n\nTansitioning to connection Retry state.."; Console.WriteLine(msg);

                                        // Set after the transition call, so the machine is
                                        // expected to run the retry state's events later, not
                                        // inside TransitionTo.
                                        Retries = 3;
                                    }
                                    break;

                                    #region UPDATE_HARDWARE

                                case TransitionStrings.UPDATE_HARDWARE:
                                    {
                                        // The update state casts the command's Payload to a BO
                                        // type chosen by MessageID, so the sender must set both
                                        // the Message that routes here and the matching MessageID
                                        // and Payload.
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_HardwareUpdate, node);

                                        msg = "\nUPDATE_HARDWARE -- Request Update the Hardware from the GUI."; Console.WriteLine(msg);
                                    }
                                    break;
                                case TransitionStrings.GOTO_BATCH_SETUPCOMMAND:
                                    {
                                        // Same payload shape as UPDATE_HARDWARE, handled by the
                                        // batch variant. That variant writes every customer and
                                        // location field and cannot delete them.
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_BatchHardwareUpdate, node);

                                        msg = "\nUPDATE_HARDWARE -- (batching command) Request Update the Hardware from the GUI."; Console.WriteLine(msg);
                                    }
                                    break;
                                case TransitionStrings.GOTO_SETUPWIZARD:
                                    {
                                        // In the setup-wizard variant, ADD requests append new
                                        // objects to the BOs the GUI supplied instead of reloading
                                        // the VOW.
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_SetupWizard, node);

                                        msg = "\nState_SetupWizard -- Request Update the Hardware from the GUI."; Console.WriteLine(msg);
                                    }
                                    break;




                                #endregion

                                case TransitionStrings.DiscoverHardwareByEthernet:

                                    {
                                        // The command name is posted as a status so the app knows
                                        // discovery has started. The discovery state clears
                                        // fifoVelocityStatus on enter, which can remove this
                                        // notice if the app has not read it yet.
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.DiscoverHardwareByEthernet));
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_DiscoverHardwareByEthernet, node);

                                        msg = "\n\nTansitioning to discovery state.."; Console.WriteLine(msg);

                                        // The discovery state does not read Retries. The value
                                        // matters only to a later ConnectionFailure, where 3
                                        // reports TERMINATE.
                                        Retries = 3;
                                    }
                                    break;

                                case TransitionStrings.DiscoverHardwareByEthernetExtended:
                                    {
                                        // The payload must be a List<DiscoveryInfo>. The extended
                                        // state fills in each entry's Description in place and
                                        // posts the entry index after each one.
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_DiscoverHardwareByEthernetExtended, node);

                                        msg = "\n\nTansitioning to discovery extended state.."; Console.WriteLine(msg);
                                    }
                                    break;


                                case TransitionStrings.DiscoverHardwareByEthernetCancel:
                                    {
                                        // A cancel that arrives here, outside any running
                                        // discovery, still passes through the cancel state, which
                                        // posts DONE and returns to Idle.
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_DiscoverHardwareCancel, node);

                                        msg = "\n\nTansitioning to cancel discovery state.."; Console.WriteLine(msg);
                                    }
                                    break;

                                case TransitionStrings.RequestVelocityData:
                                    {
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_GuiRequestVelocityData, node);

                                        msg = "\n\nTansitioning to RequestVelocityData state.."; Console.WriteLine(msg);
                                    }
                                    break;



                                #region HARDWARE_STARTUP
                                case TransitionStrings.HARDWARE_STARTUP:
                                    {
                                        // The startup state needs a msgStatusDataClass with a
                                        // non-null Payload. A missing Payload posts FAILED, and a
                                        // missing message or client posts nothing.
                                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_HardwareStartup, node);

                                        msg = "\n\nRequest to velocity Thread to HARDWARE STARTUP."; Console.WriteLine(msg);
                                    }
                                    break;
                                #endregion

                                // Handled inline, with no state change. The snapshot uses the MMX
                                // carried on the command.
                                case TransitionStrings.HISTORY_SAVE_CMD:
                                    {
                                        // The VOW is not consulted: the snapshot is written
                                        // straight from the client using the MMX on the command.
                                        bool res = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.Write_StringHistorySnapshot( SystemControllerClass.Instance.vDefaultClientInstance,
                                                                                                                                                thisCageEvent.MMX,
                                                                                                                                                1);
                                        msg = (res) ? "Save History: Success" : "Save History: Failed";
                                        Console.WriteLine(msg);
                                        // The result goes out through StatusUpdateClass and the
                                        // console, not through fifoVelocityStatus. Code that waits
                                        // for SUCCESS or FAILED there does not see it.
                                        StatusUpdateClass.Instance.FireOnStatusChanged(SystemControllerClass.Instance, true, msg);
                                    }
                                    break;
                            } // end: switch (thisCageEvent.Message)
                        }// end if (SystemControllerClass.Instance.fifoVelocityCmd.FifoSize > 0)



                        // With reconnect disabled, the connecting flag is cleared on every idle
                        // pass.
                        if (SystemControllerClass.Instance.bDisableReconnect == true)
                        {
                            //this is set if another client connected to the system..
                            SystemControllerClass.Instance.SetClientConnecting(false);
                        }


                        // Can't resume an operation until we are completely connected..
                        if (SystemControllerClass.Instance.vDefaultClientInstance.bClientConnected == true)
                        {
                            // Runs on the first pass, while both values are still 0, and then
                            // once the deadline set when the check last fired has passed, so
                            // about every 5000 ms. The subtraction keeps the comparison right
                            // when TickCount is negative or wraps.
                            if (Idle_UpdateDiagData_Counter == Idle_UpdateDiagData_CounterLimit || Environment.TickCount - Idle_UpdateDiagData_CounterLimit >= 0)
                            {
                                // Check_ResistanceTestInProgress reads every slot up to
                                // MaxStringsInSystem, so it runs only on the 5000 ms schedule. The
                                // three calls below run on every connected pass.
                                Check_ResistanceTestInProgress();
                                Idle_UpdateDiagData_Counter = Environment.TickCount;
                                // Worked example: if TickCount is 100000 when the check fires, the
                                // limit becomes 105000. The check fires again once TickCount
                                // reaches 105000, roughly one hundred 50 ms passes later.
                                Idle_UpdateDiagData_CounterLimit = Idle_UpdateDiagData_Counter + 5000;
                            }

                            // One queued resistance request is handled per pass, so n queued
                            // requests need at least n connected passes, each one at least
                            // IdleStateSpinTime apart.
                            Process_ResistanceTestCommand();
                            UpdateVowFileTransferProgress();
                            // This returns at once until the VOW is populated and 45 s have passed
                            // since the last poll, so most passes do no hardware work here.
                            UpdateStringOperatingModes( );
                        }


                        break;
                    case StateMachineEvents.StateCleanupEvent: break;
                    case StateMachineEvents.StateExitEvent: 
                        // Only the exit event logs here. Idle holds no resources to release, and
                        // all its state lives in the static fields.
                        Debug.WriteLine("vCmd_State_Idle: StateExitEvent");
                        break;
                }
            }
            catch (Exception e)
            {
                // The exception is logged with the current state and event, then dropped. A
                // command dequeued earlier in the same pass is lost, and no status is posted for
                // it.
                msg = String.Format("CURRENT STATE: vCmd_State_Idle [{0}] Event[{1}]  Num Event is fifo={2}",
                    mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
                Console.WriteLine(msg);
                Console.WriteLine(e.ToString( ));

            }
        }
        /// <summary>
        /// Updates FileDownloadProgress, a percentage, from the bytes fetched so far: 512 of 1024
        /// bytes is stored as 50.
        /// </summary>
        private static void UpdateVowFileTransferProgress( )
        {
            // A null result, meaning no default hardware in the VOW, skips the progress update for
            // this pass.
            HardwareBO hbo = SystemControllerClass.Instance.VOW.FindDefaultHardware( );

            // BEGIN: Download File
            if (hbo != null && hbo.Data.FileDownloadInProgress == true)
            {
                uint downloadedbytes;
                // The byte count is looked up by file name, so FileDownloadFileName has to match
                // the name the download engine is tracking.
                SystemControllerClass.FileDownloadEngine.GetBytesDownloaded( hbo.Data.FileDownloadFileName, out downloadedbytes );
                // If FileDownloadTotalSize is 0, the float division gives NaN or infinity, not an
                // exception.
                float per = (float)downloadedbytes / (float)hbo.Data.FileDownloadTotalSize * 100f;

                // The UInt16 cast truncates, so 1023 of 1024 bytes (99.9) is stored as 99, and 100
                // is reached only when every byte is in.
                hbo.Data.FileDownloadProgress = (UInt16)Math.Abs( per );
            }
        }

        #region 'Resistance Test'
        /// <summary>
        /// Reads every string slot from 0 to MaxStringsInSystem - 1 and marks in the UI any string
        /// whose operating mode says a resistance test is running. Slots that fail to read are
        /// skipped silently. This only ever sets Running and never clears it.
        /// </summary>
        static void Check_ResistanceTestInProgress( )
        {

            // The loop variable is also the slot index, the MMX passed to the read below and the
            // key used for the UI status.
            for (ushort i = 0; i < Constants.MaxStringsInSystem; i++)
            {
                V_ErrorCodes e = V_ErrorCodes.ERROR_CODE_OK;
                StringData str = null;

                // str starts as null and is passed by ref. It is read only after the call returns
                // OK, so a failed slot never touches it.
                e = FDM.Strings_Configuration.Read_StringEntity( SystemControllerClass.Instance.vDefaultClientInstance, i, ref str, false );
                if (e == V_ErrorCodes.ERROR_CODE_OK)
                {
                    if (str.StringOperatingMode.IsInResistanceTestRunningMode)
                    {
                        // The UI status is keyed by the slot index i, the same key
                        // Process_ResistanceTestCommand uses when it passes mmx.
                        App.Instance.RTest.SetUIStatus( i, RTestProgress.EnumRTestStatus.Running );
                    }
                }

            } // end: for(ushort i = 0; i < Constants.MaxStringsInSystem; i++)

        }
        #endregion


        // gets the update operating modes from the strings and stores the
        // values into StringData
        private static void UpdateStringOperatingModes( )
        {
            // Early exit if another pass is already running. The flag is set only after the time
            // and VOW checks further down, so two callers could both pass this test before either
            // sets it.
            lock (_UpdateStringOperatingModesLock)
            {
                if (_UpdateInProgress)
                    return;
            }

            // Runs only once the VOW has been loaded, and at most once every 45 seconds.
            // LastStringOperatingModeCheck is updated only after a pass actually runs.
            if (SystemControllerClass.Instance.bVowIsPopulated
                && (DateTime.Now - LastStringOperatingModeCheck) >= TimeBetweenStringOpModeChecks)
            {
                // A null VOW returns without setting _UpdateInProgress or
                // LastStringOperatingModeCheck, so the next connected pass tries again straight
                // away.
                CVOWMgr vow = SystemControllerClass.Instance.VOW;
                if (null == vow)
                    return;

                // Set our flag
                lock (_UpdateStringOperatingModesLock)
                    _UpdateInProgress = true;

                try
                {
                    // Every string in the VOW is visited. Only those whose SAM type is UXSM lead
                    // to a hardware read.
                    List<StringBO> strings = vow.FindAllStrings( false );
                    Debug.WriteLine( "SystemController: Updating String Operation Modes" );
                    foreach (StringBO sbo in strings)
                    {
                        // BEGIN: We haven't determined the string type in the VOW because it was never assigned (batch assigned) so it's
                        // still unknown..
                        if (sbo.Data.SAMDeviceType == EnumSamDeviceType.FDM_NOTDEFINED)
                        {
                            // The SAM is looked up by the string's battery and string IDs. If none
                            // matches, FDM_NOTDEFINED is stored again and the lookup repeats on
                            // every later pass.
                            sbo.Data.SAMDeviceType = GetSAMDeviceType( sbo.Data.BatteryID, sbo.Data.ID );
                        }

                        // BEGIN: STRING SAM
                        if (sbo.Data.SAMDeviceType == EnumSamDeviceType.UXSM)
                        {
                            // req and rsp are shared by all iterations. Each UXSM string
                            // overwrites StringMMX in the same request and reuses the same
                            // response object.
                            req.StringMMX = sbo.Data.MMX;
                            CHWMessage new_msg = new CHWMessage( "UPDATE_STRING_OPERATING_MODE", req, rsp );
                            // The context wraps the shared request and response, so the handler's
                            // result lands in rsp, which the debug line below prints.
                            DispatcherHandlerContext ctx = new DispatcherHandlerContext( new_msg.MessageID, new_msg.Request, new_msg.Response );

                            // This calls the same handler that is registered for
                            // UPDATE_STRING_OPERATING_MODE, but directly, not through
                            // m_dispatcher.
                            FDM_ReportsClasses.FDM_DataDefintionClass.FDM_HardwareStartup.UpdateStringOperatingMode( SystemControllerClass.Instance.vDefaultClientInstance, ctx );
                        }

                        Debug.WriteLine( "SystemController: Updating String Operation Modes: " + rsp.ReturnCodeDescription );

                    } // end: foreach (StringBO sbo in strings)
                }
                catch (Exception x)
                {
                    // An exception from one string ends the loop for every later string in this
                    // pass. Those strings wait for the next 45 s interval.
                    Debug.WriteLine( "SystemController: UpdateStringOperatingModes:ERROR - " + x.Message );
                }
                finally
                {
                    // Set our flag
                    lock (_UpdateStringOperatingModesLock)
                        _UpdateInProgress = false;

                    // Set in finally, so a pass that throws still waits the full interval before
                    // the next try.
                    LastStringOperatingModeCheck = DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Looks up a SAM's device type by MMX on the default hardware. Returns UNKNOWN when
        /// nothing matches. If there is no default hardware, hbo is null and this throws.
        /// </summary>
        private static EnumSamDeviceType GetSAMDeviceType( UInt16 MMX)
        {
            HardwareBO hbo = SystemControllerClass.Instance.VOW.FindDefaultHardware( );
            // The first SAM with a matching MMX wins, and later SAMs with the same MMX are never
            // reached.
            foreach (SAMBO sam in hbo.SAMS)
            {
                if (sam.Data.MMX == MMX)
                {
                    return sam.Data.SAMDeviceType;
                }
            }

            return EnumSamDeviceType.FDM_NOTDEFINED;
        }
        /// <summary>
        /// Same lookup, but by the battery and string the SAM is assigned to. Returns UNKNOWN when
        /// nothing matches.
        /// </summary>
        private static EnumSamDeviceType GetSAMDeviceType( Int32 AssignedBatteryID, Int32 AssignedStringID )
        {
            // hbo is not checked for null. When called from UpdateStringOperatingModes, the
            // resulting NullReferenceException is caught there and ends that pass.
            HardwareBO hbo = SystemControllerClass.Instance.VOW.FindDefaultHardware( );
            foreach (SAMBO sam in hbo.SAMS)
            {
                // Both assigned IDs must match, and the first matching SAM in hbo.SAMS decides the
                // result.
                if (sam.Data.AssignedBatteryID == AssignedBatteryID && sam.Data.AssignedStringID == AssignedStringID)
                {
                    return sam.Data.SAMDeviceType;
                }
            }

            return EnumSamDeviceType.FDM_NOTDEFINED;

        }



        /// <summary>
        /// Handles at most one queued resistance-test request per idle pass. It writes the
        /// requested contact state to the string at the request's MMX and then updates the UI
        /// status.
        /// </summary>
        static void Process_ResistanceTestCommand( )
        {

            string msg;
            V_ErrorCodes status = V_ErrorCodes.ERROR_CODE_OK;

            // get the queue size of the strings that EFM wants
            int n = App.Instance.RTest.QueueReqSize( );

            // An empty queue returns before QueueGetStatus is called, so nothing is dequeued or
            // changed.
            if (0 == n)
                return;

            // get the string that EFM wants
            RTestProgress.StringResTestReq str_res_testReq = App.Instance.RTest.QueueGetStatus( );

            // A null request is dropped without a status or UI change.
            if (str_res_testReq == null)
                return;


            // All four values are copied from the request before the write. BatteryID and StringID
            // are used only to clear diagnostic data once a test starts.
            UInt16 BatteryID = str_res_testReq.BatteryID;
            UInt16 StringID = str_res_testReq.StringID;
            UInt16 mmx = str_res_testReq.MMX;
            EnumStringResistanceTestContact contact = str_res_testReq.ContactState;

            // Update the Linker
            status = FDM_DataDefintionClass.Strings_Configuration.Write_ResistanceTest( SystemControllerClass.Instance.vDefaultClientInstance,
                                                                                           mmx,
                                                                                           contact );
            // Verify.
            if (status == V_ErrorCodes.ERROR_CODE_OK)
            {
                // Any contact other than CONTACT_OPEN starts a test, so the cell diagnostic data
                // for that battery and string is cleared first. An open contact means the test is
                // being cancelled.
                if (contact != EnumStringResistanceTestContact.Stop)
                {
                    App.Instance.RTest.SetUIStatus( mmx, RTestProgress.EnumRTestStatus.Running );
                    // Clearing happens only after a successful write, so a failed start leaves the
                    // earlier cell diagnostic data in place.
                    FDM.CELL.ClearCellDiagData( BatteryID, StringID );
                }
                else
                {
                    // Cancelling is set only once the stop write succeeds. A failed stop leaves
                    // the UI status as it was.
                    App.Instance.RTest.SetUIStatus( mmx, RTestProgress.EnumRTestStatus.Cancelling );
                }

                msg = string.Format( "Write_ResistanceTest Status PASSED {0} {1}", status.ToString( ), contact.ToString( ) );
                Console.WriteLine( msg );
            }
            else
            {
                // A failed write is only logged. The request has already been dequeued and is not
                // retried.
                msg = string.Format( "Write_ResistanceTest Status FAILED {0} {1}", status.ToString( ), contact.ToString( ) );
                Console.WriteLine( msg );
            }

        }

        #endregion

        #region 'ClientMonitor States - Invoke DLL, process callback..'

        // add states...
        public static void Load_VCmd_StateMachineStates(SystemControllerClass controller)
        {
            // Called once with the controller that owns VCmdStateMachine. Every TransitionTo in
            // this class uses the IDs registered here, cast from vCMDStateMachineStates.
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_Start, vCmd_State_AppStartup);
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_Idle, vCmd_State_Idle);
            // Set right after Idle is registered, so it names the handler that runs the command
            // FIFO.
            controller.VCmdStateMachine.IdleState = (UInt16)vCMDStateMachineStates.State_Idle;

            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_ConnectToHardware, vCmd_State_HardwareConnect);

            // Failure, Success and Retry have no command of their own. They are reached only
            // through transitions requested by Idle and the connect states.
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_ConnectionFailure, vCmd_State_ConnectionFailure);
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_ConnectionSuccess, vCmd_State_ConnectionSuccess);
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_ConnectionRetry, vCmd_State_HardwareConnectRetry);
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_DiscoverHardwareByEthernet, vCmd_State_DiscoverHardwareByEthernet);

            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_DiscoverHardwareByEthernetExtended, vCmd_State_DiscoverHardwareByEthernetExtended);

            // The cancel state serves both discovery states and also a stray cancel command from
            // Idle.
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_DiscoverHardwareCancel, vCmd_State_DiscoverHardwareCancel);

            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_HardwareUpdate, vCmd_State_HardwareUpdate);

            // The read and write server states all reuse the Idle handler, so entering any of them
            // behaves like Idle. State_WriteServer and State_GuiRequestVelocityData get no handler
            // here, although Idle does transition to State_GuiRequestVelocityData.
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_WriteServerFailure, vCmd_State_Idle);
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_WriteServerTimeout, vCmd_State_Idle);
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_WriteServerSuccess, vCmd_State_Idle);

            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_ReadServer, vCmd_State_Idle);
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_ReadServerFailure, vCmd_State_Idle);
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_ReadServerTimeout, vCmd_State_Idle);
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_ReadServerSuccess, vCmd_State_Idle);

            // This registers the setup-wizard handler, whose name repeats State.
            controller.VCmdStateMachine.Add_State((UInt16)vCMDStateMachineStates.State_SetupWizard, vCmd_State_State_SetupWizard);

            controller.VCmdStateMachine.Add_State( (UInt16)vCMDStateMachineStates.State_BatchHardwareUpdate, vCmd_State_BatchHardwareUpdate );


            controller.VCmdStateMachine.Add_State( (UInt16)vCMDStateMachineStates.State_ReConnectToHardware, vCmd_State_ReConnectHardware );

            controller.VCmdStateMachine.Add_State( (UInt16)vCMDStateMachineStates.State_DisconnectFromHardware, vCmd_State_DisconnectHardware );


            // ReloadVOW does its work during setup, so a RELOAD_VOW command returns to Idle within
            // the same lifecycle.
            controller.VCmdStateMachine.Add_State( (UInt16)vCMDStateMachineStates.State_ReloadVOW, vCmd_State_ReloadVOW );

            controller.VCmdStateMachine.Add_State( (UInt16)vCMDStateMachineStates.State_HardwareStartup, vCmd_State_HardwareStartup );



            // Dispatcher callbacks are registered here, so HARDWARE_STARTUP commands have handlers
            // only after this method has run.
            RegisterDispatcherCallbacks( );
        }


        /// <summary>
        /// Each Register call pairs a message ID with a handler and an optional after-handler (null
        /// means none). Only CHWMessage payloads that arrive through HARDWARE_STARTUP reach these.
        /// </summary>
        private static void RegisterDispatcherCallbacks( )
        {
            // Five registrations carry an after-handler: reset configuration, add new hardware,
            // BAM reconfigure, setup string write and string discharge alarm write. Every other
            // one passes null.
            m_dispatcher.Register( TransitionStrings.HSWIZ_RESET_HW_CONFIG,
                                 FDM.FDM_HardwareStartup.ResetHardwareConfiguration,
                                 FDM.FDM_HardwareStartup.OnAfterResetHardwareConfiguration );

            m_dispatcher.Register( TransitionStrings.HSWIZ_ASSIGN_STRING,
                                 FDM.FDM_HardwareStartup.AssignString,
                                 null );
            m_dispatcher.Register( TransitionStrings.HSWIZ_DEL_ASSIGN_STRING,
                                 FDM.FDM_HardwareStartup.AssignStringRemove,
                                 null );
            m_dispatcher.Register( TransitionStrings.HSWIZ_LINKER_CONFIG_STATE,
                                 FDM.FDM_HardwareStartup.SetLinkerConfigState,
                                 null );
            m_dispatcher.Register( TransitionStrings.HSWIZ_ENGINEER_INFO,
                               FDM.FDM_HardwareStartup.SetStartupEngineerInfo,
                               null );

            // HSWIZ_POST_HW_CNFG_TASK and HSWIZ_POST_HW_SETUP_TASK both map to the same handler.
            m_dispatcher.Register( TransitionStrings.HSWIZ_POST_HW_CNFG_TASK,
                                 FDM.FDM_HardwareStartup.PostHardwareConfigurationTask,
                                 null );

            // INDIVIDUAL_CELL_THRESHOLDS is also a MessageID in the hardware-update state. This
            // entry is reached only when a CHWMessage arrives through HARDWARE_STARTUP, and the
            // constant's value ends with a space.
            m_dispatcher.Register( TransitionStrings.INDIVIDUAL_CELL_THRESHOLDS,
                                   FDM.CELL.Write_Cell_AlarmThresholds,
                                   null );


            m_dispatcher.Register( TransitionStrings.HSWIZ_POST_HW_SETUP_TASK,
                                 FDM.FDM_HardwareStartup.PostHardwareConfigurationTask,
                                 null );


            // Adding hardware has its own after-handler, OnAfterAddNewHardware, which runs in the
            // dispatcher's flow for this message.
            m_dispatcher.Register( TransitionStrings.HSWIZ_ADD_NEW_HW,
                             FDM.FDM_HardwareStartup.AddNewHardware,
                             FDM.FDM_HardwareStartup.OnAfterAddNewHardware );


            m_dispatcher.Register( TransitionStrings.BAM_RESISTANCE_TEST,
                                   FDM.FDM_HardwareStartup.BAMResistanceTest,
                                   null );

            m_dispatcher.Register( TransitionStrings.STRING_RESISTANCE_TEST,
                                   FDM.FDM_HardwareStartup.StringResistanceTest,
                                   null);


            // UpdateStringOperatingModes calls this same handler directly, with a context it
            // builds, instead of going through the dispatcher.
            m_dispatcher.Register( TransitionStrings.UPDATE_STRING_OPERATING_MODE,
                                FDM.FDM_HardwareStartup.UpdateStringOperatingMode,
                                null );

            m_dispatcher.Register( TransitionStrings.REDISCOVER_UXCT,
                                FDM.FDM_HardwareStartup.RediscoverUXCT,
                                null);

            m_dispatcher.Register( TransitionStrings.HSWIZ_MANAGE_DEVICES,
                                   FDM.FDM_HardwareStartup.ManageDevices,
                                   null );


            // Two IDs handle discharge alarms with different handlers: this one goes to
            // FDM_HardwareStartup, while STRING_DISCHARGE_ALARMS_WRITE goes to FDM_HardwareSetup
            // with an after-handler.
            m_dispatcher.Register( TransitionStrings.OPWIZ_DISCHARGE_ALARMS, 
                                   FDM.FDM_HardwareStartup.StringDischargeAlarmsWrite,
                                   null ); 




            m_dispatcher.Register( TransitionStrings.STRING_ALARMS_WRITE, 
                                   FDM.FDM_HardwareStartup.StringAlarmsWrite,
                                   null ); 


            m_dispatcher.Register( TransitionStrings.BASELINE_DATE_WRITE, 
                                   FDM.FDM_HardwareStartup.BaselineDateWrite,
                                   null );


            m_dispatcher.Register( TransitionStrings.STRING_LOGGING_CONFIG_WRITE,
                                   FDM.FDM_HardwareStartup.StringLoggingConfigWrite,
                                   null );


            m_dispatcher.Register( TransitionStrings.ASSIGN_INTERTIERS,
                                   FDM.FDM_HardwareStartup.AssignIntertiers,
                                   null );


            m_dispatcher.Register( TransitionStrings.DE_ASSIGN_INTERTIERS,
                                   FDM.FDM_HardwareStartup.DeAssignIntertiers,
                                   null );


            m_dispatcher.Register( TransitionStrings.STRING_COMMISSIONED_WRITE,
                                   FDM.FDM_HardwareStartup.StringCommissionedWrite,
                                   null );


            m_dispatcher.Register( TransitionStrings.LINKER_UPDATE,
                                   FDM.FDM_HardwareStartup.LinkerUpdate,
                                   null ); 







            m_dispatcher.Register( TransitionStrings.SEND_FILES,
                                   FDM.FDM_HardwareStartup.SendFiles,
                                   null );

            m_dispatcher.Register( TransitionStrings.LINKER_RESET,
                                   FDM.FDM_HardwareStartup.LinkerReset,
                                   null );

            // ConnectionSuccess registers for COVs through CovProcessingClass directly, not
            // through this dispatcher entry.
            m_dispatcher.Register( TransitionStrings.REGISTER_FOR_COVS,
                                   FDM.FDM_HardwareStartup.RegisterForCOVs,
                                   null );

            // Reuses the reset-configuration after-handler, so the same follow-up runs after a BAM
            // reconfigure as after a hardware reset.
            m_dispatcher.Register( TransitionStrings.RECONFIGURE_BAMS,
                                   FDM.FDM_HardwareStartup.ReconfigureBAMs,
                                   FDM.FDM_HardwareStartup.OnAfterResetHardwareConfiguration );

            m_dispatcher.Register( TransitionStrings.BULK_CACHE_UPDATE,
                                   FDM.FDM_HardwareStartup.BulkUpdateCache,
                                   null );

            m_dispatcher.Register( TransitionStrings.BAMSAM_FWXFER,
                                   FDM.FDM_HardwareStartup.BAMSAMFileXfer,
                                   null );

            m_dispatcher.Register( TransitionStrings.BAMSAM_UPGRADE,
                                   FDM.FDM_HardwareStartup.BAMSAMInitiateUpgrade,
                                   null );

            m_dispatcher.Register( TransitionStrings.REQUEST_SYSTEMTIME,
                                   FDM.FDM_HardwareStartup.RequestSystemDateTime,
                                   null );

            m_dispatcher.Register( TransitionStrings.REQUEST_BAMSAM_UPGRADE_STATUS,
                                   FDM.FDM_HardwareStartup.RequestBamSamUpgradeStatus,
                                   null );


            m_dispatcher.Register( TransitionStrings.REQUEST_SAM_REREAD,
                                   FDM.FDM_HardwareStartup.RequestSAMReread,
                                   null );

            m_dispatcher.Register( TransitionStrings.REQUEST_BAM_REREAD,
                                   FDM.FDM_HardwareStartup.RequestBAMReread,
                                   null );


            m_dispatcher.Register( TransitionStrings.SET_SYSTEMTIME,
                                   FDM.FDM_HardwareStartup.SetSystemTime,
                                   null );

            m_dispatcher.Register( TransitionStrings.EVENT_ACKNOWLEDGE,
                                   FDM.FDM_HardwareStartup.EventAcknowledge_Write,
                                   null );

            m_dispatcher.Register( TransitionStrings.FILEXFER_DOWNLOAD,
                                   FDM.FDM_HardwareStartup.FileXFerDownload,
                                   null );

            m_dispatcher.Register( TransitionStrings.GET_FILESIZES,
                                   FDM.FDM_HardwareStartup.GetFileSizes,
                                   null );



            // From here, several entries use the FDM_HardwareSetup handlers instead of
            // FDM_HardwareStartup, and two of those have after-handlers.
            m_dispatcher.Register( TransitionStrings.SETUP_STRING_WRITE,
                                    FDM_DataDefintionClass.FDM_HardwareSetup.BatteryString_WriteReq,
                                    FDM_DataDefintionClass.FDM_HardwareSetup.OnAfter_BatteryString_WriteReq );


            m_dispatcher.Register( TransitionStrings.INDIVIDUAL_STRING_THRESHOLDS,
                                     FDM_DataDefintionClass.FDM_HardwareSetup.StringAlarmIndividualThresholds_WriteReq,
                                     null );

            m_dispatcher.Register( TransitionStrings.STRING_DISCHARGE_ALARMS_WRITE,
                                   FDM_DataDefintionClass.FDM_HardwareSetup.StringDischargeAlarmThresholds_WriteReq,
                                   FDM_DataDefintionClass.FDM_HardwareSetup.OnAfter_StringDischargeAlarmThresholds_WriteReq );


            m_dispatcher.Register( TransitionStrings.SETUP_BATTERY_WRITE,
                                   FDM_DataDefintionClass.FDM_HardwareSetup.Battery_WriteReq,
                                   null );

            m_dispatcher.Register( TransitionStrings.LINKER_DIAGNOSTICS_WRITE,
                                   FDM_DataDefintionClass.FDM_HardwareSetup.LinkerDiagnostics_WriteReq,
                                   null );


            m_dispatcher.Register( TransitionStrings.OVERRIDE_NORMALIZATION_WRITE,
                                   FDM_DataDefintionClass.FDM_HardwareSetup.OverrideNormalization_WriteReq,
                                   null );

            m_dispatcher.Register( TransitionStrings.LINKER_SET_SERIAL_NUMBER,
                                   FDM_DataDefintionClass.FDM_HardwareSetup.LinkerSetSerialNumber_WriteReq,
                                   null );


            // The commissioning, configuration and frequency entries that follow all have no
            // after-handler.
            m_dispatcher.Register( TransitionStrings.LINKER_INSTALL_VALIDATION_WRITE, 
                                   FDM.FDM_HardwareStartup.LinkerInstallValidation_WriteReq,
                                   null );


            m_dispatcher.Register( TransitionStrings.SAM_COMMISSION_WRITE_REQ, 
                                   FDM.FDM_HardwareStartup.SAMCommission_WriteReq,
                                   null );


            m_dispatcher.Register( TransitionStrings.BAM_COMMISSION_WRITE_REQ,
                                   FDM.FDM_HardwareStartup.BAMCommission_WriteReq,
                                   null );


            m_dispatcher.Register( TransitionStrings.SAM_CHANGE_CONFIGURATION_REQ,
                                   FDM.FDM_HardwareStartup.SAMChangeConfiguration_WriteReq,
                                   null );


            m_dispatcher.Register( TransitionStrings.SAM_CHANGE_FREQUENCY_REQ,
                                   FDM.FDM_HardwareStartup.SAMChangeFrequency_WriteReq,
                                   null );

        }
        // Helper: for creating a new vClient instance
        public static V_ErrorCodes CreateClient(StateMachineEventArgs mea)
        {
            // Starts as NOT_DEFINED, which is also the result for any connection type other than
            // Network or SIM_CONNECTION.
            V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;

            // We need to Obtain our Payload here.
            msgStatusDataClass thisCageEvent = (msgStatusDataClass)mea.Machine.SavedPayLoad;

            // Both casts are unchecked. A null SavedPayLoad throws NullReferenceException, and a
            // payload of the wrong type throws InvalidCastException to the calling state.
            // ActiveSessionInfo is replaced by a clone before the connect attempt, so it names the
            // target even if the attempt fails.
            HardwareBO hbo =(HardwareBO) thisCageEvent.Payload;  

            // BEGIN: Let's store what we are connecting to..
            SystemControllerClass.Instance.ActiveSessionInfo =(ActiveSessionData) hbo.CurrentSessionInfo.Clone();
           

            int sTickCount = 0;
            int eTickCount = 0;
            string m;

            // Only the two IP-based connection types attempt a connect. Any other type goes to
            // default and is reported as a failure below.
            switch (hbo.Data.ConnectionType)
            {
                case ConnectionTypeEnum.Network:
                case ConnectionTypeEnum.SIM_CONNECTION:
                    {
                        // 0.0.0.0 is a SIM unit
                        // any IP address is a real unit
                        string s;
                        s = hbo.Data.NetworkAddress;
                        
                        UInt16 linkerNetworkNumber= hbo.Data.NetworkNumber;
                        // The MAC address is held as a single byte here. Zero selects the IP-only
                        // CreateClient overload.
                        Byte    linkerMACAddress = hbo.Data.MacAddress;
                        
                        // SIM mode connects to 0.0.0.0
                        if ( hbo.Data.ConnectionType == ConnectionTypeEnum.SIM_CONNECTION)
                        { 
                            // SIM_CONNECTION ignores the stored NetworkAddress, so a SIM entry
                            // always connects to 0.0.0.0.
                            s = "0.0.0.0";
                        }

                        // Used only to turn the dotted string into the four bytes passed to
                        // CreateClient.
                        vDataIP4 ignore = new vDataIP4( 0u ) { IpString = s };
                        // Four bytes are taken from ByteData and widened to uint, one per
                        // CreateClient argument.
                        var ipBytes = ignore.ByteData;

                        // With no client instance, the error falls through to the block below,
                        // which sets bDisableReconnect and posts FAILED.
                        if (SystemControllerClass.Instance.vDefaultClientInstance == null)
                        {
                            error = V_ErrorCodes.ERROR_CODE_VCLIENT_NOT_CREATED;
                            // This break leaves only the switch. The error check after the switch
                            // still runs, so a missing client also disables reconnect and posts
                            // FAILED.
                            break;
                        }

                        sTickCount = Environment.TickCount;
                        // A zero MAC calls the IP-only overload. A non-zero MAC also sends the
                        // network number and MAC.
                        if (linkerMACAddress == 0)
                            error = SystemControllerClass.Instance.vDefaultClientInstance.CreateClient( (uint)ipBytes[0], (uint)ipBytes[1], (uint)ipBytes[2], (uint)ipBytes[3]);                           
                        else
                            error = SystemControllerClass.Instance.vDefaultClientInstance.CreateClient( linkerNetworkNumber, linkerMACAddress, (uint)ipBytes[0], (uint)ipBytes[1], (uint)ipBytes[2], (uint)ipBytes[3]);
                                                                                                      
                        // Measures CreateClient alone. This is separate from the state-level
                        // ConnectionTime, which started at StartTickCount before this method was
                        // called.
                        eTickCount = Environment.TickCount - sTickCount;

                        m = String.Format("CreateClient: TIME [{0}ms]", eTickCount);
                        Console.WriteLine(m);
                    }
                    break;
                default:
                    {
                        error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;
                    }
                    break;
            }

            if( error != V_ErrorCodes.ERROR_CODE_OK )
            {
                // bDisableReconnect is set on every failed attempt. Idle then clears the
                // connecting flag on every later pass until something resets the setting.
                SystemControllerClass.Instance.bDisableReconnect = true;
                SystemControllerClass.Instance.fifoVelocityStatus.AddToTail( new msgStatusDataClass(TransitionStrings.FAILED) );
            }

            // FAILED has already been posted for a non-OK result. Callers use this value only to
            // choose ConnectionSuccess or ConnectionFailure.
            return error;
        }

        /// <summary>
        /// Reconnects the existing client on the enter event, posts SUCCESS or FAILED, and returns
        /// to Idle. The break inside catch does not skip the finally block, so Idle is reached
        /// after an exception too.
        /// </summary>
        static void vCmd_State_ReConnectHardware(object src, StateMachineEventArgs mea)
        {

            string msg = String.Format("CURRENT STATE: vCmd_State_ReConnectHardware [{0}] ID[{1}]", mea._currentState, mea._EventID);
            Console.WriteLine(msg);

            switch (mea._StateEvent)
            {
                // Unlike the other connection states, the work runs on the enter event, and no
                // payload is saved or read.
                case StateMachineEvents.StateEnterEvent:

                    V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_OK;

                    if (SystemControllerClass.Instance.vDefaultClientInstance == null)
                    {
                        error = V_ErrorCodes.ERROR_CODE_VCLIENT_NOT_CREATED;
                        // With no client, this break skips try and finally, so no status is
                        // posted, no transition happens, and the machine stays in this state.
                        break;
                    }
                    try
                    {

                        // Reconnect the vClient instance..
                        StartTickCount = Environment.TickCount;
                        // ReconnectClient reuses the existing client, and its result alone decides
                        // whether SUCCESS or FAILED is posted.
                        error = SystemControllerClass.Instance.vDefaultClientInstance.ReconnectClient();



                        if (error != V_ErrorCodes.ERROR_CODE_OK)
                        {
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                        }
                        else
                        {
                            // We did it..
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.SUCCESS));
                        }

                    }
                    catch
                    {
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                        msg = "EXCEPTION CREATING CLIENT"; Console.WriteLine(msg);
                        break;
                    }
                    finally
                    {
                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle); // let's go to idle..
                    }

                    break;
                // Setup, run and cleanup are ignored. The transition requested in finally during
                // enter moves the machine on.
                case StateMachineEvents.StateExitEvent: break;
            }

        }
        
        /// <summary>
        /// Deletes the client and clears the VOW during the setup event, then returns to Idle.
        /// </summary>
        static void vCmd_State_DisconnectHardware(object src, StateMachineEventArgs mea)
        {

            string msg = String.Format("CURRENT STATE: vCmd_State_DisconnectHardware [{0}] ID[{1}]", mea._currentState, mea._EventID);
            Console.WriteLine(msg);

            // These local timers are separate from the shared StartTickCount, so a disconnect does
            // not disturb connect timing.
            int sTickCount = 0;
            int eTickCount = 0;


            switch (mea._StateEvent)
            {
                // The work runs on setup, and the enter event is ignored, so the payload is never
                // stored or read.
                case StateMachineEvents.StateSetupEvent:

                    V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_OK;

                    if (SystemControllerClass.Instance.vDefaultClientInstance == null)
                    {
                        error = V_ErrorCodes.ERROR_CODE_VCLIENT_NOT_CREATED;
                        // As with reconnect, a missing client leaves before the try is entered. No
                        // status is posted, and the finally block that moves to Idle never runs.
                        break;
                    }

                    try
                    {

                        sTickCount = Environment.TickCount;
                        error = SystemControllerClass.Instance.vDefaultClientInstance.DeleteClient(false);

                        eTickCount = (Environment.TickCount - sTickCount);

                        msg = String.Format("DeleteClient: TIME [{0}ms]", eTickCount);
                        Console.WriteLine(msg);




                        // A failed DeleteClient still posts SUCCESS, but the VOW and
                        // bVowIsPopulated are left untouched in that case.
                        if (error != V_ErrorCodes.ERROR_CODE_OK)
                        {
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.SUCCESS));
                        }
                        else
                        {
                            // We did it..
                            SystemControllerClass.Instance.VOW.ClearAll();
                            // Cleared after ClearAll, so UpdateStringOperatingModes stops polling
                            // until a later GetVOW sets the flag again.
                            SystemControllerClass.Instance.bVowIsPopulated = false;
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.SUCCESS));
                        }

                    }
                    catch
                    {
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                        msg = "EXCEPTION Disconnecting CLIENT"; Console.WriteLine(msg);
                        // The finally block below still runs after this break, so an exception
                        // also returns the machine to Idle.
                        break;
                    }
                    finally
                    {
                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle); // let's go to idle..
                    }

                    break;
                // Exit does nothing, because the transition to Idle was already requested during
                // setup.
                case StateMachineEvents.StateExitEvent: break;
            }

        }


        /// <summary>
        /// Saves the payload on enter. During setup it tries one connection and moves to
        /// ConnectionSuccess or ConnectionFailure. Retries is not touched here, so the failure
        /// state reports whatever is left from the last retry or discovery.
        /// </summary>
        static void vCmd_State_HardwareConnect(object src, StateMachineEventArgs mea)
        {
            string msg = String.Format("CURRENT STATE: vCmd_State_HardwareConnect [{0}] ID[{1}]", mea._currentState, mea._EventID);
            Console.WriteLine(msg);

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent:
                    // CreateClient reads the payload from SavedPayLoad, so it has to be stored
                    // here, before the setup event runs.
                    mea.Machine.SavedPayLoad = mea._payload;
                    // Run, cleanup and exit do nothing here. The transition requested during setup
                    // is what moves the machine on.
                    break;
                case StateMachineEvents.StateSetupEvent:
                    {
                        // Initialised to OK, but CreateClient always overwrites it unless it
                        // throws, and the catch handles that case separately.
                        V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_OK;

                        try
                        {
                            // For Timing..
                            StartTickCount = Environment.TickCount;
                            // Create a new vClient instance..
                            error = CreateClient(mea);

                        }
                        catch
                        {
                            // In the exception case, this handler posts FAILED itself. A returned
                            // error relies on CreateClient having already posted FAILED.
                            mea.Machine.TransitionTo((UInt16)(vCMDStateMachineStates.State_ConnectionFailure));
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                            msg = "EXCEPTION CREATING CLIENT"; Console.WriteLine(msg);
                            break; 
                        }

                        // The else-if condition is always true once this test fails, so every
                        // non-OK code leads to ConnectionFailure.
                        if (error == V_ErrorCodes.ERROR_CODE_OK)
                        {
                            // Transition to State_Connection Success..
                            mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_ConnectionSuccess);

                            msg = "Transitioning to Connection Success";
                            Console.WriteLine(msg);
                        }
                        else if (error != V_ErrorCodes.ERROR_CODE_OK)
                        {
                            mea.Machine.TransitionTo((UInt16)(vCMDStateMachineStates.State_ConnectionFailure));

                            msg = "Transitioning to Connection Failure";
                            Console.WriteLine(msg);
                        }




                    }
                    break;
                case StateMachineEvents.StateRunEvent: break;
                case StateMachineEvents.StateCleanupEvent: break;
                case StateMachineEvents.StateExitEvent: break;
            }

            // This trailer runs for every event, including those that do nothing, so each
            // lifecycle step is logged.
            msg = String.Format("CURRENT STATE: vCmd_State_HardwareConnect [{0}] Event[{1}]  Num Event is fifo={2}",
    mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            Console.WriteLine(msg);
        }


        /// <summary>
        /// On enter, marks the client as connecting and initialises the FDM schema fields for it.
        /// During setup, it reports the connection time, optionally sets the linker clock, and
        /// registers for COVs. The run event waits SleepTime (40 ms) and then moves to Idle.
        /// </summary>
        private static void vCmd_State_ConnectionSuccess(object src, StateMachineEventArgs mea)
        {
            Debug.WriteLine( "vCmd_State_ConnectionSuccess: mea._StateEvent = " + mea._StateEvent.ToString( ) );
            string msg;

            // timestr puts a line break before the connection-time text.
            string timestr = "\r\n";
            V_ErrorCodes ec = V_ErrorCodes.ERROR_CODE_OK;

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent:
                    // Marks the client as connecting on enter. Idle clears the flag again on each
                    // pass while bDisableReconnect is set.
                    SystemControllerClass.Instance.SetClientConnecting(true);
                   
                    // Runs on enter, before the setup event writes the linker clock and registers
                    // COVs.
                    SystemControllerClass.Instance.InitFDMSchemaFields(SystemControllerClass.Instance.vDefaultClientInstance);
                    break;

                case StateMachineEvents.StateSetupEvent:                 
                    {
                        // Worked example: StartTickCount 20000 and a setup event at 21350 give
                        // ConnectionTime 1350, posted as "Connection time = 1350 ms.".
                        ConnectionTime = Environment.TickCount - StartTickCount;
                        // The first status message carries only the elapsed time. The SUCCESS
                        // message with ConnectionTime is posted after COV registration, and only
                        // if no exception occurred.
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(timestr + "Connection time = " + ConnectionTime.ToString() + " ms."));

                        try // This will fail if we didn't connect..
                        {
                            string log;

                            // Setting Time On the Linker..
                            if (UserPreferences.Instance.UserPreference.AppStartupData.SetLinkerTimerOnConnect)
                            {
                                // Writes the PC's current local time. A failure is only logged and
                                // does not stop COV registration.
                                ec = FDM.Linker_ConfigAndSetup.WriteLinkerDateTime( SystemControllerClass.Instance.vDefaultClientInstance, true, DateTime.Now);
                                if (ec != V_ErrorCodes.ERROR_CODE_OK)
                                {
                                    log = "FAILED to set time on Linker";
                                }
                                else
                                {
                                    log = "Successfully set time on Linker";
                                }
                            }
                            else
                            {
                                log = "Not setting time on linker as per UserPreference";
                            }

                            Debug.WriteLine( log );

                            Debug.WriteLine("vCmd_State_ConnectionSuccess: REGISTERING FOR *.* COVs" );

                            // An exception from the clock write or from COV registration ends up
                            // in the catch below.
                            CovProcessingClass.RegisterForCOVs( );

                        }
                        catch
                        {                      
                            // On an exception, neither SUCCESS nor FAILED is posted. The
                            // transition moves straight to Idle without passing through the run
                            // event.
                            mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                            break;
                        }

                        // This constructor sends ConnectionTime along with the SUCCESS token, so
                        // the app receives the number with the status.
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(ConnectionTime, TransitionStrings.SUCCESS));
                    }
                    break;
                case StateMachineEvents.StateRunEvent:
                    {

                        Thread.Sleep(SleepTime);

                        // The run event returns to Idle after the sleep, whatever the setup event
                        // reported.
                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                        break;
                    }
                case StateMachineEvents.StateCleanupEvent: break;
                case StateMachineEvents.StateExitEvent: break;
            }

            msg = String.Format("CURRENT STATE: vCmd_State_ConnectionSuccess [{0}] Event[{1}]  Num Event is fifo={2}",
                mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            Console.WriteLine(msg);
        }



        /// <summary>
        /// Reports END_RETRYS when the retry budget is used up and TERMINATE otherwise, then
        /// returns to Idle.
        /// </summary>
        private static void vCmd_State_ConnectionFailure(object src, StateMachineEventArgs mea)
        {
            string msg = "";

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent: break;
                case StateMachineEvents.StateSetupEvent: break;

                case StateMachineEvents.StateRunEvent:

                    // Worked example: a plain connect failing with Retries still at 3 from an
                    // earlier RETRY posts TERMINATE. Once the retry state uses up its budget,
                    // Retries is -1 and this posts END_RETRYS.
                    if (Retries <= 0)
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.END_RETRYS));
                    else
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.TERMINATE));

                    // Both branches go back to Idle, so the app decides whether to send another
                    // RETRY.
                    mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                    break;




                case StateMachineEvents.StateCleanupEvent: break;
                case StateMachineEvents.StateExitEvent: break;
            }

            msg = String.Format("CURRENT STATE: vCmd_State_ConnectionFailure [{0}] Event[{1}]  Num Event is fifo={2}",
          mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            Console.WriteLine(msg);
        }

        /// <summary>
        /// Attempts a connection on every run event until one succeeds or the budget runs out. With
        /// Retries = 3, the attempts see 3, 2, 1 and 0 before the post-decrement test fails, so
        /// there are up to four tries. The first failure after that goes to ConnectionFailure with
        /// Retries at -1.
        /// </summary>
        private static void vCmd_State_HardwareConnectRetry(object src, StateMachineEventArgs mea)
        {
            string msg = String.Format("CURRENT STATE: vCmd_State_HardwareConnectRetry [{0}] ID[{1}]", mea._currentState, mea._EventID);
            Console.WriteLine(msg);

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent:
                    // CreateClient reads mea.Machine.SavedPayLoad, so the payload is stored there
                    // as well as in PayLoad.
                    PayLoad = mea._payload;
                    mea.Machine.SavedPayLoad = mea._payload;
                    // Marks the client as connecting before the first attempt, which happens on
                    // the run event.
                    SystemControllerClass.Instance.SetClientConnecting(true);
                    break;
                case StateMachineEvents.StateRunEvent:
                    {
                        // Each attempt restarts the timer, so on success ConnectionTime covers
                        // only the last attempt.
                        StartTickCount = Environment.TickCount;

                        // Create a new vClient instance..
                        V_ErrorCodes error = CreateClient(mea);

                        if (error == V_ErrorCodes.ERROR_CODE_OK)
                        {
                            // Transition to State_Connection Success..
                            mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_ConnectionSuccess);

                            msg = "Transitioning to Connection Success";
                            Console.WriteLine(msg);
                        }
                        else if (error != V_ErrorCodes.ERROR_CODE_OK)
                        {
                            // While this test passes, the state stays where it is, and the next
                            // run event tries again with no delay of its own.
                            if (Retries-- <= 0)
                            {
                                // Reached only after the budget is spent. Each failed attempt,
                                // including the last, has already posted FAILED through
                                // CreateClient.
                                mea.Machine.TransitionTo((UInt16)(vCMDStateMachineStates.State_ConnectionFailure));

                                msg = "Transitioning to Connection Failure";
                                Console.WriteLine(msg);
                            }
                        }

                    }
                    break;
                case StateMachineEvents.StateExitEvent: break;
                case StateMachineEvents.StateCleanupEvent:
                    break;
            }
            msg = String.Format("CURRENT STATE: vCmd_State_HardwareConnectRetry [{0}] Event[{1}]  Num Event is fifo={2}",
                mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            Console.WriteLine(msg);
        }



        /// <summary>
        /// Repopulates the VOW from the hardware. bVowIsPopulated is false while this runs and is
        /// set back to true in finally, even if population throws. So the flag means "an attempt
        /// finished", not "data is complete".
        /// </summary>
        public static void GetVOW()
        {
            // Cleared first, so UpdateStringOperatingModes skips its poll while the VOW is being
            // rebuilt.
            SystemControllerClass.Instance.bVowIsPopulated = false;

            try //This will fail if there is no hardware
            {
                // Builds the VOW from vDefaultClientInstance. Exceptions go only to Debug output,
                // so callers such as ReloadVOW cannot tell a failed population from a good one.
                FDM.HardwareDiscovery.PopulateViewOfTheWorld(SystemControllerClass.Instance.vDefaultClientInstance);
            }

            catch( Exception x)
            {
                Debug.WriteLine("SystemController exception in GetVOW():");
                Debug.WriteLine(x.ToString());
            }
            finally
            {
                SystemControllerClass.Instance.bVowIsPopulated = true;
            }
        }




        /// <summary>
        /// Applies a single GUI update. On enter it saves the payload, during setup it dispatches
        /// on MessageID and RequestType to the FDM writes or OPERATIONS helpers, and on run it
        /// returns to Idle. Only NullReferenceException is caught; other exceptions propagate to
        /// the machine.
        /// </summary>
        private static void vCmd_State_HardwareUpdate(object src, StateMachineEventArgs mea)
        {
            V_ErrorCodes error;
            string msg = "";
            bool bResult = false;
            UInt16 mmx = 0;
            string batName = "";

            // tik and tak time single OPERATIONS calls for the console lines.
            int tik = 0;
            int tak = 0;

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent:
                    {
                        // The payload is saved for setup because the run event returns to Idle
                        // without reading it.
                        mea.Machine.SavedPayLoad = mea._payload;
                    }
                    break;

                case StateMachineEvents.StateSetupEvent:
                    try
                    {
                        // The cast runs before the client check. A SavedPayLoad of the wrong type
                        // throws InvalidCastException, which the NullReferenceException handler
                        // below does not catch.
                        msgStatusDataClass data = (msgStatusDataClass)mea.Machine.SavedPayLoad;

                        // A missing client or a null payload exits with no status posted, so the
                        // caller gets neither SUCCESS nor FAILED.
                        if (SystemControllerClass.Instance.vDefaultClientInstance == null)
                            break;

                        if (data == null)
                        {
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tpacket sent to do an Update Operation From the HAL :: [{0}]", data));
                            break;
                        }

                        // This is the one early exit that posts FAILED: a message that arrived
                        // with no Payload.
                        if (data.Payload == null)
                        {
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                            break;
                        }

                        msgStatusDataClass vUserObj = (msgStatusDataClass)data;


                        if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tdata.MessageID :: [{0}]", data.MessageID));

                        // Each case casts Payload to the BO type for its MessageID. A mismatched
                        // type throws InvalidCastException, which is not caught here.
                        switch (vUserObj.MessageID)
                        {
                            #region 'Setup Wizard Transactions'

                            case TransitionStrings.CUSTOMER_REGION:
                                {
                                    CustomerBO cbo = (CustomerBO)vUserObj.Payload;

                                    BLayer.VOW.Entities.CustomerData vReport_CustomerData = new CustomerData();

                                    vReport_CustomerData.Address = cbo.Data.Address;
                                    vReport_CustomerData.City = cbo.Data.City;
                                    vReport_CustomerData.Name = cbo.Data.Name;


                                    // A delete clears the customer record on the hardware and then
                                    // reloads the whole VOW, so the local CustomerBO is replaced
                                    // rather than edited.
                                    if (msgStatusDataClass.CommandType.DELETE == data.RequestType)
                                    {
                                        // DeleteCustomer takes only the client, so none of the
                                        // CustomerBO fields are sent.
                                        error = FDM.Customer.DeleteCustomer(SystemControllerClass.Instance.vDefaultClientInstance);

                                        if (error == V_ErrorCodes.ERROR_CODE_OK)
                                        {
                                            GetVOW();
                                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                                        }
                                        else
                                        {
                                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                        }

                                        // This break ends the CUSTOMER_REGION case and skips the
                                        // write below.
                                        break;
                                    }



                                    vReport_CustomerData.ContactPerson = cbo.Data.ContactPerson;
                                    vReport_CustomerData.State = cbo.Data.State;
                                    vReport_CustomerData.PhoneExt = cbo.Data.PhoneExt;
                                    vReport_CustomerData.Phone = cbo.Data.Phone;

                                    vReport_CustomerData.Zip = cbo.Data.Zip;
                                    vReport_CustomerData.EMail = cbo.Data.EMail;
                                    vReport_CustomerData.Fax = cbo.Data.Fax;
                                    vReport_CustomerData.Cell = cbo.Data.Cell;

                                    // Sends the complete CustomerData record built from the BO in
                                    // one write.
                                    error = FDM.Customer.Write_CustomerInfo(SystemControllerClass.Instance.vDefaultClientInstance, vReport_CustomerData);

                                    if (error == V_ErrorCodes.ERROR_CODE_OK)
                                    {
                                        msg = String.Format("Success Updating CUSTOMER_REGION3", error.ToString());
                                        Console.WriteLine(msg);
                                    }
                                    else
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to update Hardware::" + error.ToString() + "\r\n"));
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                        msg = String.Format("FAILED Updating CUSTOMER_REGION", error.ToString());
                                        Console.WriteLine(msg);

                                        break;
                                    }



                                    msg = "OK";
                                    Console.WriteLine(msg);

                                    // Only an ADD reloads the VOW. An UPDATE leaves the local
                                    // objects as the GUI last set them.
                                    if (msgStatusDataClass.CommandType.ADD == data.RequestType)
                                    {
                                        // GetVOW runs before UPDATESUCCESS is posted, so the app
                                        // sees success only after the reload has finished.
                                        GetVOW();
                                    }


                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));

                                }
                                break;
                            case TransitionStrings.REGION_LOCATION:
                                {
                                    LocationBO lbo = (LocationBO)vUserObj.Payload;
                                    BLayer.VOW.Entities.LocationData vReport_LocationData = new LocationData();

                                    vReport_LocationData.Address = lbo.Data.Address;
                                    vReport_LocationData.City = lbo.Data.City;
                                    vReport_LocationData.Name = lbo.Data.Name;
                                    vReport_LocationData.State = lbo.Data.State;
                                    vReport_LocationData.Zip = lbo.Data.Zip;

                                    if (msgStatusDataClass.CommandType.DELETE == data.RequestType)
                                    {
                                        // Like DeleteCustomer, DeleteLocation takes only the
                                        // client.
                                        error = FDM.Location.DeleteLocation(SystemControllerClass.Instance.vDefaultClientInstance);

                                        if (error == V_ErrorCodes.ERROR_CODE_OK)
                                        {
                                            // Unlike the customer delete, the location is removed
                                            // from the VOW directly, without a reload.
                                            lbo.DeleteFromVOW();
                                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                                        }
                                        else
                                        {
                                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                        }
                                        break;
                                    }

                                    vReport_LocationData.Cell = lbo.Data.Cell;
                                    vReport_LocationData.ContactPerson = lbo.Data.ContactPerson;
                                    vReport_LocationData.Fax = lbo.Data.Fax;
                                    vReport_LocationData.PhoneExt = lbo.Data.PhoneExt;
                                    vReport_LocationData.Phone = lbo.Data.Phone;
                                    vReport_LocationData.EMail = lbo.Data.EMail;

                                    // All location fields are sent in one write, in the same way
                                    // as the customer record.
                                    error = FDM.Location.Write_LocationInfo(SystemControllerClass.Instance.vDefaultClientInstance, vReport_LocationData);

                                    if (error == V_ErrorCodes.ERROR_CODE_OK)
                                    {
                                        msg = String.Format("Success Updating Write_LocationInfo1", error.ToString());
                                        Console.WriteLine(msg);
                                    }
                                    else
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to update Hardware::" + error.ToString() + "\r\n"));
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));

                                        msg = String.Format("FAILED Updating Write_LocationInfo1", error.ToString());
                                        Console.WriteLine(msg);

                                        break;
                                    }

                                    msg = "OK";
                                    Console.WriteLine(msg);

                                    if (msgStatusDataClass.CommandType.ADD == data.RequestType)
                                    {
                                        // As with customers, only an ADD reloads the VOW.
                                        GetVOW();
                                    }


                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                                }
                                break;
                            case TransitionStrings.BDSU_SETUPINFO:
                                {
                                    HardwareBO hbo = (HardwareBO)vUserObj.Payload;


                                    // Request types not listed here post no status at all.
                                    switch( data.RequestType )
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                            // Only the two phone numbers come from hbo.
                                            // HardwareRevision is sent as the fixed text shown,
                                            // and all other HardwareData fields keep their
                                            // defaults. UpdateBDSU posts its own status.
                                            OPERATIONS.UpdateBDSU(new HardwareData() {
                                                PhoneDialIn = hbo.Data.PhoneDialIn,
                                                PhoneDialOut = hbo.Data.PhoneDialOut,
                                                HardwareRevision = "NOT DEFINED YET" });
                                            break;

                                        // The GUI-supplied battery details are ignored here.
                                        // AddBattery() creates a default unnamed battery, and the
                                        // VOW is reloaded to pick it up.
                                        case msgStatusDataClass.CommandType.ADD:
                                            tik = Environment.TickCount;
                                            bool addBatteryResult = OPERATIONS.AddBattery();
                                            tak = Environment.TickCount - tik;
                                            Console.WriteLine("Add Battery Time = {0} ms", tak);

                                            // The VOW is reloaded only on success. AddBattery has
                                            // already posted its own status either way.
                                            if (addBatteryResult)
                                                GetVOW();
                                            break;
                                      
                                    }   
                                   
                                }
                                break;

                            case TransitionStrings.STRINGBO:
                                {
                                    StringBO sbo = (StringBO)vUserObj.Payload;

                                    // ADD, and any request type other than UPDATE or DELETE,
                                    // matches no case here and posts no status.
                                    switch( data.RequestType )
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                            // UpdateStringOnBattery posts OK and UPDATESUCCESS, or
                                            // FAILED, itself, so no status is posted here.
                                            bResult = OPERATIONS.UpdateStringOnBattery(sbo);
                                            break;

                                        case msgStatusDataClass.CommandType.DELETE:
                                            // The string is removed from the VOW only when the
                                            // delete reports success, and that includes a string
                                            // already missing on the hardware.
                                            bool deleteResult = OPERATIONS.DeleteStringOnBattery(sbo);

                                            if( deleteResult )
                                                sbo.DeleteFromVOW();
                                            break;
                                    }

                              }
                                break;
                            case TransitionStrings.STRINGDISCHARGEBO:
                                {

                                    // The discharge BO is passed as is. Only the request type
                                    // decides whether FAILED is posted here.
                                    StringDischargeBO sdbo = (StringDischargeBO)vUserObj.Payload;
                                    switch (data.RequestType)
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                            bResult = OPERATIONS.UpdateStringDischargeConfiguration(sdbo);
                                            break;
                                    }

                                    // Only UPDATE is accepted. UpdateStringDischargeConfiguration
                                    // itself always returns false and posts nothing, so an UPDATE
                                    // here produces no status message.
                                    if (data.RequestType != msgStatusDataClass.CommandType.UPDATE)
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                    }
                               
                                }
                            break;
                            case TransitionStrings.STRINGALARMBO:
                                {
                                   // As in the discharge case, any request type other than UPDATE
                                   // posts FAILED, and the status for UPDATE comes from
                                   // UpdateAlarmConfigurationOfString.
                                   StringAlarmBO sabo = (StringAlarmBO)vUserObj.Payload;
                                   switch (data.RequestType)
                                   {
                                       case msgStatusDataClass.CommandType.UPDATE:
                                           bResult = OPERATIONS.UpdateAlarmConfigurationOfString(sabo);
                                           break;
                                   }

                                   if ( data.RequestType != msgStatusDataClass.CommandType.UPDATE )
                                   {
                                       SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                   }

                                }
                            break;
                            case TransitionStrings.BATTERYBO:
                                {
                                      
                                
                                BatteryBO bbo = (BatteryBO)vUserObj.Payload;

                                error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;
                                mmx = bbo.Data.ID;
                                batName = bbo.Data.Name;




                                switch (data.RequestType)
                                {
                                    // Any request type other than ADD or DELETE is treated as an
                                    // update.
                                    case msgStatusDataClass.CommandType.UPDATE:
                                    default:
                                        tik = Environment.TickCount;
                                        // UpdateBattery returns nothing and posts its own status,
                                        // so nothing here depends on its outcome.
                                        OPERATIONS.UpdateBattery(bbo);
                                        tak = Environment.TickCount - tik;
                                        Console.WriteLine("Update Battery Time = {0} ms", tak);
                                      
                                        break;

                                    case msgStatusDataClass.CommandType.ADD:
                                        tik = Environment.TickCount;
                                        // This calls the BatteryBO overload, which adds one
                                        // default string to the battery. It does not add a
                                        // battery.
                                        bool addResult = OPERATIONS.AddNewStringToBattery(bbo);
                                        tak = Environment.TickCount - tik;
                                        Console.WriteLine("Add Battery Time = {0} ms", tak);

                                        // The VOW is reloaded only when the string add succeeded,
                                        // so the new string appears in the tree only after a
                                        // successful write.
                                        if (addResult)
                                            GetVOW();
                                        break;

                                    case msgStatusDataClass.CommandType.DELETE:
                                        tik = Environment.TickCount;
                                        bool delResult = OPERATIONS.DeleteBattery(bbo);
                                        tak = Environment.TickCount - tik;
                                        Console.WriteLine("Delete Battery Time = {0} ms", tak);
                                       
                                        // The VOW entry is removed only after a successful
                                        // hardware delete. On failure it stays, and FAILED has
                                        // already been posted.
                                        if (delResult)
                                        {
                                            tik = Environment.TickCount;
                                            bbo.DeleteFromVOW();
                                            tak = Environment.TickCount - tik;
                                            Console.WriteLine("Delete Battery from VOW Time = {0} ms", tak);
                                        }
                                        break;

                                }
                              

                                }
                                break;
                            case TransitionStrings.INDIVIDUAL_CELL_THRESHOLDS:
                                {
                                    // For this MessageID, Payload is a List<CellBO>, not a single
                                    // BO.
                                    List<CellBO> cells = (List<CellBO>)vUserObj.Payload;
                                    error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;

                                    switch (data.RequestType)
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                        default:
                                            {
                                                // UpdateIndividualCellThresholds never writes to the
                                                // hardware and always posts FAILED.
                                                bool r = OPERATIONS.UpdateIndividualCellThresholds(cells);
                                            }
                                            break;
                                        // ADD and DELETE for cell thresholds do nothing and post
                                        // no status.
                                        case msgStatusDataClass.CommandType.ADD:
                                            {

                                            }
                                            break;

                                        case msgStatusDataClass.CommandType.DELETE:
                                            {

                                            }
                                            break;

                                    }
                                }
                                break;

                            default:
                                {
                                    // The client was already checked at the top of setup, so this
                                    // block posts FAILED for any MessageID not listed.
                                    if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                                    {
                                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tBad data.MessageID to Velocity Thread sent :: [{0}]", data.MessageID));
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                    }
                                }
                                break;

                            #endregion



                        }

                    }
                    catch( NullReferenceException nex)
                    {
                        // The console text names CUSTOMER_REGION whatever case threw. The
                        // exception detail goes to fifoStatus, and FAILED goes to
                        // fifoVelocityStatus.
                        msg = "FAILED Updating CUSTOMER_REGION\n";
                        Console.WriteLine(msg);
                        SystemControllerClass.Instance.fifoStatus.AddToTail(new msgStatusDataClass("Exception\r\n" + nex.Message + "\r\n" + nex.StackTrace));
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                    }

                    break;
                case StateMachineEvents.StateRunEvent:
                    {
                        // Run always returns to Idle, whatever setup posted.
                        mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);

                    }
                    break;
                case StateMachineEvents.StateCleanupEvent: break;
                case StateMachineEvents.StateExitEvent: break;
            }

            msg = String.Format("CURRENT STATE: vCmd_State_HardwareUpdate [{0}] Event[{1}]  Num Event is fifo={2}",
                mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            Console.WriteLine(msg);
        }




        /// <summary>
        /// The setup-wizard variant of the hardware update. It differs in three ways: a null
        /// payload message throws and is caught as a NullReferenceException; customer and location
        /// writes do not reload the VOW on ADD; and ADDs append new objects to the GUI-supplied BOs
        /// instead of reloading.
        /// </summary>
        static private void vCmd_State_State_SetupWizard(object src, StateMachineEventArgs mea)
        {
            V_ErrorCodes error;
            string msg = "";
            bool bResult = false;
            UInt16 mmx = 0;
            string batName = "";

            msg = String.Format("CURRENT STATE: UI_State_AppStartup [{0}] ID[{1}]", mea._currentState, mea._EventID);
            Console.WriteLine(msg);



            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent:
                    mea.Machine.SavedPayLoad = mea._payload;
                    break;

                case StateMachineEvents.StateSetupEvent:



                    try
                    {
                        msgStatusDataClass data = (msgStatusDataClass)mea.Machine.SavedPayLoad;

                        // Unlike the other update states, a missing client does not leave early.
                        // The later LogToFile call then throws NullReferenceException, and FAILED
                        // is posted.
                        if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                        {
                            if (data == null)
                            {
                                SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tpacket sent to do an Update Operation From the HAL :: [{0}]", data));
                            }
                        }



                        // If data is null, the check above only logs it. This line then throws,
                        // and the catch below posts FAILED.
                        if (data.Payload == null)
                        {
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                            break;
                        }



                        msgStatusDataClass vUserObj = (msgStatusDataClass)data;


                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tdata.MessageID :: [{0}]", data.MessageID));


                        switch (vUserObj.MessageID)
                        {
                            #region 'Setup Wizard Transactions'

                            // These cases have no braces, so cbo, lbo and their data locals share
                            // the scope of the whole switch.
                            case TransitionStrings.CUSTOMER_REGION:

                                CustomerBO cbo = (CustomerBO)vUserObj.Payload;

                                BLayer.VOW.Entities.CustomerData vReport_CustomerData = new CustomerData();

                                vReport_CustomerData.Address = cbo.Data.Address;
                                vReport_CustomerData.City = cbo.Data.City;
                                vReport_CustomerData.Name = cbo.Data.Name;


                                if (msgStatusDataClass.CommandType.DELETE == data.RequestType)
                                {
                                    error = FDM.Customer.DeleteCustomer(SystemControllerClass.Instance.vDefaultClientInstance);

                                    if (error == V_ErrorCodes.ERROR_CODE_OK)
                                    {
                                        GetVOW();
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                                    }
                                    else
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                    }

                                    break;
                                }



                                vReport_CustomerData.ContactPerson = cbo.Data.ContactPerson;
                                vReport_CustomerData.State = cbo.Data.State;
                                vReport_CustomerData.PhoneExt = cbo.Data.PhoneExt;
                                vReport_CustomerData.Phone = cbo.Data.Phone;

                                vReport_CustomerData.Zip = cbo.Data.Zip;
                                vReport_CustomerData.EMail = cbo.Data.EMail;
                                vReport_CustomerData.Fax = cbo.Data.Fax;
                                vReport_CustomerData.Cell = cbo.Data.Cell;

                                error = FDM.Customer.Write_CustomerInfo(SystemControllerClass.Instance.vDefaultClientInstance, vReport_CustomerData);

                                if (error == V_ErrorCodes.ERROR_CODE_OK)
                                {
                                    msg = String.Format("Success Updating CUSTOMER_REGION3", error.ToString());
                                    Console.WriteLine(msg);
                                }
                                else
                                {
                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to update Hardware::" + error.ToString() + "\r\n"));
                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                    msg = String.Format("FAILED Updating CUSTOMER_REGION", error.ToString());
                                    Console.WriteLine(msg);

                                    break;
                                }


                                msg = "OK";
                                Console.WriteLine(msg);

                                // No VOW reload follows the write here, on ADD or otherwise, so
                                // the app keeps using its own CustomerBO.
                                SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                                SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                                break;
                            case TransitionStrings.REGION_LOCATION:
                                LocationBO lbo = (LocationBO)vUserObj.Payload;
                                BLayer.VOW.Entities.LocationData vReport_LocationData = new LocationData();

                                vReport_LocationData.Address = lbo.Data.Address;
                                vReport_LocationData.City = lbo.Data.City;
                                vReport_LocationData.Name = lbo.Data.Name;
                                vReport_LocationData.State = lbo.Data.State;
                                vReport_LocationData.Zip = lbo.Data.Zip;

                                if (msgStatusDataClass.CommandType.DELETE == data.RequestType)
                                {
                                    error = FDM.Location.DeleteLocation(SystemControllerClass.Instance.vDefaultClientInstance);

                                    if (error == V_ErrorCodes.ERROR_CODE_OK)
                                    {
                                        // A successful location delete removes the LocationBO from
                                        // the VOW directly, as in the hardware-update state.
                                        lbo.DeleteFromVOW();
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                                    }
                                    else
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                    }
                                    break;
                                }


                                vReport_LocationData.Cell = lbo.Data.Cell;
                                vReport_LocationData.ContactPerson = lbo.Data.ContactPerson;
                                vReport_LocationData.Fax = lbo.Data.Fax;
                                vReport_LocationData.PhoneExt = lbo.Data.PhoneExt;
                                vReport_LocationData.Phone = lbo.Data.Phone;
                                vReport_LocationData.EMail = lbo.Data.EMail;

                                error = FDM.Location.Write_LocationInfo(SystemControllerClass.Instance.vDefaultClientInstance, vReport_LocationData);

                                if (error == V_ErrorCodes.ERROR_CODE_OK)
                                {
                                    msg = String.Format("Success Updating Write_LocationInfo1", error.ToString());
                                    Console.WriteLine(msg);
                                }
                                else
                                {
                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to update Hardware::" + error.ToString() + "\r\n"));
                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));

                                    msg = String.Format("FAILED Updating Write_LocationInfo1", error.ToString());
                                    Console.WriteLine(msg);

                                    break;
                                }

                                msg = "OK";
                                Console.WriteLine(msg);
                                // After a successful write, the location case posts OK and
                                // UPDATESUCCESS without touching the VOW.
                                SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                                SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                                break;
                            case TransitionStrings.BDSU_SETUPINFO:
                                {
                                    HardwareBO hbo = (HardwareBO)vUserObj.Payload;


                                    switch (data.RequestType)
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                            OPERATIONS.UpdateBDSU(new HardwareData()
                                            {
                                                PhoneDialIn = hbo.Data.PhoneDialIn,
                                                PhoneDialOut = hbo.Data.PhoneDialOut,
                                                HardwareRevision = "NOT DEFINED YET"
                                            });
                                            break;

                                        case msgStatusDataClass.CommandType.ADD:
                                            // Uses the first battery in the hardware as the
                                            // template for name and rating. This needs at least
                                            // one battery in hbo.Batteries.
                                            BatteryBO bat = hbo.Batteries[0];
                                            BatteryBO new_bbo = new BatteryBO();

                                            // The template's name is passed on. AddBattery
                                            // generates "New Battery N" only for an empty name, so
                                            // the new battery takes the template's name when it
                                            // has one.
                                            bool addBatteryResult = OPERATIONS.AddBattery(bat.Data.Name, bat.Data.BatteryRating, ref new_bbo);
                                            if (addBatteryResult)
                                            {
                                                // On success, new_bbo.Data holds a clone of the
                                                // entity read back, so the appended BO carries the
                                                // MMX and ID the hardware assigned.
                                                hbo.Batteries.Add(new_bbo);
                                            }
                                            break;

                                    }

                                }
                                break;

                            case TransitionStrings.STRINGBO:
                                {
                                    StringBO sbo = (StringBO)vUserObj.Payload;

                                    switch (data.RequestType)
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                            // As in the other variants, UpdateStringOnBattery
                                            // posts its own status.
                                            bResult = OPERATIONS.UpdateStringOnBattery(sbo);
                                            break;

                                        case msgStatusDataClass.CommandType.DELETE:
                                            bool deleteResult = OPERATIONS.DeleteStringOnBattery(sbo);

                                            if (deleteResult)
                                                sbo.DeleteFromVOW();
                                            break;
                                    }

                                }
                                break;
                            case TransitionStrings.STRINGDISCHARGEBO:
                                {

                                    StringDischargeBO sdbo = (StringDischargeBO)vUserObj.Payload;
                                    switch (data.RequestType)
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                            bResult = OPERATIONS.UpdateStringDischargeConfiguration(sdbo);
                                            break;
                                    }

                                    if (data.RequestType != msgStatusDataClass.CommandType.UPDATE)
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                    }

                                }
                                break;
                            case TransitionStrings.STRINGALARMBO:
                                {
                                    StringAlarmBO sabo = (StringAlarmBO)vUserObj.Payload;
                                    switch (data.RequestType)
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                            bResult = OPERATIONS.UpdateAlarmConfigurationOfString(sabo);
                                            break;
                                    }

                                    if (data.RequestType != msgStatusDataClass.CommandType.UPDATE)
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                    }

                                }
                                break;
                            case TransitionStrings.BATTERYBO:
                                {


                                    BatteryBO bbo = (BatteryBO)vUserObj.Payload;

                                    error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;
                                    mmx = bbo.Data.ID;
                                    batName = bbo.Data.Name;




                                    switch (data.RequestType)
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                        default:
                                            // UpdateBattery posts its own status, so the default
                                            // branch adds none.
                                            OPERATIONS.UpdateBattery(bbo);
                                            break;

                                        case msgStatusDataClass.CommandType.ADD:
                                            // The first string in the battery is the template for
                                            // the new one. Its data is cloned into a new StringBO,
                                            // which receives the new ID and MMX once the add
                                            // succeeds and is then appended.
                                            StringBO str = bbo.Strings[0];
                                            StringBO new_sbo = new StringBO();
                                            // The clone keeps the template's name, so
                                            // AddNewStringToBattery keeps that name instead of
                                            // generating "New String N".
                                            new_sbo.Data = (StringData)(str.Data.Clone());

                                            bool addBatteryResult = OPERATIONS.AddNewStringToBattery(new_sbo);
                                            if (addBatteryResult)
                                            {
                                                bbo.Strings.Add(new_sbo);
                                            }
                                            break;

                                        case msgStatusDataClass.CommandType.DELETE:
                                            // The battery leaves the VOW only after the hardware
                                            // delete succeeds.
                                            bool delResult = OPERATIONS.DeleteBattery(bbo);
                                            if (delResult)
                                            {
                                                bbo.DeleteFromVOW();
                                            }
                                            break;

                                    }

                                }
                                break;
                            default:
                                {
                                    if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                                    {
                                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tBad data.MessageID to Velocity Thread sent :: [{0}]", data.MessageID));
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                    }
                                }
                                break;

                            #endregion


                        } // End switch MessageID
                    }
                    catch( NullReferenceException nex)
                    {
                        msg = "FAILED Updating CUSTOMER_REGION\n";
                        Console.WriteLine(msg);
                        SystemControllerClass.Instance.fifoStatus.AddToTail(new msgStatusDataClass("Exception\r\n" + nex.Message + "\r\n" + nex.StackTrace));
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                    }

                    break;
                case StateMachineEvents.StateRunEvent:
                    // Run returns to Idle whatever setup did, including after a caught exception.
                    mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                    break;
                case StateMachineEvents.StateCleanupEvent:
                    break;
                case StateMachineEvents.StateExitEvent: break;
            }

            msg = String.Format("CURRENT STATE: vCmd_State_HardwareUpdate [{0}] Event[{1}]  Num Event is fifo={2}",
                mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            Console.WriteLine(msg);
        }


        /// <summary>
        /// Runs an Ethernet discovery. On enter, it clears the status FIFO and starts discovery, on
        /// one network number or on all (0) when there is no filter. Each run event drains nodes,
        /// up to MaxIpsToDiscover, and posts usable ones as IPADDRESS messages. Running out of
        /// nodes posts DONE and returns to Idle.
        /// </summary>
        private static void vCmd_State_DiscoverHardwareByEthernet(object src, StateMachineEventArgs mea)
        {
            string msg = String.Format("CURRENT STATE: vCmd_State_DiscoverHardwareByEthernet [{0}] ID[{1}]", mea._currentState, mea._EventID);
            Console.WriteLine(msg);

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent:
                    {
                        // Clears leftover status messages so the app reads only this discovery's
                        // results.
                        SystemControllerClass.Instance.fifoVelocityStatus.ClearFifoData();
                        PayLoad = mea._payload;

                        // The payload must be a msgStatusDataClass. Its Payload may be null, which
                        // means no filter and discovery on every network.
                        msgStatusDataClass data = (msgStatusDataClass)mea._payload;
                        DiscoveryInfo filter = (DiscoveryInfo)data.Payload;

                        if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                        {
                            // The run event tests only for REQ_FAILED. Any other code that
                            // Discovery_Start returns, OK or not, goes on to node polling.
                            gStatus = V_ErrorCodes.ERROR_CODE_REQ_FAILED;

                            if (filter != null)
                            {
                                msg = String.Format("DISCOVERY FILTER IpString:[{0}]\tMacAddress:[{1}]\tNetworkNumber:[{2}]\n\n",
                                                    filter.IpString, filter.MacAddress, filter.NetworkNumber);
                                // Only the filter is logged. When a filter is given, only its
                                // NetworkNumber is sent to Discovery_Start.
                                SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);
                            }

                            // no filter: discover on every network..
                            if (filter == null)
                                gStatus = SystemControllerClass.Instance.vDefaultClientInstance.Discovery_Start((UInt16)0);
                            else
                                gStatus = SystemControllerClass.Instance.vDefaultClientInstance.Discovery_Start(filter.NetworkNumber);
                        }
                    }
                    break;
                case StateMachineEvents.StateRunEvent:
                    {
                        // If the start failed, or there was no client (the pre-set REQ_FAILED
                        // stays in place), the state finishes right away with DONE.
                        if (gStatus == V_ErrorCodes.ERROR_CODE_REQ_FAILED)
                        {
                            // DONE is posted even though discovery failed to start, so the app
                            // always gets a closing token.
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.DONE));
                            mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                            break;
                        }

                        // poll for a command from the app..
                        if (SystemControllerClass.Instance.fifoVelocityCmd.FifoSize > 0)
                        {
                            object node = null;
                            // The node is cast directly below, so a command of any other type
                            // throws InvalidCastException, which this handler does not catch.
                            SystemControllerClass.Instance.fifoVelocityCmd.GetDataFromHead(ref node);
                            // Any dequeued command that is not DONE is dropped. A DONE only
                            // schedules the transition; the node loop below still runs in this
                            // same event.
                            msgStatusDataClass cmd = (msgStatusDataClass)node;

                            // This test uses Message, while GotCancelDiscoveryRequest matches on
                            // MessageID.
                            if (cmd.Message == TransitionStrings.DONE)
                                mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                        }

                        try
                        {
                            // Worked example of the cap: if it were 2, nodes A and B are handled,
                            // a third node C is fetched, the test sees 0, C is dropped and DONE is
                            // posted.
                            uint nodesLeft = Constants.MaxIpsToDiscover;

                            // The loop exits only through the DONE branch or an exception, so each
                            // run event either finishes discovery or throws.
                            while (true)
                            {
                                DiscoveryNode discoveryNode = null;
                                discoveryNode = SystemControllerClass.Instance.vDefaultClientInstance.Discovery_GetNode();

                                // nodesLeft is tested after the node is fetched, so one extra node
                                // is read and discarded when the cap is reached.
                                if (discoveryNode == null || nodesLeft-- == 0)
                                {
                                    msg = "\n\n";
                                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);
                                    msg = "Discovery IP RAW Returned NULL Discovery Data [end or failed]";
                                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);

                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.DONE));
                                    mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                                    break;
                                }

                                string ip = discoveryNode.IpAddressInfo.IpString;

                                msg = "\n\n";
                                SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);
                                msg = String.Format("Discovery IP returned from V : [{0}]", ip);
                                SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);

                                if (ip.CompareTo("0.0.0.0") != 0)
                                {
                                    Console.WriteLine(String.Format("MINI FOUND {0}", ip));

                                    DiscoveryInfo info = new DiscoveryInfo();
                                    info.IpString = discoveryNode.IpAddressInfo.IpString;
                                    info.MacAddress = discoveryNode.MacAddress;
                                    info.NetworkNumber = discoveryNode.NetworkNumber;

                                    if (discoveryNode.MacAddress == 0)
                                        info.DeviceType = "Simulator";
                                    else
                                        info.DeviceType = "Hardware Device";

                                    // Description starts as this text. The extended discovery
                                    // state later replaces it with linker data or "*".
                                    info.Description = "discovery pending...";

                                    // A node is posted only if it has a MAC address and also
                                    // either a network number or permission for IP connections
                                    // without one. Simulator nodes (MAC 0) are therefore never
                                    // posted.
                                    if (!(info.MacAddress == 0 ||
                                          (info.NetworkNumber == 0 && !SystemControllerClass.Instance.allowIPConnectionsNoNetworkNumNoMacAddr)))
                                    {
                                        // Worked example: a node with MAC 5 and network number 0
                                        // is posted only when
                                        // allowIPConnectionsNoNetworkNumNoMacAddr is true, and MAC
                                        // 5 with network 2 is always posted.
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(info, TransitionStrings.IPADDRESS));
                                    }
                                }
                            }
                        }
                        catch (NullReferenceException x)
                        {
                            // This catch neither posts DONE nor transitions, so the state stays,
                            // and the next run event starts reading nodes again.
                            msg = String.Format("NullReferenceException [{0}]", x.Message);
                            Console.WriteLine(msg);
                        }
                    }
                    break;
                case StateMachineEvents.StateExitEvent: break;
                case StateMachineEvents.StateCleanupEvent: break;
            }

            msg = String.Format("CURRENT STATE: vCmd_State_DiscoverHardwareByEthernet [{0}] Num Event is fifo={1}",
                mea._currentState, mea.Machine.NumberEventInFifo);
            Console.WriteLine(msg);
        }


        /// <summary>
        /// Fills in the Description of each entry in the supplied discovery list, one entry per run
        /// event. After each entry it posts the entry's index so the app can refresh that row, and
        /// it posts DONE once the list is finished. A cancel request in the command FIFO, or a
        /// cancelled result, ends the state early.
        /// </summary>
        private static void vCmd_State_DiscoverHardwareByEthernetExtended(object src, StateMachineEventArgs mea)
        {
            bool cancelled;
            string msg = String.Format("CURRENT STATE: vCmd_State_DiscoverHardwareByEthernetExtended [{0}] ID[{1}]", mea._currentState, mea._EventID);
            Console.WriteLine(msg);

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent:
                    {
                        // The list is not null-checked. A null Payload makes the Count test in the
                        // first run event throw.
                        msgStatusDataClass data = (msgStatusDataClass)mea._payload;
                        // The list object belongs to the sender and is changed in place, so the
                        // app sees the descriptions through its own reference.
                        m_discoveryInfoList = (List<DiscoveryInfo>)data.Payload;
                        m_discoveryInfoIndex = 0;
                    }
                    break;
                case StateMachineEvents.StateRunEvent:
                    {
                        // The FIFO is checked before each entry, so a cancel takes effect between
                        // entries, never in the middle of one.
                        cancelled = GotCancelDiscoveryRequest();
                        if (cancelled)
                        {
                            Console.WriteLine("discovery request was canceled (01)");
                            mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_DiscoverHardwareCancel);
                            break;
                        }

                        if (m_discoveryInfoIndex < m_discoveryInfoList.Count)
                        {
                            HardwareDiscoveryData discoveryData = new HardwareDiscoveryData();
                            // Fills discoveryData for the current entry. The status returned
                            // decides what goes into Description.
                            V_ErrorCodes status = FDM.HardwareDiscovery.DoLinkerDataDiscovery(m_discoveryInfoList[m_discoveryInfoIndex], ref discoveryData);

                            // A cancelled result leaves the current entry's Description as it was
                            // and does not advance the index.
                            cancelled = (status == V_ErrorCodes.ERROR_CODE_REQ_CANCELLED);
                            if (cancelled)
                            {
                                Console.WriteLine("discovery request was canceled (02)");
                                mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_DiscoverHardwareCancel);
                                break;
                            }

                            if (V_ErrorCodes.ERROR_CODE_OK == status)
                                m_discoveryInfoList[m_discoveryInfoIndex].Description = discoveryData.ToString();
                            else
                                m_discoveryInfoList[m_discoveryInfoIndex].Description = "*";

                            // tell the app which entry got its description..
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(m_discoveryInfoIndex.ToString()));
                            // Only one entry is handled per run event, so a list of n entries
                            // needs n + 1 run events: n for the entries and one more to post DONE.
                            m_discoveryInfoIndex++;
                        }
                        else
                        {
                            // For an empty list this branch runs on the first run event, so the
                            // app gets DONE with no index messages.
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.DONE));
                            mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                        }
                    }
                    break;
                case StateMachineEvents.StateExitEvent: break;
                case StateMachineEvents.StateCleanupEvent: break;
            }
        }


        /// <summary>
        /// End point for both discovery states and for a stray cancel command. The run event posts
        /// DONE and returns to Idle, so every cancel ends with DONE.
        /// </summary>
        private static void vCmd_State_DiscoverHardwareCancel(object src, StateMachineEventArgs mea)
        {
            string msg = String.Format("CURRENT STATE: vCmd_State_DiscoverHardwareCancel [{0}] ID[{1}]", mea._currentState, mea._EventID);
            Console.WriteLine(msg);

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent: break;
                case StateMachineEvents.StateRunEvent:
                    // DONE is posted here as well as by the normal end of discovery, so the app
                    // handles a single closing token either way.
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.DONE));
                    mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                    break;
                case StateMachineEvents.StateExitEvent: break;
                case StateMachineEvents.StateCleanupEvent: break;
            }
        }


        /// <summary>
        /// Empties the command FIFO, stopping at the first cancel. Every other command dequeued
        /// along the way is discarded.
        /// </summary>
        public static bool GotCancelDiscoveryRequest()
        {
            bool cancel = false;

            // drain the command fifo until we see a cancel..
            while (SystemControllerClass.Instance.fifoVelocityCmd.FifoSize > 0 && !cancel)
            {
                object node = null;
                SystemControllerClass.Instance.fifoVelocityCmd.GetDataFromHead(ref node);
                // as gives null for a node that is not a msgStatusDataClass, and that node is then
                // dropped like any other non-cancel command.
                msgStatusDataClass cmd = node as msgStatusDataClass;

                // This matches MessageID, while Idle's cancel case matches Message, so a cancel
                // meant for the extended state must set MessageID.
                if (cmd != null && cmd.MessageID == TransitionStrings.DiscoverHardwareByEthernetCancel)
                    cancel = true;
            }

            if (cancel)
                Console.WriteLine("got a cancel request from the app");

            return cancel;
        }


        /// <summary>
        /// The batch variant of the hardware update. Customer and location always write every
        /// field, delete is not supported for them, and every update posts a status message
        /// directly.
        /// </summary>
        private static void vCmd_State_BatchHardwareUpdate(object src, StateMachineEventArgs mea)
        {
            V_ErrorCodes error;
            string msg;
            bool bResult = false;
            UInt16 mmx = 0;
            string batName = "";

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent:
                    mea.Machine.SavedPayLoad = mea._payload;
                    break;

                case StateMachineEvents.StateSetupEvent:
                    try
                    {
                        // The same payload checks as the hardware-update state follow: no client
                        // or no message leaves silently, and no Payload posts FAILED.
                        msgStatusDataClass data = (msgStatusDataClass)mea.Machine.SavedPayLoad;

                        if (SystemControllerClass.Instance.vDefaultClientInstance == null)
                            break;

                        if (data == null)
                        {
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tpacket sent to do an Update Operation From the HAL :: [{0}]", data));
                            break;
                        }

                        if (data.Payload == null)
                        {
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                            break;
                        }

                        msgStatusDataClass vUserObj = data;

                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tdata.MessageID :: [{0}]", data.MessageID));

                        switch (vUserObj.MessageID)
                        {
                            case TransitionStrings.CUSTOMER_REGION:
                                {
                                    CustomerBO cbo = (CustomerBO)vUserObj.Payload;
                                    CustomerData customerData = new CustomerData();

                                    customerData.Address = cbo.Data.Address;
                                    customerData.City = cbo.Data.City;
                                    customerData.Name = cbo.Data.Name;
                                    customerData.ContactPerson = cbo.Data.ContactPerson;
                                    customerData.State = cbo.Data.State;
                                    customerData.PhoneExt = cbo.Data.PhoneExt;
                                    customerData.Phone = cbo.Data.Phone;
                                    customerData.Zip = cbo.Data.Zip;
                                    customerData.EMail = cbo.Data.EMail;
                                    customerData.Fax = cbo.Data.Fax;
                                    customerData.Cell = cbo.Data.Cell;

                                    // Every customer field is always sent. There is no DELETE
                                    // branch, so a DELETE request writes the record instead.
                                    error = FDM.Customer.Write_CustomerInfo(SystemControllerClass.Instance.vDefaultClientInstance, customerData);

                                    if (error == V_ErrorCodes.ERROR_CODE_OK)
                                    {
                                        msg = String.Format("Success Updating CUSTOMER_REGION", error.ToString());
                                        Console.WriteLine(msg);

                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                                    }
                                    else
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to update Hardware::" + error.ToString() + "\r\n"));
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                        msg = String.Format("FAILED Updating CUSTOMER_REGION", error.ToString());
                                        Console.WriteLine(msg);
                                    }
                                }
                                break;
                            case TransitionStrings.REGION_LOCATION:
                                {
                                    LocationBO lbo = (LocationBO)vUserObj.Payload;
                                    LocationData locationData = new LocationData();

                                    locationData.Address = lbo.Data.Address;
                                    locationData.City = lbo.Data.City;
                                    locationData.Name = lbo.Data.Name;
                                    locationData.State = lbo.Data.State;
                                    locationData.Zip = lbo.Data.Zip;
                                    locationData.Cell = lbo.Data.Cell;
                                    locationData.ContactPerson = lbo.Data.ContactPerson;
                                    locationData.Fax = lbo.Data.Fax;
                                    locationData.PhoneExt = lbo.Data.PhoneExt;
                                    locationData.Phone = lbo.Data.Phone;
                                    locationData.EMail = lbo.Data.EMail;

                                    // As with customers, the location is always written in full,
                                    // whatever the request type.
                                    error = FDM.Location.Write_LocationInfo(SystemControllerClass.Instance.vDefaultClientInstance, locationData);

                                    if (error == V_ErrorCodes.ERROR_CODE_OK)
                                    {
                                        msg = "OK";
                                        Console.WriteLine(msg);

                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                                    }
                                    else
                                    {
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to update Hardware::" + error.ToString() + "\r\n"));
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                        msg = String.Format("FAILED Updating Write_LocationInfo1", error.ToString());
                                        Console.WriteLine(msg);
                                    }
                                }
                                break;
                            case TransitionStrings.BDSU_SETUPINFO:
                                {
                                    HardwareBO hbo = (HardwareBO)vUserObj.Payload;

                                    switch (data.RequestType)
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                            OPERATIONS.UpdateBDSU(new HardwareData()
                                            {
                                                PhoneDialIn = hbo.Data.PhoneDialIn,
                                                PhoneDialOut = hbo.Data.PhoneDialOut,
                                                HardwareRevision = "NOT DEFINED YET"
                                            });
                                            break;

                                        case msgStatusDataClass.CommandType.ADD:
                                            // Same default unnamed battery as in the
                                            // hardware-update state, followed by a VOW reload on
                                            // success.
                                            bool addBatteryResult = OPERATIONS.AddBattery();
                                            if (addBatteryResult)
                                                GetVOW();
                                            break;
                                    }
                                }
                                break;
                            case TransitionStrings.STRINGBO:
                                {
                                    StringBO sbo = (StringBO)vUserObj.Payload;

                                    switch (data.RequestType)
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                            bResult = OPERATIONS.UpdateStringOnBattery(sbo);
                                            break;

                                        case msgStatusDataClass.CommandType.DELETE:
                                            bool deleteResult = OPERATIONS.DeleteStringOnBattery(sbo);
                                            if (deleteResult)
                                                sbo.DeleteFromVOW();
                                            break;
                                    }
                                }
                                break;
                            case TransitionStrings.STRINGDISCHARGEBO:
                                {
                                    StringDischargeBO sdbo = (StringDischargeBO)vUserObj.Payload;

                                    // Same rule as the other update states, written as if/else:
                                    // UPDATE goes to the helper, and anything else posts FAILED.
                                    if (data.RequestType == msgStatusDataClass.CommandType.UPDATE)
                                        bResult = OPERATIONS.UpdateStringDischargeConfiguration(sdbo);
                                    else
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                }
                                break;
                            case TransitionStrings.STRINGALARMBO:
                                {
                                    StringAlarmBO sabo = (StringAlarmBO)vUserObj.Payload;

                                    if (data.RequestType == msgStatusDataClass.CommandType.UPDATE)
                                        bResult = OPERATIONS.UpdateAlarmConfigurationOfString(sabo);
                                    else
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                }
                                break;
                            case TransitionStrings.BATTERYBO:
                                {
                                    BatteryBO bbo = (BatteryBO)vUserObj.Payload;

                                    error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;
                                    mmx = bbo.Data.ID;
                                    batName = bbo.Data.Name;

                                    switch (data.RequestType)
                                    {
                                        case msgStatusDataClass.CommandType.UPDATE:
                                        default:
                                            OPERATIONS.UpdateBattery(bbo);
                                            break;

                                        case msgStatusDataClass.CommandType.ADD:
                                            // Uses the BatteryBO overload, which adds one default
                                            // string, then reloads the VOW on success.
                                            bool addResult = OPERATIONS.AddNewStringToBattery(bbo);
                                            if (addResult)
                                                GetVOW();
                                            break;

                                        case msgStatusDataClass.CommandType.DELETE:
                                            bool delResult = OPERATIONS.DeleteBattery(bbo);
                                            if (delResult)
                                                bbo.DeleteFromVOW();
                                            break;
                                    }
                                }
                                break;
                            default:
                                {
                                    // Unknown MessageIDs are logged and answered with FAILED, as
                                    // in the other update states.
                                    if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                                    {
                                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tBad data.MessageID to Velocity Thread sent :: [{0}]", data.MessageID));
                                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                    }
                                }
                                break;
                        }
                    }
                    catch (NullReferenceException nex)
                    {
                        msg = "FAILED Updating CUSTOMER_REGION\n";
                        Console.WriteLine(msg);
                        SystemControllerClass.Instance.fifoStatus.AddToTail(new msgStatusDataClass("Exception\r\n" + nex.Message + "\r\n" + nex.StackTrace));
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                    }
                    break;
                case StateMachineEvents.StateRunEvent:
                    mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                    break;
                case StateMachineEvents.StateCleanupEvent: break;
                case StateMachineEvents.StateExitEvent: break;
            }

            msg = String.Format("CURRENT STATE: vCmd_State_HardwareUpdate [{0}] Event[{1}]  Num Event is fifo={2}",
                mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            Console.WriteLine(msg);
        }


        /// <summary>
        /// Runs a hardware-startup command during the setup event. A CHWMessage payload goes
        /// through m_dispatcher and posts SUCCESS or FAILED. Otherwise only
        /// HSWIZ_EQUIPMENT_OWNER_INFO is handled inline. All exceptions are caught and reported as
        /// FAILED.
        /// </summary>
        private static void vCmd_State_HardwareStartup(object src, StateMachineEventArgs mea)
        {
            V_ErrorCodes error;
            string msg = "";
            bool bResult = false;

            switch (mea._StateEvent)
            {
                case StateMachineEvents.StateEnterEvent:
                    mea.Machine.SavedPayLoad = mea._payload;
                    break;

                case StateMachineEvents.StateSetupEvent:
                    // Reset at the start of each setup, so only a successful owner write during
                    // this event posts UPDATESUCCESS.
                    bResult = false;
                    try
                    {
                        msgStatusDataClass data = (msgStatusDataClass)mea.Machine.SavedPayLoad;

                        if (SystemControllerClass.Instance.vDefaultClientInstance == null)
                            break;

                        if (data == null)
                        {
                            // This log text is a plain string, not a format, so {NULL} is written
                            // literally.
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile("\t\tpacket sent to do an Update Operation From the HAL :: [{NULL}]");
                            break;
                        }

                        if (data.Payload == null)
                        {
                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                            break;
                        }

                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tdata.MessageID :: [{0}]", data.MessageID));

                        // as leaves hwMessage null for any other payload type, which then falls
                        // through to the MessageID switch.
                        CHWMessage hwMessage = data.Payload as CHWMessage;
                        if (hwMessage != null)
                        {
                            // registered dispatcher handlers process the hardware messages..
                            switch (m_dispatcher.ProcessMessage(SystemControllerClass.Instance.vDefaultClientInstance, hwMessage))
                            {
                                case Enum_MessageResultCode.enResponseSuccess:
                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.SUCCESS));
                                    break;
                                default:
                                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                    break;
                            }
                        }
                        else
                        {
                            switch (data.MessageID)
                            {
                                case TransitionStrings.HSWIZ_EQUIPMENT_OWNER_INFO:
                                    {
                                        // A direct cast: a payload of any other type throws here,
                                        // and the catch reports it as FAILED.
                                        EquipmentOwner owner = (EquipmentOwner)data.Payload;

                                        if (owner == null)
                                        {
                                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                        }
                                        else if (data.RequestType != msgStatusDataClass.CommandType.UPDATE)
                                        {
                                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                        }
                                        else
                                        {
                                            error = FDM_StartupWiz_EquipmentOwnerInfo.Write(SystemControllerClass.Instance.vDefaultClientInstance, owner);
                                            // bResult records the write's success for the single
                                            // UPDATESUCCESS post below.
                                            bResult = (error == V_ErrorCodes.ERROR_CODE_OK);
                                        }
                                    }
                                    break;
                                default:
                                    {
                                        if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                                        {
                                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tBad data.MessageID to Velocity Thread sent :: [{0}]", data.MessageID));
                                            SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                                        }
                                    }
                                    break;
                            }

                            // A failed owner write posts nothing, because only success reports a
                            // status here.
                            if (bResult)
                            {
                                SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        msg = "FAILED Updating HARDWARE_STARTUP\n";
                        Console.WriteLine(msg);
                        // Unlike the update states, this catches every exception type, so an
                        // InvalidCastException from a payload cast also posts FAILED.
                        SystemControllerClass.Instance.fifoStatus.AddToTail(new msgStatusDataClass("Exception\r\n" + ex.Message + "\r\n" + ex.StackTrace));
                        SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                    }
                    break;
                case StateMachineEvents.StateRunEvent:
                    // Run returns to Idle whatever setup posted, including after a caught
                    // exception.
                    mea.Machine.TransitionTo((UInt16)vCMDStateMachineStates.State_Idle);
                    break;
                case StateMachineEvents.StateCleanupEvent: break;
                case StateMachineEvents.StateExitEvent: break;
            }

            msg = String.Format("CURRENT STATE: vCmd_State_AppStartup [{0}] Event[{1}]  Num Event is fifo={2}",
                mea._currentState, mea._StateEvent, mea.Machine.NumberEventInFifo);
            Debug.WriteLine(msg);
        }


        /// <summary>
        /// Helpers that write to the hardware through the default client. Most of them post their
        /// own "OK" or failure text and then UPDATESUCCESS or FAILED to fifoVelocityStatus, so
        /// callers should not post a status for the same call.
        /// </summary>
        public class OPERATIONS
        {
            // Helper method: use  FDM_DataDefintionClass.Strings_Configuration.Write_StringConfiguration to check result..
            public static bool UpdateStringOnBattery(StringBO stringbo)
            {
                if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                {
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tUpdateStringOnBattery"));
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\t---------------------------"));
                }


                string msg = "";
                V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;

                // Replaced by a clone of stringbo.Data once the matching slot is found, so the
                // write sends the BO's fields with the slot as MMX.
                StringData str_config = new StringData();

                UInt16 mmx = stringbo.Data.BatteryMMX;
                UInt16 str_mmx = stringbo.Data.MMX;
                UInt16 BatteryID = stringbo.Data.BatteryID;
                UInt16 StringID = stringbo.Data.ID;

                UInt16 TotalMessurementPoints = stringbo.Data.TotalMeasurementPoints;




                bool bResult = false;

                // Find out what MMX is for this stringBO..
                StringData temp = new StringData();
                // temp is reused and filled by each read. Setting ID first does not affect
                // matching.
                temp.ID = StringID;

                // The slot is found by scanning every slot up to MaxStringsInSystem and matching
                // battery and string ID, rather than by using the MMX stored in the BO.
                for (UInt16 i = 0; i < Constants.MaxStringsInSystem; i++)
                {
                    // An unreadable slot is logged and skipped, so a bad slot before the match
                    // does not stop the search.
                    error = FDM_DataDefintionClass.Strings_Configuration.Read_StringEntity(SystemControllerClass.Instance.vDefaultClientInstance, i, ref temp, false);
                    if (error != V_ErrorCodes.ERROR_CODE_OK)
                    {
                        msg = String.Format("FAILED Updating Read_StringEntity [{0}], Status ::[{1}]", i, error.ToString());
                        Console.WriteLine(msg);

                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);
                        continue;
                    }

                    // Worked example: a string with BatteryID 2 and ID 1 found in slot 7 gets MMX
                    // 7 and is written to slot 7.
                    if (temp.BatteryID == BatteryID && temp.ID == StringID)
                    {
                        // Changes the caller's StringBO before the write, so the MMX stays updated
                        // even if the write fails.
                        stringbo.Data.MMX = i;
                        str_config = (StringData)(stringbo.Data.Clone());

                        if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                        {
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tvReport_StringConfiguration"));
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\t---------------------------"));
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tstringConfig.StringName :: [{0}]", stringbo.Data.Name));
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tstringConfig.CellManufacurer :: [{0}]", stringbo.Data.CellManufacturer));
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tstringConfig.CellModelNumber :: [{0}]", stringbo.Data.CellModelNumber));
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tstringConfig.InstallationDate :: [{0}]", stringbo.Data.InstallationDate));
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tstringConfig.CellRating :: [{0}]", stringbo.Data.CellRating));

                        }

                        // We really want to apply the string number to the VelocityMMX, not the VOW MMX.
                        error = FDM_DataDefintionClass.Strings_Configuration.Write_StringConfiguration(SystemControllerClass.Instance.vDefaultClientInstance, i, str_config, true);

                        msg = String.Format("Write_StringConfiguration results {0}", error.ToString());
                        Console.WriteLine(msg);

                        if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                        {
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tUpdateStringOnBattery MMX :: [{0}]", (UInt16)i));
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tUpdateStringOnBattery StringID :: [{0}]", (UInt16)StringID));
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tUpdateStringOnBattery New String Name To change to :: [{0}]", str_config.Name));
                        }



                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);

                        if (error == V_ErrorCodes.ERROR_CODE_OK)
                            bResult = true;

                        // Stops at the first match, so a later slot with the same IDs is never
                        // written.
                        break;
                    }
                } // end: for string.

                // No match at all also ends here with FAILED, and no message names the cause.
                if (bResult)
                {
                    msg = "OK";
                    Console.WriteLine(msg);

                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                }
                else
                {
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                }

                return bResult;
            }

            /// <summary>
            /// Adds a string with default, empty fields to the given battery. The empty name makes
            /// the StringBO overload name it "New String N".
            /// </summary>
            public static bool AddNewStringToBattery(BatteryBO bbo)
            {
                bool bResult = false;

                StringBO str_bo = new StringBO();

                // The battery's ID and MMX are copied so the StringBO overload can send the add
                // request to that battery.
                str_bo.Data.BatteryID = bbo.Data.ID;
                str_bo.Data.BatteryMMX = bbo.Data.MMX;

                DateTime time = DateTime.Now.ToUniversalTime();
                DateTime t2 = DateTime.Now.ToLocalTime();

                str_bo.Data.Name = "";      // Let's see if we can get away with not naming it..
                str_bo.Data.CellManufacturer = "";
                str_bo.Data.CellModelNumber = "";
                // Stored as UTC here. The StringBO overload converts it back with ToLocalTime
                // before writing.
                str_bo.Data.InstallationDate = time;
                str_bo.Data.CellRating = 0;


                // That overload posts its own status, so this one adds none.
                bResult = OPERATIONS.AddNewStringToBattery(str_bo);

                return bResult;
            }

            /// <summary>
            /// Asks the hardware to add a string to the battery at BatteryMMX, which returns the
            /// new string slot in str_mmx_no. It then writes the configuration copied from str,
            /// followed by the CONNECTED operating-mode attributes. On success it copies the new ID
            /// and MMX back into str.
            /// </summary>
            public static bool AddNewStringToBattery(StringBO str)
            {
                if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                {
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tAddNewStringToBattery"));
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\t---------------------------"));
                }

                V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;
                // This is the battery's MMX. The add request goes to the battery, and the hardware
                // answers with the new string's slot.
                UInt16 mmx = str.Data.BatteryMMX;
                Int32 BatteryID = str.Data.BatteryID;

                UInt16 StringID = 10; // just use ur own array location..

                bool bResult = false;
                string msg = "";
                // Receives the new string's slot from the add request, and every later read and
                // write uses it.
                UInt16 str_mmx_no = 0;


                // BEGIN: ADD the Battery String
                error = FDM_DataDefintionClass.Battery.Write_Battery_AddStringRequest( SystemControllerClass.Instance.vDefaultClientInstance,
                                                                                                mmx,
                                                                                                ref str_mmx_no);
               
                if (error == V_ErrorCodes.ERROR_CODE_OK)
                {
                    StringData strDat = new StringData();

                    // Read this new entity..
                    error = FDM_DataDefintionClass.Strings_Configuration.Read_StringEntity(SystemControllerClass.Instance.vDefaultClientInstance, 
                                                                                                    str_mmx_no, 
                                                                                                    ref strDat, 
                                                                                                    false);
                 
                    // assign the MMX - this MMX is to be written to the Linker..
                    strDat.MMX = str_mmx_no;

                    // So this MMX is added to the linker, and we are going to add it to the BO intance..
                    // Assign the rest of the fields from the BO..
                    if (str.Data.Name.Length < 1)
                    {
                        // Return the INDEX for the UI..
                        str.Data.Name = String.Format("New String {0}", str_mmx_no );
                    }

                    // Worked example: an empty name with slot 12 becomes "New String 12", and that
                    // name is also written back into the caller's str.
                    strDat.Name = str.Data.Name;
                    strDat.CellManufacturer = str.Data.CellManufacturer;
                    strDat.CellModelNumber = str.Data.CellModelNumber;
                    // InstallationDate is converted to local time before it is written.
                    DateTime t = (str.Data.InstallationDate).ToLocalTime();
                    strDat.InstallationDate = t;
                    strDat.CellRating = str.Data.CellRating;
                    strDat.TotalMeasurementPoints = str.Data.TotalMeasurementPoints;

                    // Set the string mode as well (assume connected for now..)
                    strDat.OperatingModeAttributes = Enum_BatteryStringOperatingModeAttributes.Operational ;


                    // Write this new string entity based on the string mmx..
                    // This mmx comes from vCmd when the string was added to the battery..
                    error = FDM_DataDefintionClass.Strings_Configuration.Write_StringConfiguration( SystemControllerClass.Instance.vDefaultClientInstance,
                                                                                                        str_mmx_no,
                                                                                                        strDat,
                                                                                                        false);

                    // DEFAULT string state: CONNECTED
                    error = FDM_DataDefintionClass.Strings_Configuration.Write_StringConfigurationAttributes( SystemControllerClass.Instance.vDefaultClientInstance,
                                                                                                              str_mmx_no,
                                                                                                              strDat.OperatingModeAttributes,
                                                                                                              true);



                    if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                    {
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tAddNewStringToBattery MMX :: [{0}]", (UInt16)str_mmx_no));
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tAddNewStringToBattery StringID :: [{0}]", (UInt16)StringID));
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tAddNewStringToBattery New String Name To change to :: [{0}]", strDat.Name));
                    }

                    // Only the final attribute write decides the result. The read and
                    // configuration-write codes are overwritten before anything tests them.
                    if (error == V_ErrorCodes.ERROR_CODE_OK)
                    {
                        // The ID comes from the entity read after the add, so the caller's BO
                        // learns the ID the hardware assigned along with the new slot.
                        bResult = true;
                        // This is needed so we can update strings below..
                        str.Data.ID = strDat.ID;
                        str.Data.MMX = str_mmx_no;
                    }

                } // end: if write battery_addstring succeeded..




                if (bResult)
                {
                    msg = "String Add - Success.";
                    Console.WriteLine(msg);

                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                }
                else
                {
                    // FAIL message.
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to Add a String:: " + error.ToString() + "\r\n"));
                    // The text and FAILED are posted together, so the app gets the reason before
                    // the token.
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                    msg = String.Format("FAILED Updating Write_Battery_Configuration {0}", error.ToString());
                    Console.WriteLine(msg);

                }

                return bResult;
            }

            /// <summary>
            /// Deletes a string on the hardware only if StringExists finds it. A string that is
            /// missing on the hardware counts as success, so the caller can still drop it from the
            /// VOW.
            /// </summary>
            public static bool DeleteStringOnBattery(StringBO stringbo)
            {

                if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                {
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tDeleteStringOnBattery"));
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\t---------------------------"));
                }

                string msg = "";
                V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;
                
                UInt16 StringID = stringbo.Data.ID;
                UInt16 BatteryID = stringbo.Data.BatteryID;
                bool bResult = false;

                StringData temp = new StringData();
                UInt16 sx;

                UInt16 mmx = stringbo.Data.BatteryMMX;

                // sx receives the string's slot from StringExists and is sent with the battery MMX
                // and string ID in the delete request.
                sx = 0;
                bool exist = FDM.Strings_Configuration.StringExists(SystemControllerClass.Instance.vDefaultClientInstance, BatteryID, StringID, ref sx);


                if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                {
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tDeleteStringOnBattery MMX :: [{0}]", (UInt16)mmx));
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tDeleteStringOnBattery StringID :: [{0}]", (UInt16)StringID));
                }


                if (exist)
                {
                    // bResult follows this one write, so a failed delete posts FAILED and keeps
                    // the string in the VOW.
                    error = FDM_DataDefintionClass.Battery.Write_Battery_DeleteStringRequest(SystemControllerClass.Instance.vDefaultClientInstance, mmx, StringID, sx);
                    bResult = error == V_ErrorCodes.ERROR_CODE_OK;
                }
                else // mark as deleted from batinstance..
                    bResult = true;



                if (bResult)
                {
                    msg = "String Delete - Success.";
                    Console.WriteLine(msg);



                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                }
                else
                {
                    // FAIL message.
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to Add a Battery:: " + error.ToString() + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                    msg = String.Format("FAILED Updating Write_Battery_Configuration {0}", error.ToString());
                    Console.WriteLine(msg);

                }

                return bResult;
            }

            /// <summary>
            /// Replaces stringbo.Data with a copy that now includes the baseline dates read from
            /// the hardware. The assignment happens even if the read failed.
            /// </summary>
            public static bool ReadIndividualBaselineDates( StringBO stringbo )
            {
                string msg = "";
                V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;


                bool bResult = false;

                if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                {
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile( String.Format( "\t\tUpdateStringOnBattery" ) );
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile( String.Format( "\t\t---------------------------" ) );
                }

                StringData str_config = new StringData();
                // str_config starts as a clone of the current data and is passed by ref to the
                // read.
                str_config = (StringData)( stringbo.Data.Clone() );
                error = FDM_DataDefintionClass.Strings_Configuration.Read_IndividualBaselineDates( SystemControllerClass.Instance.vDefaultClientInstance,
                                                                                                   stringbo.Data.MMX,
                                                                                                   ref str_config );
                stringbo.Data = (StringData)str_config.Clone();



                msg = String.Format( "Read_StringConfiguration results {0}", error.ToString() );
                Console.WriteLine( msg );
                // Success depends only on the read's status, which is also what the console line
                // reports.
                bResult = ( error == V_ErrorCodes.ERROR_CODE_OK );






                if (bResult)
                {
                    msg = "OK";
                    Console.WriteLine( msg );

                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail( new msgStatusDataClass( msg + "\r\n" ) );
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail( new msgStatusDataClass( TransitionStrings.UPDATESUCCESS ) );
                }
                else
                {
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail( new msgStatusDataClass( TransitionStrings.FAILED ) );
                }

                return bResult;



            }


            public static bool UpdateStringDischargeConfiguration(StringDischargeBO stringdischargebo)
            {
                return false;
            }

            /// <summary>
            /// Deletes the battery whose ID is bbo.Data.ID, sent as the mmx argument. The battery's
            /// MMX is only logged.
            /// </summary>
            public static bool DeleteBattery(BatteryBO bbo)
            {
                V_ErrorCodes error;
                bool bResult = false;
                string msg = "";

                // The battery's ID is sent as the battery number. The MMX is read only for the log
                // lines below.
                UInt16 mmx = bbo.Data.ID;
                UInt16 str_mmx = bbo.Data.MMX;

                string batName = "";


                Console.WriteLine("DELETING Battery ID ON SERVER with Battery name::[{0}] BATTERY ID::[{1}]", batName, mmx);

                if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                {
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tDeleteBattery MMX (str) :: [{0}]", (UInt16)str_mmx));
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tDeleteBattery BatteryID (str) :: [{0}]", (UInt16)mmx));
                }

                bResult = false;
                // Write_DeleteBattery receives only the client and that number.
                error = FDM_DataDefintionClass.Linker_Provisioning.Write_DeleteBattery( SystemControllerClass.Instance.vDefaultClientInstance,
                                                                                              mmx );
                if (error == V_ErrorCodes.ERROR_CODE_OK)
                    bResult = true;



                if (bResult)
                {
                    msg = String.Format("Deleting Battery, {0} - Success.", batName);
                    Console.WriteLine(msg);

                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                }
                else
                {
                    // FAIL message.
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to update Hardware:: " + error.ToString() + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                    msg = String.Format("FAILED Updating Write_Battery_Configuration {0}", error.ToString());
                    Console.WriteLine(msg);

                }


                return bResult;
            }

            /// <summary>
            /// Writes only the name and rating to the battery at bbo.Data.MMX. The prior read is
            /// used only for logging. If that read fails, bd_compare may be null and the log line
            /// that reads its ID throws.
            /// </summary>
            public static void UpdateBattery(BatteryBO bbo)
            {
                string msg = "";
                V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;
                UInt16 mmx;
                string batName;

                mmx = bbo.Data.MMX;
                batName = bbo.Data.Name;

                

                bool modified = false;

                // get the battery
                BatteryData bd_compare = null;
                // The read uses the MMX from the BO. A failed read is logged, but the write below
                // still runs.
                error = FDM.Battery.Read_BatteryEntity( SystemControllerClass.Instance.vDefaultClientInstance, ref bd_compare, mmx, false );
                if (error != V_ErrorCodes.ERROR_CODE_OK)
                {
                    msg = String.Format( "Read_BatteryEntity {0}", error.ToString() );
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile( msg );
                    Console.WriteLine( msg );
                }



                if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                {

                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tUpdateBattery MMX :: [{0}]", (UInt16)mmx));
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tUpdateBattery BatteryID :: [{0}]", (UInt16)bd_compare.ID ));
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tUpdateBattery New Battery Name To change to :: [{0}]", batName));

                }
                
                // main work...
                BatteryData new_data = new BatteryData();
                new_data.BatteryRating = bbo.Data.BatteryRating;
                new_data.Name = batName;
                UInt16 numberofstrings = bbo.Data.NumberOfStrings;


                // Targets bbo.Data.MMX, whereas DeleteBattery targets bbo.Data.ID.
                error = FDM.Battery.Write_Battery_Configuration( SystemControllerClass.Instance.vDefaultClientInstance, 
                                                                        mmx,   
                                                                        new_data );


                if( error == V_ErrorCodes.ERROR_CODE_OK )
                {
                    modified = true;
                }
                else
                {
                    msg = String.Format( "Write_Battery_Configuration {0}", error.ToString( ) );
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile( msg );
                    Console.WriteLine( msg );
                }


                // modified is true only when the configuration write returned OK, and it alone
                // decides between UPDATESUCCESS and FAILED.
                if (modified)
                {
                    msg = String.Format("Success Updating Write_Battery_Configuration {0}", error.ToString());
                    Console.WriteLine(msg);
                    msg = "OK";
                    Console.WriteLine(msg);

                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                }
                else
                {
                    // FAIL message.
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to update Hardware:: " + error.ToString() + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                    msg = String.Format("FAILED Updating Write_Battery_Configuration {0}", error.ToString());
                    Console.WriteLine(msg);

                }
            }

            /// <summary>
            /// Adds a battery with an empty name and rating 0, and the empty name makes the
            /// three-argument overload generate "New Battery N". The receiving BO is local, so
            /// callers learn only success or failure.
            /// </summary>
            public static bool AddBattery()
            {
                BatteryBO bbo = new BatteryBO( );
                bool bResult = AddBattery( "", 0, ref bbo );

                return bResult;
            }


            /// <summary>
            /// Returns false on every path. Success is not reported back through this return value.
            /// </summary>
            public static bool AddBattery_new(vClient client, DispatcherHandlerContext ctx)
            {
                V_ErrorCodes error;
                bool bResult = false;

                // convert..
                HardwareStartupConfig.AddBattery_WriteReq ctxobj = ctx.GetRequestCtx<HardwareStartupConfig.AddBattery_WriteReq>();
                // Only a null name is rejected here, and an empty string passes this test.
                if (ctxobj.Battery_bo.Data.Name == null)
                {
                    // The rejection is reported through the context's response object, not through
                    // fifoVelocityStatus.
                    CAbsHWResponse reply = ctx.GetResponseCtx<CAbsHWResponse>();

                    reply.CommErrorCode = (UInt16)V_ErrorCodes.ERROR_CODE_REQ_FAILED;
                    reply.CommErrorDescription = "No battery name";

                    reply.ReturnCode = CAbsHWResponse.RETURN_CODE_NOT_OK;
                    reply.ReturnCodeDescription = "Unable to add a new battery";
                    return false;
                }


                error = FDM_DataDefintionClass.Linker_Provisioning.WriteAddBattery(SystemControllerClass.Instance.vDefaultClientInstance, ctxobj.Battery_bo);

                return bResult;
            }

            /// <summary>
            /// Provisions a new battery through the add-battery handshake: request it, read back
            /// the assigned MMX, read the new entity, then write the name and rating. An empty name
            /// becomes "New Battery {mmx + 1}", so MMX 0 is named "New Battery 1". On success,
            /// battery.Data receives a clone of the entity.
            /// </summary>
            public static bool AddBattery(string NewBatteryName, UInt16 BatteryRating, ref BatteryBO battery )
            {
                V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;
                bool bResult = false;
                string msg = "";
                UInt16 mmx = 0;

                // Starts as null and is filled by Read_BatteryEntity. It is read only after that
                // call returns OK.
                BatteryData data = null;

                // flips the bit, this begins with 0, so write a 1 to begin..
                error = FDM_DataDefintionClass.Linker_Provisioning.Write_AddBattery( SystemControllerClass.Instance.vDefaultClientInstance );
                if( error == V_ErrorCodes.ERROR_CODE_OK)
                {
                    // Returns the MMX the hardware assigned to the new battery, and every step
                    // after this uses it.
                    error = FDM_DataDefintionClass.Linker_Provisioning.Read_AddBattery( SystemControllerClass.Instance.vDefaultClientInstance, ref mmx );

                    // The upper bound is inclusive, so an MMX equal to MaxBatteriesInSystem is
                    // still accepted.
                    if ((error == V_ErrorCodes.ERROR_CODE_OK) && (mmx <= Constants.MaxBatteriesInSystem))
                    {
                        error = FDM_DataDefintionClass.Battery.Read_BatteryEntity( SystemControllerClass.Instance.vDefaultClientInstance, ref data, mmx, true );

                        if( error == V_ErrorCodes.ERROR_CODE_OK)
                        {
                            // The MMX from the add response is stored in the entity before the
                            // clone, so battery.Data carries it.
                            data.MMX = mmx;

                            if (NewBatteryName.Length < 1)
                            {
                                NewBatteryName = String.Format( "New Battery {0}", ( mmx + 1) );
                            }

                                 Console.WriteLine( "Changing battery name:: MMX = {0}, Read_BatteryEntity Battery ID={1}, Added Battery MMX= {2}",
                                                    mmx,
                                                    data.ID,
                                                    mmx);

                            data.Name = NewBatteryName;
                            data.BatteryRating = BatteryRating;

                            // The whole entity read back is written again, with only Name and
                            // BatteryRating changed.
                            error = FDM_DataDefintionClass.Battery.Write_Battery_Configuration( SystemControllerClass.Instance.vDefaultClientInstance
                                                                                                       , mmx
                                                                                                       , data );

                            if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                            {

                                SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tAddBattery MMX :: [{0}]", (UInt16)mmx));
                                SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tAddBattery NEW BatteryID :: [{0}]", (UInt16)data.ID));
                                SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tAddBattery New Battery Name To change to :: [{0}]", NewBatteryName));

                            }
                        }

                        // error holds the code from the last step that ran: the configuration
                        // write after a successful read, or otherwise the failed read. An MMX out
                        // of range skips this block entirely.
                        if (error == V_ErrorCodes.ERROR_CODE_OK)
                        {
                            bResult = true;
                            battery.Data=(BatteryData)(data.Clone());
                        }
                    }
                }

                if (bResult)
                {
                    msg = "Adding Battery - Success.";
                    Console.WriteLine(msg);

                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                }
                else
                {
                    // FAIL message.
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to Add a Battery:: " + error.ToString() + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                    msg = String.Format("FAILED Updating Write_Battery_Configuration {0}", error.ToString());
                    Console.WriteLine(msg);

                }

                return bResult;
            }

            /// <summary>
            /// Writes the linker device and configuration record, then posts OK plus UPDATESUCCESS
            /// or a failure message.
            /// </summary>
            public static void UpdateBDSU(HardwareData LinkerConfig1)
            {
                V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;
                string msg = "";
                
                

                // LinkerConfig1 is written as given. Callers choose which fields carry values.
                error = FDM_DataDefintionClass.Linker_ConfigAndSetup.Write_LinkerDeviceAndCfg( SystemControllerClass.Instance.vDefaultClientInstance, 
                                                                                                  LinkerConfig1 );


                if (error == V_ErrorCodes.ERROR_CODE_OK)
                {
                    msg = String.Format("Success Updating Write_LinkerConfig", error.ToString());
                    Console.WriteLine(msg);
                    msg = "OK";
                    Console.WriteLine(msg);

                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                }
                else
                {
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass("Failed to update Hardware::" + error.ToString() + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));

                    msg = String.Format("FAILED Updating Write_LinkerConfig", error.ToString());
                    Console.WriteLine(msg);

                }
            }
            /// <summary>
            /// Writes every alarm setting for the string at StringMMX in a single call and posts
            /// the result.
            /// </summary>
            public static bool UpdateAlarmConfigurationOfString(StringAlarmBO stringalarmbo)
            {
                if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                {
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tUpdateAlarmConfigurationOfString"));
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\t---------------------------"));
                }


                string msg = "";
                V_ErrorCodes error = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;

                UInt16 mmx = stringalarmbo.Data.BatteryMMX;
                UInt16 str_mmx = stringalarmbo.Data.StringMMX;

                UInt16 BatteryID = stringalarmbo.Data.BatteryID;
                UInt16 StringID = stringalarmbo.Data.StringID;

                // We really want to apply the string number to the VelocityMMX, not the VOW MMX.
                error = FDM_DataDefintionClass.Strings_AlarmsConfig.Write_AlarmConfigOfString_All( SystemControllerClass.Instance.vDefaultClientInstance, 
                                                                                                                    stringalarmbo.Data,
                                                                                                                    str_mmx );

                if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                {
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tUpdateStringOnBattery MMX :: [{0}]", (UInt16)str_mmx));
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(String.Format("\t\tUpdateStringOnBattery StringID :: [{0}]", (UInt16)StringID));
                }


                // Double negation: bResult is true exactly when error is OK.
                bool bResult = ! (error != V_ErrorCodes.ERROR_CODE_OK);

                if (bResult)
                {
                    msg = "OK";
                    Console.WriteLine(msg);

                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                }
                else
                {
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                }

                return bResult;

            }

            
            /// <summary>
            /// _status starts as NOT_DEFINED and is never changed, so this always returns false and
            /// posts FAILED. The cells are never sent to the hardware.
            /// </summary>
            public static bool UpdateIndividualCellThresholds(List<CellBO> cells)
            {

                bool result = false;

                 // This local is the only input to the result below, so the list passed in never
                 // affects it.
                 V_ErrorCodes _status = V_ErrorCodes.ERROR_CODE_NOT_DEFINED;

                if (_status == V_ErrorCodes.ERROR_CODE_OK)
                {
                    result = true;
                }



                if (result)
                {
                    string msg = "OK";
                    Console.WriteLine(msg);

                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(msg + "\r\n"));
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.UPDATESUCCESS));
                }
                else
                {
                    SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass(TransitionStrings.FAILED));
                }

                return result;
            }



        } // end class: operations


        /// <summary>
        /// Command and status tokens passed through the FIFOs. The values are compared as exact
        /// strings, so they must match the senders character for character. Two of them end with a
        /// trailing space.
        /// </summary>
        public class TransitionStrings
        {
            public const string GOTO_BATCH_SETUPCOMMAND = "GOTO_BATCH_SETUPCOMMAND";
            public const string GOTO_SETUPWIZARD = "GOTO_SETUPWIZARD";
            public const string UPDATE_HARDWARE = "UPDATE_HARDWARE";
            public const string RETRY = "RETRY";
            public const string SUCCESS = "SUCCESS";
            public const string UPDATESUCCESS = "UPDATESUCCESS";
            public const string UPDATETIMEDOUT = "UPDATETIMEDOUT";
            public const string TERMINATE = "TERMINATE";
            public const string END_RETRYS = "END_RETRYS";
            public const string IPADDRESS = "IPADDRESS";
            /// <summary>
            /// DONE goes in both directions: the app sends it to stop Ethernet discovery, and the
            /// discovery states post it when they finish.
            /// </summary>
            public const string DONE = "DONE";
            public const string FAILED = "FAILED";
            /// <summary>
            /// CUSTOMER_REGION and REGION_LOCATION hold mixed-case values that differ from their
            /// constant names, so senders must use the constants, not the names.
            /// </summary>
            public const string CUSTOMER_REGION = "CustomerRegion";
            public const string CELLBO = "CELLBO";
            public const string STRINGBO = "STRINGBO";
            public const string BATTERYBO = "BATTERYBO";
            public const string REGION_LOCATION = "RegionLocation";
            public const string BDSU_SETUPINFO = "BDSU_SETUPINFO";
            public const string RE_POPULATE_TREE = "RE_POPULATE_TREE";
            /// <summary>
            /// Another value that differs from its constant name, so it is matched only by sending
            /// the constant itself.
            /// </summary>
            public const string CONNECT_TO_DEFAULT_CONNECTION = "ConnectToDefaultConnection";
            public const string DiscoverHardwareByEthernet = "DiscoverHardwareByEthernet";
            public const string DiscoverHardwareByEthernetExtended = "DiscoverHardwareByEthernetExtended";
            public const string DiscoverHardwareByEthernetCancel = "DiscoverHardwareByEthernetCancel";
            public const string DISCONNECT_HARDWARE = "DISCONNECT_HARDWARE";
            public const string RECONNECT_HARDWARE = "RECONNECT_HARDWARE";
            public const string STRINGDISCHARGEBO = "STRINGDISCHARGEBO";
            public const string STRINGALARMBO = "STRINGALARMBO";
            public const string RequestVelocityData = "RequestVelocityData";
            public const string RequestVelocityDataDone = "RequestVelocityDataDone";
            public const string REQUEST_SYSTEMTIME = "REQUEST_SYSTEMTIME";
            public const string SET_SYSTEMTIME = "SET_SYSTEMTIME";
            public const string SEND_FILES = "SEND_FILES";
            public const string RELOAD_VOW = "RELOAD_VOW";
            public const string REGISTER_FOR_COVS = "REGISTER_FOR_COVS";
            /// <summary>
            /// Because of the trailing space, "IndividualCellThresholds" without it matches neither
            /// the dispatcher entry nor the update case.
            /// </summary>
            public const string INDIVIDUAL_CELL_THRESHOLDS = "IndividualCellThresholds ";
            public const string INDIVIDUAL_STRING_THRESHOLDS = "IndividualStringThresholds ";
            public const string HARDWARE_STARTUP = "HARDWARE_STARTUP";
            public const string HSWIZ_EQUIPMENT_OWNER_INFO = "HSWIZ_EQUIPMENT_OWNER_INFO";
            public const string HSWIZ_RESET_HW_CONFIG = "HSWIZ_RESET_HW_CONFIG";
            public const string HSWIZ_FIND_NEXT_STRING = "HSWIZ_FIND_NEXT_STRING";
            public const string HSWIZ_ASSIGN_STRING = "HSWIZ_ASSIGN_STRING";
            public const string HSWIZ_DEL_ASSIGN_STRING = "HSWIZ_DEL_ASSIGN_STRING";
            public const string HSWIZ_LINKER_CONFIG_STATE = "HSWIZ_LINKER_CONFIG_STATE";
            public const string HSWIZ_ENGINEER_INFO = "HSWIZ_ENGINEER_INFO";
            public const string HSWIZ_POST_HW_CNFG_TASK = "HSWIZ_POST_HW_CNFG_TASK";
            public const string BULK_CACHE_UPDATE = "BULK_CACHE_UPDATE";
            public const string HSWIZ_POST_HW_SETUP_TASK = "HSWIZ_POST_HW_SETUP_TASK";
            public const string HSWIZ_ADD_NEW_HW = "HSWIZ_ADD_NEW_HW";
            public const string BAM_RESISTANCE_TEST = "BAM_RESISTANCE_TEST";
            public const string STRING_RESISTANCE_TEST = "STRING_RESISTANCE_TEST";
            public const string UPDATE_STRING_OPERATING_MODE = "UPDATE_STRING_OPERATING_MODE";
            public const string HSWIZ_MANAGE_DEVICES = "HSWIZ_MANAGE_DEVICES";
            /// <summary>
            /// Handled inline by Idle with no state change, unlike the other command tokens here.
            /// </summary>
            public const string HISTORY_SAVE_CMD = "HISTORY_SAVE_CMD";
            public const string get_vReport_StringEntity = "get_vReport_StringEntity";
            public const string OPWIZ_DISCHARGE_ALARMS = "OPWIZ_DISCHARGE_ALARMS";
            public const string STRING_ALARMS_WRITE = "STRING_ALARMS_WRITE";
            public const string BASELINE_DATE_WRITE = "BASELINE_DATE_WRITE";
            public const string STRING_LOGGING_CONFIG_WRITE = "STRING_LOGGING_CONFIG_WRITE";
            public const string ASSIGN_INTERTIERS = "ASSIGN_INTERTIERS";
            public const string DE_ASSIGN_INTERTIERS = "DE_ASSIGN_INTERTIERS";
            public const string STRING_COMMISSIONED_WRITE = "STRING_COMMISSIONED_WRITE";
            public const string LINKER_UPDATE = "LINKER_UPDATE";
            public const string BAMSAM_FWXFER = "BAMSAM_FWXFER";
            public const string BAMSAM_UPGRADE = "BAMSAM_UPGRADE";
            public const string REQUEST_BAMSAM_UPGRADE_STATUS = "REQUEST_BAMSAM_UPGRADE_STATUS";
            public const string REQUEST_SAM_REREAD = "REQUEST_SAM_REREAD";
            public const string REQUEST_BAM_REREAD = "REQUEST_BAM_REREAD";
            public const string LINKER_RESET = "LINKER_RESET";
            public const string EVENT_ACKNOWLEDGE = "EVENT_ACKNOWLEDGE";
            public const string RECONFIGURE_BAMS = "RECONFIGURE_BAMS";
            public const string FILEXFER_DOWNLOAD = "FILEXFER_DOWNLOAD";
            public const string GET_FILESIZES = "GET_FILESIZES";
            public const string SETUP_STRING_WRITE = "SETUP_STRING_WRITE";
            public const string STRING_DISCHARGE_ALARMS_WRITE = "STRING_DISCHARGE_ALARMS_WRITE";
            public const string SETUP_BATTERY_WRITE = "SETUP_BATTERY_WRITE";
            public const string LINKER_DIAGNOSTICS_WRITE = "LINKER_DIAGNOSTICS_WRITE";
            public const string OVERRIDE_NORMALIZATION_WRITE = "OVERRIDE_NORMALIZATION_WRITE";
            public const string LINKER_SET_SERIAL_NUMBER = "LINKER_SET_SERIAL_NUMBER";
            public const string LINKER_INSTALL_VALIDATION_WRITE = "LINKER_INSTALL_VALIDATION_WRITE";
            public const string SAM_COMMISSION_WRITE_REQ = "SAM_COMMISSION_WRITE_REQ";
            public const string BAM_COMMISSION_WRITE_REQ = "BAM_COMMISSION_WRITE_REQ";
            public const string SAM_CHANGE_CONFIGURATION_REQ = "SAM_CHANGE_CONFIGURATION_REQ";
            public const string SAM_CHANGE_FREQUENCY_REQ = "SAM_CHANGE_FREQUENCY_REQ";
            public const string REDISCOVER_UXCT = "REDISCOVER_UXCT";
        }


        /// <summary>
        /// The order matters: members after State_Start are numbered implicitly, and the state
        /// machine uses those numbers as UInt16 IDs. Inserting a member shifts every later ID.
        /// </summary>
        public enum vCMDStateMachineStates : int
        {
            /// <summary>
            /// State_Start is 0, so State_Idle is 1, State_ConnectToHardware is 2, State_ReloadVOW
            /// is 23 and State_HardwareStartup is 24.
            /// </summary>
            State_Start = 0,
            State_Idle,

            State_ConnectToHardware,
            State_ReConnectToHardware,
            State_DisconnectFromHardware,

            State_ConnectionFailure,
            State_ConnectionSuccess,
            State_ConnectionRetry,

            State_DiscoverHardwareByEthernet,
            State_DiscoverHardwareByEthernetExtended,
            State_DiscoverHardwareCancel,



            State_HardwareUpdate,
            State_BatchHardwareUpdate,
            State_SetupWizard,
            

            /// <summary>
            /// Idle transitions to this state, but Load_VCmd_StateMachineStates registers no
            /// handler for it.
            /// </summary>
            State_GuiRequestVelocityData,


            /// <summary>
            /// State_WriteServer is the only member of the write-server and read-server groups
            /// without a registered handler.
            /// </summary>
            State_WriteServer,
            State_WriteServerFailure,
            State_WriteServerTimeout,
            State_WriteServerSuccess,

            State_ReadServer,
            State_ReadServerFailure,
            State_ReadServerTimeout,
            State_ReadServerSuccess,
            State_ReloadVOW,
            State_HardwareStartup,
            EXECUTING_COMMAND,
        }

        #endregion
    }
}

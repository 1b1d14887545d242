/*
 * Turns configuration changes and startup-wizard requests for battery monitoring hardware into
 * hardware transactions, each run behind a modal progress dialog. Each public method packs its
 * business object, or its request and response pair, into a msgStatusDataClass. Most use a
 * CHWMessage with a fixed message name and a command type, then pass it to a
 * CommitChangesToHardware overload, and every overload ends in one seven-parameter version. That
 * version checks that the hardware is ready (connected, startup data loaded and, unless bypassed,
 * no resistance test running), starts a Form_HardwareUpdate, shows it modally and succeeds only
 * when the form ends in PASSED. The one shared instance holds a flag that skips the readiness
 * check for the next transaction only, and callers read results from the response object passed in
 * or handed back through a ref parameter.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using SystemController;

using BLayer.VOW.Entities;
using BLayer.HW;
using BLayer.HW.HardwareSetup;
using BLayer.HW.HardwareStartupConfig;
using NewMiniBatteryExplorer.Controls;

namespace NewMiniBatteryExplorer.Hardware
{
    /// <summary>
    /// Every instance method goes through the shared instance. The only per-instance state is the
    /// override flag, so a flag set by one caller is used up by whichever transaction commits next.
    /// </summary>
    public class HALSetupMode
    {
        // Members
        private bool m_overrideHWIsReadyCheck;    // used when user choses to commit to hardware regardeless if there is an alarm or not...
        /// <summary>
        /// The constructor is private, so the only instance is the one created by Instance. The
        /// override starts off, which means every transaction is checked until a caller sets the
        /// property.
        /// </summary>
        private HALSetupMode()
        {
            m_overrideHWIsReadyCheck = false;
        }
        #region Singleton HW Update
        //! Singleton instance of the setup mode HAL.
        public static HALSetupMode Instance
        {
            get
            {
                // Double-checked creation. The outer test skips the lock once the instance exists.
                // The inner test, run while holding the lock, stops two threads that both saw null
                // from each building their own instance.
                if (null == m_this)
                {
                    lock (myLock)
                    {
                        if (null == m_this)
                        {
                            m_this = new HALSetupMode();
                        }
                    } // end lock
                }

                // After the first call, every caller gets the same object, so the override flag
                // and its one-shot reset are shared across all callers.
                return m_this;
            }

        }
        // The one and only instance of the HAL.
        private static HALSetupMode m_this = null;
        /// <summary>
        /// This lock is taken only on the creation path of the Instance getter. No transaction
        /// method takes it.
        /// </summary>
        private static Object myLock = new Object(); // for thread safety
        #endregion

        #region Properties
        //! This should be called to override the hardware check.
        /*! This only works for one call for some function */
        public bool OverrideHardwareIsReadyCheck
        {
            get
            {
                return m_overrideHWIsReadyCheck;
            }
            set
            {
                // Setting this to true affects only the next CommitChangesToHardware call. That
                // call reads the flag and then clears it, whether or not the transaction later
                // passes. For example, setting it and calling Disconnect skips the checks for the
                // disconnect, and the call after that is checked again.
                m_overrideHWIsReadyCheck = value;
            }
        }
        #endregion

        #region Common I/O requests
        
        //! Update hardware with the specified business object.
        /*!
          \param bo the data structure containing the hardware configuration of a string, battery, or cell.
        */
        public bool Update<T>(T bo, msgStatusDataClass.CommandType cmdType)
        {
            bool ret = true;
            // msgType stays empty when none of the type tests below match. That empty value is
            // what sends control to the exception after the chain.
            string msgType = string.Empty;

            // Determine message type
            if (bo is BLayer.VOW.Entities.CustomerBO)
            {
                msgType = "CustomerRegion";
            }
            else if (bo is BLayer.VOW.Entities.LocationBO)
            {
                msgType = "RegionLocation";
            }
            else if (bo is BLayer.VOW.Entities.HardwareBO)
            {
                msgType = "BDSU_SETUPINFO";
            }
            else if (bo is BLayer.VOW.Entities.CellBO)
            {
                // A CellBO is refused straight away. msgType is still empty at this point, so the
                // exception text shows the type as '' rather than naming it.
                throw new InvalidCastException(string.Format("HAL::Update cannot use this BO type: '{0}'", msgType));
            }
            else if (bo is BLayer.VOW.Entities.BatteryBO)
            {
                msgType = "BATTERYBO";
            }
            else if (bo is BLayer.VOW.Entities.StringBO)
            {
                msgType = "STRINGBO";
            }
            else if (bo is BLayer.VOW.Entities.StringAlarmBO)
            {
                msgType = "STRINGALARMBO";
            }
            else if (bo is StringDischargeBO)
            {
                msgType = "STRINGDISCHARGEBO";
            }
            else if (bo is BLayer.VOW.Entities.CellData)
            {
                // CellData is sent under the same "ASSIGN_INTERTIERS" name that
                // AssignIntertiers_Write uses, but here the object itself is the payload instead
                // of a request inside a CHWMessage.
                msgType = "ASSIGN_INTERTIERS";
            }


            // Determine type of transaction
            if (msgType.Length > 0) // Select transaction type
            {
                // Unlike the wizard methods, the business object goes straight into
                // msgStatusDataClass with no CHWMessage wrapper. MessageID is set to the message
                // name rather than "N/A".
                msgStatusDataClass msg = new msgStatusDataClass(bo, msgType, cmdType);
                msg.MessageID = msgType;

                // Runs in setup-wizard mode through the three-argument overload, which means no
                // subtitle, no timeout, and the resistance-test check stays on unless the bypass
                // list turns it off.
                ret = CommitChangesToHardware(msg, "Updating Hardware...", Form_HardwareUpdate.OperationModeEnum.enSetupWizard);
            }
            else
            {
                // Any type that matches no branch ends up here. A null bo fails every is-test, so
                // it also throws.
                throw new InvalidCastException(string.Format("HAL::Update cannot use this BO type: '{0}'", msgType));
            }

            return ret; // success
        }

        public bool Disconnect()
        {
            // ret is always replaced by the commit result. Its starting value only matters to a
            // reader, not to the outcome.
            bool ret = true;

            // message type
            string msgType = "DISCONNECT_HARDWARE";
            // Disconnect goes through the same connection and loading checks as every other
            // request, so it is refused while disconnected or while loading, unless the override
            // is set first.
            msgStatusDataClass msg = new msgStatusDataClass(msgType, msgType);

            // Trigger hardware update body
            ret = CommitChangesToHardware(msg, "Disconnecting From Hardware...", Form_HardwareUpdate.OperationModeEnum.enBypass);

            return ret; // success
        }

        public bool ReloadVOWFromHardware()
        {
            bool ret = false;

            // message type
            string msgType = "RELOAD_VOW";
            // Built with the two-string constructor, so there is no business object and no
            // MessageID. The dialog runs in bypass mode, but the readiness checks in
            // CommitChangesToHardware still apply unless the override is set.
            msgStatusDataClass msg = new msgStatusDataClass(msgType, msgType);

            // Trigger hardware update body
            ret = CommitChangesToHardware(msg, "Reading Hardware Configuration...", Form_HardwareUpdate.OperationModeEnum.enBypass);

            return ret; // success
        }

        #endregion

        #region StartupWizard IO Requests

        public bool UpdateEquipmentOwnerInfo(BLayer.HW.EquipmentOwner bo)
        {
            bool ret = true;

            // Set message type
            string hwOp = "HSWIZ_EQUIPMENT_OWNER_INFO";
            msgStatusDataClass.CommandType cmdType = msgStatusDataClass.CommandType.UPDATE;
            // The EquipmentOwner object is placed directly in the message, and MessageID is the
            // operation name, as in Update. The dialog runs in startup-wizard mode.
            msgStatusDataClass msg = new msgStatusDataClass(bo, hwOp, cmdType);
            msg.MessageID = hwOp;
            ret = CommitChangesToHardware(msg, "Updating Equipment Owner Information...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        
        /// <summary>
        /// rsp is a ref parameter, but this method never replaces it. The caller's own response
        /// object goes into the CHWMessage unchanged, and the caller reads the results from that
        /// object.
        /// </summary>
        public bool RegisterForCOVs(ref RegisterForCovsRsp rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            RegisterForCOVsReq req = new RegisterForCOVsReq();

            CHWMessage hwMsg = new CHWMessage("REGISTER_FOR_COVS", req, rsp);
            // The message string is left empty and MessageID is the placeholder "N/A". For
            // wizard-style requests the name is the one given to the CHWMessage, and
            // BypassHardwareUpdateCheck reads it from there.
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "System Initializing. Please wait...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool ResetEntireCache(ref UpdateEntireCacheRsp rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            UpdateEntireCacheReq req = new UpdateEntireCacheReq();

            // Same pattern as RegisterForCOVs: a new empty request, and the caller's response
            // object passed through unchanged.
            CHWMessage hwMsg = new CHWMessage("BULK_CACHE_UPDATE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Resetting cache...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool ResetHardwareConfiguration(ref ResetConfigRsp rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            ResetConfigReq req = new ResetConfigReq();
            // rsp is replaced with a fresh ResetConfigRsp before the message is built. The
            // caller's variable and the message then share the new object, and whatever the caller
            // passed in is dropped.
            rsp = new ResetConfigRsp();

            CHWMessage hwMsg = new CHWMessage("HSWIZ_RESET_HW_CONFIG", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Resetting Hardware Configuration...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool AddNewHardware(ref CAbsHWResponse rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            AddNewHardwareReq req = new AddNewHardwareReq();
            // The caller's response is swapped for a plain CAbsHWResponse before the message is
            // built, so anything the caller passed, including a derived type, is discarded.
            rsp = new CAbsHWResponse(); // no output required

            CHWMessage hwMsg = new CHWMessage("HSWIZ_ADD_NEW_HW", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Detecting network configuration...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool FindNextStringConfiguration(ref FindNextStringRsp rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            FindNextStringReq req = new FindNextStringReq();
            // The same replacement, with a fresh FindNextStringRsp, so the caller sees only what
            // this transaction writes into the new object.
            rsp = new FindNextStringRsp();

            CHWMessage hwMsg = new CHWMessage("HSWIZ_FIND_NEXT_STRING", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Finding Next Battery String Configuration...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool StringAssignment(StringAssignmentReq req, ref StringAssignmentRsp rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // The caller supplies the request, and the response goes in as given.
            CHWMessage hwMsg = new CHWMessage("HSWIZ_ASSIGN_STRING", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "String assignment in progress...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool StringAssignmentRemove(StringAssignmentReq req, ref StringAssignmentRsp rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // Uses the same request and response types as StringAssignment, and only the message
            // name differs, so the caller decides between assigning and removing by which method
            // it calls.
            CHWMessage hwMsg = new CHWMessage("HSWIZ_DEL_ASSIGN_STRING",req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Removing String assignment...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool PostHardwareConfigurationTask(PostHardwareConfigurationTaskReq req, ref CAbsHWResponse rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // The response is replaced with a plain CAbsHWResponse, as in AddNewHardware, before
            // it is linked to the message.
            rsp = new CAbsHWResponse();

            CHWMessage hwMsg = new CHWMessage("HSWIZ_POST_HW_CNFG_TASK", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Reading Hardware Configuration Data...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        internal bool ReadSAMConfiguration(ReadSAMConfigurationReq req, ref CAbsHWResponse rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            // Uses the GET command type where most wizard calls use UPDATE. It is internal, so
            // only code in this assembly can start the re-read.
            hwCmd = msgStatusDataClass.CommandType.GET;

            CHWMessage hwMsg = new CHWMessage("REQUEST_SAM_REREAD", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Updating hardware monitor...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        internal bool ReadBAMConfiguration(ReadBAMConfigurationReq req, ref CAbsHWResponse rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            // The counterpart of ReadSAMConfiguration: same GET command and same dialog title,
            // with the REQUEST_BAM_REREAD message name.
            hwCmd = msgStatusDataClass.CommandType.GET;

            CHWMessage hwMsg = new CHWMessage("REQUEST_BAM_REREAD", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Updating hardware monitor...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool RediscoverUXCT(RediscoverUXCTReq req, ref CAbsHWResponse rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // Shows the same generic "Updating hardware monitor..." title as several other
            // requests, so the dialog alone does not tell them apart.
            CHWMessage hwMsg = new CHWMessage("REDISCOVER_UXCT", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd); 
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Updating hardware monitor...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool ChangeSAMFrequencyTask(ChangeSAMFrequencyReq req, ref CAbsHWResponse rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // The frequency change and the configuration change below differ only in request type
            // and message name. Both use the UPDATE command.
            CHWMessage hwMsg = new CHWMessage("SAM_CHANGE_FREQUENCY_REQ", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd); 
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Updating hardware monitor...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool ChangeSAMConfigurationTask(ChangeSAMConfigurationReq req, ref CAbsHWResponse rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            CHWMessage hwMsg = new CHWMessage("SAM_CHANGE_CONFIGURATION_REQ", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd); 
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Updating hardware monitor...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        /// <summary>
        /// rsp is passed by value here, not by ref. The caller keeps its object and sees results
        /// only through that object's fields.
        /// </summary>
        public bool SetLinkerConfigState(SetLinkerConfigStateReq req, SetLinkerConfigStateRsp rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            CHWMessage hwMsg = new CHWMessage("HSWIZ_LINKER_CONFIG_STATE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Updating hardware monitor...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool SetStartupEngineerInfo(BLayer.HW.HardwareStartupConfig.SetStartupEngineerInfoReq req, BLayer.HW.CAbsHWResponse rsp)
        {
            bool ret = true;

            // Link Data and message to a command
            msgStatusDataClass.CommandType hwCmd;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // Sends the startup engineer details through the standard wizard path, with the
            // response object taken as given.
            CHWMessage hwMsg = new CHWMessage("HSWIZ_ENGINEER_INFO", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            ret = CommitChangesToHardware(msg, "Updating startup engineer information...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            return ret; // success
        }

        public bool UpdateIndividualCellThresholds(CellThresholdWriteReq req, BLayer.HW.CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;
            // The message name includes a trailing space and is passed exactly as written.
            CHWMessage hwMsg = new CHWMessage("IndividualCellThresholds ", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            
            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Updating individual cell thresholds...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        public bool BAMResistanceTest(BAMResistanceTestReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;
            CHWMessage hwMsg = new CHWMessage("BAM_RESISTANCE_TEST", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            
            // launch hardware transaction
            ret = CommitChangesToHardware(msg, string.Format("{0} UXBM resistance test...", req.ResistanceTestAction.ToString()), Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        public bool StringDischargeAlarms_Write(StringDischargeWriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;
            CHWMessage hwMsg = new CHWMessage("OPWIZ_DISCHARGE_ALARMS", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, string.Format("Updating discharge alarm settings"), Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        public bool StringAlarms_Write(StringAlarmsWriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;
            // Writes string alarm settings with a StringAlarmsWriteReq, the same request type that
            // UpdateStringOperatingMode takes.
            CHWMessage hwMsg = new CHWMessage("STRING_ALARMS_WRITE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, string.Format("Updating string alarm settings"), Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        public bool UpdateStringOperatingMode(StringAlarmsWriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;
            // Sends the same UPDATE_STRING_OPERATING_MODE name as StringUpdateOperatingMode_Write,
            // but carries a StringAlarmsWriteReq and does not pass the one-minute timeout.
            CHWMessage hwMsg = new CHWMessage("UPDATE_STRING_OPERATING_MODE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, string.Format("Updating string operating mode status"), Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        public bool StringResistanceTest_Write(StringResistanceTestReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            string title;
            msgStatusDataClass.CommandType hwCmd;

            // Only Start maps to STARTTEST and a start title. Every other action value maps to
            // STOPTEST and the stopping title.
            if (req.ResistanceTestAction == Enum_StringResistanceTestAction.Start)
            {
                title = "Starting String Resistance Test";
                hwCmd = msgStatusDataClass.CommandType.STARTTEST;
            }
            else
            {
                title = "Stopping String Resistance Test";
                hwCmd = msgStatusDataClass.CommandType.STOPTEST;
            }

            // Linkage specific data
            CHWMessage hwMsg = new CHWMessage("STRING_RESISTANCE_TEST", req, rsp);
            // string.Empty here has the same effect as the "" used elsewhere: the name comes from
            // the CHWMessage.
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, string.Empty, hwCmd);
            msg.MessageID = "N/A";
            
            // launch hardware transaction
            ret = CommitChangesToHardware(msg, title, Form_HardwareUpdate.OperationModeEnum.enStartupWizard, true);

            // task status (2 tiers)
            return ret; // success
        }

        public bool StringUpdateOperatingMode_Write(StringUpdateOperatingModeReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            string title;
            msgStatusDataClass.CommandType hwCmd;

            title = "Updating String Operating Mode";
            hwCmd = msgStatusDataClass.CommandType.UPDATE;
            
            // Linkage specific data
            CHWMessage hwMsg = new CHWMessage("UPDATE_STRING_OPERATING_MODE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, string.Empty, hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, title, string.Empty, Form_HardwareUpdate.OperationModeEnum.enStartupWizard, new TimeSpan(0, 1, 0));

            // task status (2 tiers)
            return ret; // success
        }


        public bool ManageDevices(ManageDevicesReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // Sends the caller's device-management request under a generic "Sending request..."
            // title.
            CHWMessage hwMsg = new CHWMessage("HSWIZ_MANAGE_DEVICES", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Sending request...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        public bool BaselineDate_Write(BaselineDateWriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // Writes the baseline date through the standard wizard path, keeping the
            // resistance-test check.
            CHWMessage hwMsg = new CHWMessage("BASELINE_DATE_WRITE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Updating baseline date...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        public bool StringLoggingConfig_Write(StringLoggingConfigWriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // Writes the string logging configuration the same way: UPDATE command and placeholder
            // MessageID.
            CHWMessage hwMsg = new CHWMessage("STRING_LOGGING_CONFIG_WRITE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Updating string logging configuration...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        #endregion

        #region Formal Hardware Operations
        /// <summary>
        /// Keeps the caller's subtitle text, which the firmware and reset calls use for their "Step
        /// n of 2" lines. There is no timeout and the resistance-test check stays on.
        /// </summary>
        private bool CommitChangesToHardware(msgStatusDataClass msg, string str_title, string text, Form_HardwareUpdate.OperationModeEnum mode)
        {
            ProgressConnectionState connectionState;
            return this.CommitChangesToHardware(msg, str_title, text, mode, out connectionState);

        }
        /// <summary>
        /// The most common overload: empty subtitle, no timeout, resistance-test check on, and the
        /// final form state thrown away.
        /// </summary>
        private bool CommitChangesToHardware(msgStatusDataClass msg, string str_title, Form_HardwareUpdate.OperationModeEnum mode)
        {
            ProgressConnectionState connectionState;
            return this.CommitChangesToHardware(msg, str_title, string.Empty, mode, out connectionState);

        }
        /// <summary>
        /// Lets the caller turn off the resistance-test check. StringResistanceTest_Write and
        /// FileXfer_Download use it, and there is no timeout.
        /// </summary>
        private bool CommitChangesToHardware(msgStatusDataClass msg, string str_title, Form_HardwareUpdate.OperationModeEnum mode, bool ignoreResistanceTests)
        {
            ProgressConnectionState connectionState;
            return this.CommitChangesToHardware(msg, str_title, string.Empty, mode, ignoreResistanceTests, null, out connectionState);

        }


        /// <summary>
        /// Adds a timeout and keeps the resistance-test check on. StringUpdateOperatingMode_Write
        /// is the caller that uses it.
        /// </summary>
        private bool CommitChangesToHardware(msgStatusDataClass msg, string str_title, string text, Form_HardwareUpdate.OperationModeEnum mode, TimeSpan? TimeOutTimeSpan)
        {
            ProgressConnectionState connectionState;
            return this.CommitChangesToHardware(msg, str_title, string.Empty, mode, false, TimeOutTimeSpan, out connectionState);
        }

        /// <summary>
        /// Returns the form's final state through connectionState, for callers such as
        /// SendFilesToLinker that need more than pass or fail.
        /// </summary>
        private bool CommitChangesToHardware(msgStatusDataClass msg, string str_title, string text, Form_HardwareUpdate.OperationModeEnum mode, out ProgressConnectionState connectionState)
        {
            return CommitChangesToHardware(msg, str_title, text, mode, false, null, out connectionState);
        }

        /// <summary>
        /// Every transaction in the class ends here: decide whether to run, start the form, show it
        /// modally, then return whether the form ended in PASSED, with the exact state through the
        /// out parameter.
        /// </summary>
        private bool CommitChangesToHardware(msgStatusDataClass msg, string str_title, string text, Form_HardwareUpdate.OperationModeEnum mode, bool IgnoreResistanceTest, TimeSpan? TimeOutTimeSpan, out ProgressConnectionState connectionState)
        {
            bool ret = false;
            // The form is built before the readiness check. The connectionState set below
            // therefore always comes from this form, even when the check fails and the form is
            // never started or shown.
            Form_HardwareUpdate frm = new Form_HardwareUpdate(msg, mode, str_title, text, TimeOutTimeSpan);

            bool checkIsReady = false;
            // With the override on, all three checks are skipped, not just the resistance test:
            // connection loss and startup loading no longer block the transaction.
            if (this.OverrideHardwareIsReadyCheck == false)
            {
                bool checkForResistanceTests = true;
                // The overload that takes ignoreResistanceTests, or a message on the bypass list,
                // turns this check off. String resistance test start/stop uses it, because that
                // request must be sent while a test is running. FileXfer_Download also uses it
                // when its caller asks.
                if (IgnoreResistanceTest || BypassHardwareUpdateCheck(msg)) checkForResistanceTests = false;

                // The msg passed here is not read by IsHardwareReadyForUpdates. Only the
                // connection state, the loading state and the flag change the result.
                checkIsReady = IsHardwareReadyForUpdates(msg, checkForResistanceTests);
            }
            else
            {
                checkIsReady = true;
            }
            // The flag is cleared after every read, whether the check runs or not and whatever it
            // returns. This reset is what makes the override last for one call.
            this.OverrideHardwareIsReadyCheck = false;

            if (checkIsReady)
            {
                // The status strip text is set only when the update is about to start. Nothing
                // here sets it back afterwards.
                MainApplicationForm.currentInstance.StatusStripText = "Hardware Update in Progress...";

                // Just before Processing 
                frm.StartHardwareUpdate();

                // The dialog is shown modally, owned by the main form, only on the main form's UI
                // thread. From another thread only a debug line is written, and ret still comes
                // from whatever State the form holds.
                if (MainApplicationForm.currentInstance.InvokeRequired == false)
                    frm.ShowDialog(MainApplicationForm.currentInstance);
                else
                {
                    System.Diagnostics.Debug.WriteLine("ERROR - threading issue");
                }
                // Only PASSED counts as success, so TIMEDOUT and every other state give false.
                // Callers that must tell them apart use the out parameter.
                ret = (frm.State == ProgressConnectionState.PASSED);
            }
            connectionState = frm.State;

            return ret;
        }

        private void ShowFormInvokeRequired(Form_HardwareUpdate HW_UpdateForm)
        {
        }
        #endregion

        #region Assign Intertiers
        public bool AssignIntertiers_Write(BLayer.HW.HardwareStartupConfig.AssignIntertiersRequest req, BLayer.HW.CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // The caller's intertier request is sent as its own CHWMessage, unlike Update, which
            // sends a CellData object under the same name.
            CHWMessage hwMsg = new CHWMessage("ASSIGN_INTERTIERS", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Assigning Intertiers...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        public bool DeAssignIntertiers_Write(BLayer.HW.HardwareStartupConfig.AssignIntertiersRequest req, BLayer.HW.CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // Takes the same AssignIntertiersRequest type as AssignIntertiers_Write. Only the
            // message name and the title differ.
            CHWMessage hwMsg = new CHWMessage("DE_ASSIGN_INTERTIERS", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Deassigning Intertiers...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }
        #endregion

        public bool StringCommissioned_Write(StringCommissioned_WriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // Writes the string commissioning status through the standard wizard path.
            CHWMessage hwMsg = new CHWMessage("STRING_COMMISSIONED_WRITE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Updating String Commissioning Status...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        #region Linker and Firmware Operations

        public bool UpdateBAMSAM_Write(BAMSAMFileXfer_WriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            CHWMessage hwMsg = new CHWMessage("BAMSAM_FWXFER", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Sending new firmware...", "Step 1 Of 2",  Form_HardwareUpdate.OperationModeEnum.enStartupWizard);
            
            // task status (2 tiers)
            return ret; // success

        }

        public bool RequestSystemTime(LinkerGetSystemTimeReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            CHWMessage hwMsg = new CHWMessage("REQUEST_SYSTEMTIME", req, rsp);
            // hwCmd is set after the CHWMessage is built. That order does not matter, because the
            // command type is only used when msgStatusDataClass is built on the next line.
            hwCmd = msgStatusDataClass.CommandType.GET;

            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Getting UXCM Time...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);
           
            // task status (2 tiers)
            return ret; // success
        }

        public bool UpdateLinker_Time(LinkerUpdateTimeReq req,  CAbsHWResponse rsp)
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // Sets the time with the UPDATE command, using the caller's request for the value to
            // write.
            CHWMessage hwMsg = new CHWMessage("SET_SYSTEMTIME", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Setting UXCM Time...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);
            
            // task status (2 tiers)
            return ret; // success
        }

        public ProgressConnectionState SendFilesToLinker(FileXferRequest req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            CHWMessage hwMsg = new CHWMessage("SEND_FILES", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ProgressConnectionState connectionState;
            // The bool result is ignored. The method returns the form's final state instead, so
            // callers can tell a timeout from other failures.
            ret = CommitChangesToHardware(msg, "Sending files to linker...", string.Empty, Form_HardwareUpdate.OperationModeEnum.enStartupWizard, out connectionState);
            
            // task status (2 tiers)
            return connectionState;
        }

        public ProgressConnectionState UpdateLinker_Write(LinkerUpdate_WriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            CHWMessage hwMsg = new CHWMessage("LINKER_UPDATE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ProgressConnectionState connectionState;
            // "Step 1 of 2" pairs this transfer with ResetLinker_Write's "Step 2 of 2". Like
            // SendFilesToLinker, it returns the form state rather than a bool.
            ret = CommitChangesToHardware(msg, "Sending new BDSU FW files", "Step 1 of 2", Form_HardwareUpdate.OperationModeEnum.enStartupWizard, out connectionState);
            
            // task status (2 tiers)
            return connectionState;
        }

        public bool UpdateLinkerEx_Write(LinkerUpdate_WriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            // Sends the same LINKER_UPDATE message as UpdateLinker_Write, but with no step
            // subtitle and a plain bool result that is true only for PASSED.
            CHWMessage hwMsg = new CHWMessage("LINKER_UPDATE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ProgressConnectionState connectionState;
            ret = CommitChangesToHardware(msg, "Sending files...", string.Empty, Form_HardwareUpdate.OperationModeEnum.enStartupWizard, out connectionState);

            // task status (2 tiers)
            return ret; // success
        }

        public bool ResetLinker_Write(LinkerReset_WriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            CHWMessage hwMsg = new CHWMessage("LINKER_RESET", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Rebooting...", "Step 2 of 2", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        public bool ReconfigureBAMs(ReconfigureAllBamsReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            CHWMessage hwMsg = new CHWMessage("RECONFIGURE_BAMS", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Reconfiguring UXBMs", "", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
        }

        public bool ReadBAMSAMUpgradeStatus(ReadReportBAMSAMUpgrade_WriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.GET;

            CHWMessage hwMsg = new CHWMessage("REQUEST_BAMSAM_UPGRADE_STATUS", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            string dispText = "Checking device(s) upgrade status...";
            ProgressConnectionState connectionState;
            // Waits at most thirty seconds. The bool returned below ignores ret and depends only
            // on the response: a return code of 1 or 2 gives true, a timeout gives false with code
            // 5, and any other code, such as 0, gives false.
            ret = CommitChangesToHardware(msg, dispText, string.Empty, Form_HardwareUpdate.OperationModeEnum.enStartupWizard,
                false, new TimeSpan(0, 0, 30), out connectionState);
            if (connectionState == ProgressConnectionState.TIMEDOUT)
            {// special timed-out conditions
                // The same code and text are written to both the return fields and the
                // communication-error fields, so a caller that reads either pair sees the timeout.
                rsp.ReturnCode = (ushort)5;
                rsp.ReturnCodeDescription = "Operation Timed Out";
                rsp.CommErrorCode = rsp.ReturnCode;
                rsp.CommErrorDescription = rsp.ReturnCodeDescription;
            }
            else if (rsp.ReturnCode == 1 || rsp.ReturnCode == 2)
            {
                // sucessful condition
                return true; // return sam/bam status as ready or not ready
            }

            // failed
            return false;
        }

        public bool InitiateUpgradeBAMSAM_Write(BAMSAMUpgrade_WriteReq req, CAbsHWResponse rsp)
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            CHWMessage hwMsg = new CHWMessage("BAMSAM_UPGRADE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";
            string dispText = "Upgrading device(s)...";
            ProgressConnectionState connectionState;
            // Allows five minutes for the upgrade. Unlike the status read, the result is ret, so a
            // timeout returns false, because TIMEDOUT is not PASSED.
            ret = CommitChangesToHardware(msg, dispText, "Step 2 of 2", Form_HardwareUpdate.OperationModeEnum.enStartupWizard,
                false, new TimeSpan(0, 5, 0), out connectionState);
            if (connectionState == ProgressConnectionState.TIMEDOUT)
            {// special timed-out conditions
                // Fills the response with the same timeout code and text as
                // ReadBAMSAMUpgradeStatus, so callers of both handle a timeout the same way.
                rsp.ReturnCode = (ushort)5;
                rsp.ReturnCodeDescription = "Operation Timed Out";
                rsp.CommErrorCode = rsp.ReturnCode;
                rsp.CommErrorDescription = rsp.ReturnCodeDescription;
            }

            // task status (2 tiers)
            return ret; // success
        }
                
        
        
        #endregion

        public bool EventAcknowledge_Write(EventAcknowledge_WriteReq req, BLayer.HW.CAbsHWResponse rsp)
        {
            
            bool ret = true;

            // message type
            msgStatusDataClass.CommandType hwCmd;

            // Assign data to message (include a request)
            hwCmd = msgStatusDataClass.CommandType.UPDATE; // include data

            // Sends the caller's acknowledgement as an UPDATE. As with most calls, the
            // resistance-test check applies.
            CHWMessage hwMsg = new CHWMessage("EVENT_ACKNOWLEDGE", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch the hardware transaction    
            ret = CommitChangesToHardware(msg, "Updating hardware monitor...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);

            // task status (2 tiers)
            return ret; // success
                        
        }

        #region Data transfer test
        public bool GetFileSizes(FileSizeRequest req, FileSizeResponse rsp)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.GET;

            // GET_FILESIZES uses the GET command and returns its data through the caller's
            // FileSizeResponse.
            CHWMessage hwMsg = new CHWMessage("GET_FILESIZES", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Getting file sizes...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard);
            // task status (2 tiers)
            return ret; // success
        }

        public bool FileXfer_Download(BLayer.HW.HardwareStartupConfig.FileXferRequest req, BLayer.HW.HardwareStartupConfig.FileXferResponse rsp, bool IgnoreResistanceTests)
        {
            // primary return
            bool ret = true;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;

            // Linkage specific data
            hwCmd = msgStatusDataClass.CommandType.UPDATE;

            CHWMessage hwMsg = new CHWMessage("FILEXFER_DOWNLOAD", req, rsp);
            msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
            msg.MessageID = "N/A";

            // launch hardware transaction
            ret = CommitChangesToHardware(msg, "Downloading...", Form_HardwareUpdate.OperationModeEnum.enStartupWizard, IgnoreResistanceTests);

            // task status (2 tiers)
            return ret; // success
        }
        #endregion

        #region Generics


        /// <summary>
        /// Sends one of several request types with a single method. The constraints allow any
        /// CAbsHWRequest and CAbsHWResponse, but only the types tested below are accepted and all
        /// others throw.
        /// </summary>
        public bool Write_Req<S,T>(S req, T rsp) where S:CAbsHWRequest where T:CAbsHWResponse
        {
            // primary return
            bool ret = false;

            // transaction definitions
            msgStatusDataClass.CommandType hwCmd;
            string title;
            
            // A non-empty DisplayText on the request wins over the defaults. For example, a
            // Battery_WriteReq with DisplayText "Saving..." shows "Saving...", and with empty text
            // it shows "Updating battery configuration...".
            title = req.DisplayText;
            hwCmd = msgStatusDataClass.CommandType.UPDATE;
            string msgType = string.Empty;

            // Determine message type
            if (req is BLayer.HW.HardwareSetup.BatteryString_WriteReq)
            {
                if (string.IsNullOrEmpty(title)) // didn't choose to override...
                {
                    title = "Updating string configuration...";
                }
                msgType = "SETUP_STRING_WRITE"; 
            }
            else if (req is BLayer.HW.HardwareStartupConfig.StringAlarmIndividualThresholdWriteReq)
            {
                if (string.IsNullOrEmpty(title))
                {
                    title = "Updating individual string alarm thresholds...";
                }
                // This message name includes a trailing space and is used exactly as written.
                msgType = "IndividualStringThresholds ";
            }
            else if (req is BLayer.HW.HardwareStartupConfig.StringDischargeAlarmThresholdWriteReq)
            {
                if (string.IsNullOrEmpty(title))
                {
                    title = "Updating string discharge thresholds...";
                }
                msgType = "STRING_DISCHARGE_ALARMS_WRITE";
            }
            else if (req is BLayer.HW.HardwareSetup.Battery_WriteReq)
            {
                if (string.IsNullOrEmpty(title))
                {
                    title = "Updating battery configuration...";
                }
                msgType = "SETUP_BATTERY_WRITE";
            }
            else if (req is BLayer.HW.HardwareSetup.Diagnostics_WriteReq)
            {
                if (string.IsNullOrEmpty(title))
                {
                    // The "as" cast cannot give null here because the "is" test above has just
                    // passed. The default title includes the test type text from
                    // HardwareData.DiagnosticTestTypeText.
                    title = string.Format("Diagnostic request -{0}...", HardwareData.DiagnosticTestTypeText((req as BLayer.HW.HardwareSetup.Diagnostics_WriteReq).testType));
                }
                msgType = "LINKER_DIAGNOSTICS_WRITE";
            }
            else if (req is BLayer.HW.HardwareSetup.OverrideNormalization_WriteReq)
            {
                if (string.IsNullOrEmpty(title))
                {
                    title = "Normalization override request...";
                }
                // OVERRIDE_NORMALIZATION_WRITE is on the bypass list, so this request skips the
                // resistance-test check.
                msgType = "OVERRIDE_NORMALIZATION_WRITE";
            }
            else if (req is BLayer.HW.HardwareSetup.LinkerSetSerialNumber_WriteReq)
            {
                if (string.IsNullOrEmpty(title))
                {
                    title = "Updating model and serial numbers.";
                }
                msgType = "LINKER_SET_SERIAL_NUMBER";
            }
            else if (req is BLayer.HW.HardwareStartupConfig.LinkerInstallValidation_WriteReq)
            {
                if (string.IsNullOrEmpty(title))
                {
                    title = "Updating install validation data...";
                }
                msgType = "LINKER_INSTALL_VALIDATION_WRITE";
            }
            else if (req is BLayer.HW.HardwareStartupConfig.SAMCommission_WriteReq)
            {
                if (string.IsNullOrEmpty(title))
                {
                    title = "Updating validation data...";
                }
                msgType = "SAM_COMMISSION_WRITE_REQ";
            }
            else if (req is BLayer.HW.HardwareStartupConfig.BAMCommission_WriteReq)
            {
                if (string.IsNullOrEmpty(title))
                {
                    // SAM and BAM commissioning share the same default title and differ only in
                    // message name.
                    title = "Updating validation data...";
                }
                msgType = "BAM_COMMISSION_WRITE_REQ";
            }

            // An empty msgType means no branch matched, including a null req, which fails every
            // is-test.
            if (msgType.Length > 0)
            {
                // Linkage specific data
                CHWMessage hwMsg = new CHWMessage(msgType, req, rsp);
                msgStatusDataClass msg = new msgStatusDataClass(hwMsg, "", hwCmd);
                msg.MessageID = "N/A";

                // launch hardware transaction
                ret = CommitChangesToHardware(msg, title, Form_HardwareUpdate.OperationModeEnum.enStartupWizard);
            }
            else
            {
                // This throws a plain Exception, not the InvalidCastException that Update throws,
                // so a handler for one does not catch the other.
                throw new Exception("I/O Request is not supported");
            }

            return ret;
        }
        #endregion

        #region Common Operations

        // This method returns true is there is a resistance test running for at least one string
        // This is used to keep users from performing i/o transactions with uxcts while running these tests
        private static bool ResistanceTestsAreRunning()
        {
            bool retVal = false;

            // If no default hardware is found, the method reports that no tests are running.
            HardwareBO defaultHardwareBO = SystemControllerClass.Instance.VOW.FindDefaultHardware();
            if (defaultHardwareBO != null)
            {
                // check strings
                List<StringBO> sList;
                // Strings are checked first, and the loop stops at the first string whose
                // operating mode shows a resistance test running.
                sList = defaultHardwareBO.VOWMgr.FindAllStrings(false);
                foreach (StringBO s in sList)
                {
                    if (s.Data.StringOperatingMode.IsInResistanceTestRunningMode)
                    {
                        retVal = true;
                        break;
                    }
                }

                // check bams
                if (retVal == false)
                {
                    // BAMs are checked only when no string reported a test, so at most one
                    // positive match is needed to return true.
                    var bams = defaultHardwareBO.VOWMgr.FindAllBAMs(false);
                    foreach (BAMBO bam in bams)
                    {
                        // This is a bit mask test rather than an equality check, so ResistanceTestInProgress
                        // combined with other state flags still counts.
                        if (((int)bam.Data.BamOperatingState & (int)EnumBamOperatingState.ResistanceTestInProgress) == (int)EnumBamOperatingState.ResistanceTestInProgress)
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        // Checks the connection state, the startup loading state and, optionally, running resistance tests.
        public static bool IsHardwareReadyForUpdates(msgStatusDataClass msg, bool checkForResistanceTests)
        {
            bool ret = true;
            // The three checks run one after another without returning early, so each later
            // failure overwrites the message. For example, a lost connection together with a
            // running test displays only the resistance-test message.
            string error = string.Empty;

            // Check if hardware is connected or not
            if (SystemControllerClass.Instance.bHardwareConnectioned != SystemControllerClass.EnumConnectionStatus.Connected)
            {
                // A failed connection only marks the result. The loading and resistance checks
                // still run and may replace this message.
                ret = false;
                error = "Unable to commit changes to hardware because the connection has been lost.";
            }

            // Check if System is Busy loading the configuration data or not
            if (!MainApplicationForm.currentInstance.IsSystemDoneLoadingStartupDataNoMessage())
            {
                ret = false;
                error = "Loading Startup Data. Please wait...";
            }

            // Check for Resistance tests
            if (checkForResistanceTests)
            {
                // The strings and BAMs are scanned only when the caller asks.
                // CommitChangesToHardware skips the scan for bypassed messages.
                if (ResistanceTestsAreRunning())
                {
                    ret = false;
                    error = "Unable to commit changes to hardware because one or more resistance tests are running.";
                }
            }

            // Display Error
            if (!ret && error.Length > 0)
            {
                // At most one error message is shown per call, and only when the check fails.
                MainApplicationForm.currentInstance.DisplayErrorMessage(error);
            }

            // State
            return ret;
        }

        private static bool BypassHardwareUpdateCheck(msgStatusDataClass msg)
        {
            bool ret = false;

            string MessageID = string.Empty;
            // The STARTTEST and STOPTEST command types bypass the check on their own. The switch
            // below can only set the result to true, never back to false.
            if (msg.RequestType == msgStatusDataClass.CommandType.STOPTEST || msg.RequestType == msgStatusDataClass.CommandType.STARTTEST)
            {
                ret = true;
            }

            // The name comes from the wrapped CHWMessage, not from msg.MessageID, which the wizard
            // methods set to "N/A". Without a CHWMessage payload, the msg.Message string is used.
            CHWMessage hwMsg = msg.Payload as CHWMessage;
            if (hwMsg != null)
            {
                MessageID = hwMsg.MessageID;
            }
            else
            {
                MessageID = msg.Message;
            }

            // Four names bypass the resistance-test check. The match is an exact, case-sensitive
            // string comparison, so any change to a sender's name string must also be made here.
            switch (MessageID)
            {
                case "OVERRIDE_NORMALIZATION_WRITE":
                case "LINKER_RESET":
                case "DISCONNECT_HARDWARE":
                case "BAM_RESISTANCE_TEST":
                    ret = true;
                    break;
                default:
                    break;
            }

            return ret;
        }
        #endregion
    }
}

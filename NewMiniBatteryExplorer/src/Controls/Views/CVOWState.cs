/*
 * Turns the state values of VOW business objects (BAM, SAM, battery strings and linker hardware)
 * into lists of CHardwareStatusItem lines, each with display text and an ImageKey, and into
 * pass/fail ratings and CHardwareState icon states. The status builders test enum values one at a
 * time, so the order of the tests is the display order. The Populate... methods fill a WinForms
 * ImageList under keys built from enum member names, which is how a status line's ImageKey finds
 * its picture. The validation methods feed the GetDeviceStateImageKey methods, which combine
 * failure, busy and string state, with the busy state applied last. The class has no fields; every
 * method reads only its arguments and the VOWMgr lookups reached through them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using CustomUIControls1;
using CustomUIControls1.utils;

namespace NewMiniBatteryExplorer.Controls.Views
{
    using BLayer = BLayer.VOW.Entities;
    using BLayer_IVOW = BLayer.VOW;
    using CHardwareState = CustomUIControls1.utils.CDataAcquisitionTerminal.Enum_HardwareState;

    /// <summary>
    /// Builds the status lines and icon keys shown for sensor modules (BAM), string controllers
    /// (SAM) and the linker, and rates each device for the diagnostics view. Every status item's
    /// ImageKey must match a key added by one of the Populate...ImageList methods, or the list
    /// shows no icon for that row.
    /// </summary>
    public class CVOWState
    {
        /// <summary>
        /// Check BAM Operating State / Resistance Test Result Flags
        /// Return the Status List
        /// </summary>
        /// <param name="vowBAM"></param>
        public List<CHardwareStatusItem> GetBAMStatus(BLayer.BAMBO vowBAM)
        {                          
            // These values, read from the BAM passed in, are the ones shown unless the UXBM50
            // branch below finds a partner BAM and replaces them.
            BLayer.EnumBamOperatingState BAMOperatingState = vowBAM.Data.BamOperatingState;            
            BLayer.EnumBamResistanceTestResults BamResistanceTestResults = vowBAM.Data.BamResistanceTestResults;

            // The owning SAM is found by the BAM's SAM_NODE_ID. A null result skips the UXBM50
            // branch, so the BAM's own values are used.
            BLayer.SAMBO sam = vowBAM.VOWMgr.FindSAMByNodeID(vowBAM.Data.SAM_NODE_ID);
            //if vowBAM is single BAM on SAM device, Need to find lower byte of SAM_NODE_ID vowBAM.Data.SAM_NODE_ID_LowerByte
            if (null != sam && sam.Data.SAMDeviceType == BLayer.EnumSamDeviceType.UXBM50)
            {
                // The result may be null. A missing SAM here leaves the states read from vowBAM.
                BLayer.SAMBO anotherSam = vowBAM.VOWMgr.FindSAMByNodeID(vowBAM.Data.SAM_NODE_ID_LowerByte);

                // GetBAMOfSAM returns only the first BAM on the partner SAM's node. The null test
                // on anotherSam keeps GetBAMOfSAM from being called with a missing SAM.
                BLayer.BAMBO anotherBam = (null != anotherSam) ? GetBAMOfSAM(anotherSam) : null;
                if (anotherBam != null)
                {
                    // Both values are replaced together, so the operating lines and the resistance
                    // lines always describe the same BAM.
                    BAMOperatingState = anotherBam.Data.BamOperatingState;
                    BamResistanceTestResults = anotherBam.Data.BamResistanceTestResults;
                }
            }

            // The list is always new, and it is empty only if neither helper adds a line.
            // GetBAMOperatingStatus always adds at least one line, so the result is never empty.
            List<CHardwareStatusItem> returnList = new List<CHardwareStatusItem>();

            // Operating-state lines come first and resistance-test lines follow, so the order of
            // these two AddRange calls is the display order.
            returnList.AddRange(GetBAMOperatingStatus(BAMOperatingState));
            returnList.AddRange(GetBAMResistanceTestResults(BamResistanceTestResults));

            return returnList;
        }

        /// <summary>
        /// Reads only this BAM's BTM operating state. Unlike GetBAMStatus, it never looks up a
        /// partner SAM, so a UXBM50 pairing has no effect here.
        /// </summary>
        public List<CHardwareStatusItem> GetBAMBTMStatus(BLayer.BAMBO vowBAM)
        {
            BLayer.EnumBamBTMOperatingState BamBTMOperatingState = vowBAM.Data.BTMOperatingState;

            List<CHardwareStatusItem> returnList = new List<CHardwareStatusItem>();

            // Each set BTM flag adds one line, so a state with no listed flag set gives an empty
            // list.
            returnList.AddRange(GetBAMBCTOperatingStatus(BamBTMOperatingState));

            return returnList;
        }

        /// <summary>
        /// return bam operating status of sam
        /// </summary>
        /// <param name="SAM"></param>
        /// <returns></returns>
        public List<CHardwareStatusItem> GetBAMStatus(BLayer.SAMBO SAM)
        {
            //Read only the value when monitoring bam only status, Note the sam is padded with bam one?
            BLayer.EnumBamOperatingState BAMOperatingState = SAM.Data.BamOperatingState;

            // This overload reads the BAM operating state kept on the SAM's own data. It makes no
            // BAM lookup and adds no resistance-test lines.
            List<CHardwareStatusItem> returnList = new List<CHardwareStatusItem>();

            returnList.AddRange(GetBAMOperatingStatus(BAMOperatingState));

            return returnList;
        }



        /// <summary>
        /// Each set BTM flag adds one line. The keys are the enum names, and PopulateBAMImageList
        /// does not register them, so these rows rely on another source for icons.
        /// </summary>
        private List<CHardwareStatusItem> GetBAMBCTOperatingStatus(BLayer.EnumBamBTMOperatingState BAMBCTOperatingState)
        {
            // Every flag is tested on its own, so a combined state such as MaintenanceMode
            // together with SensorDeviceError gives two lines, in the order of the tests below.
            List<CHardwareStatusItem> returnList = new List<CHardwareStatusItem>();
            CHardwareStatusItem hwItem;

            // The test (state & flag) == flag holds only when all bits of flag are set in the
            // state. If a flag value were zero, the test would hold for every state.
            BLayer.EnumBamBTMOperatingState flag = BLayer.EnumBamBTMOperatingState.BootloaderMode;
            if ((BAMBCTOperatingState & flag) == flag)
            {
                // Every item this class builds is given Enum_HardwareStatus.NotApplicable. The
                // lines differ only in their text and ImageKey.
                hwItem = new CHardwareStatusItem("Bootloader Mode", Enum_HardwareStatus.NotApplicable);
                // ToString on a single enum member gives its name, here "BootloaderMode", and that
                // name becomes the image key.
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamBTMOperatingState.CommLinkError_RS485;
            if ((BAMBCTOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("CommLinkError RS485", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamBTMOperatingState.MaintenanceMode;
            if ((BAMBCTOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Maintenance Mode", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamBTMOperatingState.NormalOperation;
            if ((BAMBCTOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Normal Operation", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamBTMOperatingState.SensorDeviceError;
            if ((BAMBCTOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Sensor Device Error", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamBTMOperatingState.SensorNetworkError;
            if ((BAMBCTOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Sensor Network Error", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            return returnList;
        }

        /// <summary>
        /// Flags are tested independently, so several lines can appear for one state. The order of
        /// the tests sets the display order.
        /// </summary>
        private List<CHardwareStatusItem> GetBAMOperatingStatus(BLayer.EnumBamOperatingState BAMOperatingState)
        {
            // Lines are added in this order: communication error, undefined, operational, cool
            // down, resistance test, scan or not scanning, calibrate, firmware upgrade, firmware
            // file error, signature error, bootloader.
            List<CHardwareStatusItem> returnList = new List<CHardwareStatusItem>();
            CHardwareStatusItem hwItem;

            // A communication error hides every other state: the method returns with this single
            // line.
            BLayer.EnumBamOperatingState flag = BLayer.EnumBamOperatingState.CommError;
            // Tested first, so that the early return below can hide every other flag, including
            // the scan line that would otherwise always be added.
            if ((BAMOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Communication error", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
                return returnList;
            }

            // Undefined is compared by equality, not by mask, because a mask test against a
            // zero-like value would always match.
            flag = BLayer.EnumBamOperatingState.FDM_NOTDEFINED;
            // Only a state exactly equal to FDM_NOTDEFINED adds this line. Because the scan test
            // below still runs, an undefined state also gets "Device not scanning".
            if (BAMOperatingState == flag)
            {
                hwItem = new CHardwareStatusItem("Undefined operational state", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamOperatingState.PoweredUpAndOperational;
            // This line can appear alongside later ones. For example, PoweredUpAndOperational with
            // ScanMode gives "Powered up and operational" followed by "Scan mode".
            if ((BAMOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Powered up and operational", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            // Cool down and the resistance test are tested independently. A state with both set
            // lists both, cool down first.
            flag = BLayer.EnumBamOperatingState.CoolDownMode;
            if ((BAMOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Cool down mode", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamOperatingState.ResistanceTestInProgress;
            if ((BAMOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Resistance test in progress", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            //Scanning deselected status should be displayed for BAM when scan is not running.
            flag = BLayer.EnumBamOperatingState.ScanMode;
            // Exactly one of the scan lines is always added. The "not scanning" line borrows the
            // communication error icon key, which must stay registered in the image list.
            if ((BAMOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Scan mode", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }
            else
            {
                // Example: a state with only PoweredUpAndOperational set gives two lines, "Powered
                // up and operational" then "Device not scanning".
                hwItem = new CHardwareStatusItem("Device not scanning", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = BLayer.EnumBamOperatingState.CommError.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamOperatingState.Calibrate;
            if ((BAMOperatingState & flag) == flag)
            {
                // The display text says "Auto Calibration", but the key is the member name
                // "Calibrate", the same name PopulateBAMImageList takes from its own image enum.
                hwItem = new CHardwareStatusItem("Auto Calibration", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            // The firmware upgrade and firmware file error flags are tested separately, so a state
            // with both set shows both lines.
            flag = BLayer.EnumBamOperatingState.FirmwareUpgrade;
            if ((BAMOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Firmware upgrade in progress", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamOperatingState.FirmwareFileError;
            if ((BAMOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Firmware file error", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamOperatingState.SignatureError;
            if ((BAMOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Signature error", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamOperatingState.BootLoaderMode;
            if ((BAMOperatingState & flag) == flag)
            {
                // The key here is "BootLoaderMode", written differently from the BTM enum's
                // "BootloaderMode", so the two bootloader lines carry different image keys.
                hwItem = new CHardwareStatusItem("Bootloader Mode", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            return returnList;
        }


        /// <summary>
        /// Each test result is an exact value, so at most one line is added. An unlisted value adds
        /// nothing.
        /// </summary>
        private List<CHardwareStatusItem> GetBAMResistanceTestResults(BLayer.EnumBamResistanceTestResults BamResistanceTestResults)
        {
            // Every test below uses equality, not a mask, so a value made of two results ORed
            // together matches none of them and the list stays empty.
            List<CHardwareStatusItem> returnList = new List<CHardwareStatusItem>();
            CHardwareStatusItem hwItem;

            BLayer.EnumBamResistanceTestResults flag = BLayer.EnumBamResistanceTestResults.FDM_NOTDEFINED;
            // The undefined result gets a literal key rather than its member name.
            if (BamResistanceTestResults == flag)
            {
                hwItem = new CHardwareStatusItem("Resistance test verification unknown", Enum_HardwareStatus.NotApplicable);
                // This literal key must match the one added in PopulateBAMImageList for the
                // Unknown image.
                hwItem.ImageKey = "ResistanceTestVerificationUnknown";
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamResistanceTestResults.ResistanceTestVerificationOkay;
            if (BamResistanceTestResults == flag)
            {
                // Its key, "ResistanceTestVerificationOkay", is the name of the CustomTheme image
                // enum member that PopulateBAMImageList registers.
                hwItem = new CHardwareStatusItem("Resistance test verification okay", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamResistanceTestResults.HighAmbientTemperatureDetected;
            if (BamResistanceTestResults == flag)
            {
                hwItem = new CHardwareStatusItem("High ambient temperature detected", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamResistanceTestResults.TemperatureSensorFailed;
            if (BamResistanceTestResults == flag)
            {
                hwItem = new CHardwareStatusItem("Temperature sensor failed", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamResistanceTestResults.WrongHardwareConfiguration;
            if (BamResistanceTestResults == flag)
            {
                hwItem = new CHardwareStatusItem("Wrong hardware configuration", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            // The voltage and current checks are exact matches, so at most one of high voltage,
            // low voltage, high current and low current can appear at a time.
            flag = BLayer.EnumBamResistanceTestResults.HighVoltageDetected;
            if (BamResistanceTestResults == flag)
            {
                hwItem = new CHardwareStatusItem("High voltage detected", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamResistanceTestResults.LowVoltageDetected;
            if (BamResistanceTestResults == flag)
            {
                hwItem = new CHardwareStatusItem("Low voltage detected", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamResistanceTestResults.HighTestCurrentDetected;
            if (BamResistanceTestResults == flag)
            {
                hwItem = new CHardwareStatusItem("High test current detected", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamResistanceTestResults.LowTestCurrentDetected;
            if (BamResistanceTestResults == flag)
            {
                hwItem = new CHardwareStatusItem("Low test current detected", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            flag = BLayer.EnumBamResistanceTestResults.MLMConfigurationError;
            if (BamResistanceTestResults == flag)
            {
                hwItem = new CHardwareStatusItem("MLM configuration error", Enum_HardwareStatus.NotApplicable);
                // This reuses the communication error icon key, since the MLM error has no image
                // of its own.
                hwItem.ImageKey = BLayer.EnumBamOperatingState.CommError.ToString();
                returnList.Add(hwItem);
            }

            return returnList;
        }

        /// <summary>
        /// Returns the first BAM on the SAM's node, or null when there is none. The order of the
        /// list comes from FindBAMsBySAMNodeID.
        /// </summary>
        public BLayer.BAMBO GetBAMOfSAM(BLayer.SAMBO SAMBo)
        {
            // The node id is read from SAMBo.Data. The lookup goes through the manager reached
            // from the same SAM, so a BAM is searched for in that manager only.
            int samNodeId = SAMBo.Data.SAM_NODE_ID;
            BLayer_IVOW.IVOWMgr VOWMgrBo = SAMBo.VOWMgr;
            List<BLayer.BAMBO> bams = VOWMgrBo.FindBAMsBySAMNodeID(SAMBo.Data.SAM_NODE_ID);
            // Only index 0 is returned, and any other BAMs on the same node are ignored.
            // GetOperatingStateValidationResult for a SAM picks the same first BAM.
            if (bams.Count > 0)
                return bams[0];

            return null;
        }


        /// <summary>
        /// Check SAM Operating State / String State 
        /// Return the Status List.
        /// </summary>
        /// <param name="vowSAM"></param>
        public List<CHardwareStatusItem> GetSAMStatus(BLayer.SAMBO vowSAM)
        {
            // Device lines come first and string-state lines are appended after them. The UXBM50
            // branch can return early, before any string lookup.
            List<CHardwareStatusItem> returnList = new List<CHardwareStatusItem>();
            CHardwareStatusItem hwItem;

            BLayer.EnumSamOperatingState SamOperatingState = vowSAM.Data.SamOperatingState;

            //deal with CSP sam this is talking to BAM sam why?
            if (vowSAM.Data.SAMDeviceType == BLayer.EnumSamDeviceType.UXBM50)
            {
                // vowSAM is reassigned here, so the string lookup further down uses the partner
                // SAM's assigned battery and string, not the original one's.
                vowSAM = vowSAM.VOWMgr.FindSAMByNodeID(vowSAM.Data.SAM_NODE_ID_LowerByte);
                // After the reassignment vowSAM is the partner SAM found by SAM_NODE_ID_LowerByte,
                // or null. The null test keeps GetBAMOfSAM from being called on a missing SAM.
                BLayer.BAMBO anotherBam = (null != vowSAM) ? GetBAMOfSAM(vowSAM) : null;
                // If the partner SAM or its first BAM is missing, the else branch returns an empty
                // list, and no string lines are added either. When both are found, the lines
                // follow GetBAMOperatingStatus, so a communication error there gives that single
                // line.
                if (null != vowSAM && null != anotherBam)
                {
                    returnList.AddRange(GetBAMOperatingStatus(anotherBam.Data.BamOperatingState));
                }
                else
                    return returnList;
            }
            else
            {
                // For a SAM that is not UXBM50, undefined is matched by equality and the other
                // flags by mask, so several lines can appear. Unlike the BAM list, a communication
                // error here does not stop the later checks.
                BLayer.EnumSamOperatingState flag = BLayer.EnumSamOperatingState.FDM_NOTDEFINED;
                if (vowSAM.Data.SamOperatingState == flag)
                {
                    hwItem = new CHardwareStatusItem("Undefined operational state", Enum_HardwareStatus.NotApplicable);
                    hwItem.ImageKey = flag.ToString();
                    returnList.Add(hwItem);
                }

                flag = BLayer.EnumSamOperatingState.PoweredUpAndOperational;
                if ((vowSAM.Data.SamOperatingState & flag) == flag)
                {
                    hwItem = new CHardwareStatusItem("Powered up and operational", Enum_HardwareStatus.NotApplicable);
                    hwItem.ImageKey = flag.ToString();
                    returnList.Add(hwItem);
                }

                flag = BLayer.EnumSamOperatingState.Calibrate;
                if ((vowSAM.Data.SamOperatingState & flag) == flag)
                {
                    hwItem = new CHardwareStatusItem("Auto Calibration", Enum_HardwareStatus.NotApplicable);
                    hwItem.ImageKey = flag.ToString();
                    returnList.Add(hwItem);
                }

                // The communication error is tested after operational and calibration here, so its
                // line appears below them rather than first, as it does for a BAM.
                flag = BLayer.EnumSamOperatingState.CommError;
                if ((vowSAM.Data.SamOperatingState & flag) == flag)
                {
                    hwItem = new CHardwareStatusItem("Communication error", Enum_HardwareStatus.NotApplicable);
                    hwItem.ImageKey = flag.ToString();
                    returnList.Add(hwItem);
                }

                flag = BLayer.EnumSamOperatingState.FirmwareUpgrade;
                if ((vowSAM.Data.SamOperatingState & flag) == flag)
                {
                    hwItem = new CHardwareStatusItem("Firmware upgrade in progress", Enum_HardwareStatus.NotApplicable);
                    hwItem.ImageKey = flag.ToString();
                    returnList.Add(hwItem);
                }

                flag = BLayer.EnumSamOperatingState.FirmwareFileError;
                if ((vowSAM.Data.SamOperatingState & flag) == flag)
                {
                    hwItem = new CHardwareStatusItem("Firmware file error", Enum_HardwareStatus.NotApplicable);
                    hwItem.ImageKey = flag.ToString();
                    returnList.Add(hwItem);
                }
                // MaintenanceRelay is a SAM-only flag, and PopulateSAMImageList registers an image
                // under its name.
                flag = BLayer.EnumSamOperatingState.MaintenanceRelay;
                if ((vowSAM.Data.SamOperatingState & flag) == flag)
                {
                    hwItem = new CHardwareStatusItem("Maintenance relay", Enum_HardwareStatus.NotApplicable);
                    hwItem.ImageKey = flag.ToString();
                    returnList.Add(hwItem);
                }

                flag = BLayer.EnumSamOperatingState.SignatureError;
                if ((vowSAM.Data.SamOperatingState & flag) == flag)
                {
                    hwItem = new CHardwareStatusItem("Signature error", Enum_HardwareStatus.NotApplicable);
                    hwItem.ImageKey = flag.ToString();
                    returnList.Add(hwItem);
                }
            }


            // Add string state if found.
            BLayer.StringBO stringBo = vowSAM.VOWMgr.FindBatteryString(vowSAM.Data.AssignedBatteryID, vowSAM.Data.AssignedStringID);
            // The string is looked up by the assigned battery and string ids of vowSAM. For UXBM50
            // that is the partner SAM. A null result adds no string lines.
            if (null != stringBo)
            {
                List<CHardwareStatusItem> stringStatusList = GetStringStatus(stringBo);
                // The null test also covers the list itself. An empty list from GetStringStatus
                // adds nothing.
                if (null != stringStatusList && stringStatusList.Count > 0)
                {
                    returnList.AddRange(stringStatusList);
                }
            }

            return returnList;
        }


        /// <summary>
        /// Each active string mode adds a line. Discharge time is given in seconds, but the two
        /// normalization times are given in minutes, so they use different formatters.
        /// </summary>
        public List<CHardwareStatusItem> GetStringStatus(BLayer.StringBO vowString)
        {
            // The checks run in this order: discharge, discharge normalization, maintenance,
            // temperature alert, resistance test, resistance normalization. A string in its normal
            // state, with none of these set, gives an empty list.
            List<CHardwareStatusItem> returnList = new List<CHardwareStatusItem>();
            CHardwareStatusItem hwItem;

            if (vowString.Data.StringOperatingMode.IsInDischargeMode)
            {
                // TimeDischarge is treated as seconds. For example, 90 gives "Discharge duration 1
                // min 30 secs " with a trailing space.
                hwItem = new CHardwareStatusItem(String.Format("Discharge duration {0}", GetTimeSpanStringFromSeconds(vowString.Data.TimeDischarge)), Enum_HardwareStatus.NotApplicable);
                // The key comes from CustomTheme.Enum_StateOfString, the same enum
                // PopulateSAMImageList uses for its string-state keys, so the names line up.
                hwItem.ImageKey = CustomTheme.Enum_StateOfString.DischargeMode.ToString();
                returnList.Add(hwItem);
            }

            if (vowString.Data.StringOperatingMode.IsInDischargeNormalizationMode)
            {
                // DischargeNormalize is treated as minutes. For example, 125 gives "time remaining
                // 2 hours 5 mins ", while 0.5 gives "0 mins" because seconds are dropped.
                hwItem = new CHardwareStatusItem(String.Format("Partial alarms and resistance test disabled after discharge, time remaining {0}", GetTimeSpanStringFromMinutes(vowString.Data.DischargeNormalize)), Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = CustomTheme.Enum_StateOfString.DischargeNormalizeMode.ToString();
                returnList.Add(hwItem);
            }

            if (vowString.Data.StringOperatingMode.IsInMaintenanceMode)
            {
                hwItem = new CHardwareStatusItem("Maintenance mode", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = CustomTheme.Enum_StateOfString.MaintenanceMode.ToString();
                returnList.Add(hwItem);
            }

            if (vowString.Data.StringOperatingMode.IsInTemperatureMonitorAlertMode)
            {
                hwItem = new CHardwareStatusItem("Temperature Monitor Alert mode", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = CustomTheme.Enum_StateOfString.TemperatureMonitorAlertMode.ToString();
                returnList.Add(hwItem);
            }

            // The running test shows no time. Only the normalization period after the test carries
            // a remaining time.
            if (vowString.Data.StringOperatingMode.IsInResistanceTestRunningMode)
            {
                hwItem = new CHardwareStatusItem("Resistance test running", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = CustomTheme.Enum_StateOfString.ResistanceTestMode.ToString();
                returnList.Add(hwItem);
            }

            if (vowString.Data.StringOperatingMode.IsInResistanceTestNormalizationMode)
            {
                // ResistanceTestNormalize is also in minutes. For example, 1440 gives "1 day ",
                // since the zero hours and minutes are skipped.
                hwItem = new CHardwareStatusItem(String.Format("Partial alarms disabled after resistance test, time remaining {0}", GetTimeSpanStringFromMinutes(vowString.Data.ResistanceTestNormalize)), Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = CustomTheme.Enum_StateOfString.ResistanceTestNormalizeMode.ToString();
                returnList.Add(hwItem);
            }

            return returnList;
        }

        /// <summary>
        /// Formats whole days, hours and minutes, skipping zero parts and leaving a trailing space.
        /// Seconds are dropped. Example: 1505 gives "1 day 1 hour 5 mins ". Anything under one
        /// minute, and any negative value, gives "0 mins".
        /// </summary>
        private string GetTimeSpanStringFromMinutes(double mins)
        {
            StringBuilder sb = new StringBuilder();
            // TimeSpan.FromMinutes throws OverflowException for values outside the TimeSpan range
            // and ArgumentException for NaN. Neither is caught here.
            TimeSpan ts = TimeSpan.FromMinutes(mins);

            // Days has no upper bound, while Hours runs 0 to 23 and Minutes 0 to 59. For a
            // negative span every part is zero or negative, so none of these tests passes.
            if (ts.Days > 0)
            {
                // Format D1 means at least one digit, so the number prints in full. The "s" is
                // added only above 1, so 1 gives "1 day " and 3 gives "3 days ".
                sb.AppendFormat("{0:D1} day{1} ", ts.Days, ts.Days > 1 ? "s" : "");
            }
            if (ts.Hours > 0)
            {
                sb.AppendFormat("{0:D1} hour{1} ", ts.Hours, ts.Hours > 1 ? "s" : "");
            }
            if (ts.Minutes > 0)
            {
                sb.AppendFormat("{0:D1} min{1} ", ts.Minutes, ts.Minutes > 1 ? "s" : "");
            }

            // An empty builder means every shown part was zero or negative. The fallback has no
            // trailing space, unlike the other results.
            if (sb.Length < 1)
            {
                sb.Append("0 mins");
            }

            return sb.ToString();

        }

        /// <summary>
        /// Formats like the minutes version but down to seconds. Example: 3725 gives "1 hour 2 mins
        /// 5 secs ". Anything under one second gives "0 secs".
        /// </summary>
        private string GetTimeSpanStringFromSeconds(double secs)
        {
            StringBuilder sb = new StringBuilder();
            // TimeSpan.FromSeconds has the same overflow and NaN rules. Milliseconds are dropped,
            // so 59.9 gives "59 secs " and 0.4 gives "0 secs".
            TimeSpan ts = TimeSpan.FromSeconds(secs);

            if (ts.Days > 0)
            {
                sb.AppendFormat("{0:D1} day{1} ", ts.Days, ts.Days > 1 ? "s" : "");
            }
            if (ts.Hours > 0)
            {
                sb.AppendFormat("{0:D1} hour{1} ", ts.Hours, ts.Hours > 1 ? "s" : "");
            }
            if (ts.Minutes > 0)
            {
                sb.AppendFormat("{0:D1} min{1} ", ts.Minutes, ts.Minutes > 1 ? "s" : "");
            }
            // Seconds are the only extra part compared with the minutes formatter. For example,
            // 86401 gives "1 day 1 sec ".
            if (ts.Seconds > 0)
            {
                sb.AppendFormat("{0:D1} sec{1} ", ts.Seconds, ts.Seconds > 1 ? "s" : "");
            }

            if (sb.Length < 1)
            {
                sb.Append("0 secs");
            }

            return sb.ToString();

        }



        /// <summary>
        ///  Check Linker Operating State / Diag Front Panel State
        ///  Return the Status List.
        /// </summary>
        /// <param name="vowHardware"></param>
        public List<CHardwareStatusItem> GetLinkerStatus(BLayer.HardwareBO vowHardware)
        {
            // Operating-state lines come first, then front-panel lines. The two come from separate
            // fields and are tested independently.
            List<CHardwareStatusItem> returnList = new List<CHardwareStatusItem>();
            CHardwareStatusItem hwItem;

            /// Check Linker Operating State
            BLayer.EnumLinkerOperatingState flag = BLayer.EnumLinkerOperatingState.Normal;
            // Normal is matched by equality, so "Powered up and operational" appears only when the
            // state is exactly Normal. The error flags below are masks and can combine, for
            // example fiber optic error with hardware error.
            if (vowHardware.Data.LinkerOperatingState == flag)
            {
                hwItem = new CHardwareStatusItem("Powered up and operational", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }
            flag = BLayer.EnumLinkerOperatingState.FiberOpticCommError;
            if ((vowHardware.Data.LinkerOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Fiber optic communication error", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }
            flag = BLayer.EnumLinkerOperatingState.NetworkNodeConflict;
            if ((vowHardware.Data.LinkerOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Network node conflict", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }
            flag = BLayer.EnumLinkerOperatingState.NetworkSequenceError;
            if ((vowHardware.Data.LinkerOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Network sequence error", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }
            flag = BLayer.EnumLinkerOperatingState.DiagnosticMode;
            if ((vowHardware.Data.LinkerOperatingState & flag) == flag)
            {
                // The display text names UXCM, while the key is the member name "DiagnosticMode",
                // which PopulateLinkerImageList registers with the Diagnostics image.
                hwItem = new CHardwareStatusItem("UXCM diagnostic", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }
            flag = BLayer.EnumLinkerOperatingState.HardwareError;
            if ((vowHardware.Data.LinkerOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Internal hardware error", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }
            flag = BLayer.EnumLinkerOperatingState.PersistentStorageError;
            if ((vowHardware.Data.LinkerOperatingState & flag) == flag)
            {
                hwItem = new CHardwareStatusItem("Persistent storage error", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag.ToString();
                returnList.Add(hwItem);
            }

            /// Check Diagnostics Front Panel State
            BLayer.EnumDiagnostics_FrontPanelState flag4 = BLayer.EnumDiagnostics_FrontPanelState.CriticalAlarm;
            // Front-panel lines come in this order: critical, maintenance, reset button, USB
            // peripheral, USB disk. The last two are in the opposite order from the icon
            // precedence in GetDeviceStateImageKey.
            if ((vowHardware.Data.diagFrontPanelState & flag4) == flag4)
            {
                hwItem = new CHardwareStatusItem("Critical alarm", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag4.ToString();
                returnList.Add(hwItem);
            }
            flag4 = BLayer.EnumDiagnostics_FrontPanelState.MaintenanceAlarm;
            if ((vowHardware.Data.diagFrontPanelState & flag4) == flag4)
            {
                hwItem = new CHardwareStatusItem("Maintenance alarm", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag4.ToString();
                returnList.Add(hwItem);
            }
            flag4 = BLayer.EnumDiagnostics_FrontPanelState.ResetButtonActive;
            if ((vowHardware.Data.diagFrontPanelState & flag4) == flag4)
            {
                hwItem = new CHardwareStatusItem("Alarm reset button active", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag4.ToString();
                returnList.Add(hwItem);
            }
            flag4 = BLayer.EnumDiagnostics_FrontPanelState.USBPeripheralConnected;
            if ((vowHardware.Data.diagFrontPanelState & flag4) == flag4)
            {
                hwItem = new CHardwareStatusItem("USB Peripheral Connected", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag4.ToString();
                returnList.Add(hwItem);
            }
            flag4 = BLayer.EnumDiagnostics_FrontPanelState.USBDiskConnected;
            if ((vowHardware.Data.diagFrontPanelState & flag4) == flag4)
            {
                hwItem = new CHardwareStatusItem("USB Disk Connected", Enum_HardwareStatus.NotApplicable);
                hwItem.ImageKey = flag4.ToString();
                returnList.Add(hwItem);
            }

            return returnList;
        }

        /// <summary>
        /// This overload always clears the list before adding, so earlier images are dropped.
        /// </summary>
        public void PopulateBAMImageList(ref ImageList imgListCtrl)
        {
            PopulateBAMImageList(ref imgListCtrl, true);
        }
        /// <summary>
        /// Keys are enum names, plus one literal key for the Unknown result. Adding the same key
        /// twice without clearing first gives duplicate entries, and lookup by key then finds the
        /// first one.
        /// </summary>
        public void PopulateBAMImageList(ref ImageList imgListCtrl, bool clearListFirst)
        {
            // Passing false lets a caller add BAM images to a list that already holds other keys,
            // for example SAM or linker images, so one ImageList can serve mixed rows.
            if (clearListFirst)
            {
                imgListCtrl.Images.Clear();
            }
            // The keys come from CustomTheme image enums, not from the BLayer state enums used in
            // the status lines. A key matches only where the two enums use the same member name,
            // such as "PoweredUpAndOperational".
            imgListCtrl.Images.Add(CustomTheme.Enum_BamOperatingStateImage.FDM_NOTDEFINED.ToString(), CustomTheme.GetBamOperatingStateImage(CustomTheme.Enum_BamOperatingStateImage.FDM_NOTDEFINED));
            imgListCtrl.Images.Add(CustomTheme.Enum_BamOperatingStateImage.PoweredUpAndOperational.ToString(), CustomTheme.GetBamOperatingStateImage(CustomTheme.Enum_BamOperatingStateImage.PoweredUpAndOperational));
            imgListCtrl.Images.Add(CustomTheme.Enum_BamOperatingStateImage.CoolDownMode.ToString(), CustomTheme.GetBamOperatingStateImage(CustomTheme.Enum_BamOperatingStateImage.CoolDownMode));
            imgListCtrl.Images.Add(CustomTheme.Enum_BamOperatingStateImage.ResistanceTestInProgress.ToString(), CustomTheme.GetBamOperatingStateImage(CustomTheme.Enum_BamOperatingStateImage.ResistanceTestInProgress));
            imgListCtrl.Images.Add(CustomTheme.Enum_BamOperatingStateImage.ScanMode.ToString(), CustomTheme.GetBamOperatingStateImage(CustomTheme.Enum_BamOperatingStateImage.ScanMode));
            imgListCtrl.Images.Add(CustomTheme.Enum_BamOperatingStateImage.Calibrate.ToString(), CustomTheme.GetBamOperatingStateImage(CustomTheme.Enum_BamOperatingStateImage.Calibrate));
            imgListCtrl.Images.Add(CustomTheme.Enum_BamOperatingStateImage.FirmwareUpgrade.ToString(), CustomTheme.GetBamOperatingStateImage(CustomTheme.Enum_BamOperatingStateImage.FirmwareUpgrade));
            imgListCtrl.Images.Add(CustomTheme.Enum_BamOperatingStateImage.FirmwareFileError.ToString(), CustomTheme.GetBamOperatingStateImage(CustomTheme.Enum_BamOperatingStateImage.FirmwareFileError));
            imgListCtrl.Images.Add(CustomTheme.Enum_BamOperatingStateImage.SignatureError.ToString(), CustomTheme.GetBamOperatingStateImage(CustomTheme.Enum_BamOperatingStateImage.SignatureError));

            imgListCtrl.Images.Add(CustomTheme.EnumBamResistanceTestResults_Image.ResistanceTestVerificationOkay.ToString(), CustomTheme.GetBamResistanceTestResultImage(CustomTheme.EnumBamResistanceTestResults_Image.ResistanceTestVerificationOkay));
            // This literal key pairs the CustomTheme FDM_NOTDEFINED result image with the key
            // given to the undefined resistance line, which does not use a member name.
            imgListCtrl.Images.Add("ResistanceTestVerificationUnknown", CustomTheme.GetBamResistanceTestResultImage(CustomTheme.EnumBamResistanceTestResults_Image.FDM_NOTDEFINED));
            imgListCtrl.Images.Add(CustomTheme.EnumBamResistanceTestResults_Image.HighAmbientTemperatureDetected.ToString(), CustomTheme.GetBamResistanceTestResultImage(CustomTheme.EnumBamResistanceTestResults_Image.HighAmbientTemperatureDetected));
            imgListCtrl.Images.Add(CustomTheme.EnumBamResistanceTestResults_Image.TemperatureSensorFailed.ToString(), CustomTheme.GetBamResistanceTestResultImage(CustomTheme.EnumBamResistanceTestResults_Image.TemperatureSensorFailed));
            imgListCtrl.Images.Add(CustomTheme.EnumBamResistanceTestResults_Image.WrongHardwareConfiguration.ToString(), CustomTheme.GetBamResistanceTestResultImage(CustomTheme.EnumBamResistanceTestResults_Image.WrongHardwareConfiguration));
            imgListCtrl.Images.Add(CustomTheme.EnumBamResistanceTestResults_Image.HighVoltageDetected.ToString(), CustomTheme.GetBamResistanceTestResultImage(CustomTheme.EnumBamResistanceTestResults_Image.HighVoltageDetected));
            imgListCtrl.Images.Add(CustomTheme.EnumBamResistanceTestResults_Image.LowVoltageDetected.ToString(), CustomTheme.GetBamResistanceTestResultImage(CustomTheme.EnumBamResistanceTestResults_Image.LowVoltageDetected));
            imgListCtrl.Images.Add(CustomTheme.EnumBamResistanceTestResults_Image.HighTestCurrentDetected.ToString(), CustomTheme.GetBamResistanceTestResultImage(CustomTheme.EnumBamResistanceTestResults_Image.HighTestCurrentDetected));
            imgListCtrl.Images.Add(CustomTheme.EnumBamResistanceTestResults_Image.LowTestCurrentDetected.ToString(), CustomTheme.GetBamResistanceTestResultImage(CustomTheme.EnumBamResistanceTestResults_Image.LowTestCurrentDetected));
        }

        /// <summary>
        /// Only clears the list; no UXCT images are registered.
        /// </summary>
        public void PopulateUXCTImageList(ref ImageList imgListCtrl, bool clearListFirst)
        {
            // Callers that pass true get an empty list, and passing false leaves it unchanged.
            if (clearListFirst)
            {
                imgListCtrl.Images.Clear();
            }
        }
        /// <summary>
        /// This overload always clears first, so only SAM and string-state images remain
        /// afterwards.
        /// </summary>
        public void PopulateSAMImageList(ref ImageList imgListCtrl)
        {
            PopulateSAMImageList(ref imgListCtrl, true);
        }
        public void PopulateSAMImageList(ref ImageList imgListCtrl, bool clearListFirst)
        {
            if (clearListFirst)
            {
                imgListCtrl.Images.Clear();
            }

            // The SAM keys come from CustomTheme.Enum_SamOperatingStateImage names. They match the
            // status lines built from BLayer.EnumSamOperatingState wherever the member names
            // agree.
            imgListCtrl.Images.Add(CustomTheme.Enum_SamOperatingStateImage.FDM_NOTDEFINED.ToString(), CustomTheme.GetSamOperatingStateImage(CustomTheme.Enum_SamOperatingStateImage.FDM_NOTDEFINED));
            imgListCtrl.Images.Add(CustomTheme.Enum_SamOperatingStateImage.PoweredUpAndOperational.ToString(), CustomTheme.GetSamOperatingStateImage(CustomTheme.Enum_SamOperatingStateImage.PoweredUpAndOperational));
            imgListCtrl.Images.Add(CustomTheme.Enum_SamOperatingStateImage.Calibrate.ToString(), CustomTheme.GetSamOperatingStateImage(CustomTheme.Enum_SamOperatingStateImage.Calibrate));
            imgListCtrl.Images.Add(CustomTheme.Enum_SamOperatingStateImage.FirmwareUpgrade.ToString(), CustomTheme.GetSamOperatingStateImage(CustomTheme.Enum_SamOperatingStateImage.FirmwareUpgrade));
            imgListCtrl.Images.Add(CustomTheme.Enum_SamOperatingStateImage.FirmwareFileError.ToString(), CustomTheme.GetSamOperatingStateImage(CustomTheme.Enum_SamOperatingStateImage.FirmwareFileError));
            imgListCtrl.Images.Add(CustomTheme.Enum_SamOperatingStateImage.MaintenanceRelay.ToString(), CustomTheme.GetSamOperatingStateImage(CustomTheme.Enum_SamOperatingStateImage.MaintenanceRelay));
            imgListCtrl.Images.Add(CustomTheme.Enum_SamOperatingStateImage.SignatureError.ToString(), CustomTheme.GetSamOperatingStateImage(CustomTheme.Enum_SamOperatingStateImage.SignatureError));
            // The string-state images are added to the SAM list because GetSAMStatus appends
            // string lines to the SAM's own list.
            imgListCtrl.Images.Add(CustomTheme.Enum_StateOfString.DischargeMode.ToString(), CustomTheme.GetStringStateImage(CustomTheme.Enum_StateOfString.DischargeMode));
            imgListCtrl.Images.Add(CustomTheme.Enum_StateOfString.DischargeNormalizeMode.ToString(), CustomTheme.GetStringStateImage(CustomTheme.Enum_StateOfString.DischargeNormalizeMode));
            imgListCtrl.Images.Add(CustomTheme.Enum_StateOfString.MaintenanceMode.ToString(), CustomTheme.GetStringStateImage(CustomTheme.Enum_StateOfString.MaintenanceMode));
            imgListCtrl.Images.Add(CustomTheme.Enum_StateOfString.ResistanceTestMode.ToString(), CustomTheme.GetStringStateImage(CustomTheme.Enum_StateOfString.ResistanceTestMode));
            imgListCtrl.Images.Add(CustomTheme.Enum_StateOfString.ResistanceTestNormalizeMode.ToString(), CustomTheme.GetStringStateImage(CustomTheme.Enum_StateOfString.ResistanceTestNormalizeMode));


        }
        /// <summary>
        /// This overload clears first, so only the linker, diagnostic-test and front-panel images
        /// remain.
        /// </summary>
        public void PopulateLinkerImageList(ref ImageList imgListCtrl)
        {
            PopulateLinkerImageList(ref imgListCtrl, true);
        }
        /// <summary>
        /// The linker keys are shared with the front-panel and test-status names, so these enum
        /// names must stay distinct.
        /// </summary>
        public void PopulateLinkerImageList(ref ImageList imgListCtrl, bool clearListFirst)
        {
            if (clearListFirst)
            {
                imgListCtrl.Images.Clear();
            }

            // Normal reuses the SAM operational image. Fiber optic, node conflict, sequence,
            // hardware and storage errors all share the Warning image.
            imgListCtrl.Images.Add(BLayer.EnumLinkerOperatingState.Normal.ToString(), CustomTheme.GetSamOperatingStateImage(CustomTheme.Enum_SamOperatingStateImage.PoweredUpAndOperational));
            imgListCtrl.Images.Add(BLayer.EnumLinkerOperatingState.FiberOpticCommError.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Warning));
            imgListCtrl.Images.Add(BLayer.EnumLinkerOperatingState.NetworkNodeConflict.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Warning));
            imgListCtrl.Images.Add(BLayer.EnumLinkerOperatingState.NetworkSequenceError.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Warning));
            imgListCtrl.Images.Add(BLayer.EnumLinkerOperatingState.DiagnosticMode.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Diagnostics));
            imgListCtrl.Images.Add(BLayer.EnumLinkerOperatingState.HardwareError.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Warning));
            imgListCtrl.Images.Add(BLayer.EnumLinkerOperatingState.PersistentStorageError.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Warning));

            //Diag test status flags
            imgListCtrl.Images.Add(BLayer.EnumDiagnostics_TestStatus.Pass.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Pass));
            // The Fail test status gets the Warning image, and InProgress gets the Error image.
            imgListCtrl.Images.Add(BLayer.EnumDiagnostics_TestStatus.Fail.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Warning));
            imgListCtrl.Images.Add(BLayer.EnumDiagnostics_TestStatus.InProgress.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Error));

            //Diag front panel state flags
            imgListCtrl.Images.Add(BLayer.EnumDiagnostics_FrontPanelState.CriticalAlarm.ToString(), CustomTheme.GetAlarmStateImage(CustomTheme.Enum_AlarmStateImage.Critical));
            // The maintenance alarm uses the alarm-state Maintenance image, while the reset button
            // and both USB flags share the Informational image.
            imgListCtrl.Images.Add(BLayer.EnumDiagnostics_FrontPanelState.MaintenanceAlarm.ToString(), CustomTheme.GetAlarmStateImage(CustomTheme.Enum_AlarmStateImage.Maintenance));
            imgListCtrl.Images.Add(BLayer.EnumDiagnostics_FrontPanelState.ResetButtonActive.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Informational));
            imgListCtrl.Images.Add(BLayer.EnumDiagnostics_FrontPanelState.USBDiskConnected.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Informational));
            imgListCtrl.Images.Add(BLayer.EnumDiagnostics_FrontPanelState.USBPeripheralConnected.ToString(), CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Informational));
        }

        /// <summary>
        /// The method the Diagnostics page will use
        /// to acquire a result.
        /// </summary>
        /// <param name="hw"></param>
        /// <returns></returns>
        public Enum_ValidationResult GetOperatingStateValidationResult(BLayer.HardwareBO hw)
        {
            // The result stays Unchecked when the state is neither exactly Normal nor has any
            // listed error bit, for example a state made only of an unlisted bit.
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;
            bool hitFlag = true;

            BLayer.EnumLinkerOperatingState key = BLayer.EnumLinkerOperatingState.Normal;
            if (hw.Data.LinkerOperatingState == key)
            {
                result = Enum_ValidationResult.Pass;
                hitFlag = false;
            }

            if (hitFlag)
            {
                // This mask includes DiagnosticMode, so a linker in diagnostic mode fails
                // validation here, while GetDeviceStateImageKey treats it as busy.
                key = BLayer.EnumLinkerOperatingState.FiberOpticCommError |
                        BLayer.EnumLinkerOperatingState.NetworkNodeConflict |
                        BLayer.EnumLinkerOperatingState.NetworkSequenceError |
                        BLayer.EnumLinkerOperatingState.DiagnosticMode |
                        BLayer.EnumLinkerOperatingState.HardwareError |
                        BLayer.EnumLinkerOperatingState.PersistentStorageError;
                // Any one bit of the mask is enough. For example, NetworkSequenceError alone gives
                // Fail.
                if ((hw.Data.LinkerOperatingState & key) != 0)
                {
                    result = Enum_ValidationResult.Fail;
                    hitFlag = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Rates a BAM pass or fail. Undefined fails at once. Otherwise both Normal and ScanMode
        /// must be set to pass, so a powered-up module that is not scanning fails. Example: Normal
        /// alone gives Fail, and Normal|ScanMode gives Pass unless the error check below applies.
        /// </summary>
        public Enum_ValidationResult GetOperatingStateValidationResult(BLayer.BAMBO bam)
        {
            // The three checks run in sequence, and hitFlag stops later checks once a Fail is set.
            // Only the undefined test and the Normal-with-ScanMode test can end the rating early.
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;
            bool hitFlag = true;

            BLayer.EnumBamOperatingState key = BLayer.EnumBamOperatingState.FDM_NOTDEFINED;
            if (bam.Data.BamOperatingState == key)
            {
                result = Enum_ValidationResult.Fail;
                hitFlag = false;
            }

            if (hitFlag)
            {
                // The combined mask requires both bits. For example, ScanMode without
                // PoweredUpAndOperational fails, just as the reverse does.
                key = BLayer.EnumBamOperatingState.PoweredUpAndOperational |
                      BLayer.EnumBamOperatingState.ScanMode;
                if ((bam.Data.BamOperatingState & key) == key)
                {
                    result = Enum_ValidationResult.Pass;
                }
                else
                {
                    result = Enum_ValidationResult.Fail;
                    hitFlag = false;
                }
            }

            if (hitFlag)
            {
                // This check is reached only when Normal and ScanMode are both set; a
                // communication or firmware file error then turns the Pass into Fail.
                key = BLayer.EnumBamOperatingState.CommError |
                      BLayer.EnumBamOperatingState.FirmwareFileError;
                // Any one of these bits fails the module. For example, Normal with ScanMode and
                // CommError gives Fail.
                if ((bam.Data.BamOperatingState & key) != 0)
                {
                    result = Enum_ValidationResult.Fail;
                    hitFlag = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Only Unknown stays Unchecked and only OK passes. Every other result, including values
        /// added to the enum later, counts as a failure.
        /// </summary>
        public Enum_ValidationResult GetLastResistanceTestResult(BLayer.BAMBO bam)
        {
            // The starting value of Unchecked is always overwritten by the switch, so it only
            // serves as a default.
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;

            switch (bam.Data.BamResistanceTestResults)
            {
                case BLayer.EnumBamResistanceTestResults.FDM_NOTDEFINED:
                    result = Enum_ValidationResult.Unchecked;
                    break;
                case BLayer.EnumBamResistanceTestResults.ResistanceTestVerificationOkay:
                    result = Enum_ValidationResult.Pass;
                    break;
                default:
                    result = Enum_ValidationResult.Fail;
                    break;
            }

            return result;
        }

        /// <summary>
        /// A device that is not of type SAM is rated through the first BAM on its node, and is
        /// rated Unavailable when there is none. A real SAM only needs Normal to pass, with no scan
        /// requirement.
        /// </summary>
        public Enum_ValidationResult GetOperatingStateValidationResult(BLayer.SAMBO sam)
        {
            // A UXSM device is rated on its own flags. Every other device type, UXBM50 included,
            // is routed to the BAM overload through the first BAM on its node.
            Enum_ValidationResult result = Enum_ValidationResult.Unchecked;
            bool hitFlag = true;

            BLayer.EnumSamOperatingState key = BLayer.EnumSamOperatingState.FDM_NOTDEFINED;
            // This check is made before the Undefined test, so the SAM operating state is never
            // read for a non-SAM device.
            if (sam.Data.SAMDeviceType != BLayer.EnumSamDeviceType.UXSM)
            {
                // Unlike GetBAMOfSAM, this lookup also tests the list for null before reading
                // Count.
                List<BLayer.BAMBO> bams = sam.VOWMgr.FindBAMsBySAMNodeID(sam.Data.SAM_NODE_ID);
                if (bams != null && bams.Count > 0)
                    return GetOperatingStateValidationResult(bams[0]);
                else
                    return Enum_ValidationResult.Unavailable;
            }
            // An undefined UXSM state fails at once, and the later checks are skipped.
            if (sam.Data.SamOperatingState == key)
            {
                result = Enum_ValidationResult.Fail;
                hitFlag = false;
            }

            if (hitFlag)
            {
                key = BLayer.EnumSamOperatingState.PoweredUpAndOperational;
                // For example, PoweredUpAndOperational with Calibrate gives Pass unless the error
                // check below finds CommError or FirmwareFileError.
                if ((sam.Data.SamOperatingState & key) == key)
                {
                    result = Enum_ValidationResult.Pass;
                }
                else
                {
                    result = Enum_ValidationResult.Fail;
                    hitFlag = false;
                }
            }

            if (hitFlag)
            {
                key = BLayer.EnumSamOperatingState.CommError |
                      BLayer.EnumSamOperatingState.FirmwareFileError;
                // Any one of CommError or FirmwareFileError turns the earlier Pass into Fail.
                if ((sam.Data.SamOperatingState & key) != 0)
                {
                    result = Enum_ValidationResult.Fail;
                    hitFlag = false;
                }
            }
            return result;
        }

        /// <summary>
        /// The precedence is busy state over operating failure over string state. The string's
        /// not-normal state is shown only when the SAM itself is Ok, so it never hides a failure or
        /// a busy state.
        /// </summary>
        public CHardwareState GetDeviceStateImageKey(BLayer.SAMBO sam)
        {
            // enUnknown serves as the Ok result throughout. It is what comes back when nothing
            // fails, nothing is busy and the string is normal or missing.
            CHardwareState result = CHardwareState.enUnknown;

            CHardwareState busyFlag;

            // For a non-UXSM device this rating comes from its first BAM, but the busy check below
            // still reads the SAM's own SamOperatingState.
            Enum_ValidationResult opStateImage = GetOperatingStateValidationResult(sam);
            // Only Fail is acted on. Unavailable and Unchecked leave the result at enUnknown, so a
            // device with no BAM goes on to the string check.
            if (opStateImage == Enum_ValidationResult.Fail)
            {
                result = CHardwareState.enStartup_Fail;
            }

            // Any busy state replaces a Fail found just above.
            busyFlag = GetDeviceStateBusyImageKey(sam);
            if (busyFlag != CHardwareState.enUnknown)
            {
                result = busyFlag;
            }

            if (result == CHardwareState.enUnknown)
            {
                CHardwareState topResultImage = CHardwareState.enUnknown;
                // A SAM with no assigned string, or one whose string is not found, keeps the Ok
                // result.
                BLayer.StringBO stringBo = sam.VOWMgr.FindBatteryString(sam.Data.AssignedBatteryID, sam.Data.AssignedStringID);
                if (null != stringBo)
                {
                    // Any string mode other than normal gives the Informational state, whichever
                    // mode it is.
                    if (!stringBo.Data.StringOperatingMode.IsInNormalState)
                    {
                        topResultImage = CHardwareState.enSystem_Informational;
                    }
                }
                if (topResultImage != CHardwareState.enUnknown)
                {
                    result = topResultImage;
                }
            }

            return result;
        }

        /// <summary>
        /// When both flags are set the firmware upgrade wins, because it is tested last.
        /// </summary>
        public CHardwareState GetDeviceStateBusyImageKey(BLayer.SAMBO sam)
        {
            // Calibration gives enStartup_CalibrationRunning and firmware upgrade gives
            // enSystem_GenericProcessingMode. With neither flag set, the result is enUnknown,
            // which callers read as not busy.
            CHardwareState result = CHardwareState.enUnknown;
            //Additional Returns
            if ((sam.Data.SamOperatingState & BLayer.EnumSamOperatingState.Calibrate) == BLayer.EnumSamOperatingState.Calibrate)
            {
                result = CHardwareState.enStartup_CalibrationRunning;
            }

            if ((sam.Data.SamOperatingState & BLayer.EnumSamOperatingState.FirmwareUpgrade) == BLayer.EnumSamOperatingState.FirmwareUpgrade)
            {
                result = CHardwareState.enSystem_GenericProcessingMode;
            }

            return result;
        }


        /// <summary>
        /// A failed operating state or a failed last resistance test both give Fail, but a busy
        /// state still overrides it.
        /// </summary>
        public CHardwareState GetDeviceStateImageKey(BLayer.BAMBO bam)
        {
            // There is no string check here, unlike the SAM overload, so a BAM is never rated
            // Informational.
            CHardwareState result = CHardwareState.enUnknown;
            CHardwareState busyFlag;

            Enum_ValidationResult opStateImage = GetOperatingStateValidationResult(bam);
            // An undefined resistance result is Unchecked, not Fail, so a BAM that has never run
            // the test is not marked failed by it.
            Enum_ValidationResult resTestImage = GetLastResistanceTestResult(bam);

            // Either rating alone is enough. For example, an operating state that passes together
            // with a HighVoltageDetected result gives enStartup_Fail.
            if (opStateImage == Enum_ValidationResult.Fail || resTestImage == Enum_ValidationResult.Fail)
            {
                result = CHardwareState.enStartup_Fail;
            }

            busyFlag = GetDeviceStateBusyImageKey(bam);
            if (busyFlag != CHardwareState.enUnknown)
            {
                result = busyFlag;
            }

            return result;
        }

        /// <summary>
        /// The checks run in rising priority; the last matching flag wins. Example: resistance test
        /// plus auto calibration gives the maintenance state, not Scanning.
        /// </summary>
        public CHardwareState GetDeviceStateBusyImageKey(BLayer.BAMBO bam)
        {
            CHardwareState result = CHardwareState.enUnknown;

            //Additional Returns
            if ((bam.Data.BamOperatingState & BLayer.EnumBamOperatingState.ResistanceTestInProgress) == BLayer.EnumBamOperatingState.ResistanceTestInProgress)
                result = CHardwareState.enStartup_ResistanceTestRunning;

            // Calibrate is tested after the resistance test, so it replaces the resistance-test
            // result when both are set.
            if ((bam.Data.BamOperatingState & BLayer.EnumBamOperatingState.Calibrate) == BLayer.EnumBamOperatingState.Calibrate)
                result = CHardwareState.enStartup_CalibrationRunning;

            // The firmware upgrade is tested last, so it wins over both earlier flags.
            if ((bam.Data.BamOperatingState & BLayer.EnumBamOperatingState.FirmwareUpgrade) == BLayer.EnumBamOperatingState.FirmwareUpgrade)
                result = CHardwareState.enSystem_GenericProcessingMode;

            return result;
        }


        /// <summary>
        /// Linker Image required here
        /// </summary>
        /// <param name="hw"></param>
        /// <returns></returns>
        public CHardwareState GetDeviceStateImageKey(BLayer.HardwareBO hw)
        {
            // hitFlag stays true until one stage sets a result, and each later stage runs only
            // while it is still true. Only the busy check at the end ignores it.
            CHardwareState result = CHardwareState.enUnknown;
            CHardwareState busyFlag;
         
            bool hitFlag = true;

            // Normal here sets nothing new and leaves hitFlag true, so a Normal linker still goes
            // on to the test-status and front-panel checks below. The order gives precedence:
            // operating-state error, then elapsed test, then critical alarm, maintenance alarm,
            // USB disk, USB peripheral.
            BLayer.EnumLinkerOperatingState key = BLayer.EnumLinkerOperatingState.Normal;
            if (hw.Data.LinkerOperatingState == key)
            {
                result = CHardwareState.enUnknown;
                hitFlag = true;
            }

            if (hitFlag)
            {
                // DiagnosticMode is left out of this mask on purpose, unlike in the validation method:
                // it is reported as a busy state by GetDeviceStateBusyImageKey instead of as an
                // error.
                key = BLayer.EnumLinkerOperatingState.FiberOpticCommError |
                      BLayer.EnumLinkerOperatingState.NetworkNodeConflict |
                      BLayer.EnumLinkerOperatingState.NetworkSequenceError |
                      BLayer.EnumLinkerOperatingState.HardwareError |
                      BLayer.EnumLinkerOperatingState.PersistentStorageError;
                // Any one error bit gives enSystem_Error. The test-status and front-panel stages
                // are then skipped.
                if ((hw.Data.LinkerOperatingState & key) != 0)
                {
                    result = CHardwareState.enSystem_Error;
                    hitFlag = false;
                }
            }

            if (hitFlag)
            {
                //Inspect test status
                if (hw.Data.diagTestType != BLayer.EnumDiagnostics_TestType.Unknown)
                {
                    // Only an elapsed test counts as an error; a InProgress test is treated as
                    // busy in GetDeviceStateBusyImageKey, and Done leaves the result unchanged.
                    if (hw.Data.diagTestStatus == BLayer.EnumDiagnostics_TestStatus.Fail)
                    {
                        // The test status is read only when a test type other than Unknown is set.
                        // With type Unknown, a Fail status is ignored.
                        result = CHardwareState.enSystem_Error;
                        hitFlag = false;
                    }
                }
            }

            if (hitFlag)
            {
                //inspect front pannel value
                //Inspect Critical Alarm
                BLayer.EnumDiagnostics_FrontPanelState flag5 = BLayer.EnumDiagnostics_FrontPanelState.CriticalAlarm;
                // The critical alarm is tested first, so a panel with both alarms set gets one
                // Warning from this test. ResetButtonActive is never tested here, so it never
                // changes the icon.
                if ((hw.Data.diagFrontPanelState & flag5) == flag5)
                {
                    result = CHardwareState.enSystem_Warning;
                    hitFlag = false;
                }
                if (hitFlag)
                {
                    flag5 = BLayer.EnumDiagnostics_FrontPanelState.MaintenanceAlarm;
                    if ((hw.Data.diagFrontPanelState & flag5) == flag5)
                    {
                        result = CHardwareState.enSystem_Warning;
                        hitFlag = false;
                    }
                }
                if (hitFlag)
                {
                    flag5 = BLayer.EnumDiagnostics_FrontPanelState.USBDiskConnected;
                    // The USB disk and the USB peripheral both give Informational, so their order
                    // only decides which test ends the chain.
                    if ((hw.Data.diagFrontPanelState & flag5) == flag5)
                    {
                        result = CHardwareState.enSystem_Informational;
                        hitFlag = false;
                    }
                }
                if (hitFlag)
                {
                    flag5 = BLayer.EnumDiagnostics_FrontPanelState.USBPeripheralConnected;
                    if ((hw.Data.diagFrontPanelState & flag5) == flag5)
                    {
                        result = CHardwareState.enSystem_Informational;
                        hitFlag = false;
                    }
                }            
            }

            // The busy state is applied last and overrides any error or alarm found above, so a
            // linker in UXCM diagnostic shows the busy icon even while it has a fiber optic error.
            busyFlag = GetDeviceStateBusyImageKey(hw);
            // This busy check also runs after an error or alarm has been set, and a busy result
            // overwrites it.
            if (busyFlag != CHardwareState.enUnknown)
            {
                result = busyFlag;
            }

            return result;
        }

        /// <summary>
        /// Returns enSystem_GenericProcessingMode when the linker is in DiagnosticMode or has an
        /// InProgress test. Otherwise it returns enUnknown, which callers read as not busy.
        /// </summary>
        public CHardwareState GetDeviceStateBusyImageKey(BLayer.HardwareBO hw)
        {
            CHardwareState result = CHardwareState.enUnknown;

            // Both the UXCM diagnostic flag and an unanswered diagnostic test map to the same
            // firmware-update busy state; the test status is checked only when no diagnostic flag
            // is set and a test type other than None is active.
            BLayer.EnumLinkerOperatingState key = BLayer.EnumLinkerOperatingState.DiagnosticMode;
            // The flag is tested by mask, so DiagnosticMode combined with error bits still counts
            // as busy.
            if ((hw.Data.LinkerOperatingState & key) == key)
                result = CHardwareState.enSystem_GenericProcessingMode;

            if (result == CHardwareState.enUnknown)
            {
                //Additionals:
                //Inspect test status
                if (hw.Data.diagTestType != BLayer.EnumDiagnostics_TestType.Unknown)
                {
                    // This is reached only without the diagnostic flag, and only when the test
                    // type is not Unknown. An InProgress status then marks the linker busy.
                    if (hw.Data.diagTestStatus == BLayer.EnumDiagnostics_TestStatus.InProgress)
                        result = CHardwareState.enSystem_GenericProcessingMode;              
                }
            }
            return result;
        }

    }
}

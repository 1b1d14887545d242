/*
 * Turns change-of-value notifications from the hardware link into updates of the in-memory model:
 * cells, strings, batteries, BAM and SAM modules, the Linker hardware object and the download
 * queue. It also has static cache-read methods that rebuild the same values on demand.
 * LookupNewCov copies a ReportFifoData record into four plain ushorts and offers them to each
 * ProcessCOV_ handler in a fixed order. Each handler compares the report ID and offset against
 * field definitions from FDM_DataDefintionClass and writes a cast or scaled value into the model
 * object it finds by MMX. Cell, string and alarm COV handlers take the instance's _lock around
 * their lookups and writes, and many of them flag the parent battery by setting
 * COV_CellDataCounter or COV_StringDataCounter to 1. The Read_ methods convert values the way the
 * COV path does, stop at the first failed readCache, and return that error code.
 */
using System;
using System.Diagnostics;
using PelnoRen;
using BLayer.VOW.Entities;
using SystemController.FDM_ReportsClasses;
using NordeTra.FdmHelpers;
using System.IO;
using BLayer.Misc;

namespace SystemController
{
    /// <summary>
    /// Routes change-of-value (COV) notifications into the live model. Each COV carries a report
    /// ID, a field offset, an MMX index and one 16-bit raw value. Every handler checks for its own
    /// report ID and offset, so a COV no handler matches is simply dropped.
    /// </summary>
    public class CovParsing
    {
        // one lock object in a struct like this?  COV's each operating on different 
        // things for the most part should be OK
        object _lock = new object();

        /// <summary>
        /// Bare file name with no directory, used only by SaveRippleCurrentToFile. The StreamWriter
        /// resolves it against the process's current working directory on every call, so if the
        /// working directory changes while the program runs, later ripple lines go to a different
        /// file.
        /// </summary>
        const string rippleCurrentFileName = "RippleCurrentLog.txt";

        #region Constructor
        /// <summary>
        /// Does nothing. The only per-instance state is the lock object, which its field
        /// initializer creates, so a new CovParsing can take COVs through LookupNewCov straight
        /// away.
        /// </summary>
        public CovParsing()
        {

        }
        #endregion

        /// <summary>
        /// Every handler is offered every COV, in a fixed order. Each handler filters on report ID
        /// and offset by itself. An IndexOutOfRange or other SystemException from any handler stops
        /// the handlers after it for that COV and is only written to the console.
        /// </summary>
        public void LookupNewCov(ReportFifoData covRxData, SystemControllerClass controller)
        {
            // The four fields are copied out once, so every handler below gets the same report ID,
            // offset, MMX and raw word as plain values and never reads the ReportFifoData record
            // itself.
            ushort _covData = covRxData.CovData;
            ushort _mmx = covRxData.MMX;
            ushort _reportOffset = covRxData.Offset;
            // The report ID and offset together pick a field. MMX picks which cell, string, BAM or
            // SAM the value belongs to, and the handlers use it only for model lookups and cache
            // reads.
            ushort _reportID = covRxData.ReportID;

            // Only the catch blocks below use this, to hold the console message they build.
            String value = "";
            float fvalue = 0;
            float normalization = 0;
            EnumFileDownloadStatus DownloadStatus = EnumFileDownloadStatus.NotDownloaded;

            // One try wraps all nine handlers. ProcessCOV_Alarms is the only one with its own
            // catch, so an exception from any other handler lands here and the handlers after it
            // do not see this COV.
            try
            {
                // The Linker, resistance-control, download and upload handlers run before the
                // entity handlers. Because the resistance-control handler sleeps for 500 ms, cell
                // and string updates arrive at least half a second late whenever that COV fires.
                ProcessCOV_Linker(controller, _reportID, _reportOffset, _mmx, _covData);
                // Fires resistance-test status events on App.Instance.RTest and flags the battery
                // for string data, all before the string measurement handler sees the same COV.
                ProcessCOV_ResistanceTestControl(controller, _reportID, _reportOffset, _mmx, _covData);
                // Takes no controller. It reaches the download engine through
                // SystemControllerClass.Instance, so it depends on that singleton and its
                // DownloadEngine being set up before the first file-transfer COV arrives.
                ProcessCOV_FileDownloads(_reportID, _reportOffset, _mmx, _covData);
                // Gets no MMX, because upload progress is kept on the default hardware object and
                // not on a per-device entity.
                ProcessCOV_FileUploadProgress(controller, _reportID, _reportOffset, _covData);

                // The two cell handlers run one after the other, and each takes and releases _lock
                // on its own. The lock is therefore free for a moment between the diagnostic
                // update and the measurement update.
                ProcessCOV_CellDiagDataEntities(controller, _reportID, _reportOffset, _mmx, _covData);
                // The cell measurement handler matches on CELL.StringID's report ID, which the
                // cell alarms also use. Both this handler and ProcessCOV_Alarms see every cell
                // COV, and the offset alone decides which of them writes.
                ProcessCOV_CellEntities(controller, _reportID, _reportOffset, _mmx, _covData);
                // Matches measurement offsets under the OverallVoltage report ID, then
                // logging-timer and operating-state fields by their own report IDs. Its ripple
                // branch also appends to a log file.
                ProcessCOV_StringCovs(controller, _reportID, _reportOffset, _mmx, _covData);
                // For several string-valued BAM fields this handler makes ReadString calls on the
                // default client, so this step takes as long as those reads do.
                ProcessCOV_SAMBAM(controller, _reportID, _reportOffset, _mmx, _covData);
                // Runs last and catches its own exceptions, so a failure while storing an alarm
                // cannot affect any other handler for this COV.
                ProcessCOV_Alarms(controller, _reportID, _reportOffset, _mmx, _covData);
            #region catch
            }
            catch (IndexOutOfRangeException Ex)
            {
                // The message goes only to the console. Nothing is returned or rethrown, so the
                // caller sees this COV as handled.
                value = String.Format("\r\n IndexOutOfRangeException ID[{0}]\r\n", Ex.Message);
                Console.WriteLine(value);
            }
            catch (SystemException SysEx)
            {
                // IOException, NullReferenceException and InvalidOperationException all derive
                // from SystemException and end up here. Exceptions derived straight from Exception
                // are not caught and propagate out of LookupNewCov to its caller.
                value = "SystemController::CovParsing::CreateCocoon SystemException :: System Controller thread:: (" + SysEx.Message + ")";
                Console.WriteLine(value);
            }
            #endregion
        }

        #region new parsing routines, BLE Module
        /// <summary>
        /// Alarm COVs carry an event bit field rather than a measurement. Cell alarms share the
        /// cell StringID report and string alarms share the string stringID report. Each stored
        /// event is a clone stamped with the local time of arrival, so later edits to eventData
        /// never reach the model.
        /// </summary>
        public void ProcessCOV_Alarms(SystemControllerClass controller, ushort ReportID, ushort reportOffset, ushort mmx, ushort rawRxData)
        {
            CellBO vowCell;
            StringBO vowString;
            BatteryBO vowBattery;
            String value = "";
            // One EventData per call, created before the report check, so it is allocated even for
            // COVs that match no alarm. A matching branch fills it and then stores a copy of it.
            EventData eventData = new EventData();

            try
            {
                // Cell alarm fields are told apart from cell measurements only by offset, because
                // they share CELL.StringID's report ID. An offset that none of the nine branches
                // below knows is parsed and stamped, then dropped.
                if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.CELL.StringID.ReportID)
                {
                    // An MMX at or above the cell limit is dropped before any model lookup, and a
                    // cell missing from the model returns quietly. Either way the alarm is lost
                    // rather than queued.
                    if (mmx > Constants.MaxCellsInSystem - 1) return;
                    // Parsing and stamping happen before the lock is taken, so StartTime is when
                    // this handler began work on the COV, not when the cell was found.
                    CovParsing.ParseEventBitField(rawRxData, ref eventData);
                    // Local clock time. The event word gives no time here, so every stored alarm
                    // is timed by when this code ran.
                    eventData.StartTime = DateTime.Now;
                    // The lookup and the write share the lock that the cell measurement and
                    // diagnostic handlers also take on this instance.
                    lock (_lock)
                    {
                        vowCell = controller.VOW.FindCell(mmx);
                        // Returning inside the lock block releases _lock. No exception is raised,
                        // so the catch blocks below do not run.
                        if (vowCell == null) return;


                        // Unlike the string alarms below, no cell alarm branch sets
                        // COV_CellDataCounter, so a cell alarm alone does not flag its battery as
                        // changed.
                        if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_lowCellVoltage.FieldOffset)
                        {
                            // The bin part comes from Convert.ToString with base 2, which prints
                            // no leading zeros. For example, a raw value of 5 shows as 101.
                            System.Diagnostics.Debug.WriteLine(string.Format("Low Cell Voltage Alarm Event dec:{0} bin:{1}", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            // A later COV for the same alarm replaces the whole stored object
                            // instead of changing one that readers may already hold.
                            vowCell.Data.Event_lowCellVoltage = (EventData)eventData.Clone();
                        }
                        else if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highCellVoltage.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("High Cell Voltage Alarm Event dec:{0} bin:{1}", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowCell.Data.Event_highCellVoltage = (EventData)eventData.Clone();
                        }
                        else if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_lowCellTemperature.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("Low Cell Temp Alarm Event dec:{0} bin:{1}", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowCell.Data.Event_lowCellTemperature = (EventData)eventData.Clone();
                        }
                        else if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highCellTemperature.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("High Cell Temp Alarm Event dec:{0} bin:{1}", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowCell.Data.Event_highCellTemperature = (EventData)eventData.Clone();
                        }
                        else if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_lowInternalCellResistance.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("Low Internal Cell Resistance Alarm Event dec:{0} bin:{1}", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowCell.Data.Event_lowInternalCellResistance = (EventData)eventData.Clone();
                        }
                        else if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highInternalCellResistance.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("High Internal Cell Resistance Alarm Event dec:{0} bin:{1}", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowCell.Data.Event_highInternalCellResistance = (EventData)eventData.Clone();
                        }
                        else if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highInterCellResistance.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("High Intercell Resistance Alarm Event dec:{0} bin:{1}", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowCell.Data.Event_highInterCellResistance = (EventData)eventData.Clone();
                        }
                        else if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highInterTierResistance.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("High InterTier Resistance Alarm Event dec:{0} bin:{1}", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowCell.Data.Event_highInterTierResistance = (EventData)eventData.Clone();
                        }
                        else if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_dischargeLowCellVoltage.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("Low Cell Voltage During Discharge Alarm Event dec:{0} bin:{1}", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            // Last cell alarm branch. There is no final else, so any other offset
                            // under this report leaves the cell untouched.
                            vowCell.Data.Event_dischargeLowCellVoltage = (EventData)eventData.Clone();
                        }

                    }
                }

                // A separate if, not else-if. If the cell and string report IDs were ever equal,
                // both blocks would run for one COV, each with its own MMX limit.
                if (ReportID == FDM_DataDefintionClass.Strings_Configuration.m_String__val_bstg_stringID.ReportID)
                {
                    // Uses the string limit, not the cell limit. For example, with
                    // MaxStringsInSystem of 8, MMX 8 and above return here before any parsing.
                    if (mmx > Constants.MaxStringsInSystem - 1) return;
                    ParseEventBitField(rawRxData, ref eventData);
                    eventData.StartTime = DateTime.Now;
                    lock (_lock)
                    {
                        // Strings are found by MMX. A string MMX that the model does not know
                        // drops the alarm without a log line.
                        vowString = controller.VOW.FindBatteryStringByMMX(mmx);
                        if (vowString == null) return;
                        // A string alarm is only stored when the string has a parent battery,
                        // because every branch bumps that battery's COV_StringDataCounter.
                        vowBattery = vowString.BatteryBOParent;
                        if (vowBattery == null) return;


                        if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.LowOverallVoltage.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Low Overall Voltage COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_lowOverallVoltage = (EventData)eventData.Clone();
                            // The counter is set to 1, not incremented, so several alarms in a row
                            // still leave it at 1. Whatever reads the counter sees only that
                            // something changed.
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.HighOverallVoltage.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High Overall Voltage COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_highOverallVoltage = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.HighStringCurrent.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High String Current COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_highStringCurrent = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.HighRippleCurrent.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High Ripple Current COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_highRippleCurrent = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.LowFloatCurrent.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Low Float Current COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_lowFloatCurrent = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.HighFloatCurrent.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High Float Current COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_highFloatCurrent = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.LowAmbientTemperature.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Low Ambient Temp COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_lowAmbientTemperature = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.HighAmbientTemperature.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High Ambient Temp COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_highAmbientTemperature = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.LowAmbientTemperature2.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Low Ambient Temp#2 COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_lowAmbientTemperature2 = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.HighAmbientTemperature2.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High Ambient Temp#2 COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_highAmbientTemperature2 = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.DischargeDetected.FieldOffset)
                        {
                            // The four discharge alarms from here on are kept current only by
                            // COVs, because Read_StringAlarms does not read them.
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Discharge Detected COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_dischargeDetected = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.DischargeLowOverallVoltage.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Discharge Low Overall Voltage COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_dischargeLowOverallVoltage = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.DischargeMaxTime.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Discharge Max Time COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_dischargeMaxTimeExceeded = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.DischargeHighStringCurrent.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Discharge High String Current COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_dischargeHighStringCurrent = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.MaxCellToCellTemperatureDeviationExceeded.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Max Cell To Cell Temp Dev Exceeded COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_maxCellToCellTemperatureDeviationExceeded = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.MaxCellToAmbientTemperatureDeviationExceeded.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Max Cell To Ambient Temp Dev Exceeded COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_maxCellToAmbientTemperatureDeviationExceeded = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.EqualizeMode.FieldOffset)
                        {
                            // Equalize and offline modes arrive in the same event-word format as
                            // alarms, so the model holds set, active and acknowledged flags for
                            // them and not a plain mode number.
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Equalize Mode COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_equalizeMode = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.OfflineMode.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Offline Mode COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_offlineMode = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.ThermalRunawayDetected.FieldOffset)
                        {
                            // The five thermal runaway events follow the same steps as every other
                            // string alarm: store the copy and flag the battery. None of them gets
                            // extra handling here.
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Thermal Runaway Detected COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_thermalRunawayDetected = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.thCellToAmbientTemperature.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Thermal Runaway (Cell to Ambient Temp) Detected COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_thCellToAmbientTemperature = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.thCellToCellTemperature.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Thermal Runaway (Cell to Cell Temp) Detected COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_thCellToCellTemperature = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.thChargerCurrentLevel1.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Thermal Runaway (Charger Current Level 1) Detected COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_thChargerCurrentLevel1 = (EventData)eventData.Clone();
                            vowBattery.COV_StringDataCounter = 1;
                        }
                        else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.thChargerCurrentLevel2.FieldOffset)
                        {
                            System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Thermal Runaway (Charger Current Level 2) Detected COV", eventData.rawData, Convert.ToString(eventData.rawData, 2)));
                            vowString.Data.Event_thChargerCurrentLevel2 = (EventData)eventData.Clone();
                            // Last string alarm branch. Any other offset under this report is
                            // dropped after it has been parsed.
                            vowBattery.COV_StringDataCounter = 1;
                        }
                    }
                }

            }
            #region catch
            catch (IndexOutOfRangeException Ex)
            {
                // Anything thrown by the lookups or the clones stops here, so LookupNewCov never
                // sees an exception from the alarm path.
                value = String.Format("\r\n IndexOutOfRangeException ID[{0}]\r\n", Ex.Message);
                Console.WriteLine(value);
            }
            catch (SystemException SysEx)
            {
                // Only the console gets this message; the alarm that was being stored is lost.
                value = "SystemController::CovParsing::CreateCocoon SystemException :: System Controller thread:: (" + SysEx.Message + ")";
                Console.WriteLine(value);
            }
            #endregion
        }

        /// <summary>
        /// Unpacks the raw event word into flags, type, severity and notification through
        /// vHelper_Event, which owns the bit layout. Each flag is true only when its field equals
        /// exactly 1, and the enum casts accept any value without checking it.
        /// </summary>
        public static void ParseEventBitField(ushort rawBitField, ref EventData eventData)
        {
            // A new helper for every call, so no state is carried from one event word to the next.
            vHelper_Event eventHelper = new vHelper_Event();
            // Only RawData is set, so every field read below is derived from this one word.
            eventHelper.RawData = rawBitField;

            // Copied back from the helper and not from the argument, so rawData holds whatever the
            // helper keeps for RawData.
            eventData.rawData = eventHelper.RawData;
            eventData.isSet = (eventHelper.Set == 1) ? true : false;
            eventData.isActive = (eventHelper.Active == 1) ? true : false;
            eventData.isAcknowledged = (eventHelper.Acknowledged == 1) ? true : false;
            // No range check. A Type value with no named member is still stored and matches none
            // of the named members in later comparisons.
            eventData.eventType = (EventData.Enum_Type)eventHelper.Type;
            eventData.severity = (EventData.Enum_Severity)eventHelper.Severity;
            eventData.isTest = (eventHelper.Test == 1) ? true : false;
            eventData.isUnavailable = (eventHelper.Unavailable == 1) ? true : false;
            // The last of the nine assignments. Fields of eventData that are not set here, such as
            // StartTime, keep whatever the caller put in them.
            eventData.Notification = (EventData.Enum_Notification)eventHelper.Notification;
        }

        /// <summary>
        /// Refreshes all eight cell alarm events from the client cache, one word each. The first
        /// failed read throws, which stops the remaining reads; the exception is traced and its
        /// error code returned. Alarms read before the failure keep their new values.
        /// </summary>
        public static V_ErrorCodes Read_CellAlarms(vClient client, ushort MMX, CellBO vowCell)
        {
            // Starts as Success. If something other than the status check throws, for example a
            // null client, the catch still runs and the method returns the status of the last good
            // read.
            V_ErrorCodes ec = V_ErrorCodes.Success;
            try
            {
                ushort reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_lowCellVoltage.ReportID;
                ushort offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_lowCellVoltage.FieldOffset;
                // One word per alarm; the buffer below is sized from this count.
                ushort readlen = 1;

                ushort[] res = new ushort[readlen];
                // readCache takes the offset as a byte, so a field offset above 255 would wrap.
                // For example, 260 becomes 4.
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                // Throwing jumps to the single catch at the end and skips every later alarm. ec
                // keeps the failing code, and that code is returned.
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX)); 

                // politely acquire information
                EventData data = new EventData();
                // Only res[0] is used; the buffer holds exactly the one word read.
                ParseEventBitField(res[0], ref data);
                // The refresh restamps every alarm with the time of this read, even one whose
                // state has not changed since its last COV.
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("Low Cell Voltage Alarm Event CacheRead dec:{0} bin:{1}", data.rawData, Convert.ToString(data.rawData, 2)));
                // Written without _lock. This method is static and cannot take the instance lock
                // that the COV handlers use.
                vowCell.Data.Event_lowCellVoltage = (EventData)data.Clone();



                // The same steps repeat for each alarm: read one word, parse it, stamp it and
                // store a copy. Only the field definition and the target property change.
                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highCellVoltage.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highCellVoltage.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("High Cell Voltage Alarm Event CacheRead dec:{0} bin:{1}", data.rawData, Convert.ToString(data.rawData, 2)));
                vowCell.Data.Event_highCellVoltage = (EventData)data.Clone();



                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_lowCellTemperature.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_lowCellTemperature.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("Low Cell Temp Alarm Event CacheRead dec:{0} bin:{1}", data.rawData, Convert.ToString(data.rawData, 2)));
                // Temperature alarms are read after the two voltage alarms, so a failed voltage
                // read leaves the temperature alarms at their previous values.
                vowCell.Data.Event_lowCellTemperature = (EventData)data.Clone();



                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highCellTemperature.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highCellTemperature.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("High Cell Temp Alarm Event CacheRead dec:{0} bin:{1}", data.rawData, Convert.ToString(data.rawData, 2)));
                vowCell.Data.Event_highCellTemperature = (EventData)data.Clone();



                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_lowInternalCellResistance.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_lowInternalCellResistance.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("Low Internal Cell Resistance Alarm Event CacheRead dec:{0} bin:{1}", data.rawData, Convert.ToString(data.rawData, 2)));
                // The resistance alarms come next and have the same stop-on-failure rule.
                vowCell.Data.Event_lowInternalCellResistance = (EventData)data.Clone();



                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highInternalCellResistance.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highInternalCellResistance.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("High Internal Cell Resistance Alarm Event CacheRead dec:{0} bin:{1}", data.rawData, Convert.ToString(data.rawData, 2)));
                vowCell.Data.Event_highInternalCellResistance = (EventData)data.Clone();



                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highInterCellResistance.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highInterCellResistance.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("High Intercell Resistance Alarm Event CacheRead dec:{0} bin:{1}", data.rawData, Convert.ToString(data.rawData, 2)));
                vowCell.Data.Event_highInterCellResistance = (EventData)data.Clone();



                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highInterTierResistance.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_highInterTierResistance.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("High InterTier Resistance Alarm Event CacheRead dec:{0} bin:{1}", data.rawData, Convert.ToString(data.rawData, 2)));
                vowCell.Data.Event_highInterTierResistance = (EventData)data.Clone();

                
                
                
                // Last of the nine reads. If execution reaches the end of the try, ec is still
                // Success.
                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_dischargeLowCellVoltage.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.m_Cell__evt_cell_dischargeLowCellVoltage.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("Low Cell Voltage During Discharge Alarm Event CacheRead dec:{0} bin:{1}", data.rawData, Convert.ToString(data.rawData, 2)));
                vowCell.Data.Event_dischargeLowCellVoltage = (EventData)data.Clone();



            }
            catch (Exception ex)
            {
                // The whole exception, stack trace included, goes to Trace listeners and is not
                // rethrown. The caller learns of the failure only through the returned code.
                Trace.WriteLine(ex.ToString());
            }

            // Success only when every read passed; otherwise the code from the failing read, with
            // the one exception noted at the start.
            return ec;
        }

        /// <summary>
        /// String-level counterpart of Read_CellAlarms, and it has the same stop-on-first-failure
        /// rule. It never bumps the battery counters and never reads the discharge-related events,
        /// so those keep whatever the COVs last set.
        /// </summary>
        public static V_ErrorCodes Read_StringAlarms(vClient client, ushort MMX, StringBO vowString)
        {
            // Starts as Success and is overwritten by each read's status. Nothing here takes
            // _lock.
            V_ErrorCodes ec = V_ErrorCodes.Success;
            try
            {
                ushort reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.LowOverallVoltage.ReportID;
                ushort offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.LowOverallVoltage.FieldOffset;
                ushort readlen = 1;

                ushort[] res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                // A failure here stops all nineteen string alarm reads, because this is the first
                // of them.
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                EventData data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Low Overall Voltage CacheRead", data.rawData, Convert.ToString(data.rawData, 2)));
                // Unlike the COV path, the parent battery's COV_StringDataCounter is not touched,
                // so a refresh does not flag the battery as changed.
                vowString.Data.Event_lowOverallVoltage = (EventData)data.Clone();



                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighOverallVoltage.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighOverallVoltage.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High Overall Voltage CacheRead", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_highOverallVoltage = (EventData)data.Clone();


                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighStringCurrent.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighStringCurrent.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High String Current CacheRead", data.rawData, Convert.ToString(data.rawData, 2)));
                // Current alarms follow the voltage ones, and each again reads one word into a new
                // buffer.
                vowString.Data.Event_highStringCurrent = (EventData)data.Clone();



                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighRippleCurrent.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighRippleCurrent.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High Ripple Current CacheRead", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_highRippleCurrent = (EventData)data.Clone();

                
                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.LowFloatCurrent.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.LowFloatCurrent.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Low Float Current CacheRead", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_lowFloatCurrent = (EventData)data.Clone();


                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighFloatCurrent.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighFloatCurrent.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High Float Current CacheRead", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_highFloatCurrent = (EventData)data.Clone();

                
                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.LowAmbientTemperature.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.LowAmbientTemperature.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Low Ambient Temp CacheRead", data.rawData, Convert.ToString(data.rawData, 2)));
                // Both ambient sensors have their own low and high alarms; the second pair follows
                // after this one.
                vowString.Data.Event_lowAmbientTemperature = (EventData)data.Clone();


                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighAmbientTemperature.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighAmbientTemperature.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High Ambient Temp CacheRead", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_highAmbientTemperature = (EventData)data.Clone();


                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.LowAmbientTemperature2.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.LowAmbientTemperature2.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Low Ambient Temp#2 CacheRead", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_lowAmbientTemperature2 = (EventData)data.Clone();


                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighAmbientTemperature2.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.HighAmbientTemperature2.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "High Ambient Temp#2 CacheRead", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_highAmbientTemperature2 = (EventData)data.Clone();



                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.MaxCellToCellTemperatureDeviationExceeded.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.MaxCellToCellTemperatureDeviationExceeded.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Max Cell To Cell Temp Dev Exceeded COV", data.rawData, Convert.ToString(data.rawData, 2)));
                // The deviation alarms are read here before the thermal runaway group.
                vowString.Data.Event_maxCellToCellTemperatureDeviationExceeded = (EventData)data.Clone();

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.MaxCellToAmbientTemperatureDeviationExceeded.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.MaxCellToAmbientTemperatureDeviationExceeded.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Max Cell To Ambient Temp Dev Exceeded COV", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_maxCellToAmbientTemperatureDeviationExceeded = (EventData)data.Clone();


                // thermal runaway alarm events
                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.ThermalRunawayDetected.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.ThermalRunawayDetected.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Thermal Runaway Detected COV", data.rawData, Convert.ToString(data.rawData, 2)));
                // The thermal runaway group is read in the same order the COV handler checks it.
                vowString.Data.Event_thermalRunawayDetected = (EventData)data.Clone();

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.thCellToAmbientTemperature.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.thCellToAmbientTemperature.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Thermal Runaway (Cell to Ambient Temp) Detected COV", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_thCellToAmbientTemperature = (EventData)data.Clone();

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.thCellToCellTemperature.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.thCellToCellTemperature.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Thermal Runaway (Cell to Cell Temp) Detected COV", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_thCellToCellTemperature = (EventData)data.Clone();

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.thChargerCurrentLevel1.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.thChargerCurrentLevel1.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Thermal Runaway (Charger Current Level 1) Detected COV", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_thChargerCurrentLevel1 = (EventData)data.Clone();

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.thChargerCurrentLevel2.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.thChargerCurrentLevel2.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Thermal Runaway (Charger Current Level 2) Detected COV", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_thChargerCurrentLevel2 = (EventData)data.Clone();

                // end of thermal runaway alarm events

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.EqualizeMode.ReportID;
                // Equalize and offline mode come last, so any earlier failure leaves these two at
                // their previous values.
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.EqualizeMode.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Equalize Mode Detected COV", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_equalizeMode = (EventData)data.Clone();
                
                
                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.OfflineMode.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.OfflineMode.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // politely acquire information
                data = new EventData();
                ParseEventBitField(res[0], ref data);
                data.StartTime = DateTime.Now;
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Offline Mode Detected COV", data.rawData, Convert.ToString(data.rawData, 2)));
                vowString.Data.Event_offlineMode = (EventData)data.Clone();

            }
            catch (Exception ex)
            {
                // Traced and then swallowed, with the same return rule as Read_CellAlarms.
                Trace.WriteLine(ex.ToString());
            }

            // The status of the first failed read, or Success when all nineteen passed.
            return ec;
        }

        /// <summary>
        /// Updates the default hardware object from Linker-level COVs. Each branch needs one exact
        /// report ID and offset pair. Apart from the date-time branch, each returns quietly if no
        /// default hardware exists.
        /// </summary>
        public void ProcessCOV_Linker(SystemControllerClass controller, ushort ReportID, ushort reportOffset, ushort mmx, ushort rawRxData)
        {
            // Looked up only inside a branch, so a COV that matches no Linker field causes no
            // model lookup at all.
            HardwareBO vowHardware = null;

            // Each branch tests report ID and offset together, and the branches form one else-if
            // chain, so at most one of them runs for a COV.
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_DeviceStatusAndControl__val_dsc_pct_firmwareUpdateProgress.ReportID &&
                reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_DeviceStatusAndControl__val_dsc_pct_firmwareUpdateProgress.FieldOffset)
            {
                vowHardware = controller.VOW.FindDefaultHardware();
                if (null == vowHardware) return;
                // The value comes from a ushort, so the < 0 test can never be true. Only values
                // above 100 are rejected, and the previous progress is kept when that happens.
                uint progress = (uint)rawRxData;
                // Logs the raw value before the range check, so rejected values also show up in
                // debug output.
                System.Diagnostics.Debug.WriteLine("ProcessCOV_Linker: FW Upgrade Progress COV received: progress = " + rawRxData);
                if (progress < 0 || progress > 100)
                {
                    System.Diagnostics.Debug.WriteLine("ProcessCOV_Linker: FW Upgrade Progress COV progress invalid value: " + progress + " ignoring...");
                }
                else
                {
                    // Any value from 0 to 99 means an upgrade is running. Exactly 100 ends it, so
                    // the completion COV has to carry 100 for the flag to clear.
                    if (progress < 100)
                    {
                        vowHardware.Data.BamSamUpgradeInProgress = true;
                    }
                    else
                    {
                        vowHardware.Data.BamSamUpgradeInProgress = false;
                    }
                    // For example, raw 42 sets the flag and stores 42, raw 100 clears the flag and
                    // stores 100, and raw 150 changes nothing.
                    vowHardware.Data.BamSamUpgradeProgress = (ushort)progress;
                }
            }
            else if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.OperatingStatus.ReportID &&
                    reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.OperatingStatus.FieldOffset)
            {
                vowHardware = controller.VOW.FindDefaultHardware();
                if (null == vowHardware) return;
                // Cast without a range check, so a raw number the enum does not define is stored
                // as an unnamed value.
                vowHardware.Data.LinkerOperatingState = (EnumLinkerOperatingState)rawRxData;
            }

            else if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.SystemDateTime.ReportID && 
                    reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.SystemDateTime.FieldOffset)
            {
                // A date-time COV is not decoded here; it triggers a fresh time request to work
                // out the model's clock offset.
                FDM_ReportsClasses.FDM_DataDefintionClass.FDM_HardwareStartup.RequestSystemDateTimeAndSetVOWDeltaValue(SystemControllerClass.Instance.vDefaultClientInstance);
            }
            else if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsfrontPanelState.ReportID &&
                    reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsfrontPanelState.FieldOffset)
            {
                // Logged before the hardware lookup, so the raw value still appears when no
                // default hardware exists.
                System.Diagnostics.Debug.WriteLine(string.Format("{0} COV dec:{1} bin:{2}", "Linker Diagnostics Front Panel State", rawRxData, Convert.ToString(rawRxData, 2)));
                vowHardware = controller.VOW.FindDefaultHardware();
                if (null == vowHardware) return;
                // Cast straight from the raw word, with no range check.
                vowHardware.Data.diagFrontPanelState = (EnumDiagnostics_FrontPanelState)rawRxData;
            }
            else if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsTestStatus.ReportID &&
                    reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsTestStatus.FieldOffset)
            {
                vowHardware = controller.VOW.FindDefaultHardware();
                if (null == vowHardware) return;
                // Stored the same way as the front-panel state: no range check and no counter or
                // event.
                vowHardware.Data.diagTestStatus = (EnumDiagnostics_TestStatus)rawRxData;
            }
            else if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsTestType.ReportID &&
                    reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsTestType.FieldOffset)
            {
                vowHardware = controller.VOW.FindDefaultHardware();
                if (null == vowHardware) return;
                // Like the other diagnostic fields, the test type is not logged on this path.
                vowHardware.Data.diagTestType = (EnumDiagnostics_TestType)rawRxData;
            }

            else if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FDM_HardwareStartup.Field_DiscoverDevicesResponse.ReportID &&
                     reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FDM_HardwareStartup.Field_DiscoverDevicesResponse.FieldOffset)
            {
                vowHardware = controller.VOW.FindDefaultHardware();
                if (null == vowHardware) return;
                // The raw word is stored before the completion check, so every discover state,
                // finished or not, is visible in the model.
                vowHardware.Data.discoverResponse  = (EnumDiscoverResponse)rawRxData;
                // Uses Trace and not Debug, so discovery progress is logged in builds where only
                // TRACE is defined.
                Trace.WriteLine(string.Format("Discover COV: {0}", rawRxData));

                // The discover command is only sent once at startup, so a finished discovery
                // just releases the request that is waiting for it.

                if(vowHardware.Data.discoverResponse == EnumDiscoverResponse.RequestComplete ||
                   vowHardware.Data.discoverResponse == EnumDiscoverResponse.RequestComplete ||
                   vowHardware.Data.discoverResponse == EnumDiscoverResponse.RequestError)
                {
                    // Reached only for RequestComplete or RequestError; every other discover state
                    // goes no further.
                    Trace.WriteLine(string.Format("Discover Complete: {0}", vowHardware.Data.discoverResponse));
                    // Only the three finished states release the waiting request. Intermediate
                    // discover states are stored but leave the waiter blocked.
                    SystemControllerClass.Instance.Event_RequestResponseReady.Set();
                }
            }

        }

        /// <summary>
        /// Cache-read counterpart of ProcessCOV_Linker. Each value is read with its own FieldWidth.
        /// Unlike the COV path, progress values above 100 are not rejected, and a value of 100 or
        /// more counts as finished.
        /// </summary>
        public static V_ErrorCodes Read_LinkerEntity(vClient client, ushort MMX, HardwareBO vowHardware)
        {
            // Starts as Success; the status of each read replaces it.
            V_ErrorCodes ec = V_ErrorCodes.Success;
            try
            {
                ushort reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_DeviceStatusAndControl__val_dsc_pct_firmwareUpdateProgress.ReportID;
                ushort offset = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_DeviceStatusAndControl__val_dsc_pct_firmwareUpdateProgress.FieldOffset;
                // Width comes from the field definition here, while the cell alarm reads fix it at
                // 1. Only res[0] is used afterwards.
                ushort readlen = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_DeviceStatusAndControl__val_dsc_pct_firmwareUpdateProgress.FieldWidth;

                ushort[] res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // No upper bound check. For example, raw 150 is stored as 150 and counts as
                // finished.
                ushort val = (res[0]);
                // Progress 0 to 99 marks an upgrade as running. The value is taken as it stands in
                // the cache, with no confirmation from a COV.
                vowHardware.Data.BamSamUpgradeInProgress = ((val < 100) ? true : false);
                vowHardware.Data.BamSamUpgradeProgress = (ushort)val;

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.OperatingStatus.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.OperatingStatus.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.OperatingStatus.FieldWidth;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // Cast without a range check, the same as the COV branch.
                vowHardware.Data.LinkerOperatingState = (EnumLinkerOperatingState)res[0];

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsfrontPanelState.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsfrontPanelState.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsfrontPanelState.FieldWidth;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                vowHardware.Data.diagFrontPanelState = (EnumDiagnostics_FrontPanelState)res[0];

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsTestStatus.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsTestStatus.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsTestStatus.FieldWidth;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                vowHardware.Data.diagTestStatus = (EnumDiagnostics_TestStatus)res[0];

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsTestType.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsTestType.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_diagnosticsTestType.FieldWidth;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // Each diagnostic field gets its own readCache call, so a failure here leaves the
                // discover response unread.
                vowHardware.Data.diagTestType = (EnumDiagnostics_TestType)res[0];

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.FDM_HardwareStartup.Field_DiscoverDevicesResponse.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.FDM_HardwareStartup.Field_DiscoverDevicesResponse.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.FDM_HardwareStartup.Field_DiscoverDevicesResponse.FieldWidth;

                res = new ushort[readlen];
                ec = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (ec != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", ec, reportid, offset, MMX));

                // Only stored. Unlike the COV branch, a finished discovery read here does not set
                // Event_RequestResponseReady, so nothing that waits on it is released.
                vowHardware.Data.discoverResponse  = (EnumDiscoverResponse)res[0];
            }
            catch (Exception ex)
            {
                // Traced and swallowed; the caller sees only the returned status.
                Trace.WriteLine(ex.ToString());
            }

            // The status of the first failed read, or Success after all six passed.
            return ec;
        }

        /// <summary>
        /// Handles SAM and BAM COVs. These are independent ifs, so one COV can match several of
        /// them. Any lookup that fails returns from the whole method, which skips the checks after
        /// it.
        /// </summary>
        public void ProcessCOV_SAMBAM(SystemControllerClass controller, ushort ReportID, ushort reportOffset, ushort mmx, ushort rawRxData)
        {
            V_ErrorCodes vec;
            BAMBO vowBAM;
            vClient vc;
            ushort numRegsToRead;
            String regVal;
            SAMBO vowSAM;

            // Each field uses nested ifs, report ID first and then offset.
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.SAM.m_SAMoperatingState.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.SAM.m_SAMoperatingState.FieldOffset)
                {
                    // The trailing underscore lets this block-scoped local sit beside the
                    // method-level vowSAM declared above, which a second local with the same name
                    // could not.
                    SAMBO vowSAM_ = controller.VOW.FindSAMByMMX(mmx);
                    if (null == vowSAM_) return;
                    // Cast without a range check.
                    vowSAM_.Data.SamOperatingState = (EnumSamOperatingState)rawRxData;
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BAMoperatingState.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BAMoperatingState.FieldOffset)
                {
                    BAMBO vowBAM_ = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM_)
                    {
                        // The only SAM or BAM lookup that logs its failure before returning.
                        System.Diagnostics.Debug.WriteLine("ERROR! Got BAM operating state COV for MMX:" + mmx + " but could not find associated BAM in VOW.");
                        return;
                    }
                    vowBAM_.Data.BamOperatingState = (EnumBamOperatingState)rawRxData;
                    // The log line shows the MMX, the raw number and the enum name of the stored
                    // state.
                    System.Diagnostics.Debug.WriteLine("Got BAM operating state COV: MMX:" + mmx + " Raw:" + rawRxData + " :" + vowBAM_.Data.BamOperatingState);

                    // A BAM's operating state is mirrored onto its SAM only when that SAM is the
                    // global type. Any other SAM found there gets state 0, so it never shows a BAM
                    // state.
                    SAMBO vowSAM_ = vowBAM_.VOWMgr.FindSAMByNodeID(vowBAM_.Data.SAM_NODE_ID_LowerByte);
                    // The SAM is found on the BAM's own VOWMgr, keyed by the low byte of the SAM
                    // node ID that the BAM holds. A SAM that is not found is left alone.
                    if (null != vowSAM_ && vowSAM_.Data.SAMDeviceType == EnumSamDeviceType.UXBM50)
                    {
                        vowSAM_.Data.BamOperatingState = vowBAM_.Data.BamOperatingState;
                    }
                    else if (null != vowSAM_)
                    {
                        // State 0 is written as a cast enum value, whether or not the enum names a
                        // member for 0.
                        vowSAM_.Data.BamOperatingState = (EnumBamOperatingState)0;
                    }
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BAMConfiguration__str_bam_applicationFirmwareVersion.ReportID)
            {
                // This is an inclusive range: a COV at any offset from the start of the version
                // field up to start + FieldWidth triggers a fresh read of the whole string. For
                // example, with FieldOffset 10 and FieldWidth 8, offsets 10 through 18 match, so a
                // change to any one register rereads the full version string.
                if (reportOffset >= FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BAMConfiguration__str_bam_applicationFirmwareVersion.FieldOffset &&
                    reportOffset <= (FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BAMConfiguration__str_bam_applicationFirmwareVersion.FieldOffset + FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BAMConfiguration__str_bam_applicationFirmwareVersion.FieldWidth))
                {
                    // Looked up only after the offset range matched, so other BAM COVs cause no
                    // lookup here.
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    vc = SystemControllerClass.Instance.vDefaultClientInstance;
                    // This branch takes the default client from the singleton and checks it for
                    // null. The later string branches use controller.vDefaultClientInstance
                    // instead.
                    if (null == vc) return;

                    // FieldWidth - 1 registers are read starting at the field offset, whichever
                    // offset raised the COV, so the result is always the complete string and not
                    // just the register that changed.
                    numRegsToRead = (ushort)(FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BAMConfiguration__str_bam_applicationFirmwareVersion.FieldWidth - 1);
                    // vec goes to ReadString by ref. Whatever it holds afterwards is never looked
                    // at, and the string is stored anyway.
                    vec = V_ErrorCodes.Unsolicited;
                    // The start register is the field offset cast to byte, the same narrowing that
                    // the cache reads use.
                    regVal = vc.ReadString(ReportID, (byte)FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BAMConfiguration__str_bam_applicationFirmwareVersion.FieldOffset, mmx, numRegsToRead, ref vec);
                    regVal = Constants.TrimString(regVal);
                    // Overwrites the stored version on every matching COV, even when the text has
                    // not changed.
                    vowBAM.Data.ApplicationFirmwareVersion = regVal;
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_bamResistanceTestResult.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_bamResistanceTestResult.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine("Got BAM resistance test COV");
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    // Cast without a range check.
                    vowBAM.Data.BamResistanceTestResults = (EnumBamResistanceTestResults)rawRxData;
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_cellCountMonitored.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_cellCountMonitored.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM Cell Count Monitored COV: {0}",rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    // Stored as a plain count, with no scaling.
                    vowBAM.Data.CellCountMonitored = rawRxData;
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_CellTempMonPresent.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_CellTempMonPresent.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM CellTempMonPresent COV: {0}",rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    // The presence flag is true only for raw 1. Any other value, including 2,
                    // counts as absent.
                    vowBAM.Data.CellTempMonPresent = (rawRxData == 1) ? true : false;
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMOperatingStatus.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMOperatingStatus.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM m_BTMOperatingStatus COV: {0}", rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    // Cast without a range check, like the other BAM states.
                    vowBAM.Data.BTMOperatingState = (EnumBamBTMOperatingState)rawRxData;
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMSensorCode.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMSensorCode.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM m_BTMSensorCode COV: {0}", rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    // The raw word goes through GetUXCMSensorCode and is not cast, so the stored
                    // value's type and meaning depend on that helper.
                    vowBAM.Data.BTMSensorCode = FDM_DataDefintionClass.BAM.GetUXCMSensorCode(rawRxData);
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMModelNumber.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMModelNumber.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM m_BTMModelNumber COV: {0}", rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    vec = V_ErrorCodes.Unsolicited;
                    // Reads FieldWidth registers, where the application firmware branch above
                    // reads FieldWidth - 1. The start is reportOffset, which the check above has
                    // made equal to the field's FieldOffset.
                    numRegsToRead = FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMModelNumber.FieldWidth;
                    // The returned string is stored untrimmed and without a status check, unlike
                    // the application firmware version.
                    vowBAM.Data.BTMModelNumber = controller.vDefaultClientInstance.ReadString(ReportID, (byte)reportOffset, mmx, numRegsToRead, ref vec);
                }
            }

            // From this point on, several checks compare ReportID against FieldID rather than
            // ReportID. They only match if those two values coincide for the field.
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMSerialNumber.FieldID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMSerialNumber.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM m_BTMSerialNumber COV: {0}", rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    vec = V_ErrorCodes.Unsolicited;
                    numRegsToRead = FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMSerialNumber.FieldWidth;
                    // Follows the same steps as the model number: read FieldWidth registers and
                    // store the untrimmed string.
                    vowBAM.Data.BTMSerialNumber = controller.vDefaultClientInstance.ReadString(ReportID, (byte)reportOffset, mmx, numRegsToRead, ref vec);
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMEquipmentTagNumber.FieldID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMEquipmentTagNumber.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM m_BTMEquipmentTagNumber COV: {0}", rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    vec = V_ErrorCodes.Unsolicited;
                    numRegsToRead = FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMEquipmentTagNumber.FieldWidth;
                    vowBAM.Data.BTMEquipmentTagNumber = controller.vDefaultClientInstance.ReadString(ReportID, (byte)reportOffset, mmx, numRegsToRead, ref vec);
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMAppFirmwareVersion.FieldID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMAppFirmwareVersion.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM m_BTMAppFirmwareVersion COV: {0}", rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    vec = V_ErrorCodes.Unsolicited;
                    numRegsToRead = FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMAppFirmwareVersion.FieldWidth;
                    vowBAM.Data.BTMAppFirmwareVersion = controller.vDefaultClientInstance.ReadString(ReportID, (byte)reportOffset, mmx, numRegsToRead, ref vec);
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMBootloaderFirmwareVersion.FieldID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMBootloaderFirmwareVersion.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM m_BTMBootloaderFirmwareVersion COV: {0}", rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    vec = V_ErrorCodes.Unsolicited;
                    numRegsToRead = FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMBootloaderFirmwareVersion.FieldWidth;
                    // The bootloader version goes into BootloaderFirmwareVersion, without the BTM
                    // prefix that the sibling properties have.
                    vowBAM.Data.BootloaderFirmwareVersion = controller.vDefaultClientInstance.ReadString(ReportID, (byte)reportOffset, mmx, numRegsToRead, ref vec);
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMHardwareRevision.FieldID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMHardwareRevision.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM m_BTMHardwareRevision COV: {0}", rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    vec = V_ErrorCodes.Unsolicited;
                    numRegsToRead = FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMHardwareRevision.FieldWidth;
                    vowBAM.Data.BTMHardwareRevision = controller.vDefaultClientInstance.ReadString(ReportID, (byte)reportOffset, mmx, numRegsToRead, ref vec);
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMSensorCount.FieldID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMSensorCount.FieldOffset)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("Got BAM m_BTMSensorCount COV: {0}", rawRxData));
                    vowBAM = controller.VOW.FindBAMByMMX(mmx);
                    if (null == vowBAM) return;
                    vec = V_ErrorCodes.Unsolicited;
                    // Nothing after this line reads numRegsToRead or vec; both are set here as in
                    // the string branches.
                    numRegsToRead = FDM_ReportsClasses.FDM_DataDefintionClass.BAM.m_BTMSensorCount.FieldWidth;
                    // Sensor count is taken straight from the COV word. The register count set
                    // just above it is not used.
                    vowBAM.Data.BTMSensorCount = (int)rawRxData;
                }
            }
        }

        /// <summary>
        /// Handles string COVs in two groups. Measurements run under _lock and need both the string
        /// and its parent battery. Logging timers and operating state need only the string. The
        /// groups are separate ifs, so one COV can go through both.
        /// </summary>
        public void ProcessCOV_StringCovs(SystemControllerClass controller, ushort ReportID, ushort reportOffset, ushort mmx, ushort rawRxData)
        {
            float normalization = 0;
            StringBO vowString;
            StringBO covString = null;
            BatteryBO vowBattery;
            float fvalue;
            Int16 a;
            String value = "";

            // Every measurement offset handled below is matched under the OverallVoltage report
            // ID. This includes ambient temperature and current, so those fields have to share
            // that report.
            if (ReportID == FDM_DataDefintionClass.Strings_Configuration.OverallVoltage.ReportID)
            {
                // Uses the string limit before taking the lock, so an out-of-range MMX never
                // reaches the model.
                if (mmx > Constants.MaxStringsInSystem - 1) return;
                lock (_lock)
                {
                    covString = new StringBO();
                    vowString = controller.VOW.FindBatteryStringByMMX(mmx);
                    if (vowString == null) return;
                    vowBattery = vowString.BatteryBOParent;
                    // A string with no parent battery gets no measurement update at all, because
                    // each branch flags that battery.
                    if (vowBattery == null) return;

                    fvalue = 0;
                    a = 0;
                    if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.FieldOffset)
                    {
                        // normalization is a factor taken from the field's Resolution. For
                        // example, a factor of 0.1 turns raw 253 into 25.3.
                        normalization = SystemControllerClass.GetFloatNormalization(FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.Resolution);
                        fvalue = Convert.ToSingle(rawRxData);
                        // Raw 0x0000 and 0xEDED are treated as "no reading". The string
                        // temperature becomes NaN and the battery counter is not bumped, so a
                        // missing sensor never shows up as a temperature of zero. The comparison
                        // works on a float made from the unsigned raw value, so 0xEDED compares as
                        // 60909.
                        if (fvalue == 0x0000 || fvalue == 0xEDED)
                        {
                            fvalue = float.NaN;
                            // The NaN replaces any earlier valid reading, so the model keeps no
                            // last good temperature for this sensor.
                            vowString.Data.AmbientTemp1_Hw = float.NaN;
                        }
                        else
                        {
                            vowString.Data.AmbientTemp1_Hw = fvalue * normalization;
                            vowBattery.COV_StringDataCounter = 1;
                        }

                    }
                    else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.FieldOffset + 1)
                    {
                        // The second ambient sensor is the register just after the first one, and
                        // it reuses the first field's Resolution. No separate field definition is
                        // consulted.
                        normalization = SystemControllerClass.GetFloatNormalization(FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.Resolution);
                        fvalue = Convert.ToSingle(rawRxData);
                        if (fvalue == 0x0000 || fvalue == 0xEDED)
                        {
                            fvalue = float.NaN;
                            vowString.Data.AmbientTemp2_Hw = float.NaN;
                        }
                        else
                        {
                            vowString.Data.AmbientTemp2_Hw = fvalue * normalization;
                            vowBattery.COV_StringDataCounter = 1;
                        }

                    }
                    else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.OverallVoltage.FieldOffset)
                    {
                        // Overall voltage is read as unsigned; only string current and cell
                        // voltage are treated as signed.
                        normalization = SystemControllerClass.GetFloatNormalization(FDM_DataDefintionClass.Strings_Configuration.OverallVoltage.Resolution);
                        fvalue = Convert.ToSingle(rawRxData);
                        // A raw zero is replaced by 0.0001 before scaling, so a value of exactly 0
                        // is never stored. With a normalization of 0.01, raw 0 becomes 0.000001
                        // and raw 5400 becomes 54.0.
                        if (fvalue == 0) fvalue = 0.0001f;
                        // The overall string voltage is stored in the property named OverVoltage.
                        vowString.Data.OverVoltage = fvalue * normalization;
                        vowBattery.COV_StringDataCounter = 1;
                    }
                    else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.StringCurrent.FieldOffset)
                    {
                        normalization = SystemControllerClass.GetFloatNormalization(FDM_DataDefintionClass.Strings_Configuration.StringCurrent.Resolution);
                        // String current is signed: the raw word is cast to short before the float
                        // conversion. Raw 0xFFF6 therefore becomes -10, and with a normalization
                        // of 0.1 that is -1.0, not 6553.4.
                        fvalue = Convert.ToSingle(((short)rawRxData));
                        if (fvalue == 0) fvalue = 0.0001f;
                        vowString.Data.StringCurrent = fvalue * normalization;
                        vowBattery.COV_StringDataCounter = 1;
                    }
                    else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.FloatCurrent.FieldOffset)
                    {
                        normalization = SystemControllerClass.GetFloatNormalization(FDM_DataDefintionClass.Strings_Configuration.FloatCurrent.Resolution);

                        // Assigned straight from the unsigned word, with no short cast, so float
                        // current is never negative. Raw 0xFFF6 stays 65526 before scaling.
                        fvalue = rawRxData;
                        if (fvalue == 0) fvalue = 0.0001f;
                        vowString.Data.FloatCurrent = fvalue * normalization;
                        // Logs the raw word in binary and then the value and factor, so the
                        // scaling can be checked from debug output.
                        System.Diagnostics.Debug.WriteLine("SystemController: COVparsing: FloatCurrent: rawRxData = " + Convert.ToString(rawRxData, 2));

                        System.Diagnostics.Debug.WriteLine("SystemController: COVparsing: FloatCurrent: fvalue = " + fvalue + " normalization = " + normalization);
                        vowBattery.COV_StringDataCounter = 1;
                    }
                    else if (reportOffset == FDM_DataDefintionClass.Strings_Configuration.RippleCurrent.FieldOffset)
                    {
                        normalization = SystemControllerClass.GetFloatNormalization(FDM_DataDefintionClass.Strings_Configuration.RippleCurrent.Resolution);
                        // Ripple current is unsigned and gets the same zero-to-0.0001 substitution
                        // as the other currents.
                        fvalue = Convert.ToSingle(rawRxData);
                        if (fvalue == 0) fvalue = 0.0001f;
                        // Written before the file append, so the model already has the new value
                        // if the log write then throws.
                        vowString.Data.RippleCurrent = fvalue * normalization;

                        // This appends one line to the log file for every ripple COV, while _lock
                        // is still held. A failure to open the file throws out of this handler and
                        // ends up in LookupNewCov's catch, which skips the handlers that come
                        // after it.
                        SaveRippleCurrentToFile(vowString.Data.Name, vowString.Data.RippleCurrent);
                        // Comes after the file append, so a logging failure skips this flag even
                        // though the model value has already changed.
                        vowBattery.COV_StringDataCounter = 1;
                    }
                }
            }

            // The logging-timer and state fields below are handled outside _lock, unlike the
            // measurements above.
            if (ReportID == FDM_DataDefintionClass.Strings_Configuration.m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.ReportID &&
                reportOffset == FDM_DataDefintionClass.Strings_Configuration.m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.FieldOffset)
            {
                // Logged before the lookup, so COVs for strings the model does not know still
                // appear in debug output.
                System.Diagnostics.Debug.WriteLine(string.Format("Received historicalDataTimeRemaingUntilLog COV mmx {0} value {1}", mmx, rawRxData));
                vowString = controller.VOW.FindBatteryStringByMMX(mmx);
                if (vowString == null) return;
                // Stored raw, with no unit conversion and no battery counter.
                vowString.LoggingConfigData.HistoricalDataTimeRemaingUntilLog = rawRxData;
            }
            else if (ReportID == FDM_DataDefintionClass.Strings_Configuration.m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.ReportID &&
                reportOffset == FDM_DataDefintionClass.Strings_Configuration.m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.FieldOffset)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("Received resistanceDataTimeRemaingUntilLog COV mmx {0} value {1}", mmx, rawRxData));
                vowString = controller.VOW.FindBatteryStringByMMX(mmx);
                if (vowString == null) return;
                // Same steps as the historical timer, for the resistance data timer.
                vowString.LoggingConfigData.ResistanceDataTimeRemaingUntilLog = rawRxData;
            }
            else if (ReportID == FDM_DataDefintionClass.Strings_Configuration.StateOfString__st_bstg_operatingMode.ReportID &&
                     reportOffset == FDM_DataDefintionClass.Strings_Configuration.StateOfString__st_bstg_operatingMode.FieldOffset)
            {
                vowString = controller.VOW.FindBatteryStringByMMX(mmx);
                // No MMX range check and no battery lookup here; a string found by MMX is enough.
                if (vowString == null) return;
                // Receiving a new operating-mode bitmap clears all the pending start/stop
                // bookkeeping, because the COV is taken as the hardware's confirmation. The entry
                // times are set to MaxValue to mean "not waiting".
                vowString.Data.StringOperatingMode.ValueBitMap = rawRxData;
                // Both transition flags are cleared together, so after any mode COV the string is
                // neither starting nor stopping a resistance test.
                vowString.Data.StringOperatingMode.IsInResistanceTestStoppingMode = false;
                vowString.Data.StringOperatingMode.IsInResistanceTestStartingMode = false;
                // Both read counters restart from zero on every operating-mode COV.
                vowString.Data.StringOperatingMode.ReadStringReportSuccessCount = 0;
                vowString.Data.StringOperatingMode.ReadStringReportTimeoutCount = 0;
                vowString.Data.StringOperatingMode.TimedOutWaitingForCOV = false;
                // These timers go back to MaxValue whatever mode the new bitmap shows.
                vowString.Data.StringOperatingMode.TimeEnteredResistanceTestStartingMode = DateTime.MaxValue;
                vowString.Data.StringOperatingMode.TimeEnteredResistanceTestStoppingMode = DateTime.MaxValue;
                // The running-mode start time is stamped when the COV arrives, not when the
                // hardware entered the mode.
                if (vowString.Data.StringOperatingMode.IsInResistanceTestRunningMode)
                {
                    // Whether the string is in running mode is read from the bitmap set just
                    // above, so this check sees the new mode.
                    vowString.Data.StringOperatingMode.TimeEnteredResistanceTestRunningMode = DateTime.Now;
                }

                // Each ID is logged as two-digit hex and then decimal. For example, report 26
                // prints as 1A/26.
                value = "Received StateOfString COV (ReportID:" +
                           string.Format("{0:X2}", ReportID) + "/" + ReportID + " reportOffset:" +
                           string.Format("{0:X2}", reportOffset) + "/" + reportOffset + ") rawRxData:" + rawRxData;
                System.Diagnostics.Debug.WriteLine(value);
                // Writes the whole operating-mode state to debug output after the update.
                vowString.Data.StringOperatingMode.DisplayStatusToDebug();
            }
            else if (ReportID == FDM_DataDefintionClass.Strings_Configuration.StateOfString__stringTimeToGo.ReportID &&
                     reportOffset == FDM_DataDefintionClass.Strings_Configuration.StateOfString__stringTimeToGo.FieldOffset)
            {
                // Time-to-go COVs are deliberately ignored here. That value is only read in
                // Read_StringEntity.
                return;
            }
            else if (ReportID == FDM_DataDefintionClass.Strings_Configuration.StateOfString__ampHoursRemainingOnString.ReportID &&
                     reportOffset == FDM_DataDefintionClass.Strings_Configuration.StateOfString__ampHoursRemainingOnString.FieldOffset)
            {
                vowString = controller.VOW.FindBatteryStringByMMX(mmx);
                if (vowString == null) return;
                // Stored raw, without scaling.
                vowString.Data.AmpHoursRemainingOnString = rawRxData;
                System.Diagnostics.Debug.WriteLine("Received AmpHoursRemainingOnString COV: " + rawRxData);
            }
            else if (ReportID == FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_discharge.ReportID &&
                     reportOffset == FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_discharge.FieldOffset)
            {
                // This branch and the normalize branches below need only the string, with no lock
                // and no battery flag.
                vowString = controller.VOW.FindBatteryStringByMMX(mmx);
                if (vowString == null) return;
                ushort[] read = new ushort[2];
                // The discharge time spans two registers, so it is reread from the cache instead
                // of being taken from the single COV word. The return code is not checked, and a
                // failed read leaves both words at zero.
                V_ErrorCodes ec = (V_ErrorCodes)controller.vDefaultClientInstance.readCache(read, ReportID, (byte)reportOffset, mmx, 2);
                MemoryStream ms = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(ms);
                // BinaryWriter writes each ushort in little-endian order, and on a little-endian
                // host BitConverter reads them back the same way. read[0] is the low word. For
                // example, read = {0x0010, 0x0002} gives 0x00020010 = 131088.
                bw.Write(read[0]);
                bw.Write(read[1]);
                bw.Flush();
                // Rewinds to the start so the read below gets back the four bytes just written.
                ms.Position = 0;
                byte[] buffer = new byte[4];
                // i holds the number of bytes read, which is 4 here; nothing checks it.
                Int32 i = ms.Read(buffer, 0, 4);
                // Gives the same result as read[0] | (read[1] << 16) on a little-endian host.
                vowString.Data.TimeDischarge = BitConverter.ToUInt32(buffer, 0);
                System.Diagnostics.Debug.WriteLine("Received TimeDischarge COV: " + vowString.Data.TimeDischarge);
            }
            else if (ReportID == FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_resistanceTestNormalize.ReportID &&
                     reportOffset == FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_resistanceTestNormalize.FieldOffset)
            {
                vowString = controller.VOW.FindBatteryStringByMMX(mmx);
                if (vowString == null) return;
                // Stored raw.
                vowString.Data.ResistanceTestNormalize = (ushort)rawRxData;
                System.Diagnostics.Debug.WriteLine("Received COV: ResistanceTestNormalize = " + rawRxData);
            }
            else if (ReportID == FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_dischargeNormalize.ReportID &&
                     reportOffset == FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_dischargeNormalize.FieldOffset)
            {
                vowString = controller.VOW.FindBatteryStringByMMX(mmx);
                if (vowString == null) return;
                // Stored raw, the same as the resistance-test normalize value.
                vowString.Data.DischargeNormalize = (ushort)rawRxData;
                System.Diagnostics.Debug.WriteLine("Received COV: DischargeNormalize = " + rawRxData);
            }
        }

        
        /// <summary>
        /// Appends one timestamped line for a string's ripple current. It opens, writes and closes
        /// the file on every call, so no handle stays open between COVs.
        /// </summary>
        private void SaveRippleCurrentToFile(string stringName, float rippleCurrentValue)
        {

            // The path is relative, so the file is created in the process's current working
            // directory. Passing true makes the writer append, so each call adds one line and the
            // file grows without limit.
            StreamWriter sw = new StreamWriter(rippleCurrentFileName, true);

            // Each line reads as "time , string name , value", using the local culture's
            // formatting. A null name throws at Trim.
            string toWrite = DateTime.Now.ToString() + " , " + stringName.Trim() + " , " + rippleCurrentValue.ToString();

            // One line per call; nothing is buffered across calls.
            sw.WriteLine(toWrite);
            // Close flushes the line to disk and releases the file before the method returns.
            sw.Close();
        }



        /// <summary>
        /// Rereads all string measurements and state fields from the cache using the same scaling
        /// as the COV path. The first failed read stops the rest and its error code is returned.
        /// Unlike the COV path, ambient raw 0 is scaled as a real reading, and only 0xEDED becomes
        /// NaN.
        /// </summary>
        public static V_ErrorCodes Read_StringEntity(vClient client, ushort MMX, StringBO vowString)
        {
            // Starts as Success; the status of each read replaces it.
            V_ErrorCodes vErrorCode = V_ErrorCodes.Success;
            float normalization = 0;
            float fvalue;

            try
            {
                ushort reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.ReportID;
                ushort offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.FieldOffset;
                ushort readlen = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.FieldWidth;

                // The buffer is fixed at two words so that both ambient sensors fit, even though
                // readlen comes from FieldWidth.
                ushort[] res = new ushort[2];
                // Reads FieldWidth words of ambient temperature into the two-slot buffer, starting
                // at the first sensor's offset.
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                // One factor, from AmbientTemperature's Resolution, scales both sensors.
                normalization = SystemControllerClass.GetFloatNormalization(FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.Resolution);
                fvalue = Convert.ToSingle(res[0]);
                // Raw 0 is scaled like any other reading here and gives 0, while the COV path
                // turns it into NaN.
                if (fvalue == 0xEDED)
                {
                    vowString.Data.AmbientTemp1_Hw = float.NaN;
                }
                else
                    vowString.Data.AmbientTemp1_Hw = fvalue * normalization;

                // The second sensor comes from res[1], the word right after the first one.
                fvalue = Convert.ToSingle(res[1]);
                if (fvalue == 0xEDED)
                {
                    vowString.Data.AmbientTemp2_Hw = float.NaN;
                }
                else
                    vowString.Data.AmbientTemp2_Hw = fvalue * normalization;






                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.OverallVoltage.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.OverallVoltage.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.OverallVoltage.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                normalization = SystemControllerClass.GetFloatNormalization(FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.OverallVoltage.Resolution);
                // Overall voltage is unsigned, with the same zero-to-0.0001 substitution as the
                // COV path.
                fvalue = Convert.ToSingle(res[0]);
                if (fvalue == 0) fvalue = 0.0001f;
                // No battery flag on this path.
                vowString.Data.OverVoltage = fvalue * normalization;







                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.StringCurrent.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.StringCurrent.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.StringCurrent.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                normalization = SystemControllerClass.GetFloatNormalization(FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.StringCurrent.Resolution);
                // Signed, as on the COV path, so raw 0xFFF6 becomes -10 before scaling.
                fvalue = Convert.ToSingle(((short)res[0]));
                if (fvalue == 0) fvalue = 0.0001f;
                vowString.Data.StringCurrent = fvalue * normalization;

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.FloatCurrent.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.FloatCurrent.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.FloatCurrent.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                normalization = SystemControllerClass.GetFloatNormalization(FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.FloatCurrent.Resolution);
                // Also unsigned on this path, so float current never comes out negative.
                fvalue = Convert.ToSingle(res[0]);
                if (fvalue == 0) fvalue = 0.0001f;
                vowString.Data.FloatCurrent = fvalue * normalization;





                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.RippleCurrent.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.RippleCurrent.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.RippleCurrent.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                normalization = SystemControllerClass.GetFloatNormalization(FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.RippleCurrent.Resolution);
                fvalue = Convert.ToSingle(res[0]);
                if (fvalue == 0) fvalue = 0.0001f;
                // No log line is written here; only ripple COVs append to the file.
                vowString.Data.RippleCurrent = fvalue * normalization;





                // the hour / minutes / seconds left until next logging needs to be read just once
                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.ReportID;
                offset = FDM_DataDefintionClass.Strings_Configuration.m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.FieldOffset;
                readlen = FDM_DataDefintionClass.Strings_Configuration.m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                // Stored raw, the same as the COV branch.
                vowString.LoggingConfigData.HistoricalDataTimeRemaingUntilLog = res[0];

                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.ReportID;
                offset = FDM_DataDefintionClass.Strings_Configuration.m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.FieldOffset;
                readlen = FDM_DataDefintionClass.Strings_Configuration.m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                vowString.LoggingConfigData.ResistanceDataTimeRemaingUntilLog = res[0];





                reportid = FDM_DataDefintionClass.Strings_Configuration.StateOfString__st_bstg_operatingMode.ReportID;
                offset = FDM_DataDefintionClass.Strings_Configuration.StateOfString__st_bstg_operatingMode.FieldOffset;
                readlen = FDM_DataDefintionClass.Strings_Configuration.StateOfString__st_bstg_operatingMode.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));
                // Only the bitmap is set. The transition flags, counters and timers that the COV
                // branch resets stay as they were.
                vowString.Data.StringOperatingMode.ValueBitMap = res[0];





                reportid = FDM_DataDefintionClass.Strings_Configuration.StateOfString__stringTimeToGo.ReportID;
                offset = FDM_DataDefintionClass.Strings_Configuration.StateOfString__stringTimeToGo.FieldOffset;
                readlen = FDM_DataDefintionClass.Strings_Configuration.StateOfString__stringTimeToGo.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));
                // The only place time-to-go is refreshed, since the COV path ignores it. One word
                // is widened to uint.
                vowString.Data.StringTimeToGo = (uint)res[0];






                reportid = FDM_DataDefintionClass.Strings_Configuration.StateOfString__ampHoursRemainingOnString.ReportID;
                offset = FDM_DataDefintionClass.Strings_Configuration.StateOfString__ampHoursRemainingOnString.FieldOffset;
                readlen = FDM_DataDefintionClass.Strings_Configuration.StateOfString__ampHoursRemainingOnString.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));
                vowString.Data.AmpHoursRemainingOnString = res[0];






                reportid = FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_discharge.ReportID;
                offset = FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_discharge.FieldOffset;
                readlen = FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_discharge.FieldWidth;

                // Two words are needed for the 32-bit discharge time, combined as low word first.
                res = new ushort[2];
                // readlen from FieldWidth decides how many words arrive, while the buffer always
                // has two slots so that both halves can be combined.
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                MemoryStream ms = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(ms);

                bw.Write(res[0]);
                bw.Write(res[1]);
                bw.Flush();
                ms.Position = 0;
                byte[] buffer = new byte[4];

                Int32 i = ms.Read(buffer, 0, 4);

                // Built from two words, low word first, the same as on the COV path.
                vowString.Data.TimeDischarge = BitConverter.ToUInt32(buffer, 0);






                reportid = FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_resistanceTestNormalize.ReportID;
                offset = FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_resistanceTestNormalize.FieldOffset;
                readlen = FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_resistanceTestNormalize.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));
                // Stored raw.
                vowString.Data.ResistanceTestNormalize = (ushort)res[0];







                reportid = FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_dischargeNormalize.ReportID;
                offset = FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_dischargeNormalize.FieldOffset;
                readlen = FDM_DataDefintionClass.Strings_Configuration.StateOfString__tm_dischargeNormalize.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));
                // The last read. If execution reaches the end of the try, vErrorCode is Success.
                vowString.Data.DischargeNormalize = (ushort)res[0];


            }
            catch (Exception ex)
            {
                // Traced and swallowed; values read before the failure stay in the model.
                Trace.WriteLine(ex.ToString());
            }

            // The status of the first failed read, or Success when every read passed.
            return vErrorCode;
        }

        /// <summary>
        /// Reacts to a string's resistance-test contact state. NotUsed ends a test and NO or NC
        /// report one in progress. Every matching COV, including one with any other state, waits
        /// 500 ms and then flags the battery.
        /// </summary>
        public void ProcessCOV_ResistanceTestControl(SystemControllerClass controller, ushort ReportID, ushort reportOffset, ushort mmx, ushort rawRxData)
        {
            StringBO vowString;
            BatteryBO vowBattery;
            EnumStringResistanceTestContact newState;

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.ResistanceTestControl.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.Strings_Configuration.ResistanceTestControl.FieldOffset)
                {
                    vowString = controller.VOW.FindBatteryStringByMMX(mmx);
                    // Missing strings and strings with no parent battery return before any event
                    // fires or any wait happens.
                    if (vowString == null) return;
                    vowBattery = vowString.BatteryBOParent;
                    if (vowBattery == null) return;
                    // Cast without checking, so a value outside the enum skips both event blocks
                    // and only waits and flags.
                    newState = (EnumStringResistanceTestContact)rawRxData;

                    // NotUsed means the test has finished. The UI status is set back to
                    // Not_Initiated and listeners are told the test is Complete. NO or NC means a
                    // test is in progress.
                    if (newState == EnumStringResistanceTestContact.NotUsed)
                    {
                        // The UI status is reset before the Complete event fires, so handlers
                        // already see Not_Initiated for this MMX.
                        App.Instance.RTest.SetUIStatus(mmx, RTestProgress.EnumRTestStatus.Not_Initiated);
                        RTestProgress.RTestStatusChangedArgs theArgs = new RTestProgress.RTestStatusChangedArgs();
                        theArgs.StringMMX = mmx;
                        theArgs.NewStatus = RTestProgress.EnumRTestStatus.Complete;
                        // this is passed as the sender, so event handlers receive the CovParsing
                        // instance.
                        App.Instance.RTest.FireOnRTestStatusChanged(this, theArgs);
                    }
                    // A separate if, but its states differ from NotUsed, so at most one of the two
                    // event blocks runs.
                    if (newState == EnumStringResistanceTestContact.NO ||
                        newState == EnumStringResistanceTestContact.NC)
                    {
                        RTestProgress.RTestStatusChangedArgs theArgs = new RTestProgress.RTestStatusChangedArgs();
                        theArgs.StringMMX = mmx;
                        // In-progress events carry no UI status change; only completion resets it.
                        theArgs.NewStatus = RTestProgress.EnumRTestStatus.InProgress;
                        App.Instance.RTest.FireOnRTestStatusChanged(this, theArgs);
                    }
                    // This blocks the COV-processing thread for 500 ms on every resistance-control
                    // COV, which delays all the handlers that follow it in LookupNewCov.
                    System.Threading.Thread.Sleep(500); // delay by 500 ms so the update has a little time to run

                    // vowBattery was already checked above, so this check always passes.
                    if (vowBattery != null) vowBattery.COV_StringDataCounter = 1;
                }
            }
        }

        /// <summary>
        /// Writes cell diagnostic values for the cell at this MMX and flags its battery through
        /// COV_CellDataCounter. Resistances and test current are stored raw; inter-cell voltage is
        /// scaled.
        /// </summary>
        public void ProcessCOV_CellDiagDataEntities(SystemControllerClass controller, ushort ReportID, ushort reportOffset, ushort mmx, ushort rawRxData)
        {
            float normalization = 0;
            float fvalue = 0;
            CellBO vowCell;
            BatteryBO vowBattery;

            // The report ID is that of the internal resistance field, and all three offsets below
            // are matched under it.
            if (ReportID == FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InternalResistance.ReportID)
            {
                // Internal resistance is bounds-checked against the cell limit. The inter-cell
                // voltage branch below does no such check and relies only on FindCell.
                if (mmx > Constants.MaxCellsInSystem - 1) return;
                lock (_lock)
                {
                    vowBattery = null;
                    vowCell = null;

                    vowCell = controller.VOW.FindCell(mmx);
                    if (vowCell == null) return;

                    // The battery is found by the cell's BatteryMMX and not through a parent
                    // reference, so a cell whose BatteryMMX names no battery is skipped.
                    vowBattery = controller.VOW.FindBatteryByMMX(vowCell.Data.BatteryMMX);
                    if (vowBattery == null) return;



                    // These offset checks are independent ifs rather than else-if, so more than
                    // one branch would run if two fields shared an offset.
                    if (reportOffset == FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InternalResistance.FieldOffset)
                    {
                        // Stored raw, with no scaling and no zero substitution.
                        vowCell.Data.DiagInternalResistance = rawRxData;
                        vowBattery.COV_CellDataCounter = 1;
                    }
                    if (reportOffset == FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellResistance.FieldOffset)
                    {
                        // Stored raw under the same report as internal resistance.
                        vowCell.Data.DiagIntercellResistance = rawRxData;
                        vowBattery.COV_CellDataCounter = 1;
                    }
                    if (reportOffset == FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InternalTestCurrent.FieldOffset)
                    {
                        // Stored raw, the same as the two resistances.
                        vowCell.Data.DiagInternalTestCurrent = rawRxData;
                        vowBattery.COV_CellDataCounter = 1;
                    }

                }        
            }

            // This is a separate if rather than else-if, so it also runs when both diagnostics
            // fields share the same report ID.
            if (ReportID == FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellVoltage.ReportID)
            {
                // Takes the lock again for this block, after any release by the block above.
                lock (_lock)
                {
                    vowBattery = null;
                    vowCell = null;

                    vowCell = controller.VOW.FindCell(mmx);
                    if (vowCell == null) return;

                    vowBattery = controller.VOW.FindBatteryByMMX(vowCell.Data.BatteryMMX);
                    if (vowBattery == null) return;

                    if (reportOffset == FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellVoltage.FieldOffset)
                    {
                        // Inter-cell voltage is the only scaled diagnostic.
                        normalization = SystemControllerClass.GetFloatNormalization(FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellVoltage.Resolution);
                        fvalue = Convert.ToSingle(rawRxData);
                        // For example, with a factor of 0.001, raw 0 is stored as 0.0000001 and
                        // not 0.
                        if (fvalue == 0) fvalue = 0.0001f;
                        vowCell.Data.DiagIntercellVoltage = fvalue * normalization;
                        // Every diagnostic branch flags the battery, the scaled one included.
                        vowBattery.COV_CellDataCounter = 1;
                    }
                }
            }
            

        }

        /// <summary>
        /// Reads the four cell diagnostics from the cache. Resistances and test current are stored
        /// raw, while inter-cell voltage is scaled, with the same zero-to-0.0001 substitution the
        /// COV path uses.
        /// </summary>
        public static V_ErrorCodes Read_CellDiag(vClient client, ushort MMX, CellBO vowCell)
        {
            // Starts as Success; each of the four reads replaces it.
            V_ErrorCodes vErrorCode = V_ErrorCodes.Success;
            float normalization = 0;
            float fvalue = 0;

            try
            {
                ushort reportid = FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InternalResistance.ReportID;
                ushort offset = FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InternalResistance.FieldOffset;
                // Fixed at one word, not taken from FieldWidth.
                ushort readlen = 1;

                ushort[] res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                // Stored raw. The debug line below echoes the stored value with the MMX.
                vowCell.Data.DiagInternalResistance = res[0];

                string value = "MMX:"+MMX+" - CovParsing: Read_CellDiag:DiagInternalResistance: vowCell.Data.DiagInternalResistance = " +
                    vowCell.Data.DiagInternalResistance;
                System.Diagnostics.Debug.WriteLine(value);


                reportid = FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellResistance.ReportID;
                offset = FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellResistance.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                // Stored raw.
                vowCell.Data.DiagIntercellResistance = res[0];




                reportid = FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InternalTestCurrent.ReportID;
                offset = FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InternalTestCurrent.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));
                // Stored raw.
                vowCell.Data.DiagInternalTestCurrent = res[0];



                
                reportid = FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellVoltage.ReportID;
                offset = FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellVoltage.FieldOffset;
                readlen = 1;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                normalization = SystemControllerClass.GetFloatNormalization(FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellVoltage.Resolution);
                fvalue = Convert.ToSingle(res[0]);
                if (fvalue == 0) fvalue = 0.0001f;
                // Same scaling and zero rule as the COV path, with no battery flag.
                vowCell.Data.DiagIntercellVoltage = fvalue * normalization;

            }
            catch (Exception ex)
            {
                // Traced and swallowed; diagnostics read before the failure keep their new values.
                Trace.WriteLine(ex.ToString());
            }

            // The status of the first failed read, or Success after all four passed.
            return vErrorCode;
        }

        /// <summary>
        /// Private, and called only from LookupNewCov in this class. It records the Linker's
        /// file-write percentage on the default hardware object.
        /// </summary>
        private void ProcessCOV_FileUploadProgress(SystemControllerClass controller, ushort ReportID, ushort reportOffset, ushort rawRxData)
        {
            if (ReportID == FDM_DataDefintionClass.Linker_ConfigAndSetup.m_DeviceStatusAndControl__val_dsc_pct_fileWriteProgress.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.m_DeviceStatusAndControl__val_dsc_pct_fileWriteProgress.FieldOffset)
                {
                    ushort progress = rawRxData;

                    // Logged before the range check, so rejected values also appear in debug
                    // output.
                    System.Diagnostics.Debug.WriteLine("CovParsing: FileUploadProgressCOV received: Progress=" + progress);

                    // progress is unsigned, so only values above 100 are rejected. Those are
                    // logged to both the debug output and the console, and the stored value is
                    // left unchanged.
                    if (progress < 0 || progress > 100)
                    {
                        string err = "ERROR! ProcessCOV_FileUploadProgress: Bad Percent:" + progress + "  Ignoring...";
                        System.Diagnostics.Debug.WriteLine(err);
                        Console.WriteLine(err);
                        // This return ends only this handler; LookupNewCov goes on to the next
                        // one.
                        return;
                    }

                    // The range is checked before the hardware lookup, so a bad value is reported
                    // even when no default hardware exists.
                    HardwareBO vowHardware = controller.VOW.FindDefaultHardware();
                    if (null == vowHardware) return;
                    // Stored with no flag for completion. Unlike firmware progress, 100 does not
                    // clear anything.
                    vowHardware.Data.FileUploadProgress = progress;
                }
            }
        }

        /// <summary>
        /// Each record-count COV queues a new download job for its file type, with the count taken
        /// from the raw word. A count of 0 is still queued. Only the two string-data cases take the
        /// engine's ThreadLock before enqueueing; the rest add to the queue without it.
        /// </summary>
        public void ProcessCOV_FileDownloads(ushort ReportID, ushort reportOffset, ushort mmx, ushort rawRxData)
        {
            // Each matching branch below assigns this and then queues it, so no job object is ever
            // shared between file types.
            downloadInfoClass thedownloadclass;

            // strings History / Resistance
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_StringDataHistoryFileTransfer_StringDataRecordCount.ReportID)
            {
                // Nested report and offset checks. Each file type has its own pair, and the
                // branches are separate ifs.
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_StringDataHistoryFileTransfer_StringDataRecordCount.FieldOffset)
                {

                    lock (SystemControllerClass.Instance.DownloadEngine.ThreadLock)
                    {
                        // Each COV creates a new job, so repeated COVs for the same file type
                        // queue several jobs and do not update an existing one.
                        thedownloadclass = new downloadInfoClass(EnumFileToDownload.StringHistory);
                        // Every job starts as COV_Arrived. Moving it on is up to whatever drains
                        // CovResponseQueue.
                        thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                        // The count is the raw word, so one COV can announce at most 65535
                        // records.
                        thedownloadclass.NumRecords = rawRxData;
                        SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                    }
                }
            }
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_ResistanceDataHistoryFileTransfer_ResistanceDataRecordCount.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_ResistanceDataHistoryFileTransfer_ResistanceDataRecordCount.FieldOffset)
                {
                    lock (SystemControllerClass.Instance.DownloadEngine.ThreadLock)
                    {
                    // Same job setup as the string history case, for resistance history.
                    thedownloadclass = new downloadInfoClass(EnumFileToDownload.ResistanceHistory);
                    thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                    thedownloadclass.NumRecords = rawRxData;
                    SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                    }
                }
            }

            // discharge
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_DischargeSummaryFileTransfer_DischargeSummaryRecordCount.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_DischargeSummaryFileTransfer_DischargeSummaryRecordCount.FieldOffset)
                {
                    // Discharge summary jobs are built and queued without ThreadLock.
                    thedownloadclass = new downloadInfoClass(EnumFileToDownload.DischargeSummaryFileTransfer);
                    thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                    thedownloadclass.NumRecords = rawRxData;
                    SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                }
            }
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_DischargeHistoryFileTransfer_DischargeHistoryRecordCount.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_DischargeHistoryFileTransfer_DischargeHistoryRecordCount.FieldOffset)
                {
                    // Same steps as the discharge summary, for discharge history.
                    thedownloadclass = new downloadInfoClass(EnumFileToDownload.DischargeHistoryFileTransfer);
                    thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                    thedownloadclass.NumRecords = rawRxData;
                    SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                }
            }

            // event history
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_EventHistoryFileTransfer_EventHistoryRecordCount.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_EventHistoryFileTransfer_EventHistoryRecordCount.FieldOffset)
                {
                    // Event history jobs are queued the same way, without the lock.
                    thedownloadclass = new downloadInfoClass(EnumFileToDownload.EventHistoryFileTransfer);
                    thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                    thedownloadclass.NumRecords = rawRxData;
                    SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                }
            }

            // trends
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_StringTrendFileTransfer_StringTrendRecordCount.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_StringTrendFileTransfer_StringTrendRecordCount.FieldOffset)
                {
                    // Both trend file types follow the same pattern without the lock.
                    thedownloadclass = new downloadInfoClass(EnumFileToDownload.StringTrendFileTransfer);
                    thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                    thedownloadclass.NumRecords = rawRxData;
                    SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                }
            }

            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_CellTrendFileTransfer_CellTrendRecordCount.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_CellTrendFileTransfer_CellTrendRecordCount.FieldOffset)
                {
                    thedownloadclass = new downloadInfoClass(EnumFileToDownload.CellTrendFileTransfer);
                    thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                    thedownloadclass.NumRecords = rawRxData;
                    SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                }
            }

            // system log
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_SystemLogFileTransfer_SystemLogRecordCount.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_SystemLogFileTransfer_SystemLogRecordCount.FieldOffset)
                {
                    // System log jobs take the count straight from the raw word like the others.
                    thedownloadclass = new downloadInfoClass(EnumFileToDownload.SystemLogFileTransfer);
                    thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                    thedownloadclass.NumRecords = rawRxData;
                    SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                }
            }

            // startup
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_StartupSummaryFileTransfer_StartupSummaryRecordCount.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_StartupSummaryFileTransfer_StartupSummaryRecordCount.FieldOffset)
                {
                    // Startup summary jobs are queued the same way.
                    thedownloadclass = new downloadInfoClass(EnumFileToDownload.StartupSummaryFileTransfer);
                    thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                    thedownloadclass.NumRecords = rawRxData;
                    SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                }
            }

            // strings memo
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_StringMemoFileTransfer_StringMemoRecordCount.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_StringMemoFileTransfer_StringMemoRecordCount.FieldOffset)
                {
                    // Both memo file types follow the same pattern.
                    thedownloadclass = new downloadInfoClass(EnumFileToDownload.StringMemoFileTransfer);
                    thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                    thedownloadclass.NumRecords = rawRxData;
                    SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                }
            }

            // cell memo
            if (ReportID == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_CellMemoFileTransfer_CellMemoRecordCount.ReportID)
            {
                if (reportOffset == FDM_ReportsClasses.FDM_DataDefintionClass.FileTransferFilters.COV_CellMemoFileTransfer_CellMemoRecordCount.FieldOffset)
                {
                    thedownloadclass = new downloadInfoClass(EnumFileToDownload.CellMemoFileTransfer);
                    thedownloadclass.FileDownloadStatus = EnumFileDownloadStatus.COV_Arrived;
                    thedownloadclass.NumRecords = rawRxData;
                    SystemControllerClass.Instance.DownloadEngine.CovResponseQueue.AddToTail(thedownloadclass);
                }
            }


            // If a regular read fails with an erroneous file transfer error code, the SAM/BAM
            // fires a COV with ReportID = 999, reportOffset = 999 and rawRxData = 0; it is ignored.
            if (ReportID == 999)
            {
                if (reportOffset == 999)
                {
                    // This return only ends the method early. It is the last check, so it has the
                    // same effect as falling through.
                    if (rawRxData == 0) return;
                }
            }
        }



        /// <summary>
        /// Scales and stores cell measurements for the cell at this MMX. The offset branches form
        /// one else-if chain, so a COV updates at most one cell field.
        /// </summary>
        public void ProcessCOV_CellEntities(SystemControllerClass controller, ushort ReportID, ushort reportOffset, ushort mmx, ushort rawRxData)
        {
            float normalization = 0;
            float fvalue = 0;
            CellBO vowCell;
            BatteryBO vowBattery;

            // Measurement COVs are only accepted for MMX values below MaxCellsInSystem, and only
            // for cells that have a parent battery in the model. Each accepted update sets
            // COV_CellDataCounter to 1 so that the battery is marked as changed.
            if (ReportID == FDM_DataDefintionClass.CELL.StringID.ReportID)
            {
                // Uses the cell limit before the lock, the same as the cell alarm handler.
                if (mmx > Constants.MaxCellsInSystem - 1) return;
                lock (_lock)
                {
                    vowCell = controller.VOW.FindCell(mmx);
                    if (vowCell == null) return;

                    // The battery is found by the cell's BatteryMMX, the same as in the diagnostic
                    // handler.
                    vowBattery = controller.VOW.FindBatteryByMMX(vowCell.Data.BatteryMMX);
                    if (vowBattery == null) return;

                    #region Analyze data
                    // A COV for the StringID offset changes nothing in the model. The connection
                    // test under it has an empty body.
                    if (reportOffset == FDM_DataDefintionClass.CELL.StringID.FieldOffset)
                    {
                        if (SystemControllerClass.Instance.vDefaultClientInstance != null)
                        {
                            if (SystemControllerClass.Instance.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
                            {
                            }
                        }
                    }
                    else if (reportOffset == FDM_DataDefintionClass.CELL.CellVoltage.FieldOffset)
                    {
                        // normalization comes from the CellVoltage field's Resolution.
                        normalization = SystemControllerClass.GetFloatNormalization(FDM_DataDefintionClass.CELL.CellVoltage.Resolution);
                        // Cell voltage is signed. With a normalization of 0.001, raw 0xFF38 (short
                        // -200) becomes -0.2 V.
                        fvalue = Convert.ToSingle((short)rawRxData);
                        // Zero becomes 0.0001 before scaling, so the stored voltage is never
                        // exactly 0.
                        if (fvalue == 0) fvalue = 0.0001f;
                        vowCell.Data.Voltage = fvalue * normalization;
                        // Voltage and every branch below it flag the battery through
                        // COV_CellDataCounter.
                        vowBattery.COV_CellDataCounter = 1;

                    }
                    else if (reportOffset == FDM_DataDefintionClass.CELL.CellTemperature.FieldOffset)
                    {
                        // Temperature is unsigned: the raw word goes straight to float without a
                        // short cast.
                        normalization = SystemControllerClass.GetFloatNormalization(FDM_DataDefintionClass.CELL.CellTemperature.Resolution);
                        fvalue = Convert.ToSingle(rawRxData);
                        // A raw temperature of zero means "no sensor reading". It becomes NaN, and
                        // NaN multiplied by the normalization stays NaN, so the cell shows no
                        // temperature instead of 0.
                        if (fvalue == 0)
                            fvalue = float.NaN;
                        vowCell.Data.Temperature_Hw = fvalue * normalization;
                        vowBattery.COV_CellDataCounter = 1;
                    }
                    else if (reportOffset == FDM_DataDefintionClass.CELL.DischargeTime.FieldOffset)
                    {
                        // Stored raw, without scaling.
                        vowCell.Data.DischargeTime = rawRxData;
                        vowBattery.COV_CellDataCounter = 1;
                        
                    }
                    else if (reportOffset == FDM_DataDefintionClass.CELL.CellTimeToGo.FieldOffset)
                    {
                        // Stored raw into DischargeTimeToGo.
                        vowCell.Data.DischargeTimeToGo = rawRxData;
                        vowBattery.COV_CellDataCounter = 1;
                        
                    }
                    else if (reportOffset == FDM_DataDefintionClass.CELL.AmpHoursRemaining.FieldOffset)
                    {
                        // Stored raw into DischargeAmpHrsToGo.
                        vowCell.Data.DischargeAmpHrsToGo = rawRxData;
                        vowBattery.COV_CellDataCounter = 1;
                    }

                    #endregion

                }
            }
        }

        /// <summary>
        /// Cache counterpart of ProcessCOV_CellEntities, with the same signed voltage and
        /// zero-temperature handling. It does not bump COV_CellDataCounter, and the first failed
        /// read stops the reads after it.
        /// </summary>
        public static V_ErrorCodes Read_CellEntity(vClient client, ushort MMX, CellBO vowCell)
        {
            // Starts as Success; each of the five reads replaces it.
            V_ErrorCodes vErrorCode = V_ErrorCodes.Success;
            float normalization = 0;
            float fvalue = 0;

            try
            {
                ushort reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellVoltage.ReportID;
                ushort offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellVoltage.FieldOffset;
                // Width comes from FieldWidth here, while the cell diagnostic reads fix it at 1.
                ushort readlen = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellVoltage.FieldWidth;

                ushort[] res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                normalization = SystemControllerClass.GetFloatNormalization(FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellVoltage.Resolution);
                // Signed, as on the COV path. For example, raw 0xFF38 becomes -200 before scaling.
                fvalue = Convert.ToSingle((short)res[0]);
                if (fvalue == 0) fvalue = 0.0001f;
                // Zero becomes 0.0001 before scaling, the same as on the COV path.
                vowCell.Data.Voltage = fvalue * normalization;




                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellTemperature.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellTemperature.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellTemperature.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                normalization = SystemControllerClass.GetFloatNormalization(FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellTemperature.Resolution);
                fvalue = Convert.ToSingle(res[0]);
                if (fvalue == 0)
                    fvalue = float.NaN;
                // A zero reading is stored as NaN, with no battery flag on this path.
                vowCell.Data.Temperature_Hw = fvalue * normalization;




                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.DischargeTime.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.DischargeTime.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.DischargeTime.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                // Stored raw.
                vowCell.Data.DischargeTime = res[0];




                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellTimeToGo.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellTimeToGo.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellTimeToGo.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                // Stored raw.
                vowCell.Data.DischargeTimeToGo = res[0];



                
                reportid = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.AmpHoursRemaining.ReportID;
                offset = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.AmpHoursRemaining.FieldOffset;
                readlen = FDM_ReportsClasses.FDM_DataDefintionClass.CELL.AmpHoursRemaining.FieldWidth;

                res = new ushort[readlen];
                vErrorCode = (V_ErrorCodes)client.readCache(res, reportid, (byte)offset, MMX, readlen);
                if (vErrorCode != V_ErrorCodes.Success) throw new Exception(string.Format("readCache failed status={0}  report id={1} offset={2}  MMX={3}", vErrorCode, reportid, offset, MMX));

                // The last read. If execution reaches the end of the try, vErrorCode is Success.
                vowCell.Data.DischargeAmpHrsToGo = res[0];

            }
            catch (Exception ex)
            {
                // Traced and swallowed; fields read before the failure keep their new values.
                Trace.WriteLine(ex.ToString());
            }

            // The status of the first failed read, or Success when all five passed.
            return vErrorCode;
        }
        #endregion

    }
}

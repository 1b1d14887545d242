/*
 * Reads and writes the configuration, state and logging settings of one battery string, addressed
 * by its MMX index, through a vClient that exposes fields by report ID, field offset and width.
 * Each static method takes a field's location from a descriptor object and reads it into a ushort
 * buffer with readCache or ReadString. It then converts the raw words into a StringData or
 * StringLoggingConfigData. The write methods fill a buffer, send it with writeServer at
 * POWER_ADMIN level and then call updateCache for the report. StringExists scans the MMX indices
 * to map a battery ID and string ID pair to an index, the same kind of MMX value the other methods
 * take as their argument.
 */
using System;
using System.Diagnostics;
using System.IO;

using DLHelper;

using NordeTra;
using NordeTra.FdmHelpers;

using PelnoRen;

using BLayer.VOW.Entities;
using BLayer.Misc;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        #region Strings configuration

        public partial class Strings_Configuration
        {
            /// <summary>
            /// Writes one operating-mode attribute into the string's Attributes field and, if
            /// updCache is set, refreshes the cache for that report. The buffer has the field's
            /// full width, but only word 0 carries attr, so any further words are sent as zero. The
            /// returned code is the writeServer result: the refresh's own return value is not kept,
            /// and the refresh runs even when the write failed. Any exception is logged to file and
            /// console and becomes V_LAST_ERROR, including one from a zero-width field making
            /// v_WriteData[0] out of range.
            /// </summary>
            public static V_ErrorCodes Write_StringConfigurationAttributes(vClient client, ushort MMX, Enum_BatteryStringOperatingModeAttributes attr, bool updCache)
            {
                V_ErrorCodes err = V_ErrorCodes.V_TIMEOUT_ERR;
                try
                {
                    ushort n_BatteryStringReportID = Attributes.ReportID;
                    ushort n_BatteryStringReportFieldOffset = Attributes.FieldOffset;
                    ushort n_BatteryStringReportFieldWidth = Attributes.FieldWidth;
                    // The array takes its length from the descriptor's FieldWidth, so the whole
                    // field is written in one call.
                    ushort[] v_WriteData = new ushort[n_BatteryStringReportFieldWidth];
                    v_WriteData[0] = (ushort)attr;

                    // writeServer takes offset and width as bytes, so both descriptor values must
                    // fit in 0..255, or the cast keeps only their low 8 bits.
                    err = client.writeServer(n_BatteryStringReportID, (byte)n_BatteryStringReportFieldOffset, v_WriteData, (byte)n_BatteryStringReportFieldWidth, MMX, EnumSecLevel.POWER_ADMIN);
                    bool bSuccess = (err == V_ErrorCodes.V_NO_ERROR);

                    // The refresh reuses the same report ID and passes this MMX for both trailing
                    // arguments. It is not skipped when the write failed.
                    if (updCache)
                    {
                        //-- Update the MMX's MAXIMO cache
                        //-- Update the caches for this battery string MMX
                        n_BatteryStringReportID = Attributes.ReportID;
                        client.updateCache(n_BatteryStringReportID, EnumSecLevel.POWER_ADMIN, MMX, (ushort)MMX);
                        bSuccess = (err == V_ErrorCodes.V_NO_ERROR);
                    }
                }
                catch (Exception e)
                {
                    // The message carries the exception text and stack trace, so the log shows
                    // where the write or refresh threw.
                    String msg = String.Format("Write_StringConfiguration Exception {0}\n{1}"
                        , e.Message
                        , e.StackTrace);
                    client.LogToFile(msg);
                    Console.WriteLine(msg);
                    // An exception replaces whatever code the write had returned, so callers see
                    // V_LAST_ERROR instead of the timeout default.
                    err = V_ErrorCodes.V_LAST_ERROR;
                }
                return err;
            }
            /// <summary>
            /// Fills info with the string's configuration and state, creating info when it is null.
            /// The three text fields (name, cell model number and cell manufacturer) are read with
            /// ReadString. On error each one ends the method, but only after its own field has been
            /// assigned. All later numeric fields come from readCache without checking their
            /// result. The returned code is therefore that of the last read, DischargeNormalize,
            /// and an earlier failed read still has its buffer word copied into info.
            /// </summary>
            public static V_ErrorCodes Read_StringConfiguration(vClient client, ushort MMX, ref StringData info)
            {
                // err starts as V_TIMEOUT_ERR and is passed by ref to the first ReadString, so
                // that call starts from a failure code rather than from V_NO_ERROR.
                V_ErrorCodes err = V_ErrorCodes.V_TIMEOUT_ERR;
                // Because info is passed by ref, a null argument is replaced and the caller
                // receives the new object.
                if (info == null)
                {
                    info = new StringData();
                }

                ushort n_ReportID;
                ushort n_ReportFieldOffset;
                ushort n_ReportFieldWidth;
                ushort[] mem;

                String str = String.Empty;

                n_ReportID = m_ConfigurationOfString__str_bstg_stringName.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__str_bstg_stringName.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__str_bstg_stringName.FieldWidth;
                // ReadString returns the field as text. Text equal to exactly "0" is stored as an
                // empty string, and any other text is stored unchanged.
                str = client.ReadString(n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth, ref err);
                if (str.CompareTo("0") == 0)
                    info.Name = "";
                else
                    info.Name = str;
                // The name is assigned before this check, so on failure info.Name still holds
                // whatever ReadString returned.
                if (err != V_ErrorCodes.V_NO_ERROR)
                    return err;

                n_ReportID = m_ConfigurationOfString__val_bstg_tm_installationDate.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__val_bstg_tm_installationDate.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__val_bstg_tm_installationDate.FieldWidth;
                mem = new ushort[2];
                // The descriptor's width is overwritten with 2 so that the read length matches the
                // two-word buffer just allocated. The same override to 1 or 2 words repeats for
                // each field below.
                n_ReportFieldWidth = 2;
                // This result is not checked. The next ReadString receives err by ref and can
                // overwrite it.
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                // Both words zero is treated as no stored date, and the current local time is
                // stored instead. Any other pair goes to ConvertFromUnixDateTime in the order
                // mem[0], mem[1].
                if (mem[0] == 0 && mem[1] == 0)
                {
                    info.InstallationDate = DateTime.Now;
                }
                else
                {
                    info.InstallationDate = vUnixDateTime.ConvertFromUnixDateTime(mem[0], mem[1]);
                }


                n_ReportID = m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber.FieldWidth;
                // Same "0"-to-empty rule as the name, again followed by an early return on error.
                str = client.ReadString(n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth, ref err);
                if (str.CompareTo("0") == 0)
                    info.CellModelNumber = "";
                else
                    info.CellModelNumber = str;
                if (err != V_ErrorCodes.V_NO_ERROR)
                    return err;

                n_ReportID = m_ConfigurationOfString__str_bstg_cellMonoblocManufacture.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__str_bstg_cellMonoblocManufacture.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__str_bstg_cellMonoblocManufacture.FieldWidth;
                // Same pattern for the manufacturer. This is the last read whose error stops the
                // method.
                str = client.ReadString(n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth, ref err);
                if (str.CompareTo("0") == 0)
                    info.CellManufacturer = "";
                else
                    info.CellManufacturer = str;
                if (err != V_ErrorCodes.V_NO_ERROR)
                    return err;

                n_ReportID = m_ConfigurationOfString__val_bstg_cellMonoblocRating.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__val_bstg_cellMonoblocRating.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__val_bstg_cellMonoblocRating.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                // From here on each readCache result overwrites err without a check, so only the
                // final read's code reaches the caller.
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                info.CellRating = mem[0];

                n_ReportID = m_ConfigurationOfString__val_bstg_cellMonoblocVoltage.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__val_bstg_cellMonoblocVoltage.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__val_bstg_cellMonoblocVoltage.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                info.CellMonoBlockVoltage = mem[0];

                n_ReportID = m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                info.CellMonoBlockbaseLineResistance = mem[0];


                n_ReportID = m_ConfigurationOfString__val_bstg_totalMeasurementPoints.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__val_bstg_totalMeasurementPoints.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__val_bstg_totalMeasurementPoints.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                info.TotalMeasurementPoints = mem[0];
                // Debug output only, so the measurement point count of each MMX can be traced
                // while debugging.
                Debug.WriteLine("Read_StringConfiguration: MMX:" + MMX + " TotalMeasurementPoints:" + mem[0]);

                n_ReportID = m_ConfigurationOfString__OptionalParametersEnable.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__OptionalParametersEnable.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__OptionalParametersEnable.FieldWidth;
                // The width is forced to 2 before the buffer is sized, because this block is read
                // as two words: the monitoring enable bits and the ambient probe count.
                n_ReportFieldWidth = 2;
                mem = new ushort[n_ReportFieldWidth];
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                vHelper_StringConfigurationMonitoring bb = new vHelper_StringConfigurationMonitoring();
                // The helper decodes the enable flags from RawData. Each flag that equals 1 gives
                // Enabled, and any other value gives Disabled.
                bb.RawData = mem[0];
                info.Enable_StringCurrentMonitoring = (1 == bb.StringCurrentMonitoring) ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                info.Enable_FloatCurrentMonitoring = (1 == bb.FloatCurrentMonitoring) ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                info.Enable_RippleCurrentMonitoring = (1 == bb.RippleCurrentMonitoring) ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                info.Enable_AmbientTempMonitoring = (1 == bb.AmbientTemperatureMonitoring) ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                info.Enable_IndividualCellTempMonitoring = (1 == bb.IndividualCellTemperatureMonitoring) ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                info.Enable_IntercellResistanceMonitoring = (1 == bb.IntercellResistanceMonitoring) ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                // The second word is the probe count, stored without scaling.
                info.NumberOfAmbientTemperatureProbes = mem[1];

                n_ReportID = m_ConfigurationOfString__val_bstg_floatCTMultiplier.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__val_bstg_floatCTMultiplier.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__val_bstg_floatCTMultiplier.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                // The current multipliers are stored as raw words, with no Resolution scaling as
                // in Read_StringEntity.
                info.FloatCurrentMultiplier = mem[0];

                n_ReportID = m_ConfigurationOfString__val_bstg_rippleCTMultiplier.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__val_bstg_rippleCTMultiplier.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__val_bstg_rippleCTMultiplier.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                info.RippleCurrentMultiplier = mem[0];

                n_ReportID = m_ConfigurationOfString__val_bstg_stringCTMulitplier.ReportID;
                n_ReportFieldOffset = m_ConfigurationOfString__val_bstg_stringCTMulitplier.FieldOffset;
                n_ReportFieldWidth = m_ConfigurationOfString__val_bstg_stringCTMulitplier.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                info.StringCurrentMultiplier = mem[0];

                // Reads back the same Attributes field that Write_StringConfigurationAttributes
                // writes, using only its first word.
                n_ReportID = Attributes.ReportID;
                n_ReportFieldOffset = Attributes.FieldOffset;
                n_ReportFieldWidth = Attributes.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                // The raw word is cast to the enum without checking that it names a defined
                // member.
                info.OperatingModeAttributes = (Enum_BatteryStringOperatingModeAttributes)mem[0];

                n_ReportID = m_StateOfString__st_bstg_operatingMode.ReportID;
                n_ReportFieldOffset = m_StateOfString__st_bstg_operatingMode.FieldOffset;
                n_ReportFieldWidth = m_StateOfString__st_bstg_operatingMode.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                // Unlike Read_StringEntity, this method does not create StringOperatingMode when
                // it is null. The object must already exist in info, or this assignment throws.
                info.StringOperatingMode.ValueBitMap = mem[0];
                System.Diagnostics.Debug.WriteLine("Read_StringConfiguration StateOfString: " + mem[0]);
                info.StringOperatingMode.DisplayStatusToDebug();

                n_ReportID = m_StateOfString__val_bstg_tm_stringTimeToGo.ReportID;
                n_ReportFieldOffset = m_StateOfString__val_bstg_tm_stringTimeToGo.FieldOffset;
                n_ReportFieldWidth = m_StateOfString__val_bstg_tm_stringTimeToGo.FieldWidth;
                mem = new ushort[2];
                n_ReportFieldWidth = 2;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                // The two words are joined into one 32-bit value. BinaryWriter writes each ushort
                // little-endian, and BitConverter reads the four bytes in the host's byte order.
                // On a little-endian host the result is mem[0] + mem[1] * 65536; for example,
                // mem[0] = 16 and mem[1] = 1 give 65552.
                var resultStream = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(resultStream);
                bw.Write(mem[0]);
                bw.Write(mem[1]);
                bw.Flush();
                resultStream.Position = 0;
                byte[] convabuffer = new byte[4];
                // The stream holds exactly the four bytes written, so this Read fills convabuffer
                // completely.
                int n = resultStream.Read(convabuffer, 0, 4);
                info.StringTimeToGo = BitConverter.ToUInt32(convabuffer, 0);

                n_ReportID = m_StateOfString__val_bstg_ampHoursRemainingOnString.ReportID;
                n_ReportFieldOffset = m_StateOfString__val_bstg_ampHoursRemainingOnString.FieldOffset;
                n_ReportFieldWidth = m_StateOfString__val_bstg_ampHoursRemainingOnString.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                info.AmpHoursRemainingOnString = mem[0];

                n_ReportID = m_StateOfString__val_bstg_tm_discharge.ReportID;
                n_ReportFieldOffset = m_StateOfString__val_bstg_tm_discharge.FieldOffset;
                n_ReportFieldWidth = m_StateOfString__val_bstg_tm_discharge.FieldWidth;
                mem = new ushort[2];
                n_ReportFieldWidth = 2;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                // The same two-word join as StringTimeToGo, using a fresh stream and writer so the
                // earlier bytes are not read again.
                resultStream = new MemoryStream();
                bw = new BinaryWriter(resultStream);
                bw.Write(mem[0]);
                bw.Write(mem[1]);
                bw.Flush();
                resultStream.Position = 0;
                convabuffer = new byte[4];
                n = resultStream.Read(convabuffer, 0, 4);
                info.TimeDischarge = BitConverter.ToUInt32(convabuffer, 0);

                n_ReportID = m_StateOfString__val_bstg_tm_resistanceTestNormalize.ReportID;
                n_ReportFieldOffset = m_StateOfString__val_bstg_tm_resistanceTestNormalize.FieldOffset;
                n_ReportFieldWidth = m_StateOfString__val_bstg_tm_resistanceTestNormalize.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                info.ResistanceTestNormalize = mem[0];

                n_ReportID = m_StateOfString__val_bstg_tm_dischargeNormalize.ReportID;
                n_ReportFieldOffset = m_StateOfString__val_bstg_tm_dischargeNormalize.FieldOffset;
                n_ReportFieldWidth = m_StateOfString__val_bstg_tm_dischargeNormalize.FieldWidth;
                mem = new ushort[1];
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                info.DischargeNormalize = mem[0];
                // This is the DischargeNormalize read's code. Failures of the earlier cache reads
                // are not reflected in it.
                return err;
            }
            /// <summary>
            /// Fills info with the string's logging settings, creating info when it is null. It
            /// makes four cache reads and stops after the first failure: time until the next
            /// historical log, time until the next resistance log, the four-word historical log
            /// block and the six-word resistance test block. Each read copies its words into info
            /// before its result is checked, so the block that failed is still assigned and later
            /// blocks keep their previous values. The returned code is that of the last read
            /// attempted.
            /// </summary>
            public static V_ErrorCodes Read_StringLoggingConfiguration(vClient client, ushort MMX, ref StringLoggingConfigData info)
            {
                V_ErrorCodes err = V_ErrorCodes.V_TIMEOUT_ERR;

                if (null == info)
                    info = new StringLoggingConfigData();

                ushort n_ReportID = m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.ReportID;
                ushort n_ReportFieldOffset = m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.FieldOffset;
                ushort n_ReportFieldWidth = m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.FieldWidth;
                ushort[] mem = new ushort[1];
                // The width is forced to 1 so the read matches the one-word buffer.
                n_ReportFieldWidth = 1;
                err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);

                info.HistoricalDataTimeRemaingUntilLog = mem[0];

                // bSuccess gates each following read, so one failure skips every later block while
                // err keeps the failing code.
                bool bSuccess = (V_ErrorCodes.V_NO_ERROR == err);
                if (bSuccess)
                {
                    n_ReportID = m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.ReportID;
                    n_ReportFieldOffset = m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.FieldOffset;
                    n_ReportFieldWidth = m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.FieldWidth;
                    mem = new ushort[1];
                    n_ReportFieldWidth = 1;
                    err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);

                    info.ResistanceDataTimeRemaingUntilLog = mem[0];
                    bSuccess = (V_ErrorCodes.V_NO_ERROR == err);
                }

                if (bSuccess)
                {
                    n_ReportID = m_LoggingControlOfString__historicalLogControl.ReportID;
                    n_ReportFieldOffset = m_LoggingControlOfString__historicalLogControl.FieldOffset;
                    // The width is fixed at 4 rather than taken from a descriptor. The four words
                    // are control, day, interval and time of day, the same layout
                    // Write_StringLoggingConfiguration sends.
                    n_ReportFieldWidth = 4;
                    mem = new ushort[n_ReportFieldWidth];
                    err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);

                    // The control word is cast to Enum_StringLogControl without range checking.
                    // The other three words are stored raw.
                    info.HistoricalLogControl = (Enum_StringLogControl)mem[0];
                    info.HistoricalLogDay = mem[1];
                    info.HistoricalLogInterval = mem[2];
                    info.HistoricalLogTimeOfDay = mem[3];
                    bSuccess = (V_ErrorCodes.V_NO_ERROR == err);
                }

                if (bSuccess)
                {
                    n_ReportID = m_LoggingControlOfString__resistanceTestFrequency.ReportID;
                    n_ReportFieldOffset = m_LoggingControlOfString__resistanceTestFrequency.FieldOffset;
                    // The width is fixed at 6: frequency, mode, log control, day, interval and
                    // time of day, in the order the writer sends them.
                    n_ReportFieldWidth = 6;
                    mem = new ushort[n_ReportFieldWidth];
                    err = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);

                    info.ResistanceTestFrequency = (Enum_StringResistanceTestFrequency)mem[0];
                    info.ResistanceTestMode = (Enum_StringResistanceTestMode)mem[1];
                    info.ResistanceTestLogControl = (Enum_StringLogControl)mem[2];
                    info.ResistanceLogDay = mem[3];
                    info.ResistanceLogInterval = mem[4];
                    info.ResistanceLogTimeOfDay = mem[5];
                    bSuccess = (V_ErrorCodes.V_NO_ERROR == err);
                }
                // If every read succeeded this is V_NO_ERROR; otherwise it is the first failing
                // read's code.
                return err;
            }
            /// <summary>
            /// Writes the historical log block and then the resistance test block from info, and
            /// refreshes the cache only when both writes succeed. A failed write stops the sequence
            /// and its code is returned. On success the returned code is the updateCache result.
            /// info is read without a null check, so it must not be null.
            /// </summary>
            public static V_ErrorCodes Write_StringLoggingConfiguration(vClient client, ushort MMX, StringLoggingConfigData info)
            {
                V_ErrorCodes err = V_ErrorCodes.V_TIMEOUT_ERR;

                ushort n_BatteryStringReportID;
                ushort n_BatteryStringReportFieldOffset;
                ushort n_BatteryStringReportFieldWidth;
                ushort[] v_WriteData;

                // Starts true, but it is overwritten from the first write's result before it is
                // ever tested.
                bool bIsAllWriteSuccessful = true;

                //-- Historical Log Control of String Parameters
                n_BatteryStringReportID = m_LoggingControlOfString__historicalLogControl.ReportID;
                n_BatteryStringReportFieldOffset = m_LoggingControlOfString__historicalLogControl.FieldOffset;
                // A fixed four-word layout that must match the block
                // Read_StringLoggingConfiguration decodes: control, day, interval and time of day.
                n_BatteryStringReportFieldWidth = 4;
                v_WriteData = new ushort[n_BatteryStringReportFieldWidth];
                v_WriteData[0] = (ushort)info.HistoricalLogControl;
                v_WriteData[1] = info.HistoricalLogDay;
                v_WriteData[2] = info.HistoricalLogInterval;
                v_WriteData[3] = info.HistoricalLogTimeOfDay;
                err = client.writeServer(n_BatteryStringReportID, (byte)n_BatteryStringReportFieldOffset, v_WriteData
                                         , (byte)n_BatteryStringReportFieldWidth, MMX
                                         , EnumSecLevel.POWER_ADMIN);
                bIsAllWriteSuccessful = (V_ErrorCodes.V_NO_ERROR == err);


                //-- Resistance Test Frequency value
                if (bIsAllWriteSuccessful)
                {
                    n_BatteryStringReportID = m_LoggingControlOfString__resistanceTestFrequency.ReportID;
                    n_BatteryStringReportFieldOffset = m_LoggingControlOfString__resistanceTestFrequency.FieldOffset;
                    // A fixed six-word layout that matches the reader's resistance test block. The
                    // three enum values are sent as their underlying numbers cast to ushort.
                    n_BatteryStringReportFieldWidth = 6;
                    v_WriteData = new ushort[n_BatteryStringReportFieldWidth];
                    v_WriteData[0] = (ushort)info.ResistanceTestFrequency;
                    v_WriteData[1] = (ushort)info.ResistanceTestMode;
                    v_WriteData[2] = (ushort)info.ResistanceTestLogControl;
                    v_WriteData[3] = info.ResistanceLogDay;
                    v_WriteData[4] = info.ResistanceLogInterval;
                    v_WriteData[5] = info.ResistanceLogTimeOfDay;

                    err = client.writeServer(n_BatteryStringReportID, (byte)n_BatteryStringReportFieldOffset, v_WriteData
                                         , (byte)n_BatteryStringReportFieldWidth, MMX
                                         , EnumSecLevel.POWER_ADMIN);
                    bIsAllWriteSuccessful = (V_ErrorCodes.V_NO_ERROR == err);
                }

                if (bIsAllWriteSuccessful)
                {
                    //-- Update the MMX's MAXIMO cache
                    //-- Update the caches for this battery string MMX
                    n_BatteryStringReportID = m_LoggingControlOfString__historicalLogControl.ReportID;
                    err = client.updateCache(n_BatteryStringReportID, EnumSecLevel.POWER_ADMIN, MMX, (ushort)MMX);
                }
                return err;
            }
            /// <summary>
            /// Fills info with live string readings: battery and string IDs, two ambient
            /// temperatures, overall voltage, string, float and ripple currents, the active alarm
            /// count and the operating mode bitmap. Each read up to the alarm count returns its
            /// error at once, leaving info partly updated. The mode read alone cannot fail the
            /// call. Scaled values are the raw word times the factor that GetFloatNormalization
            /// derives from that field's Resolution.
            /// </summary>
            public static V_ErrorCodes Read_StringEntity(vClient client, ushort MMX, ref StringData info, bool bUpdateCache)
            {
                ushort n_ReportID;
                ushort n_ReportFieldOffset;
                ushort n_ReportFieldWidth;
                ushort[] mem;

                float conversion = 0f;
                float value = 0f;


                // A null info is replaced with a new object, which the caller receives through the
                // ref parameter.
                if (info == null) info = new StringData();
                //-- Battery ID
                n_ReportID = m_String__val_bstg_batteryID.ReportID;
                n_ReportFieldOffset = m_String__val_bstg_batteryID.FieldOffset;
                n_ReportFieldWidth = m_String__val_bstg_batteryID.FieldWidth;
                mem = new ushort[1];
                // The width is forced to 1, matching the one-word buffer.
                n_ReportFieldWidth = 1;
                V_ErrorCodes result = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                if (result != V_ErrorCodes.V_NO_ERROR) return result;
                ushort batteryId = mem[0];

                //-- String ID
                n_ReportID = m_String__val_bstg_stringID.ReportID;
                n_ReportFieldOffset = m_String__val_bstg_stringID.FieldOffset;
                n_ReportFieldWidth = m_String__val_bstg_stringID.FieldWidth;
                n_ReportFieldWidth = 1;
                mem = new ushort[n_ReportFieldWidth];
                result = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                if (result != V_ErrorCodes.V_NO_ERROR) return result;
                ushort stringId = mem[0];

                // Both IDs are stored only after both reads succeed, so a failed string ID read
                // leaves info's IDs unchanged.
                info.BatteryID = batteryId;
                info.ID = stringId;

                //! get ambient temp
                n_ReportID = m_String__val_bstg_tmp_ambientTemperature.ReportID;
                n_ReportFieldOffset = m_String__val_bstg_tmp_ambientTemperature.FieldOffset;
                n_ReportFieldWidth = m_String__val_bstg_tmp_ambientTemperature.FieldWidth;
                // The factor comes from the descriptor's Resolution, so changing a field's
                // resolution changes every scaled reading taken from it.
                conversion = SystemControllerClass.GetFloatNormalization(m_String__val_bstg_tmp_ambientTemperature.Resolution);

                // Two words are read in one call, one per ambient probe, and both are scaled with
                // the same factor.
                n_ReportFieldWidth = 2;
                mem = new ushort[n_ReportFieldWidth];
                result = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                if (result != V_ErrorCodes.V_NO_ERROR) return result;
                value = Convert.ToSingle(mem[0]);
                // A raw reading of 60909 is stored as NaN instead of being scaled. Any other value
                // is raw times the factor; for example, raw 250 with a factor of 0.1 gives 25.0.
                if (value == 60909f)
                {
                    info.AmbientTemp1_Hw = Single.NaN;
                }
                else
                    info.AmbientTemp1_Hw = ((float)(value * conversion));

                value = Convert.ToSingle(mem[1]);
                // The second probe follows the same rule on its own word, so one probe can be NaN
                // while the other holds a value.
                if (value == 60909f)
                {
                    info.AmbientTemp2_Hw = Single.NaN;
                }
                else
                    info.AmbientTemp2_Hw = ((float)(value * conversion));

                //! get over all voltage
                n_ReportID = m_String__val_bstg_ep_overallVoltage.ReportID;
                n_ReportFieldOffset = m_String__val_bstg_ep_overallVoltage.FieldOffset;
                n_ReportFieldWidth = m_String__val_bstg_ep_overallVoltage.FieldWidth;
                conversion = SystemControllerClass.GetFloatNormalization(m_String__val_bstg_ep_overallVoltage.Resolution);

                n_ReportFieldWidth = 1;
                mem = new ushort[n_ReportFieldWidth];
                result = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                if (result != V_ErrorCodes.V_NO_ERROR) return result;
                ushort oVoltage = mem[0];
                value = Convert.ToSingle(oVoltage);
                // A raw zero is replaced by 0.0001 before scaling, so the stored voltage is a tiny
                // non-zero value, such as 0.000001 with a factor of 0.01, rather than 0.
                if (value == 0) value = 0.0001f;
                info.OverVoltage = (float)(value * conversion);



                //! get total string current
                n_ReportID = m_String__val_bstg_ec_stringCurrent.ReportID;
                n_ReportFieldOffset = m_String__val_bstg_ec_stringCurrent.FieldOffset;
                n_ReportFieldWidth = m_String__val_bstg_ec_stringCurrent.FieldWidth;
                conversion = SystemControllerClass.GetFloatNormalization(m_String__val_bstg_ec_stringCurrent.Resolution); ;
                n_ReportFieldWidth = 1;
                mem = new ushort[n_ReportFieldWidth];
                result = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                if (result != V_ErrorCodes.V_NO_ERROR) return result;
                ushort sCurrent = mem[0];
                // The word is cast to short first, so the string current is signed. Raw 65526
                // becomes -10, which with a factor of 0.1 gives -1.0. Zero is replaced by 0.0001
                // as for the voltage.
                value = Convert.ToSingle((short)sCurrent);
                if (value == 0) value = 0.0001f;
                info.StringCurrent = (float)(value * conversion);

                //! get float current
                n_ReportID = m_String__val_bstg_ec_floatCurrent.ReportID;
                n_ReportFieldOffset = m_String__val_bstg_ec_floatCurrent.FieldOffset;
                n_ReportFieldWidth = m_String__val_bstg_ec_floatCurrent.FieldWidth;
                conversion = SystemControllerClass.GetFloatNormalization(m_String__val_bstg_ec_floatCurrent.Resolution);
                n_ReportFieldWidth = 1;
                mem = new ushort[n_ReportFieldWidth];
                result = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                if (result != V_ErrorCodes.V_NO_ERROR) return result;
                ushort fCurrent = mem[0];
                // Float and ripple currents are read as unsigned, unlike the string current, so
                // raw values above 32767 stay positive.
                value = Convert.ToSingle(fCurrent);
                if (value == 0) value = 0.0001f;
                info.FloatCurrent = ((float)(value * conversion));

                //! get ripple current
                n_ReportID = m_String__val_bstg_ec_rippleCurrent.ReportID;
                n_ReportFieldOffset = m_String__val_bstg_ec_rippleCurrent.FieldOffset;
                n_ReportFieldWidth = m_String__val_bstg_ec_rippleCurrent.FieldWidth;
                conversion = SystemControllerClass.GetFloatNormalization(m_String__val_bstg_ec_rippleCurrent.Resolution);
                n_ReportFieldWidth = 1;
                mem = new ushort[n_ReportFieldWidth];
                result = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                if (result != V_ErrorCodes.V_NO_ERROR) return result;
                ushort rCurrent = mem[0];
                value = Convert.ToSingle(rCurrent);
                if (value == 0) value = 0.0001f;
                info.RippleCurrent = ((float)(value * conversion));

                //! get total active alarms on string
                n_ReportID = m_String__val_bstg_totalActiveAlarmsOnString.ReportID;
                n_ReportFieldOffset = m_String__val_bstg_totalActiveAlarmsOnString.FieldOffset;
                n_ReportFieldWidth = m_String__val_bstg_totalActiveAlarmsOnString.FieldWidth;

                n_ReportFieldWidth = 1;
                // No new buffer is allocated: this read and the mode read below reuse the one-word
                // buffer from the ripple current read.
                result = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                if (result != V_ErrorCodes.V_NO_ERROR) return result;
                ushort activeAlarms = mem[0];
                info.TotalActiveAlarmsOnString = activeAlarms;

                //! string operating mode
                n_ReportID = m_StateOfString__st_bstg_operatingMode.ReportID;
                n_ReportFieldOffset = m_StateOfString__st_bstg_operatingMode.FieldOffset;
                n_ReportFieldWidth = m_StateOfString__st_bstg_operatingMode.FieldWidth;

                n_ReportFieldWidth = 1;
                result = (V_ErrorCodes)client.readCache(mem, n_ReportID, (byte)n_ReportFieldOffset, MMX, n_ReportFieldWidth);
                // A failed mode read does not fail the call. The method returns no-error, and
                // the bitmap keeps its value, as mem[0] then still holds the alarm count.
                bool modeRead = (result == V_ErrorCodes.V_NO_ERROR);
                if (result != V_ErrorCodes.V_NO_ERROR) result = V_ErrorCodes.V_NO_ERROR;
                // A missing mode object is created from the IDs just read, so the bitmap has a
                // holder even in a fresh StringData.
                if (null == info.StringOperatingMode)
                    info.StringOperatingMode = new StringData.StringOperatingModeType(info.BatteryID, info.ID);
                if (modeRead) info.StringOperatingMode.ValueBitMap = mem[0];
                // This prints mem[0] whether or not the mode read succeeded.
                System.Diagnostics.Debug.WriteLine("Read_StringEntity StateOfString: " + mem[0]);
                info.StringOperatingMode.DisplayStatusToDebug();
                return result;
            }
            /// <summary>
            /// Refreshes the string ID report for the whole system, then scans MMX indices 0 to
            /// MaxStringsInSystem - 1 for the first index whose string ID and battery ID both
            /// match. On a match, MMX is set to that index and true is returned. If the refresh
            /// fails or no index matches, false is returned and MMX keeps its input value. An index
            /// whose reads fail is skipped rather than ending the scan.
            /// </summary>
            public static bool StringExists(vClient client
                                            , ushort n_batteryID
                                            , ushort n_stringID
                                            , ref ushort MMX)
            {
                bool returnVal = false;
                // The bound is cast to ushort to match the loop index, which is also passed as the
                // MMX to readCache.
                ushort nMaxMMX = (ushort)Constants.MaxStringsInSystem;
                V_ErrorCodes nErr = V_ErrorCodes.V_NO_ERROR;
                //-- String ID
                ushort n_ReportID = m_String__val_bstg_stringID.ReportID;
                //-- reload the cache to ensure we have an updated list of the strings
                nErr = client.updateCache(n_ReportID, EnumSecLevel.POWER_ADMIN
                                          , (ushort)(Constants.MaxStringsInSystem - 1), (ushort)0);

                if (nErr != V_ErrorCodes.V_NO_ERROR)
                    return false;

                UInt16 n_ReportFieldOffset;
                UInt16 n_ReportFieldWidth;
                UInt16[] mem;
                UInt16 nStringId;
                UInt16 nBatteryId;

                for (ushort ii = 0; ii < nMaxMMX; ii++)
                {
                    n_ReportID = m_String__val_bstg_stringID.ReportID;
                    n_ReportFieldOffset = m_String__val_bstg_stringID.FieldOffset;
                    n_ReportFieldWidth = m_String__val_bstg_stringID.FieldWidth;

                    // Here the buffer is sized from the descriptor's FieldWidth, unlike the fixed
                    // widths used elsewhere, and only word 0 is compared.
                    mem = new ushort[n_ReportFieldWidth];

                    nErr = (V_ErrorCodes)client.readCache(mem, n_ReportID
                                        , (byte)n_ReportFieldOffset
                                        , ii
                                        , n_ReportFieldWidth);
                    // A failed read skips only this index, so one unreadable MMX does not stop the
                    // search.
                    if (nErr != V_ErrorCodes.V_NO_ERROR)
                        continue;
                    nStringId = mem[0];

                    n_ReportID = m_String__val_bstg_batteryID.ReportID;
                    n_ReportFieldOffset = m_String__val_bstg_batteryID.FieldOffset;
                    n_ReportFieldWidth = m_String__val_bstg_batteryID.FieldWidth;

                    mem = new ushort[n_ReportFieldWidth];

                    nErr = (V_ErrorCodes)client.readCache(mem, n_ReportID
                                        , (byte)n_ReportFieldOffset
                                        , ii
                                        , n_ReportFieldWidth);
                    if (nErr != V_ErrorCodes.V_NO_ERROR)
                        continue;
                    nBatteryId = mem[0];

                    // Both IDs must match. The lowest matching index wins, because the loop breaks
                    // on the first match.
                    if (n_stringID == nStringId && n_batteryID == nBatteryId)
                    {
                        returnVal = true;
                        MMX = ii;
                        break;
                    }
                }

                return returnVal;
            }
        }
        #endregion


    }
}

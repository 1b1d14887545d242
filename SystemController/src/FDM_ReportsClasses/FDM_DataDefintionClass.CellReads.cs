/*
 * Moves per-cell data between a vClient report cache and the cell and string objects held by
 * SystemControllerClass.Instance.VOW. Every read follows one pattern: take a report ID, field
 * offset and width from a static field descriptor, size a ushort buffer to that width, call
 * readCache with the cell index, and scale the first word by a factor from GetFloatNormalization.
 * Callers that need fresh values call updateCache first and then read.
 * Cache_UpdateReadCellDiagData is the exception and reads without refreshing. Read_CellEntity and
 * Read_Cell_AlarmThresholds fill a CellData, while Write_Cell_AlarmThresholds pushes thresholds to
 * hardware, mirrors them into cell and string objects and reports the outcome in a response
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelnoRen;
using System.Diagnostics;
using BLayer.Misc;
using BLayer.VOW.Entities;
using BLayer.VOW;

namespace SystemController.FDM_ReportsClasses
{
    partial class FDM_DataDefintionClass
    {
        #region Cell ///////////////////////////////////////////////////
        public partial class CELL
        {
            #region CellEntity related stuff
            /// <summary>
            /// Copies internal and intercell resistance from the cache, as it currently stands,
            /// into every cell that VOW can find; it does not refresh the cache first. Cell IDs
            /// from 0 to MaxCellsInSystem - 1 go straight to readCache as the cell index. The
            /// returned code is the result of the last read made, so an earlier failure is replaced
            /// by a later success. If no cell is found, it stays V_OK.
            /// </summary>
            public static V_ErrorCodes Cache_UpdateReadCellDiagData(vClient client)
            {
                V_ErrorCodes vError = V_ErrorCodes.V_OK;
                ushort fieldOffset = 0;
                ushort fieldWidth = 0;
                ushort[] resultArray = new ushort[1];

                vError = V_ErrorCodes.V_OK;

                for (ushort cellID = 0; cellID < Constants.MaxCellsInSystem; cellID++)
                {
                    CellBO cellBO = SystemControllerClass.Instance.VOW.FindCell(cellID);
                    if (null != cellBO)
                    {
                        fieldOffset = m_DiagnosticsOfCell__val_cell_internalResistance.FieldOffset;
                        fieldWidth = m_DiagnosticsOfCell__val_cell_internalResistance.FieldWidth;
                        // The buffer is sized from the descriptor's width, but only element 0 is
                        // used; a width of 0 would make resultArray[0] throw.
                        resultArray = new ushort[fieldWidth];
                        vError = (V_ErrorCodes)client.readCache(resultArray, m_DiagnosticsOfCell__val_cell_internalResistance.ReportID, (byte)fieldOffset, cellID, fieldWidth);
                        // A cached zero is treated as no reading: the cell keeps its previous
                        // value instead of being overwritten with 0.
                        if (0 != resultArray[0])
                            cellBO.Data.DiagInternalResistance = resultArray[0];

                        fieldOffset = m_DiagnosticsOfCell__val_cell_interCellResistance.FieldOffset;
                        fieldWidth = m_DiagnosticsOfCell__val_cell_interCellResistance.FieldWidth;
                        resultArray = new ushort[fieldWidth];
                        vError = (V_ErrorCodes)client.readCache(resultArray, m_DiagnosticsOfCell__val_cell_interCellResistance.ReportID, (byte)fieldOffset, cellID, fieldWidth);
                        if (0 != resultArray[0])
                            cellBO.Data.DiagIntercellResistance = resultArray[0];
                    }
                }

                return vError;
            }

            /// <summary>
            /// Refreshes the cell diagnostics report in the cache, then reads every known cell
            /// through Read_CellEntity and copies only the two resistance values into the live cell
            /// object. The other fields Read_CellEntity fills are discarded with the local
            /// CellData. The returned code comes from updateCache alone; results of the per-cell
            /// reads are ignored.
            /// </summary>
            public static V_ErrorCodes UpdateReadCellDiagData(vClient client)
            {
                V_ErrorCodes vError = V_ErrorCodes.V_OK;
                ushort reportID = 0;
                ushort[] resultArray = new ushort[1];

                // When done this will update all cells diag data
                reportID = m_DiagnosticsOfCell__val_cell_internalResistance.ReportID;
                // The refresh runs once, before the loop, and covers all cells. The third argument
                // is the highest cell index the loop below visits.
                vError = client.updateCache(reportID, EnumSecLevel.eTech, (ushort)(Constants.MaxCellsInSystem - 1), 0);

                for (ushort cellID = 0; cellID < Constants.MaxCellsInSystem; cellID++)
                {
                    CellBO cellBO = SystemControllerClass.Instance.VOW.FindCell(cellID);
                    if (null != cellBO)
                    {
                        // Passed as null so Read_CellEntity allocates a fresh CellData. It does so
                        // before any read that can return early, so the property reads below never
                        // see a null reference.
                        CellData cellData = null;
                        // Update everything read from cache about the cell
                        Read_CellEntity(client, cellID, ref cellData);

                        // As in the cache-only path, zero means no reading and leaves the stored
                        // resistance unchanged.
                        if (0 != cellData.DiagInternalResistance)
                            cellBO.Data.DiagInternalResistance = cellData.DiagInternalResistance;
                        if (0 != cellData.DiagIntercellResistance)
                            cellBO.Data.DiagIntercellResistance = cellData.DiagIntercellResistance;
                    }
                }

                return vError;
            }

            /// <summary>
            /// Zeroes DiagInternalResistance on every cell VOW can find, across the whole system
            /// rather than only the given string; intercell resistance is left as it is. BatteryID
            /// and StringID are used only to find the string whose parent battery gets its
            /// COV_CellDataCounter set to 1. If that string is not found, the cells are still
            /// cleared but no counter is touched.
            /// </summary>
            public static void ClearCellDiagData(ushort BatteryID, ushort StringID)
            {
                ushort cellID = 0;
                
                for (; cellID < Constants.MaxCellsInSystem; cellID++)
                {
                    CellBO cellBO = SystemControllerClass.Instance.VOW.FindCell(cellID);
                    if (null != cellBO)
                    {
                        cellBO.Data.DiagInternalResistance = 0;
                    }
                }
                // The lookup comes after the clearing loop, so the cells are already zeroed when
                // the counter is reset.
                StringBO stringBO = SystemControllerClass.Instance.VOW.FindBatteryString(BatteryID, StringID);
                if (null != stringBO)
                {
                    // Restart the task
                    stringBO.BatteryBOParent.COV_CellDataCounter = 1;
                }
            }

            /// <summary>
            /// Only refreshes the cell diagnostics report in the cache and returns the updateCache
            /// result. It uses the same report ID and arguments as UpdateReadCellDiagData. The
            /// values can then be read with Cache_UpdateReadCellDiagData or Read_CellEntity.
            /// </summary>
            public static V_ErrorCodes UpdateCellDiagCache(vClient client)
            {
                V_ErrorCodes vError = V_ErrorCodes.V_OK;
                ushort reportID = 0;
                ushort[] resultArray = new ushort[1];

                reportID = m_DiagnosticsOfCell__val_cell_internalResistance.ReportID;
                vError = client.updateCache(reportID, EnumSecLevel.eTech, (ushort)(Constants.MaxCellsInSystem - 1), 0);

                return vError;
            }

            /// <summary>
            /// Fills CellData for the cell at index MMX from the cache, creating the object when
            /// the caller passes null. Only a failed battery ID or string ID read ends the method
            /// with that error. Every later read clears a failure and carries on with whatever the
            /// buffer holds. Fields are decoded in order: the IDs, amp-hours remaining, BAM cell
            /// number, intertier ID, temperature, time to go, voltage, discharge time, then the
            /// three diagnostic values.
            /// </summary>
            public static V_ErrorCodes Read_CellEntity(vClient client, ushort MMX, ref CellData CellData)        
            {                                
                V_ErrorCodes vError;
                ushort reportID = m_Cell__val_cell_stringID.ReportID;
                ushort readOffset = 0;
                ushort readWidth = 0;
                float normalization = 0;
                ushort batteryID = 0;
                ushort stringID = 0;
                ushort intertierID = 0; //comAct+
                ushort temperature = 0;
                ushort voltage = 0;
                ushort timeToGo = 0;
                ushort ahrTotal = 0;
                ushort dischargeTime = 0;
                ushort[] resultArray = new ushort[1];
                string s = "";
                float _fltTemp;

                // Because CellData is passed by ref, a null argument is replaced and the new
                // object reaches the caller's variable even if the method returns early.
                if (null == CellData)
                    CellData = new CellData();
                
                // Battery ID
                reportID = m_Cell__val_cell_batteryID.ReportID;
                readOffset = m_Cell__val_cell_batteryID.FieldOffset;    // skip MMX
                readWidth = m_Cell__val_cell_batteryID.FieldWidth;
                resultArray = new ushort[readWidth];
                // readOffset is narrowed to byte for readCache, so a field offset above 255 would
                // wrap.
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                // On failure the method stops here; CellData is allocated, but none of its fields
                // have been written yet.
                if (vError != V_ErrorCodes.V_OK)
                    return vError;
                batteryID = resultArray[0];

                // String ID, Battery
                reportID = m_Cell__val_cell_stringID.ReportID;
                readOffset = m_Cell__val_cell_stringID.FieldOffset;    // skip MMX
                readWidth = m_Cell__val_cell_stringID.FieldWidth;
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                // A failed string ID read also returns early, before BatteryID and StringID are
                // stored on CellData.
                if (vError != V_ErrorCodes.V_OK)
                    return vError;
                stringID = resultArray[0];

                CellData.BatteryID = batteryID;                 // Must have this for stacked batteries because MMX may not be the BatteryID!!!
                CellData.StringID = stringID;

                // AmpHrs Remaining
                reportID = m_Cell__val_cell_ampHoursRemaining.ReportID;
                readOffset = m_Cell__val_cell_ampHoursRemaining.FieldOffset;    // skip MMX
                readWidth = m_Cell__val_cell_ampHoursRemaining.FieldWidth;
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    vError = V_ErrorCodes.V_OK;                // Oh well, moving on.
                ahrTotal = resultArray[0];

                // Cell ID
                reportID = m_Cell__val_cell_BAM_Cell_Number.ReportID;
                readOffset = m_Cell__val_cell_BAM_Cell_Number.FieldOffset;    // skip MMX
                readWidth = m_Cell__val_cell_BAM_Cell_Number.FieldWidth;
                // Each field from here on gets a freshly zeroed buffer, so a failed read that
                // writes nothing yields 0 rather than a value left from an earlier field.
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    vError = V_ErrorCodes.V_OK;                // Oh well, moving on.
                CellData.BamCellID = resultArray[0];

                // IntertierID comAct+
                reportID = m_Cell__val_cell_InterTierID.ReportID;
                readOffset = m_Cell__val_cell_InterTierID.FieldOffset;    // skip MMX
                readWidth = m_Cell__val_cell_InterTierID.FieldWidth;
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                // Only V_UNASSIGNED counts as absence, and the intertier ID is then forced to 0.
                // Any other result, V_OK or another error, stores element 0 of the buffer. The
                // code is not reset here, but the next read overwrites it.
                if (vError != V_ErrorCodes.V_UNASSIGNED)
                {
                    CellData.IntertierID = resultArray[0];
                    Debug.WriteLine("SysController.Read_CellEntity - MMX:" + MMX + " data:" + resultArray[0]);
                }
                else
                {
                    CellData.IntertierID = 0;
                    Debug.WriteLine("SysController.Read_CellEntity - MMX:" + MMX + " UNASSIGNED");
                }

                // Temperature
                reportID = m_Cell__val_cell_tmp_cellTemperature.ReportID;
                readOffset = m_Cell__val_cell_tmp_cellTemperature.FieldOffset;                
                readWidth = m_Cell__val_cell_tmp_cellTemperature.FieldWidth;
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    vError = V_ErrorCodes.V_OK;                // Oh well, moving on.
                temperature = resultArray[0];
                // The raw word is multiplied by the factor GetFloatNormalization returns for this
                // field's Resolution; for example, a raw 253 with a factor of 0.1 would give 25.3.
                normalization = SystemControllerClass.GetFloatNormalization(m_Cell__val_cell_tmp_cellTemperature.Resolution);
                _fltTemp = Convert.ToSingle(temperature);                
                // A raw zero becomes NaN, and NaN times any factor stays NaN, so a missing
                // temperature is stored as NaN rather than as 0 degrees.
                if (_fltTemp == 0) _fltTemp = float.NaN;
                CellData.Temperature_Hw = _fltTemp * normalization;      // Normalize to C
                
                // TimeToGo
                reportID = m_Cell__val_cell_tm_cellTimeToGo.ReportID;
                readOffset = m_Cell__val_cell_tm_cellTimeToGo.FieldOffset;                
                readWidth = m_Cell__val_cell_tm_cellTimeToGo.FieldWidth;
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    vError = V_ErrorCodes.V_OK;                // Oh well, moving on.
                timeToGo = resultArray[0];

                // Voltage 
                reportID = m_Cell__val_cell_ep_cellVoltage.ReportID;
                readOffset = m_Cell__val_cell_ep_cellVoltage.FieldOffset;                
                readWidth = m_Cell__val_cell_ep_cellVoltage.FieldWidth;
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    vError = V_ErrorCodes.V_OK;                // Oh well, moving on.
                voltage = resultArray[0];
                normalization = SystemControllerClass.GetFloatNormalization(m_Cell__val_cell_ep_cellVoltage.Resolution);
                _fltTemp = Convert.ToSingle(voltage);
                // A raw zero voltage is replaced by 0.0001 before scaling, so the stored voltage
                // is a tiny positive number instead of exactly 0 whenever the factor is nonzero;
                // with a factor of 0.001 it becomes 0.0000001.
                if (_fltTemp == 0)
                    _fltTemp = 0.0001f;   
                CellData.Voltage = _fltTemp * normalization; 
                
                // Discharge time
                dischargeTime = 0;
                reportID = m_Cell__val_cell_tm_dischargeTime.ReportID;
                readOffset = m_Cell__val_cell_tm_dischargeTime.FieldOffset;                
                readWidth = m_Cell__val_cell_tm_dischargeTime.FieldWidth;
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    vError = V_ErrorCodes.V_OK;                // Oh well, moving on.
                dischargeTime = resultArray[0];

                // Time to go, amp-hours remaining and discharge time are stored raw, with no
                // normalization factor, unlike temperature and voltage.
                CellData.DischargeTimeToGo = timeToGo;           // Seconds
                CellData.DischargeAmpHrsToGo = ahrTotal;
                CellData.DischargeTime = dischargeTime;

                // InternalResistance
                reportID = m_DiagnosticsOfCell__val_cell_internalResistance.ReportID;
                readOffset = m_DiagnosticsOfCell__val_cell_internalResistance.FieldOffset;                
                readWidth = m_DiagnosticsOfCell__val_cell_internalResistance.FieldWidth;
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    vError = V_ErrorCodes.V_OK;                // Oh well, moving on.
                // Internal resistance is stored raw, with no normalization and no zero
                // substitution, so a 0 here reaches UpdateReadCellDiagData, which treats it as no
                // reading.
                CellData.DiagInternalResistance = resultArray[0];
                
                // Trace of the internal resistance read for this cell, written through
                // Debug.WriteLine, which only runs in debug builds.
                s = "MMX:" + MMX + " - Read_CellEntity:DiagInternalResistance: CellData.DiagInternalResistance = " + CellData.DiagInternalResistance;
                System.Diagnostics.Debug.WriteLine(s);

                // InterCellResistance
                reportID = m_DiagnosticsOfCell__val_cell_interCellResistance.ReportID;
                readOffset = m_DiagnosticsOfCell__val_cell_interCellResistance.FieldOffset;                
                readWidth = m_DiagnosticsOfCell__val_cell_interCellResistance.FieldWidth;
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    vError = V_ErrorCodes.V_OK;                // Oh well, moving on.
                CellData.DiagIntercellResistance = resultArray[0];

                // InterCellVoltage
                reportID = m_DiagnosticsOfCell__val_cell_ep_interCellVoltage.ReportID;
                readOffset = m_DiagnosticsOfCell__val_cell_ep_interCellVoltage.FieldOffset;
                readWidth = m_DiagnosticsOfCell__val_cell_ep_interCellVoltage.FieldWidth;
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    vError = V_ErrorCodes.V_OK;                // Oh well, moving on.
                // Intercell voltage uses the same zero substitution as cell voltage, so a raw 0
                // becomes 0.0001 times the factor.
                normalization = SystemControllerClass.GetFloatNormalization(m_DiagnosticsOfCell__val_cell_ep_interCellVoltage.Resolution);
                _fltTemp = Convert.ToSingle(resultArray[0]);
                if (_fltTemp == 0)
                    _fltTemp = 0.0001f;   
                CellData.DiagIntercellVoltage = _fltTemp * normalization;

                // Each failure branch above resets vError to V_OK, so this check never fires and
                // the method returns V_OK once it is past the string ID read.
                if (vError != V_ErrorCodes.V_OK)
                    return vError;

                return vError; ;            
            }

            /// <summary>
            /// Reads eight per-cell alarm thresholds for index MMX from the cache into CellData,
            /// creating the object if null. Unlike Read_CellEntity, any failed read returns its
            /// error at once. The thresholds read so far stay set and the rest keep their old
            /// values. Each raw word is converted to float, a raw 0 becomes 0.0001, and the result
            /// is multiplied by the field's normalization factor.
            /// </summary>
            public static V_ErrorCodes Read_Cell_AlarmThresholds(vClient client, ushort MMX, ref CellData CellData)
            {
                V_ErrorCodes vError;
                float normalization = 0;
                // Shared scratch value that holds each threshold's raw reading, in turn, before
                // scaling.
                float temperature = 0;

                if (null == CellData)
                    CellData = new CellData();

                // Inter Cell Voltage Discharge Threshold
                ushort reportID = m_ThresholdsOfCell__val_cell_ep_interCellVoltageDischargeThreshold.ReportID;
                ushort readOffset = m_ThresholdsOfCell__val_cell_ep_interCellVoltageDischargeThreshold.FieldOffset;
                ushort readWidth = m_ThresholdsOfCell__val_cell_ep_interCellVoltageDischargeThreshold.FieldWidth;
                normalization = SystemControllerClass.GetFloatNormalization(m_ThresholdsOfCell__val_cell_ep_interCellVoltageDischargeThreshold.Resolution);
                ushort[] resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    return vError;
                // With a factor of 0.01, a raw 150 gives 1.5, and a raw 0 gives 0.000001 instead
                // of 0.
                temperature = Convert.ToSingle(resultArray[0]);
                if (temperature == 0)
                    temperature = 0.0001f;
                CellData.InterCellVoltageDischargeThreshold = temperature * normalization;

                // Cell Low Voltage Threshold
                reportID = m_ThresholdsOfCell__val_cell_ep_cellVoltageLowThreshold.ReportID;
                readOffset = m_ThresholdsOfCell__val_cell_ep_cellVoltageLowThreshold.FieldOffset;
                readWidth = m_ThresholdsOfCell__val_cell_ep_cellVoltageLowThreshold.FieldWidth;
                normalization = SystemControllerClass.GetFloatNormalization(m_ThresholdsOfCell__val_cell_ep_cellVoltageLowThreshold.Resolution);
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    return vError;
                // The two voltage thresholds are read as signed 16-bit values first, so a raw
                // 65535 becomes -1 and 65436 becomes -100 before scaling; the other thresholds are
                // read as unsigned.
                temperature = Convert.ToSingle((short)resultArray[0]);
                if (temperature == 0)
                    temperature = 0.0001f;
                CellData.CellVoltageLowThreshold = temperature * normalization;

                // Cell High Voltage Threshold
                reportID = m_ThresholdsOfCell__val_cell_ep_cellVoltageHighThreshold.ReportID;
                readOffset = m_ThresholdsOfCell__val_cell_ep_cellVoltageHighThreshold.FieldOffset;
                readWidth = m_ThresholdsOfCell__val_cell_ep_cellVoltageHighThreshold.FieldWidth;
                normalization = SystemControllerClass.GetFloatNormalization(m_ThresholdsOfCell__val_cell_ep_cellVoltageHighThreshold.Resolution);
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    return vError;
                // Same signed reading as the low voltage threshold, so wrapped negative values
                // survive the conversion.
                temperature = Convert.ToSingle((short)resultArray[0]);
                if (temperature == 0)
                    temperature = 0.0001f;
                CellData.CellVoltageHighThreshold = temperature * normalization;

                // Low Cell Temperature Threshold
                reportID = m_ThresholdsOfCell__val_cell_tmp_cellTemperatureLowThreshold.ReportID;
                readOffset = m_ThresholdsOfCell__val_cell_tmp_cellTemperatureLowThreshold.FieldOffset;
                readWidth = m_ThresholdsOfCell__val_cell_tmp_cellTemperatureLowThreshold.FieldWidth;
                normalization = SystemControllerClass.GetFloatNormalization(m_ThresholdsOfCell__val_cell_tmp_cellTemperatureLowThreshold.Resolution);
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    return vError;
                temperature = Convert.ToSingle(resultArray[0]);
                if (temperature == 0)
                    temperature = 0.0001f;
                // The result goes into the _Hw property; the write path below updates
                // CellTemperatureLowThreshold instead.
                CellData.CellTemperatureLowThreshold_Hw = temperature * normalization; // Normalize to C

                // High Cell Temperature Threshold
                reportID = m_ThresholdsOfCell__val_cell_tmp_cellTemperatureHighThreshold.ReportID;
                readOffset = m_ThresholdsOfCell__val_cell_tmp_cellTemperatureHighThreshold.FieldOffset;
                readWidth = m_ThresholdsOfCell__val_cell_tmp_cellTemperatureHighThreshold.FieldWidth;
                normalization = SystemControllerClass.GetFloatNormalization(m_ThresholdsOfCell__val_cell_tmp_cellTemperatureHighThreshold.Resolution);
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    return vError;
                temperature = Convert.ToSingle(resultArray[0]);
                if (temperature == 0)
                    temperature = 0.0001f;
                CellData.CellTemperatureHighThreshold_Hw = temperature * normalization; // Normalize to C

                // Low Cell Internal Resistance Threshold
                reportID = m_ThresholdsOfCell__val_cell_internalResistanceLowThreshold.ReportID;
                readOffset = m_ThresholdsOfCell__val_cell_internalResistanceLowThreshold.FieldOffset;
                readWidth = m_ThresholdsOfCell__val_cell_internalResistanceLowThreshold.FieldWidth;
                normalization = SystemControllerClass.GetFloatNormalization(m_ThresholdsOfCell__val_cell_internalResistanceLowThreshold.Resolution);
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    return vError;
                temperature = Convert.ToSingle(resultArray[0]);
                if (temperature == 0)
                    temperature = 0.0001f;
                CellData.InternalResistanceLowThreshold = temperature * normalization;

                // High Cell Internal Resistance Threshold
                reportID = m_ThresholdsOfCell__val_cell_internalResistanceHighThreshold.ReportID;
                readOffset = m_ThresholdsOfCell__val_cell_internalResistanceHighThreshold.FieldOffset;
                readWidth = m_ThresholdsOfCell__val_cell_internalResistanceHighThreshold.FieldWidth;
                normalization = SystemControllerClass.GetFloatNormalization(m_ThresholdsOfCell__val_cell_internalResistanceHighThreshold.Resolution);
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    return vError;
                temperature = Convert.ToSingle(resultArray[0]);
                if (temperature == 0)
                    temperature = 0.0001f;
                CellData.InternalResistanceHighThreshold = temperature * normalization;

                // High Inter Cell Resistance Threshold
                reportID = m_ThresholdsOfCell__val_cell_interCellResistanceHighThreshold.ReportID;
                readOffset = m_ThresholdsOfCell__val_cell_interCellResistanceHighThreshold.FieldOffset;
                readWidth = m_ThresholdsOfCell__val_cell_interCellResistanceHighThreshold.FieldWidth;
                normalization = SystemControllerClass.GetFloatNormalization(m_ThresholdsOfCell__val_cell_interCellResistanceHighThreshold.Resolution);
                resultArray = new ushort[readWidth];
                vError = (V_ErrorCodes)client.readCache(resultArray, reportID, (byte)readOffset, MMX, readWidth);
                if (vError != V_ErrorCodes.V_OK)
                    return vError;
                temperature = Convert.ToSingle(resultArray[0]);
                if (temperature == 0)
                    temperature = 0.0001f;
                CellData.InterCellResistanceHighThreshold = temperature * normalization;

                // No separate intertier field is read; the intertier resistance threshold is
                // copied from the intercell value just stored.
                CellData.IntertierResistanceHighThreshold = CellData.InterCellResistanceHighThreshold;

                // Reaching this line means all eight reads returned V_OK, so V_OK is what is
                // returned.
                return vError;
            }

            /// <summary>
            /// Handles a cell threshold write request taken from the dispatcher context. For every
            /// batch entry and every string that GetAffectedStrings returns, it writes the
            /// threshold to the matching cell through the four-argument overload and mirrors the
            /// value into the cell object. It then enables the matching individual-threshold flag
            /// on the string and writes the string's alarm config. If all of this succeeds, the
            /// threshold report is refreshed in the cache. The final code goes into the response,
            /// and true is returned only for V_OK.
            /// </summary>
            public static bool Write_Cell_AlarmThresholds(vClient client, BLayer.HW.DispatcherHandlerContext ctx)
            {
                V_ErrorCodes vError;
                ushort reportID;
                bool success = false;
                // If no string is visited, for example when the batch list is empty or no string
                // is affected, vError keeps this initial value, and that value alone decides
                // success and the response codes.
                vError = (V_ErrorCodes)0x7FFF;                //Initialize the vError

                BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq request = ctx.GetRequestCtx<BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq>();
                BLayer.HW.CAbsHWResponse response = ctx.GetResponseCtx<BLayer.HW.CAbsHWResponse>();
                // The fallback object keeps the field writes at the end from failing on a null
                // response.
                if (null == response)
                {   //If for some bizarre reason the context's response object isn't properly set... create a new one
                    response = new BLayer.HW.CAbsHWResponse();

                }
                List<StringBO> stringBOs = FDM_HardwareSetup.GetAffectedStrings(request.BatteryID, request.StringID, request.WriteType);

                //Iterate through all the messages for the command
                foreach (BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.BatchInfo batch in request.Batch)
                {
                    //Iterate through all the strings that are affected by this write request
                    foreach (StringBO stringBO in stringBOs)
                    {
                        //find the correct cellBO
                        CellBO cellBO = stringBO.VOWMgr.FindCell(stringBO.Data.BatteryID, stringBO.Data.ID, batch.m_cellNumber);

                        if (null != cellBO)
                        {
                            vError = Write_Cell_AlarmThresholds(client, cellBO.Data.MMX, batch.m_thresholdType, batch.m_thresholdValue);
                            if (V_ErrorCodes.V_OK == vError) //Only if we did the write successfully
                            {
                                // The cell object is updated only after the hardware write returns
                                // V_OK. The temperature cases set CellTemperatureLowThreshold and
                                // CellTemperatureHighThreshold, not the _Hw properties that
                                // Read_Cell_AlarmThresholds fills. A threshold type without a case
                                // is written to hardware but not stored on the cell.
                                switch (batch.m_thresholdType)
                                {
                                    case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.InterCellVoltageDischargeThreshold:
                                        {
                                            cellBO.Data.InterCellVoltageDischargeThreshold = batch.m_thresholdValue;
                                            break;
                                        }
                                    case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellVoltageLowThreshold:
                                        {
                                            cellBO.Data.CellVoltageLowThreshold = batch.m_thresholdValue;
                                            break;
                                        }
                                    case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellVoltageHighThreshold:
                                        {
                                            cellBO.Data.CellVoltageHighThreshold = batch.m_thresholdValue;
                                            break;
                                        }
                                    case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellTemperatureLowThreshold:
                                        {
                                            cellBO.Data.CellTemperatureLowThreshold = batch.m_thresholdValue;
                                            break;
                                        }
                                    case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellTemperatureHighThreshold:
                                        {
                                            cellBO.Data.CellTemperatureHighThreshold = batch.m_thresholdValue;
                                            break;
                                        }
                                    case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.InternalResistanceLowThreshold:
                                        {
                                            cellBO.Data.InternalResistanceLowThreshold = batch.m_thresholdValue;
                                            break;
                                        }
                                    case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.InternalResistanceHighThreshold:
                                        {
                                            cellBO.Data.InternalResistanceHighThreshold = batch.m_thresholdValue;
                                            break;
                                        }
                                    case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.InterCellResistanceHighThreshold:
                                        {
                                            cellBO.Data.InterCellResistanceHighThreshold = batch.m_thresholdValue;
                                            break;
                                        }
                                    case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.IntertierResistanceHighThreshold:
                                        {
                                            cellBO.Data.IntertierResistanceHighThreshold = batch.m_thresholdValue;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else
                            {   //if the write didn't work, exit producing an error (break out of the loops)
                                // This break only leaves the string loop. The check after that
                                // loop then leaves the batch loop, so the flag update and the
                                // cache refresh are both skipped.
                                break;
                            }
                        }
                        else
                        {
                            // A string with no matching cell counts as success, so its enable flag
                            // is still set and its alarm config is still written below.
                            vError = V_ErrorCodes.V_OK;
                        }

                        if (V_ErrorCodes.V_OK == vError) //Only if we did the write successfully
                        {
                            // Sets the individual-threshold enable flag for the type just written.
                            // InterCellVoltageDischargeThreshold has no case here, so for that
                            // type the string's config is written again with its flags unchanged.
                            switch (batch.m_thresholdType)
                            {
                                case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellVoltageLowThreshold:
                                    {
                                        stringBO.AlarmData.LowCellVoltageIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
                                        break;
                                    }
                                case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellVoltageHighThreshold:
                                    {
                                        stringBO.AlarmData.HighCellVoltageIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
                                        break;
                                    }
                                case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellTemperatureLowThreshold:
                                    {
                                        stringBO.AlarmData.LowCellTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
                                        break;
                                    }
                                case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.CellTemperatureHighThreshold:
                                    {
                                        stringBO.AlarmData.HighCellTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
                                        break;
                                    }
                                case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.InternalResistanceLowThreshold:
                                    {
                                        stringBO.AlarmData.LowCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
                                        break;
                                    }
                                case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.InternalResistanceHighThreshold:
                                    {
                                        stringBO.AlarmData.HighCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
                                        break;
                                    }
                                case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.InterCellResistanceHighThreshold:
                                    {
                                        stringBO.AlarmData.HighInterCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
                                        break;
                                    }
                                case BLayer.HW.HardwareStartupConfig.CellThresholdWriteReq.Enum_ThresholdType.IntertierResistanceHighThreshold:
                                    {
                                        stringBO.AlarmData.HighIntertierResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                            // This result replaces vError. A failure here ends the current string
                            // loop, and the check below then ends the batch loop.
                            vError = Strings_AlarmsConfig.Write_AlarmConfigOfString_IndividualThresholdsEnables(client, stringBO.AlarmData, stringBO.Data.MMX, true);
                            if (V_ErrorCodes.V_OK != vError)
                                break;
                        }
                    }
                    // Stops processing later batch entries once any write in this entry has
                    // failed.
                    if (V_ErrorCodes.V_OK != vError)
                    {
                        break;
                    }
                }

                //Update the cache if we have no errors.
                if (V_ErrorCodes.V_OK == vError)
                {
                    // Refreshes the report named by the inter cell voltage discharge threshold
                    // descriptor, passing the highest cell index and 0 as the diagnostics refresh
                    // does; its result becomes the final outcome.
                    reportID = m_ThresholdsOfCell__val_cell_ep_interCellVoltageDischargeThreshold.ReportID;
                    vError = client.updateCache(reportID, EnumSecLevel.eTech, (ushort)(Constants.MaxCellsInSystem - 1), 0);
                }
         
                success = V_ErrorCodes.V_OK == vError;

                // CommErrorCode carries the raw enum number and CommErrorDescription its name.
                // ReturnCode is 0 for success and 1 for any failure, including a failed cache
                // refresh.
                response.CommErrorCode = (ushort)vError;
                response.CommErrorDescription = vError.ToString();
                response.ReturnCode = (success) ? (ushort)0 : (ushort)1;
                response.ReturnCodeDescription = (success) ? "OK" : "Cell threshold update has failed";

                return success;
            }
            #endregion
        }
        #endregion
    }
}

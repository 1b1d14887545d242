/*
 * Loads a set of alarm thresholds from the client's report cache into a StringAlarmData record.
 * The single method walks a fixed sequence of static field descriptors. Each descriptor supplies a
 * report ID, a field offset, a width in 16-bit words and a resolution code, which
 * SystemControllerClass.GetFloatNormalization turns into a float scale factor. Every block reuses
 * the same locals, allocates a buffer sized by the descriptor, passes the MMX value through to
 * client.readCache, and writes the result into one record property. The record is passed by ref,
 * so the caller sees both a newly created record and any properties filled before a failing read.
 */
using System;
using DLHelper;
using PelnoRen;
using BLayer.VOW.Entities;
namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class Strings_AlarmsConfig
        {
            /// <summary>
            /// Fills the caller's alarm record from the cached reports of the unit selected by MMX.
            /// Each threshold is read the same way: take the report ID, field offset and field
            /// width from its field descriptor, read that many words from the cache, then multiply
            /// the first word by the resolution factor. The reads run in a fixed order. When a read
            /// from the ambient temperature threshold through the thermal-runaway trigger fails,
            /// the method returns that error at once. Fields set before that point
            /// keep their new values, and later fields keep whatever the record already held.
            /// </summary>
            public static V_ErrorCodes Read_AlarmConfigOfString_Thresholds(vClient client, ref StringAlarmData thresholds, ushort MMX)
            {               
                // Holds the result of the most recent readCache call. Each block overwrites it, so
                // only the code from the latest read is still present when the method returns.
                V_ErrorCodes status;
                // The report ID, offset and width are reloaded from the current descriptor at the
                // start of every block, so nothing carries over from one threshold to the next.
                ushort rID;
                ushort offset;
                // fieldWidth both sizes the buffer and is the count passed to readCache, so the
                // buffer always holds exactly as many words as are requested.
                ushort fieldWidth;
                // Holds the raw word as a float. A raw 0 is replaced by 0.0001 before scaling, so
                // a stored float threshold is only exactly zero if the resolution factor itself is
                // zero.
                float value = 0.0f;

                // A null record is replaced before any read. Because the parameter is ref, the
                // caller receives that new instance even if the very first read fails.
                if (null == thresholds)
                {
                    // The new record starts with StringAlarmData's own default property values,
                    // and any property not reached before an early return keeps them.
                    thresholds = new StringAlarmData();
                }

                // Only the descriptor field differs from block to block. When copying a block for
                // a new threshold, all four descriptor references must be changed together;
                // otherwise the value is read from one field and scaled with another field's
                // resolution.
                rID = m_AlarmThres__val_bstg_tmp_ambientTemperatureLowGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_tmp_ambientTemperatureLowGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_tmp_ambientTemperatureLowGlobalThreshold.FieldWidth;
                // resolution is declared here and reassigned by every later block except the
                // trigger block, which reads the raw word without scaling.
                float resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_tmp_ambientTemperatureLowGlobalThreshold.Resolution);
                // A fresh buffer per read means words from an earlier threshold are never left in
                // place. The descriptor's width must be at least 1, or indexing output[0] below
                // throws IndexOutOfRangeException.
                ushort[] output = new ushort[fieldWidth];
                // The integer result of readCache is cast to V_ErrorCodes. The offset is cast to
                // byte, which keeps only the low 8 bits, so a descriptor offset of 300 would be
                // requested as 44. Descriptor offsets therefore need to stay within 0 to 255.
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                // Returning here leaves the record as the caller passed it, or freshly created,
                // because no property has been assigned yet.
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                // Only the first word is used, even when the field is wider. Convert.ToSingle
                // represents every ushort from 0 to 65535 exactly, so no precision is lost before
                // scaling.
                value = Convert.ToSingle(output[0]);
                // A raw 0 becomes 0.0001. With a resolution factor of 0.1, for example, the
                // property receives 0.00001 rather than 0.
                if (value == 0)
                {
                    value = 0.0001f;
                }
                // Worked example: if GetFloatNormalization returns 0.1 for this descriptor and the
                // cached word is 250, the stored threshold is 25.0.
                thresholds.LowAmbientTemperatureGlobalThreshold_Hw = (value) * resolution;


                // From this block on, a failed read returns with the earlier properties already
                // overwritten, so the caller can hold a mix of values from this call and older
                // contents.
                rID = m_AlarmThres__val_bstg_tmp_ambientTemperatureHighGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_tmp_ambientTemperatureHighGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_tmp_ambientTemperatureHighGlobalThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_tmp_ambientTemperatureHighGlobalThreshold.Resolution);
                // A new array is allocated for every field rather than reusing the previous one,
                // so a change of width between descriptors needs no resizing.
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                // The high ambient value is scaled by the factor fetched from its own descriptor
                // just above, not the one used for the low threshold.
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.HighAmbientTemperatureGlobalThreshold_Hw = (value) * resolution;

                // The individual ambient thresholds share one field holding two words. This
                // descriptor's width must be at least 2, otherwise reading output[1] below throws
                // IndexOutOfRangeException.
                rID = m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.LowAmbientTemperatureIndividualThreshold1_Hw = (value) * resolution;
                // The second word is converted and tested for zero on its own. Either threshold
                // can therefore be replaced by 0.0001 independently of the other, while both share
                // this descriptor's single resolution.
                value = Convert.ToSingle(output[1]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.LowAmbientTemperatureIndividualThreshold2_Hw = (value) * resolution;

                // Same two-word layout as the low individual field, read through its own
                // descriptor, which therefore also needs a width of at least 2.
                rID = m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.HighAmbientTemperatureIndividualThreshold1_Hw = (value) * resolution;
                // Worked example: with a width of 2, raw words 40 and 0, and a factor of 1, the
                // two high individual properties become 40 and 0.0001.
                value = Convert.ToSingle(output[1]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.HighAmbientTemperatureIndividualThreshold2_Hw = (value) * resolution;

                // From here through the equalize threshold, only output[0] is used from each
                // buffer, whatever width the descriptor gives.
                rID = m_AlarmThres__val_bstg_ep_overallVoltageLowThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_ep_overallVoltageLowThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_ep_overallVoltageLowThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_ep_overallVoltageLowThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                // Worked example: a raw word of 520 with a factor of 0.1 stores 52.0 in
                // BatteryStringOverallVoltageLowThreshold.
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.BatteryStringOverallVoltageLowThreshold = (value) * resolution;

                rID = m_AlarmThres__val_bstg_ep_overallVoltageHighThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_ep_overallVoltageHighThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_ep_overallVoltageHighThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_ep_overallVoltageHighThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.BatteryStringOverallVoltageHighThreshold = (value) * resolution;

                // If the float-current low read further down fails, the string-current high value
                // set here has already been updated, while the float-current and ripple properties
                // keep their previous contents.
                rID = m_AlarmThres__val_bstg_ec_stringCurrentHighThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_ec_stringCurrentHighThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_ec_stringCurrentHighThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_ec_stringCurrentHighThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.BatteryStringCurrentHighThreshold = (value) * resolution;

                rID = m_AlarmThres__val_bstg_ec_floatCurrentLowThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_ec_floatCurrentLowThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_ec_floatCurrentLowThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_ec_floatCurrentLowThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.BatteryStringFloatCurrentLowThreshold = (value) * resolution;

                rID = m_AlarmThres__val_bstg_ec_floatCurrentHighThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_ec_floatCurrentHighThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_ec_floatCurrentHighThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_ec_floatCurrentHighThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.BatteryStringFloatCurrentHighThreshold = (value) * resolution;

                // The zero replacement applies here as well, so a ripple threshold cached as 0 is
                // stored as 0.0001 times its resolution.
                rID = m_AlarmThres__val_bstg_ec_rippleCurrentHighThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_ec_rippleCurrentHighThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_ec_rippleCurrentHighThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_ec_rippleCurrentHighThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.BatteryStringRippleCurrentHighThreshold = (value) * resolution;

                // The low and high cell voltage values come from separate descriptors, so their
                // resolutions can differ even for the same raw word.
                rID = m_AlarmThres__val_bstg_ep_cellVoltageLowGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_ep_cellVoltageLowGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_ep_cellVoltageLowGlobalThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_ep_cellVoltageLowGlobalThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                // Worked example: a raw word of 0 with a factor of 0.001 stores 0.0000001, which
                // is close to zero but not equal to it.
                thresholds.CellVoltageLowGlobalThreshold = (value) * resolution;

                rID = m_AlarmThres__val_bstg_ep_cellVoltageHighGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_ep_cellVoltageHighGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_ep_cellVoltageHighGlobalThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_ep_cellVoltageHighGlobalThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.CellVoltageHighGlobalThreshold = (value) * resolution;

                // The position of each block decides which properties are already written when a
                // later read fails. Reordering these blocks changes that partial state as seen by
                // the caller.
                rID = m_AlarmThres__val_bstg_tmp_cellTemperatureLowGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_tmp_cellTemperatureLowGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_tmp_cellTemperatureLowGlobalThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_tmp_cellTemperatureLowGlobalThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.CellTemperatureLowGlobalThreshold_Hw = (value) * resolution;

                rID = m_AlarmThres__val_bstg_tmp_cellTemperatureHighGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_tmp_cellTemperatureHighGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_tmp_cellTemperatureHighGlobalThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_tmp_cellTemperatureHighGlobalThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.CellTemperatureHighGlobalThreshold_Hw = (value) * resolution;

                // A resistance cached as 0 comes back as 0.0001 times the factor, the same as the
                // voltage and temperature values.
                rID = m_AlarmThres__val_bstg_internalResistanceLowGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_internalResistanceLowGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_internalResistanceLowGlobalThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_internalResistanceLowGlobalThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.InternalResistanceLowGlobalThreshold = (value) * resolution;

                rID = m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.InternalResistanceHighGlobalThreshold = (value) * resolution;

                // Only a high threshold is read for inter-cell resistance in this sequence.
                rID = m_AlarmThres__val_bstg_interCellResistanceHighGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_interCellResistanceHighGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_interCellResistanceHighGlobalThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_interCellResistanceHighGlobalThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.IntercellResistanceHighGlobalThreshold = (value) * resolution;

                // The descriptor and the target property use different wording for this value, so
                // a search for one name will not find the other.
                rID = m_AlarmThres__val_bstg_ep_interCellVoltageDischargeGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_ep_interCellVoltageDischargeGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_ep_interCellVoltageDischargeGlobalThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_ep_interCellVoltageDischargeGlobalThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.DischargeIntercellVoltageHighGlobalThreshold = (value) * resolution;

                rID = m_AlarmThres__val_bstg_intertierResistanceHighGlobalThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_intertierResistanceHighGlobalThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_intertierResistanceHighGlobalThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_intertierResistanceHighGlobalThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.IntertierResistanceHighGlobalThreshold = (value) * resolution;

                // The two deviation thresholds below also return early when their read fails.
                rID = m_AlarmThres__val_bstg_tmp_maxCellToCellTemperatureDeviationThreshold.ReportID;
                // The deviation descriptors carry a max prefix that the target properties lack, so
                // descriptors and properties are matched by position in this sequence.
                offset = m_AlarmThres__val_bstg_tmp_maxCellToCellTemperatureDeviationThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_tmp_maxCellToCellTemperatureDeviationThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_tmp_maxCellToCellTemperatureDeviationThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                // Worked example: a raw word of 5 with a factor of 1 stores 5.0 as the
                // cell-to-cell deviation.
                thresholds.CellToCellTemperatureDeviationThreshold_Hw = (value) * resolution;

                rID = m_AlarmThres__val_bstg_tmp_maxCellToAmbientTemperatureDeviationThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_tmp_maxCellToAmbientTemperatureDeviationThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_tmp_maxCellToAmbientTemperatureDeviationThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_tmp_maxCellToAmbientTemperatureDeviationThreshold.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.CellToAmbientTemperatureDeviationThreshold_Hw = (value) * resolution;

                // The thermal-runaway blocks below also return at once when their read fails.
                rID = m_AlarmThres__ThermalRunaway_CellToCellTemperature.ReportID;
                // These thermal runaway deviation values go into properties separate from the
                // ordinary deviation thresholds above, and each is read through its own
                // descriptor.
                offset = m_AlarmThres__ThermalRunaway_CellToCellTemperature.FieldOffset;
                fieldWidth = m_AlarmThres__ThermalRunaway_CellToCellTemperature.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__ThermalRunaway_CellToCellTemperature.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                // The zero replacement still applies, so a cached 0 here is stored as 0.0001 times
                // this descriptor's factor.
                thresholds.ThermalRunaway_CellToCellTemperatureDeviationThreshold_Hw = (value) * resolution;

                rID = m_AlarmThres__ThermalRunaway_CellToAmbientTemperature.ReportID;
                offset = m_AlarmThres__ThermalRunaway_CellToAmbientTemperature.FieldOffset;
                fieldWidth = m_AlarmThres__ThermalRunaway_CellToAmbientTemperature.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__ThermalRunaway_CellToAmbientTemperature.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.ThermalRunaway_CellToAmbientTemperatureDeviationThreshold_Hw = (value) * resolution;

                rID = m_AlarmThres__ThermalRunaway_ChargerCurrentLevel1.ReportID;
                offset = m_AlarmThres__ThermalRunaway_ChargerCurrentLevel1.FieldOffset;
                fieldWidth = m_AlarmThres__ThermalRunaway_ChargerCurrentLevel1.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__ThermalRunaway_ChargerCurrentLevel1.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                // Level 1 and level 2 each have their own descriptor and their own resolution.
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.ThermalRunaway_ChargerCurrentLevel1Threshold = (value) * resolution;

                rID = m_AlarmThres__ThermalRunaway_ChargerCurrentLevel2.ReportID;
                offset = m_AlarmThres__ThermalRunaway_ChargerCurrentLevel2.FieldOffset;
                fieldWidth = m_AlarmThres__ThermalRunaway_ChargerCurrentLevel2.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__ThermalRunaway_ChargerCurrentLevel2.Resolution);
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                thresholds.ThermalRunaway_ChargerCurrentLevel2Threshold = (value) * resolution;

                // This block skips GetFloatNormalization. resolution still holds the charger level
                // 2 factor, but nothing here uses it.
                rID = m_AlarmThres__ThermalRunaway_Trigger.ReportID;
                offset = m_AlarmThres__ThermalRunaway_Trigger.FieldOffset;                
                fieldWidth = m_AlarmThres__ThermalRunaway_Trigger.FieldWidth;
                // As in the other blocks, the descriptor's width must be at least 1 for output[0]
                // to exist.
                output = new ushort[fieldWidth];
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                if (status != V_ErrorCodes.kNoError)
                {
                    return status;
                }
                // The raw first word is cast straight to EnumThermalRunawayTrigger, with no
                // scaling and no zero replacement. A raw 0 maps to the member whose value is 0. A
                // C# enum cast does not check its range, so a word with no named member is stored
                // as that number.
                thresholds.ThermalRunaway_Trigger = (EnumThermalRunawayTrigger)output[0];                  
               

                // The equalize-mode overall voltage high threshold is read after the trigger,
                // outside the early-return range stated in the summary, and its read status
                // becomes the method's return value.
                rID = m_AlarmThres__val_bstg_ep_equalizeModeOverallVoltageHighThreshold.ReportID;
                offset = m_AlarmThres__val_bstg_ep_equalizeModeOverallVoltageHighThreshold.FieldOffset;
                fieldWidth = m_AlarmThres__val_bstg_ep_equalizeModeOverallVoltageHighThreshold.FieldWidth;
                resolution = SystemControllerClass.GetFloatNormalization(m_AlarmThres__val_bstg_ep_equalizeModeOverallVoltageHighThreshold.Resolution);
                output = new ushort[fieldWidth];
                // If this read succeeds, the method reports success, since every earlier read
                // has already succeeded by this point.
                status = (V_ErrorCodes)client.readCache(output, rID, (byte)offset, MMX, fieldWidth);
                // Conversion and the zero replacement follow the same steps as the other float
                // thresholds, so a raw 0 becomes 0.0001 before scaling.
                value = Convert.ToSingle(output[0]);
                if (value == 0)
                {
                    value = 0.0001f;
                }
                // EqualizeAlarmThreshold is the last property written. When the method returns
                // kNoError, every property in this sequence has been assigned during this call.
                thresholds.EqualizeAlarmThreshold = (value) * resolution;

                // Returns kNoError only when every checked read succeeded and this final read
                // succeeded. An earlier failure has already returned before this point.
                return status;                
            }

           
        }    
    }
}

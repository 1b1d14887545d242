/*
 * Fills a string alarm configuration object from cached report data, one packed field at a time,
 * through a fixed chain of readCache calls on the supplied client. Each step looks up a report ID,
 * field offset and field width from a static field descriptor and reads into a one-element buffer
 * that every step shares. The word is then either cast straight into an enum or handed to a helper
 * whose properties split it into per-alarm settings. Sections run in order: global reporting,
 * acknowledge and global enable; per-alarm enable, latch, reporting and contact words for the
 * string; the same four for cells; and three thermal runaway words. Up to and including the
 * thermal runaway contact word, a non-success status ends the method with that code, and cfg keeps
 * whatever earlier sections already wrote.
 */
using System;
using NordeTra;
using FdmHelpers = NordeTra.FdmHelpers;


namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {

        /// <summary>
        /// 04-02 Alarm Configuration (String)
        /// MD.2900.pdf
        /// </summary>
        public partial class Strings_AlarmsConfig
        {

            /// <summary>
            /// Static, so it works only through the client and the static field descriptors and
            /// keeps no state between calls. cfg is passed by ref so that a null argument can be
            /// replaced and the new object reaches the caller. MMX is passed unchanged to every
            /// readCache call and is not otherwise used here. The caller should test the returned
            /// PelnoRen.V_ErrorCodes status before relying on cfg, because an early return leaves
            /// the later fields as they were.
            /// </summary>
            public static PelnoRen.V_ErrorCodes Read_AlarmConfigOfString_ExtraFields(PelnoRen.vClient client, ref BLayer.VOW.Entities.StringAlarmData cfg, ushort MMX)
            {
                // Parameters Sanity Check
                if (null == cfg){cfg = new BLayer.VOW.Entities.StringAlarmData();}

                // Return value
                PelnoRen.V_ErrorCodes ret;


                #region Data READING
                
                // m, q and r hold the report ID, field offset and field width for every section.
                // Each section reloads all three before its read, so no value carries over from
                // one section to the next.
                ushort m, q, r;
                // One-element buffer shared by all fourteen reads; only data[0] is ever consumed.
                // Each read overwrites it, so every section copies the word out, either directly
                // or into a helper's RawData, before the next readCache call.
                ushort[] data = new ushort[1];

                #region A - Global Alarm Reporting

                // Descriptor for the global alarm reporting word; its ReportID, FieldOffset and
                // FieldWidth tell readCache where the field sits in the cached report.
                m = m_AlarmCnf__st_bstg_globalAlarmReportingEnable.ReportID;
                q = m_AlarmCnf__st_bstg_globalAlarmReportingEnable.FieldOffset;
                r = m_AlarmCnf__st_bstg_globalAlarmReportingEnable.FieldWidth;

                // FieldOffset is narrowed to byte, so a descriptor's offset must fit in 0..255. In
                // the default unchecked context an offset of 260 would arrive as 4. The integer
                // result is cast to PelnoRen.V_ErrorCodes so it can be compared with the success
                // code.
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                // Any status other than ERROR_00_SUCCESS is returned as is, before this section
                // touches cfg, so a failed read never leaves a half-written section.
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                // The whole word is cast straight to the enum with no helper. An explicit enum
                // cast does not check that the value is a defined member, so an unexpected raw
                // value such as 7 is stored as-is rather than rejected.
                cfg.StringAlarmReportingControl = (BLayer.VOW.Entities.EnumStringAlarmConfigState)data[0];
                #endregion

                #region B - Acknowledge Alarms

                // Same read pattern as section A, against the acknowledge-alarms descriptor. The
                // previous word in data[0] has already been stored, so overwriting it here loses
                // nothing.
                m = m_AlarmCnf__st_bstg_acknowledgeAlarms.ReportID;
                q = m_AlarmCnf__st_bstg_acknowledgeAlarms.FieldOffset;
                r = m_AlarmCnf__st_bstg_acknowledgeAlarms.FieldWidth;

                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                // Like the global reporting flag, this is a single direct cast with no per-alarm
                // breakdown.
                cfg.AcknowledgeAlarms = (BLayer.VOW.Entities.EnumStringAlarmConfigState)data[0];
                
                #endregion

                #region C - Alarm Enable

                // Section C makes two reads: first the global enable word, which is cast directly,
                // then the per-alarm enable word, which needs a helper.
                m = m_AlarmCnf__st_bstg_globalAlarmEnable.ReportID;
                q = m_AlarmCnf__st_bstg_globalAlarmEnable.FieldOffset;
                r = m_AlarmCnf__st_bstg_globalAlarmEnable.FieldWidth;

                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                // Stored before the second read below, because that read replaces data[0].
                cfg.EnableGlobalThresholdsOnString = (BLayer.VOW.Entities.EnumStringAlarmConfigState)data[0];

                // Second read of section C; because m, q and r are shared, all three are reloaded
                // from the per-alarm enable descriptor before the call.
                m = m_AlarmCnf__AlarmEnableOnString.ReportID;
                q = m_AlarmCnf__AlarmEnableOnString.FieldOffset;
                r = m_AlarmCnf__AlarmEnableOnString.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                // A new helper instance is made for this word. RawData must be set before any of
                // its properties are read, since the properties are taken from that single raw
                // value.
                FdmHelpers.vHelper_AlarmEnableOnString h = new FdmHelpers.vHelper_AlarmEnableOnString();
                h.RawData = data[0];
                // Thirteen string-level alarms are copied from this one word, each cast to
                // EnumStringAlarmConfigState. The same thirteen alarms recur in sections D, E and
                // F with latch, reporting and contact values, so adding an alarm means touching
                // all four blocks. Helper and cfg names differ in places, for example
                // OfflineModeAlarmEnable feeds StringOfflineAlarmEnable.
                cfg.HighAmbientTemperatureAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.HighAmbientTemperatureEnable;
                cfg.HighFloatCurrentAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.HighFloatCurrentEnable;
                cfg.HighInterTierResistanceAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.HighInterTierResistanceEnable;
                cfg.HighOverallVoltageAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.HighOverallVoltageEnable;
                cfg.HighRippleCurrentAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.HighRippleCurrentEnable;
                cfg.HighStringCurrentAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.HighStringCurrentEnable;
                cfg.LowAmbientTemperatureAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.LowAmbientTemperatureEnable;
                cfg.LowFloatCurrentAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.LowFloatCurrentEnable;
                cfg.LowOverallVoltageAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.LowOverallVoltageEnable;
                cfg.StringOfflineAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.OfflineModeAlarmEnable;
                cfg.EqualizeAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.EqualizeAlarmEnable;
                cfg.CellToCellTemperatureDeviationEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.CellToCellTemperatureAlarmEnable;
                cfg.CellToAmbientTemperatureDeviationEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)h.CellToAmbientTemperatureAlarmEnable;
                #endregion

                #region D - Latching

                // Section D reads the string latch word through its own descriptor. The layout is
                // decoded by the latch helper, not the enable helper, so each descriptor must stay
                // paired with its matching helper type.
                m = m_AlarmCnf__AlarmLatchOnString.ReportID;
                q = m_AlarmCnf__AlarmLatchOnString.FieldOffset;
                r = m_AlarmCnf__AlarmLatchOnString.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                // Loaded only after the status check, so a word from a failed read never reaches
                // the helper.
                FdmHelpers.vHelper_AlarmLatchOnString z = new FdmHelpers.vHelper_AlarmLatchOnString();
                z.RawData = data[0];

                // Latch values go into EnumStringAlarmConfigLatching rather than the state enum
                // used for enable and reporting. The cast does not range-check, so the helper's
                // values must follow that enum's numbering.
                cfg.HighAmbientTemperatureAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.HighAmbientTemperatureLatch;
                cfg.HighFloatCurrentAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.HighFloatCurrentLatch;
                cfg.HighInterTierResistanceAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.HighInterTierResistanceLatch;
                cfg.HighOverallVoltageAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.HighOverallVoltageLatch;
                cfg.HighRippleCurrentAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.HighRippleCurrentLatch;
                cfg.HighStringCurrentAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.HighStringCurrentLatch;
                cfg.LowAmbientTemperatureAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.LowAmbientTemperatureLatch;
                cfg.LowFloatCurrentAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.LowFloatCurrentLatch;
                cfg.LowOverallVoltageAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.LowOverallVoltageLatch;
                cfg.StringOfflineAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.OfflineModeAlarmLatch;
                cfg.EqualizeAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.EqualizeAlarmEnableLatch;
                cfg.CellToCellTemperatureDeviationLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.CellToCellTemperatureAlarmLatch;
                cfg.CellToAmbientTemperatureDeviationLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)z.CellToAmbientTemperatureAlarmLatch;
                #endregion

                #region E - Reporting

                // Section E reads the per-alarm reporting word for the string, separate from the
                // single global reporting flag read in section A.
                m = m_AlarmCnf__AlarmReportingOnString.ReportID;
                q = m_AlarmCnf__AlarmReportingOnString.FieldOffset;
                r = m_AlarmCnf__AlarmReportingOnString.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                // Same helper pattern as before: RawData first, then thirteen property reads.
                FdmHelpers.vHelper_AlarmReportingOnString x = new FdmHelpers.vHelper_AlarmReportingOnString();
                x.RawData = data[0];

                // Reporting settings share EnumStringAlarmConfigState with the enable flags of
                // section C, so both blocks are interpreted with the same enum.
                cfg.HighAmbientTemperatureAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.HighAmbientTemperatureAlarmReporting;
                cfg.HighFloatCurrentAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.HighFloatCurrentAlarmReporting;
                cfg.HighInterTierResistanceAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.HighInterTierResistanceAlarmReporting;
                cfg.HighOverallVoltageAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.HighOverallVoltageAlarmReporting;
                cfg.HighRippleCurrentAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.HighRippleCurrentAlarmReporting;
                cfg.HighStringCurrentAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.HighStringCurrentAlarmReporting;
                cfg.LowAmbientTemperatureAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.LowAmbientTemperatureAlarmReporting;
                cfg.LowFloatCurrentAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.LowFloatCurrentAlarmReporting;
                cfg.LowOverallVoltageAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.LowOverallVoltageAlarmReporting;
                cfg.StringOfflineAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.OfflineModeAlarmReporting;
                cfg.EqualizeAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.EqualizeAlarmReporting;
                cfg.CellToCellTemperatureDeviationReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.CellToCellTemperatureAlarmReporting;
                cfg.CellToAmbientTemperatureDeviationReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)x.CellToAmbientTemperatureAlarmReporting;
                #endregion

                #region F - Maintenance
                // The region is titled Maintenance, but the descriptor and the targets are the
                // per-alarm contact word. Its values are cast to EnumStringAlarmMaintenance.
                m = m_AlarmCnf__AlarmContactOnString.ReportID;
                q = m_AlarmCnf__AlarmContactOnString.FieldOffset;
                r = m_AlarmCnf__AlarmContactOnString.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                // The contact helper yields the same thirteen string alarms as sections C, D and
                // E, but as contact settings.
                FdmHelpers.vHelper_AlarmContactOnString y = new FdmHelpers.vHelper_AlarmContactOnString();
                y.RawData = data[0];

                cfg.HighAmbientTemperatureAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.HighAmbientTemperatureContact;
                cfg.HighFloatCurrentAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.HighFloatCurrentContact;
                cfg.HighInterTierResistanceAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.HighInterTierResistanceContact;
                cfg.HighOverallVoltageAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.HighOverallVoltageContact;
                cfg.HighRippleCurrentAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.HighRippleCurrentContact;
                cfg.HighStringCurrentAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.HighStringCurrentContact;
                cfg.LowAmbientTemperatureAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.LowAmbientTemperatureContact;
                cfg.LowFloatCurrentAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.LowFloatCurrentContact;
                cfg.LowOverallVoltageAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.LowOverallVoltageContact;
                cfg.StringOfflineAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.OfflineModeAlarmContact;
                cfg.EqualizeAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.EqualizeAlarmContact;
                cfg.CellToCellTemperatureDeviationContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.CellToCellTemperatureAlarmContact;
                cfg.CellToAmbientTemperatureDeviationContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)y.CellToAmbientTemperatureAlarmContact;
                #endregion

                #region G - Cell Alarm Profile

                #region 01
                // Section G repeats the enable, latch, reporting and contact pattern for
                // cell-level alarms. Each setting type has its own word, descriptor and helper,
                // and each word covers seven cell alarms instead of thirteen.
                m = m_AlarmCnf__AlarmEnableOnCell.ReportID;
                q = m_AlarmCnf__AlarmEnableOnCell.FieldOffset;
                r = m_AlarmCnf__AlarmEnableOnCell.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                FdmHelpers.vHelper_AlarmEnableOnCell k = new FdmHelpers.vHelper_AlarmEnableOnCell();
                k.RawData = data[0];

                // Cell enable values share EnumStringAlarmConfigState with the string-level
                // enables, although they come from a different word.
                cfg.HighCellResistanceAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)k.HighCellResistanceEnable;
                cfg.HighCellTemperatureAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)k.HighCellTemperatureEnable;
                cfg.HighCellVoltageAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)k.HighCellVoltageEnable;
                cfg.HighInterCellResistanceAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)k.HighInterCellResistanceEnable;
                cfg.LowCellResistanceAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)k.LowCellResistanceEnable;
                cfg.LowCellTemperatureAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)k.LowCellTemperatureEnable;
                cfg.LowCellVoltageAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)k.LowCellVoltageEnable;
                #endregion

                #region 02
                // Cell latch word. The seven cell enable fields are already stored, so this read
                // can safely overwrite data[0].
                m = m_AlarmCnf__AlarmLatchOnCell.ReportID;
                q = m_AlarmCnf__AlarmLatchOnCell.FieldOffset;
                r = m_AlarmCnf__AlarmLatchOnCell.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                FdmHelpers.vHelper_AlarmLatchOnCell j = new FdmHelpers.vHelper_AlarmLatchOnCell();
                j.RawData = data[0];

                // The same latching enum as the string latches of section D, here filled for the
                // seven cell alarms.
                cfg.HighCellResistanceAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)j.HighCellResistanceLatch;
                cfg.HighCellTemperatureAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)j.HighCellTemperatureLatch;
                cfg.HighCellVoltageAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)j.HighCellVoltageLatch;
                cfg.HighInterCellResistanceAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)j.HighInterCellResistanceLatch;
                cfg.LowCellResistanceAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)j.LowCellResistanceLatch;
                cfg.LowCellTemperatureAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)j.LowCellTemperatureLatch;
                cfg.LowCellVoltageAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)j.LowCellVoltageLatch;
                #endregion
                
                #region 03
                // Cell reporting word, split by the cell reporting helper into the seven cell
                // alarms.
                m = m_AlarmCnf__AlarmReportingOnCell.ReportID;
                q = m_AlarmCnf__AlarmReportingOnCell.FieldOffset;
                r = m_AlarmCnf__AlarmReportingOnCell.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                FdmHelpers.vHelper_AlarmReportingOnCell i = new FdmHelpers.vHelper_AlarmReportingOnCell();
                i.RawData = data[0];

                cfg.HighCellResistanceAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)i.HighCellResistanceAlarmReporting;
                cfg.HighCellTemperatureAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)i.HighCellTemperatureAlarmReporting;
                cfg.HighCellVoltageAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)i.HighCellVoltageAlarmReporting;
                cfg.HighInterCellResistanceAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)i.HighInterCellResistanceAlarmReporting;
                cfg.LowCellResistanceAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)i.LowCellResistanceAlarmReporting;
                cfg.LowCellTemperatureAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)i.LowCellTemperatureAlarmReporting;
                cfg.LowCellVoltageAlarmReporting = (BLayer.VOW.Entities.EnumStringAlarmConfigState)i.LowCellVoltageAlarmReporting;
                #endregion

                #region 04
                // Cell contact word; its values go into EnumStringAlarmMaintenance like the string
                // contact settings of section F.
                m = m_AlarmCnf__AlarmContactOnCell.ReportID;
                q = m_AlarmCnf__AlarmContactOnCell.FieldOffset;
                r = m_AlarmCnf__AlarmContactOnCell.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;

                FdmHelpers.vHelper_AlarmContactOnCell l = new FdmHelpers.vHelper_AlarmContactOnCell();
                l.RawData = data[0];

                cfg.HighCellResistanceAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)l.HighCellResistanceContact;
                cfg.HighCellTemperatureAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)l.HighCellTemperatureContact;
                cfg.HighCellVoltageAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)l.HighCellVoltageContact;
                cfg.HighInterCellResistanceAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)l.HighInterCellResistanceContact;
                cfg.LowCellResistanceAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)l.LowCellResistanceContact;
                cfg.LowCellTemperatureAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)l.LowCellTemperatureContact;
                cfg.LowCellVoltageAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)l.LowCellVoltageContact;
                #endregion

                #endregion

                #region H - Thermal Runaway

                #region 01
                // Section H reads three words for the thermal runaway set, whose descriptors and
                // helpers carry a SetB suffix. Each word covers five alarms: the thermal runaway
                // alarm itself, two temperature deviations and two charger current levels.
                m = m_AlarmCnf__AlarmEnableOnStringSetB.ReportID;
                q = m_AlarmCnf__AlarmEnableOnStringSetB.FieldOffset;
                r = m_AlarmCnf__AlarmEnableOnStringSetB.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;
                FdmHelpers.vHelper_AlarmEnableOnStringSetB g = new FdmHelpers.vHelper_AlarmEnableOnStringSetB();
                g.RawData = data[0];

                // The cell-to-cell and cell-to-ambient settings here land in ThermalRunaway_
                // prefixed cfg properties, distinct from the deviation settings written in
                // sections C to F.
                cfg.ThermalRunawayAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)g.ThermalRunawayAlarmEnable;
                cfg.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)g.CellToAmbientTemperatureAlarmEnable;
                cfg.ThermalRunaway_CellToCellTemperatureDeviationAlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)g.CellToCellTemperatureAlarmEnable;
                // ChargerCurrentOne and ChargerCurrentTwo on the helper map to Level1 and Level2
                // on cfg.
                cfg.ThermalRunaway_ChargerCurrentLevel1AlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)g.ChargerCurrentOneAlarmEnable;
                cfg.ThermalRunaway_ChargerCurrentLevel2AlarmEnable = (BLayer.VOW.Entities.EnumStringAlarmConfigState)g.ChargerCurrentTwoAlarmEnable;
                #endregion

                #region 02
                // In this section the contact word is read before the latch word, whereas sections
                // D to F read latch before contact. The order decides which settings are already
                // written if the method stops early.
                m = m_AlarmCnf__AlarmContactOnStringSetB.ReportID;
                q = m_AlarmCnf__AlarmContactOnStringSetB.FieldOffset;
                r = m_AlarmCnf__AlarmContactOnStringSetB.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                if (PelnoRen.V_ErrorCodes.ERROR_00_SUCCESS != ret)
                    return ret;
                FdmHelpers.vHelper_AlarmContactOnStringSetB f = new FdmHelpers.vHelper_AlarmContactOnStringSetB();
                f.RawData = data[0];

                // Cast to EnumStringAlarmMaintenance, matching the contact enums of sections F and
                // G.
                cfg.ThermalRunawayAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)f.ThermalRunawayAlarmContact;
                cfg.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)f.CellToAmbientTemperatureAlarmContact;
                cfg.ThermalRunaway_CellToCellTemperatureDeviationAlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)f.CellToCellTemperatureAlarmContact;
                cfg.ThermalRunaway_ChargerCurrentLevel1AlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)f.ChargerCurrentOneAlarmContact;
                cfg.ThermalRunaway_ChargerCurrentLevel2AlarmContact = (BLayer.VOW.Entities.EnumStringAlarmMaintenance)f.ChargerCurrentTwoAlarmContact;
                #endregion

                #region 03
                // Final read: the thermal runaway latch word, located through the SetB latch
                // descriptor.
                m = m_AlarmCnf__AlarmLatchOnStringSetB.ReportID;
                q = m_AlarmCnf__AlarmLatchOnStringSetB.FieldOffset;
                r = m_AlarmCnf__AlarmLatchOnStringSetB.FieldWidth;
                ret = (PelnoRen.V_ErrorCodes)client.readCache(data, m, (byte)q, MMX, r);
                // Loaded from data[0] as left by the read just above, then split into five latch
                // settings like the other SetB helpers.
                FdmHelpers.vHelper_AlarmLatchOnStringSetB e = new FdmHelpers.vHelper_AlarmLatchOnStringSetB();
                e.RawData = data[0];

                // Latch values use EnumStringAlarmConfigLatching, as in sections D and G.
                cfg.ThermalRunawayAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)e.ThermalRunawayAlarmLatch;
                cfg.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)e.CellToAmbientTemperatureAlarmLatch;
                cfg.ThermalRunaway_CellToCellTemperatureDeviationAlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)e.CellToCellTemperatureAlarmLatch;
                cfg.ThermalRunaway_ChargerCurrentLevel1AlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)e.ChargerCurrentOneAlarmLatch;
                cfg.ThermalRunaway_ChargerCurrentLevel2AlarmLatch = (BLayer.VOW.Entities.EnumStringAlarmConfigLatching)e.ChargerCurrentTwoAlarmLatch;
                #endregion
                

                #endregion

                #endregion


                return ret;
            }
        }
    }
}

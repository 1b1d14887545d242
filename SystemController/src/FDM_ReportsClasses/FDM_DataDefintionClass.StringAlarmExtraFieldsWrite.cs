/*
 * Sends the extra alarm fields of one string's alarm configuration to a remote unit through a
 * vClient, and also runs the full three-stage write of that configuration. Each write reads a
 * report ID, field offset and field width from a static field descriptor, puts one ushort into a
 * shared buffer and calls writeServer at Service security level. The writes are chained on the
 * returned error code, so the first failure skips every later write and its code becomes the
 * result. Per-alarm flags for enable, latch, reporting and contact are set on vHelper objects, and
 * only each helper's RawData word is sent. The combined routine runs the thresholds stage, then
 * the individual threshold enables stage, then these extra fields, and stops at the first stage
 * that fails.
 */
using PelnoRen;


using PelnoRen;


using NordeTra.FdmHelpers;
using NordeTra;
using SystemController;
using BLayer.VOW.Entities;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {

                //######################################################################################################################################        
        //## ALARM CONFIGURATION
        //######################################################################################################################################
        public partial class Strings_AlarmsConfig
        {
            //##########################################################################################
            //## IMPORT CONFIGURATION FILE
            //##########################################################################################
            //  Goal: ..........: AlarmCnf.* files are written to string - sets stage memory 
            //###########################################################################################
            #region Write_AlarmConfigOfString
            //####################################
            public static V_ErrorCodes Write_AlarmConfigOfString_ExtraFields(vClient client, StringAlarmData cfg, ushort MMX, bool updateCache)
            {
                // The UnknownError start value is never returned, because the first writeServer
                // call below always assigns err before it is tested.
                V_ErrorCodes err = V_ErrorCodes.UnknownError;
                // These four locals are shared by all fifteen write blocks and are overwritten by
                // each one. remoteModuleId keeps the report ID of the last block that ran, and
                // that value is what updateCache uses at the end of the method.
                ushort remoteModuleId;
                ushort fieldOffset;
                ushort fieldWidth;
                ushort[] value;
                //#############################################################################
                // AlarmConfig: TAB_String_ThresholdGeneral
                remoteModuleId = m_AlarmCnf__st_bstg_globalAlarmReportingEnable.ReportID;
                fieldOffset = m_AlarmCnf__st_bstg_globalAlarmReportingEnable.FieldOffset;
                fieldWidth = m_AlarmCnf__st_bstg_globalAlarmReportingEnable.FieldWidth;
                // The buffer is allocated once, sized by the first descriptor's width, and reused
                // for every later write. Only element 0 is ever filled. This width must be at
                // least 1, or the next assignment throws IndexOutOfRangeException before any write
                // is sent.
                value = new ushort[fieldWidth];
                // The reporting-control value is cast straight to ushort, so its numeric value is
                // sent without any range check.
                value[0] = (ushort)cfg.StringAlarmReportingControl;
                // Offset and width are narrowed to byte for the call. In an unchecked context a
                // value above 255 would wrap, so an offset of 260 would be sent as 4. The same
                // narrowing applies to every later write.
                err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                // Each later block runs only when every write before it returned NONE. Once one
                // write fails, err keeps that failure code through to the return, and the
                // remaining fields on the device are left unwritten.
                if (err == V_ErrorCodes.NONE)
                {
                    // Element 0 is refilled before the descriptor is read. This order is harmless,
                    // because the previous write has already been sent and the array is not read
                    // again until the next writeServer call.
                    value[0] = (ushort)cfg.AcknowledgeAlarms;
                    remoteModuleId = m_AlarmCnf__st_bstg_acknowledgeAlarms.ReportID;
                    fieldOffset = m_AlarmCnf__st_bstg_acknowledgeAlarms.FieldOffset;
                    fieldWidth = m_AlarmCnf__st_bstg_acknowledgeAlarms.FieldWidth;
                    // This block sends its own descriptor width while reusing the buffer sized at
                    // the first write.
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                }
                if (err == V_ErrorCodes.NONE)
                {
                    // The same buffer element now carries the global-thresholds enable flag,
                    // following the same pattern as the two writes above.
                    value[0] = (ushort)cfg.EnableGlobalThresholdsOnString;
                    remoteModuleId = m_AlarmCnf__st_bstg_globalAlarmEnable.ReportID;
                    fieldOffset = m_AlarmCnf__st_bstg_globalAlarmEnable.FieldOffset;
                    fieldWidth = m_AlarmCnf__st_bstg_globalAlarmEnable.FieldWidth;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                }
                //#############################################################################
                // Alarm Configuration: AlarmEnableOnString
                if (err == V_ErrorCodes.NONE)
                {
                    // The thirteen per-string alarm enable flags are all written as a single word
                    // to the AlarmEnableOnString field.
                    remoteModuleId = m_AlarmCnf__AlarmEnableOnString.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmEnableOnString.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmEnableOnString.FieldWidth;
                    // A fresh helper is created, so any flag not set below keeps the helper's
                    // default value rather than a value left over from another block.
                    vHelper_AlarmEnableOnString strval = new vHelper_AlarmEnableOnString();
                    // Each configuration value is cast to ushort and handed to the helper. How the
                    // helper folds it into RawData is decided by the helper type, not here.
                    strval.HighInterTierResistanceEnable = (ushort)cfg.HighInterTierResistanceAlarmEnable;
                    strval.LowAmbientTemperatureEnable = (ushort)cfg.LowAmbientTemperatureAlarmEnable;
                    strval.HighAmbientTemperatureEnable = (ushort)cfg.HighAmbientTemperatureAlarmEnable;
                    strval.LowOverallVoltageEnable = (ushort)cfg.LowOverallVoltageAlarmEnable;
                    strval.HighOverallVoltageEnable = (ushort)cfg.HighOverallVoltageAlarmEnable;
                    strval.HighStringCurrentEnable = (ushort)cfg.HighStringCurrentAlarmEnable;
                    strval.LowFloatCurrentEnable = (ushort)cfg.LowFloatCurrentAlarmEnable;
                    strval.HighFloatCurrentEnable = (ushort)cfg.HighFloatCurrentAlarmEnable;
                    strval.HighRippleCurrentEnable = (ushort)cfg.HighRippleCurrentAlarmEnable;
                    // The helper property and the configuration property have different names
                    // here: OfflineModeAlarmEnable is set from StringOfflineAlarmEnable.
                    strval.OfflineModeAlarmEnable = (ushort)cfg.StringOfflineAlarmEnable;
                    strval.EqualizeAlarmEnable = (ushort)cfg.EqualizeAlarmEnable;
                    // The two temperature deviation flags come from the configuration's
                    // ...DeviationEnable properties, even though the helper names them
                    // ...AlarmEnable.
                    strval.CellToCellTemperatureAlarmEnable = (ushort)cfg.CellToCellTemperatureDeviationEnable;
                    strval.CellToAmbientTemperatureAlarmEnable = (ushort)cfg.CellToAmbientTemperatureDeviationEnable;
                    
                    // Only the packed RawData word is sent. The individual helper properties are
                    // not transmitted on their own.
                    value[0] = strval.RawData;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                }
                //#############################################################################
                // Alarm Configuration: LatchOnString
                if (err == V_ErrorCodes.NONE)
                {
                    // The latch word covers the same thirteen string alarms as the enable word and
                    // is written to its own descriptor.
                    remoteModuleId = m_AlarmCnf__AlarmLatchOnString.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmLatchOnString.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmLatchOnString.FieldWidth;
                    // A new latch helper is used, separate from the enable helper, so the two
                    // words are built independently.
                    vHelper_AlarmLatchOnString strvalLatchOnString = new vHelper_AlarmLatchOnString();
                    strvalLatchOnString.HighAmbientTemperatureLatch = (ushort)cfg.HighAmbientTemperatureAlarmLatch;
                    strvalLatchOnString.HighFloatCurrentLatch = (ushort)cfg.HighFloatCurrentAlarmLatch;
                    strvalLatchOnString.HighInterTierResistanceLatch = (ushort)cfg.HighInterTierResistanceAlarmLatch;
                    strvalLatchOnString.HighOverallVoltageLatch = (ushort)cfg.HighOverallVoltageAlarmLatch;
                    strvalLatchOnString.HighRippleCurrentLatch = (ushort)cfg.HighRippleCurrentAlarmLatch;
                    strvalLatchOnString.HighStringCurrentLatch = (ushort)cfg.HighStringCurrentAlarmLatch;
                    strvalLatchOnString.LowAmbientTemperatureLatch = (ushort)cfg.LowAmbientTemperatureAlarmLatch;
                    strvalLatchOnString.LowFloatCurrentLatch = (ushort)cfg.LowFloatCurrentAlarmLatch;
                    strvalLatchOnString.LowOverallVoltageLatch = (ushort)cfg.LowOverallVoltageAlarmLatch;
                    // The offline latch is again mapped across names: OfflineModeAlarmLatch is set
                    // from StringOfflineAlarmLatch.
                    strvalLatchOnString.OfflineModeAlarmLatch = (ushort)cfg.StringOfflineAlarmLatch;
                    // The helper property EqualizeAlarmEnableLatch is set from
                    // cfg.EqualizeAlarmLatch, not from the equalize enable flag.
                    strvalLatchOnString.EqualizeAlarmEnableLatch = (ushort)cfg.EqualizeAlarmLatch;
                    strvalLatchOnString.CellToCellTemperatureAlarmLatch = (ushort)cfg.CellToCellTemperatureDeviationLatch;
                    strvalLatchOnString.CellToAmbientTemperatureAlarmLatch = (ushort)cfg.CellToAmbientTemperatureDeviationLatch;

                    value[0] = strvalLatchOnString.RawData;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                }
                //#############################################################################
                // Alarm Configuration: AlarmReportingOnString
                if (err == V_ErrorCodes.NONE)
                {
                    // The reporting word for the thirteen string alarms goes to the
                    // AlarmReportingOnString descriptor, and only if every write so far succeeded.
                    remoteModuleId = m_AlarmCnf__AlarmReportingOnString.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmReportingOnString.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmReportingOnString.FieldWidth;
                    // Each reporting flag is copied from the configuration property of the
                    // matching alarm with a ushort cast.
                    vHelper_AlarmReportingOnString strvalAlarmReportingOnString = new vHelper_AlarmReportingOnString();
                    strvalAlarmReportingOnString.HighAmbientTemperatureAlarmReporting = (ushort)cfg.HighAmbientTemperatureAlarmReporting;
                    strvalAlarmReportingOnString.HighFloatCurrentAlarmReporting = (ushort)cfg.HighFloatCurrentAlarmReporting;
                    strvalAlarmReportingOnString.HighInterTierResistanceAlarmReporting = (ushort)cfg.HighInterTierResistanceAlarmReporting;
                    strvalAlarmReportingOnString.HighOverallVoltageAlarmReporting = (ushort)cfg.HighOverallVoltageAlarmReporting;
                    strvalAlarmReportingOnString.HighRippleCurrentAlarmReporting = (ushort)cfg.HighRippleCurrentAlarmReporting;
                    strvalAlarmReportingOnString.HighStringCurrentAlarmReporting = (ushort)cfg.HighStringCurrentAlarmReporting;
                    strvalAlarmReportingOnString.LowAmbientTemperatureAlarmReporting = (ushort)cfg.LowAmbientTemperatureAlarmReporting;
                    strvalAlarmReportingOnString.LowFloatCurrentAlarmReporting = (ushort)cfg.LowFloatCurrentAlarmReporting;
                    strvalAlarmReportingOnString.LowOverallVoltageAlarmReporting = (ushort)cfg.LowOverallVoltageAlarmReporting;
                    strvalAlarmReportingOnString.OfflineModeAlarmReporting = (ushort)cfg.StringOfflineAlarmReporting;
                    strvalAlarmReportingOnString.EqualizeAlarmReporting = (ushort)cfg.EqualizeAlarmReporting;
                    strvalAlarmReportingOnString.CellToCellTemperatureAlarmReporting = (ushort)cfg.CellToCellTemperatureDeviationReporting;
                    strvalAlarmReportingOnString.CellToAmbientTemperatureAlarmReporting = (ushort)cfg.CellToAmbientTemperatureDeviationReporting;

                    // Element 0 is overwritten with the reporting word. The latch word from the
                    // previous block has already been sent and is not kept.
                    value[0] = strvalAlarmReportingOnString.RawData;

                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                }
                //#############################################################################
                // Alarm Configuration: AlarmContactOnString
                if (err == V_ErrorCodes.NONE)
                {
                    // The contact word for the thirteen string alarms is the last of the four
                    // words that describe the string-level alarm set.
                    remoteModuleId = m_AlarmCnf__AlarmContactOnString.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmContactOnString.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmContactOnString.FieldWidth;
                    // The contact helper is filled the same way as the enable, latch and reporting
                    // helpers, with the same offline and deviation name mappings.
                    vHelper_AlarmContactOnString strvalAlarmContactOnString = new vHelper_AlarmContactOnString();
                    strvalAlarmContactOnString.HighInterTierResistanceContact = (ushort)cfg.HighInterTierResistanceAlarmContact;
                    strvalAlarmContactOnString.LowAmbientTemperatureContact = (ushort)cfg.LowAmbientTemperatureAlarmContact;
                    strvalAlarmContactOnString.HighAmbientTemperatureContact = (ushort)cfg.HighAmbientTemperatureAlarmContact;
                    strvalAlarmContactOnString.LowOverallVoltageContact = (ushort)cfg.LowOverallVoltageAlarmContact;
                    strvalAlarmContactOnString.HighOverallVoltageContact = (ushort)cfg.HighOverallVoltageAlarmContact;
                    strvalAlarmContactOnString.HighStringCurrentContact = (ushort)cfg.HighStringCurrentAlarmContact;
                    strvalAlarmContactOnString.LowFloatCurrentContact = (ushort)cfg.LowFloatCurrentAlarmContact;
                    strvalAlarmContactOnString.HighFloatCurrentContact = (ushort)cfg.HighFloatCurrentAlarmContact;
                    strvalAlarmContactOnString.HighRippleCurrentContact = (ushort)cfg.HighRippleCurrentAlarmContact;
                    strvalAlarmContactOnString.OfflineModeAlarmContact = (ushort)cfg.StringOfflineAlarmContact;
                    strvalAlarmContactOnString.EqualizeAlarmContact = (ushort)cfg.EqualizeAlarmContact;
                    strvalAlarmContactOnString.CellToCellTemperatureAlarmContact = (ushort)cfg.CellToCellTemperatureDeviationContact;
                    strvalAlarmContactOnString.CellToAmbientTemperatureAlarmContact = (ushort)cfg.CellToAmbientTemperatureDeviationContact;


                    // Only the packed contact word is sent. The helper instance is dropped at the
                    // end of the block.
                    value[0] = strvalAlarmContactOnString.RawData;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                }
                //#############################################################################
                // Alarm Configuration: AlarmEnableOnCell
                if (err == V_ErrorCodes.NONE)
                {
                    // The cell-level blocks start here. Each covers the same seven cell alarms
                    // (cell voltage, temperature and resistance low and high, plus inter-cell
                    // resistance) across enable, latch, reporting and contact.
                    remoteModuleId = m_AlarmCnf__AlarmEnableOnCell.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmEnableOnCell.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmEnableOnCell.FieldWidth;
                    // The cell enable helper takes seven flags, compared with thirteen for the
                    // string-level helpers.
                    vHelper_AlarmEnableOnCell strvalAlarmEnableOnCell = new vHelper_AlarmEnableOnCell();
                    strvalAlarmEnableOnCell.HighCellResistanceEnable = (ushort)cfg.HighCellResistanceAlarmEnable;
                    strvalAlarmEnableOnCell.HighCellTemperatureEnable = (ushort)cfg.HighCellTemperatureAlarmEnable;
                    strvalAlarmEnableOnCell.HighCellVoltageEnable = (ushort)cfg.HighCellVoltageAlarmEnable;
                    strvalAlarmEnableOnCell.HighInterCellResistanceEnable = (ushort)cfg.HighInterCellResistanceAlarmEnable;
                    strvalAlarmEnableOnCell.LowCellResistanceEnable = (ushort)cfg.LowCellResistanceAlarmEnable;
                    strvalAlarmEnableOnCell.LowCellTemperatureEnable = (ushort)cfg.LowCellTemperatureAlarmEnable;
                    strvalAlarmEnableOnCell.LowCellVoltageEnable = (ushort)cfg.LowCellVoltageAlarmEnable;

                    // The cell enable word is sent through the same shared buffer and error gate
                    // as the string-level words.
                    value[0] = strvalAlarmEnableOnCell.RawData;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                }
                //#############################################################################
                // Alarm Configuration: AlarmLatchOnCell
                if (err == V_ErrorCodes.NONE)
                {
                    // The cell latch word goes to its own descriptor, and only after the cell
                    // enable write returned NONE.
                    remoteModuleId = m_AlarmCnf__AlarmLatchOnCell.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmLatchOnCell.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmLatchOnCell.FieldWidth;
                    vHelper_AlarmLatchOnCell strvalAlarmLatchOnCell = new vHelper_AlarmLatchOnCell();
                    strvalAlarmLatchOnCell.LowCellVoltageLatch = (ushort)cfg.LowCellVoltageAlarmLatch;
                    strvalAlarmLatchOnCell.HighCellVoltageLatch = (ushort)cfg.HighCellVoltageAlarmLatch;
                    strvalAlarmLatchOnCell.LowCellTemperatureLatch = (ushort)cfg.LowCellTemperatureAlarmLatch;
                    strvalAlarmLatchOnCell.HighCellTemperatureLatch = (ushort)cfg.HighCellTemperatureAlarmLatch;
                    strvalAlarmLatchOnCell.LowCellResistanceLatch = (ushort)cfg.LowCellResistanceAlarmLatch;
                    strvalAlarmLatchOnCell.HighCellResistanceLatch = (ushort)cfg.HighCellResistanceAlarmLatch;
                    strvalAlarmLatchOnCell.HighInterCellResistanceLatch = (ushort)cfg.HighInterCellResistanceAlarmLatch;

                    // The same element 0 carries the cell latch word, replacing the cell enable
                    // word that was already sent.
                    value[0] = strvalAlarmLatchOnCell.RawData;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                }
                //#############################################################################
                // Alarm Configuration: AlarmReportingOnCell
                if (err == V_ErrorCodes.NONE)
                {
                    // The cell reporting word is written next, with the same seven cell alarms as
                    // the two blocks above.
                    remoteModuleId = m_AlarmCnf__AlarmReportingOnCell.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmReportingOnCell.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmReportingOnCell.FieldWidth;
                    vHelper_AlarmReportingOnCell strvalAlarmReportingOnCell = new vHelper_AlarmReportingOnCell();
                    strvalAlarmReportingOnCell.HighCellResistanceAlarmReporting = (ushort)cfg.HighCellResistanceAlarmReporting;
                    strvalAlarmReportingOnCell.HighCellTemperatureAlarmReporting = (ushort)cfg.HighCellTemperatureAlarmReporting;
                    strvalAlarmReportingOnCell.HighCellVoltageAlarmReporting = (ushort)cfg.HighCellVoltageAlarmReporting;
                    strvalAlarmReportingOnCell.HighInterCellResistanceAlarmReporting = (ushort)cfg.HighInterCellResistanceAlarmReporting;
                    strvalAlarmReportingOnCell.LowCellResistanceAlarmReporting = (ushort)cfg.LowCellResistanceAlarmReporting;
                    strvalAlarmReportingOnCell.LowCellTemperatureAlarmReporting = (ushort)cfg.LowCellTemperatureAlarmReporting;
                    strvalAlarmReportingOnCell.LowCellVoltageAlarmReporting = (ushort)cfg.LowCellVoltageAlarmReporting;

                    // The reporting word is sent with the AlarmReportingOnCell descriptor's own
                    // offset and width.
                    value[0] = strvalAlarmReportingOnCell.RawData;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                }
                //#############################################################################
                // Alarm Configuration: AlarmContactOnCell
                if (err == V_ErrorCodes.NONE)
                {
                    // The cell contact word completes the four cell-level writes.
                    remoteModuleId = m_AlarmCnf__AlarmContactOnCell.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmContactOnCell.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmContactOnCell.FieldWidth;
                    vHelper_AlarmContactOnCell strvalAlarmContactOnCell = new vHelper_AlarmContactOnCell();

                    strvalAlarmContactOnCell.HighCellResistanceContact = (ushort)cfg.HighCellResistanceAlarmContact;
                    strvalAlarmContactOnCell.HighCellTemperatureContact = (ushort)cfg.HighCellTemperatureAlarmContact;
                    strvalAlarmContactOnCell.HighCellVoltageContact = (ushort)cfg.HighCellVoltageAlarmContact;
                    strvalAlarmContactOnCell.HighInterCellResistanceContact = (ushort)cfg.HighInterCellResistanceAlarmContact;
                    strvalAlarmContactOnCell.LowCellResistanceContact = (ushort)cfg.LowCellResistanceAlarmContact;
                    strvalAlarmContactOnCell.LowCellTemperatureContact = (ushort)cfg.LowCellTemperatureAlarmContact;
                    strvalAlarmContactOnCell.LowCellVoltageContact = (ushort)cfg.LowCellVoltageAlarmContact;

                    // If this write fails, the SetB blocks below are all skipped.
                    value[0] = strvalAlarmContactOnCell.RawData;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);
                }
                //#############################################################################
                // Alarm Configuration: AlarmEnableOnStringSetB
                if (err == V_ErrorCodes.NONE)
                {
                    // The SetB blocks handle the thermal runaway alarm and its four related
                    // conditions, each again written as an enable, latch, reporting and contact
                    // word.
                    remoteModuleId = m_AlarmCnf__AlarmEnableOnStringSetB.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmEnableOnStringSetB.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmEnableOnStringSetB.FieldWidth;
                    // The SetB enable helper has five flags, and each one is taken from a
                    // ThermalRunaway-prefixed configuration property except the first.
                    vHelper_AlarmEnableOnStringSetB strvalAlarmEnableOnStringSetB = new vHelper_AlarmEnableOnStringSetB();
                    strvalAlarmEnableOnStringSetB.ThermalRunawayAlarmEnable = (ushort)cfg.ThermalRunawayAlarmEnable;
                    strvalAlarmEnableOnStringSetB.CellToAmbientTemperatureAlarmEnable = (ushort)cfg.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmEnable;
                    strvalAlarmEnableOnStringSetB.CellToCellTemperatureAlarmEnable = (ushort)cfg.ThermalRunaway_CellToCellTemperatureDeviationAlarmEnable;
                    // ChargerCurrentOneAlarmEnable is set from the Level1 charger current flag,
                    // and the next line maps Two to Level2. The same One/Level1 and Two/Level2
                    // pairing is used in every SetB block.
                    strvalAlarmEnableOnStringSetB.ChargerCurrentOneAlarmEnable = (ushort)cfg.ThermalRunaway_ChargerCurrentLevel1AlarmEnable;
                    strvalAlarmEnableOnStringSetB.ChargerCurrentTwoAlarmEnable = (ushort)cfg.ThermalRunaway_ChargerCurrentLevel2AlarmEnable;
                    
                    // The SetB enable word is sent through the same buffer, narrowed to byte
                    // offset and width like every other write.
                    value[0] = strvalAlarmEnableOnStringSetB.RawData;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);

                }
                //#############################################################################
                // Alarm Configuration: AlarmLatchOnStringSetB
                if (err == V_ErrorCodes.NONE)
                {
                    // The SetB latch word uses the same five conditions as the SetB enable word.
                    remoteModuleId = m_AlarmCnf__AlarmLatchOnStringSetB.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmLatchOnStringSetB.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmLatchOnStringSetB.FieldWidth;
                    vHelper_AlarmLatchOnStringSetB strvalAlarmLatchOnStringSetB = new vHelper_AlarmLatchOnStringSetB();

                    strvalAlarmLatchOnStringSetB.ThermalRunawayAlarmLatch = (ushort)cfg.ThermalRunawayAlarmLatch;
                    strvalAlarmLatchOnStringSetB.CellToAmbientTemperatureAlarmLatch = (ushort)cfg.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmLatch;
                    strvalAlarmLatchOnStringSetB.CellToCellTemperatureAlarmLatch = (ushort)cfg.ThermalRunaway_CellToCellTemperatureDeviationAlarmLatch;
                    strvalAlarmLatchOnStringSetB.ChargerCurrentOneAlarmLatch = (ushort)cfg.ThermalRunaway_ChargerCurrentLevel1AlarmLatch;
                    strvalAlarmLatchOnStringSetB.ChargerCurrentTwoAlarmLatch = (ushort)cfg.ThermalRunaway_ChargerCurrentLevel2AlarmLatch;

                    // Element 0 now holds the SetB latch word.
                    value[0] = strvalAlarmLatchOnStringSetB.RawData;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);

                }
                //#############################################################################
                // Alarm Configuration: AlarmReportingOnStringSetB
                if (err == V_ErrorCodes.NONE)
                {
                    // The SetB reporting word is written only if all earlier writes, including
                    // both SetB words before it, returned NONE.
                    remoteModuleId = m_AlarmCnf__AlarmReportingOnStringSetB.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmReportingOnStringSetB.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmReportingOnStringSetB.FieldWidth;
                    vHelper_AlarmReportingOnStringSetB strvalAlarmReportingOnStringSetB = new vHelper_AlarmReportingOnStringSetB();

                    strvalAlarmReportingOnStringSetB.ThermalRunawayAlarmReporting = (ushort)cfg.ThermalRunawayAlarmReporting;
                    strvalAlarmReportingOnStringSetB.CellToAmbientTemperatureAlarmReporting = (ushort)cfg.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmReporting;
                    strvalAlarmReportingOnStringSetB.CellToCellTemperatureAlarmReporting = (ushort)cfg.ThermalRunaway_CellToCellTemperatureDeviationAlarmReporting;
                    strvalAlarmReportingOnStringSetB.ChargerCurrentOneAlarmReporting = (ushort)cfg.ThermalRunaway_ChargerCurrentLevel1AlarmReporting;
                    strvalAlarmReportingOnStringSetB.ChargerCurrentTwoAlarmReporting = (ushort)cfg.ThermalRunaway_ChargerCurrentLevel2AlarmReporting;

                    // Only the packed SetB reporting word is sent.
                    value[0] = strvalAlarmReportingOnStringSetB.RawData;
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);

                }

                //#############################################################################
                // Alarm Configuration: AlarmContactOnStringSetB
                if (err == V_ErrorCodes.NONE)
                {
                    // The SetB contact block is the fifteenth and last write in the chain.
                    remoteModuleId = m_AlarmCnf__AlarmContactOnStringSetB.ReportID;
                    fieldOffset = m_AlarmCnf__AlarmContactOnStringSetB.FieldOffset;
                    fieldWidth = m_AlarmCnf__AlarmContactOnStringSetB.FieldWidth;
                    vHelper_AlarmContactOnStringSetB strvalAlarmContactOnStringSetB = new vHelper_AlarmContactOnStringSetB();
                    
                    strvalAlarmContactOnStringSetB.ThermalRunawayAlarmContact = (ushort)cfg.ThermalRunawayAlarmContact;
                    strvalAlarmContactOnStringSetB.CellToAmbientTemperatureAlarmContact = (ushort)cfg.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmContact;
                    strvalAlarmContactOnStringSetB.CellToCellTemperatureAlarmContact = (ushort)cfg.ThermalRunaway_CellToCellTemperatureDeviationAlarmContact;
                    strvalAlarmContactOnStringSetB.ChargerCurrentOneAlarmContact = (ushort)cfg.ThermalRunaway_ChargerCurrentLevel1AlarmContact;
                    strvalAlarmContactOnStringSetB.ChargerCurrentTwoAlarmContact = (ushort)cfg.ThermalRunaway_ChargerCurrentLevel2AlarmContact;

                    // After a full successful run, remoteModuleId still holds this descriptor's
                    // report ID when updateCache runs below.
                    value[0] = strvalAlarmContactOnStringSetB.RawData;
                    // The result of this write becomes the method's return value when every
                    // earlier write succeeded.
                    err = client.writeServer(remoteModuleId, (byte)fieldOffset, value, (byte)fieldWidth, MMX, EnumSecLevel.Service);

                }

                //#############################################################################
                if (updateCache)
                {
                    // MMX is passed as both of the last two arguments to updateCache, and the
                    // Service security level matches the level used for the writes.
                    client.updateCache(remoteModuleId, PelnoRen.EnumSecLevel.Service, MMX, MMX);
                }
                // NONE is returned only when all fifteen writes succeeded. Otherwise the code of
                // the first failed write is returned, because no later block runs once err is set.
                return err;
            }

            /// <summary>
            /// Runs the three write stages in a fixed order and returns the first non-NONE code, or
            /// NONE if all three succeed. Nothing here undoes the writes of an earlier stage when a
            /// later stage fails, so a failure can leave the device partly updated.
            /// </summary>
            public static V_ErrorCodes Write_AlarmConfigOfString_All(vClient client, StringAlarmData stringAlarmConfig, ushort MMX)
            {
                // Every stage writes through the client parameter, so the client argument
                // decides which connection is written. Each stage is asked to refresh the cache when it
                // finishes.
                V_ErrorCodes err = Write_AlarmConfigOfString_Thresholds(client, stringAlarmConfig, MMX, true);

                // The individual threshold enables stage runs only after the thresholds stage
                // returned NONE.
                if (err == V_ErrorCodes.NONE)
                {
                    err = Write_AlarmConfigOfString_IndividualThresholdsEnables(client, stringAlarmConfig, MMX, true);
                }

                if (err == V_ErrorCodes.NONE)
                {
                    // The extra-fields stage runs last with updateCache set to true, so its own
                    // cache refresh happens even if one of its writes fails.
                    err = Write_AlarmConfigOfString_ExtraFields(client, stringAlarmConfig, MMX, true);
                }

                // The returned code is the thresholds, enables or extra-fields result, whichever
                // stage failed first.
                return err;
            }
            #endregion
        }
    }
}

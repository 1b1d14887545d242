/*
 * Reads and writes per-string configuration fields on a controller through a vClient: ten baseline
 * dates, startup engineer and company details, the commissioning status, an event acknowledge
 * setting and an alarm reset value. Each field's location comes from a static descriptor that
 * supplies ReportID, FieldOffset and FieldWidth, and stringMMX selects which string's copy is
 * addressed. Reads come from the client's cache through readCache or ReadString. Writes go to the
 * server through writeServer or Send_String, and some are then followed by updateCache. Dates
 * travel as two 16-bit words, converted by vUnixDateTime in both directions, and every method
 * reports its outcome as a V_ErrorCodes value.
 */
using System;

using BLayer.VOW.Entities;
using BLayer;
using BLayer.HW;

using NordeTra;
using NordeTra.FdmHelpers;

using PelnoRen;


namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {



        public partial class Strings_Configuration
        {


            #region String_Baseline_Dates

            /// <summary>
            /// Fills the ten baseline date fields of info for one string from the client cache, in
            /// a fixed order: cell voltage low and high, cell temperature low and high, cell
            /// resistance low and high, intercell high, intertier high, then ambient temperature
            /// low and high. Each step runs only if the previous read returned vNoError, so the
            /// first failure stops the chain. Fields read before the failure keep their new values,
            /// and later fields keep whatever info held on entry. The return value is the result of
            /// the last read attempted.
            /// </summary>
            static public V_ErrorCodes Read_IndividualBaselineDates(vClient client, 
                ushort stringMMX, ref StringData info)
            {
                // Starting value only; the first readCache below runs unconditionally and
                // overwrites it, so this value is never what the method returns.
                V_ErrorCodes err = (V_ErrorCodes)0x7FFF;
                ushort reportNum; ushort dataOffset; ushort numWords;
                UInt16[] rspBuf;

                /// Cell Voltage Low Baseline Date
                ////////////////////////////////////////////////////
                reportNum = m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate.ReportID;
                // The offset is passed to readCache cast to byte, so descriptors must keep
                // FieldOffset within 0 to 255; a larger value keeps only its low 8 bits, for
                // example 260 becomes 4.
                dataOffset = m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate.FieldOffset;
                numWords = m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate.FieldWidth;
                // Every baseline date occupies two 16-bit words, so the buffer size and the count
                // passed to readCache are both fixed at 2 here, whatever FieldWidth was just
                // loaded.
                rspBuf = new ushort[2];
                numWords = 2;
                // stringMMX selects which string's copy of the report is read, and the integer
                // result of readCache is cast to V_ErrorCodes so it can gate the blocks that
                // follow.
                err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                if (V_ErrorCodes.vNoError == err)
                {
                    // The two words go to the converter in buffer order, word 0 then word 1;
                    // Write_IndividualBaselineDate builds its words with
                    // ConvertToUnixDateTimeArray, so both paths depend on the same word order.
                    info.Date_CellVoltageLowBaseline = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                }

                /// Cell Voltage High Baseline Date
                ////////////////////////////////////////////////////
                if (V_ErrorCodes.vNoError == err)
                {
                    // Reached only when the low-voltage read succeeded; every later block repeats
                    // this guard, which turns one failed read into an early stop without any
                    // return statement.
                    reportNum = m_IndividualBaselineDates__val_bstg_tm_cellVoltageHighBaselineDate.ReportID;
                    dataOffset = m_IndividualBaselineDates__val_bstg_tm_cellVoltageHighBaselineDate.FieldOffset;
                    numWords = m_IndividualBaselineDates__val_bstg_tm_cellVoltageHighBaselineDate.FieldWidth;
                    // A new buffer per field means a later conversion never sees words left over
                    // from the previous field's read.
                    rspBuf = new ushort[2];
                    numWords = 2;
                    err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                    if (V_ErrorCodes.vNoError == err)
                    {
                        info.Date_CellVoltageHighBaseline = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                    }
                }

                /// Cell Temperature Low Baseline 
                ////////////////////////////////////////////////////
                if (V_ErrorCodes.vNoError == err)
                {
                    reportNum = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureLowBaselineDate.ReportID;
                    dataOffset = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureLowBaselineDate.FieldOffset;
                    numWords = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureLowBaselineDate.FieldWidth;
                    rspBuf = new ushort[2];
                    numWords = 2;
                    err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                    if (V_ErrorCodes.vNoError == err)
                    {
                        info.Date_CellTemperatureLowBaseline = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                    }
                }

                /// Cell Temperature High Baseline 
                ////////////////////////////////////////////////////
                if (V_ErrorCodes.vNoError == err)
                {
                    reportNum = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureHighBaselineDate.ReportID;
                    dataOffset = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureHighBaselineDate.FieldOffset;
                    numWords = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureHighBaselineDate.FieldWidth;
                    rspBuf = new ushort[2];
                    numWords = 2;
                    err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                    if (V_ErrorCodes.vNoError == err)
                    {
                        info.Date_CellTemperatureHighBaseline = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                    }
                }

                /// Cell Resistance Low Baseline 
                ////////////////////////////////////////////////////
                if (V_ErrorCodes.vNoError == err)
                {
                    reportNum = m_IndividualBaselineDates__val_bstg_tm_cellResistanceLowBaselineDate.ReportID;
                    dataOffset = m_IndividualBaselineDates__val_bstg_tm_cellResistanceLowBaselineDate.FieldOffset;
                    numWords = m_IndividualBaselineDates__val_bstg_tm_cellResistanceLowBaselineDate.FieldWidth;
                    rspBuf = new ushort[2];
                    numWords = 2;
                    err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                    if (V_ErrorCodes.vNoError == err)
                    {
                        info.Date_CellResistanceLowBaseline = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                    }
                }

                /// Cell Resistance High Baseline 
                ////////////////////////////////////////////////////
                if (V_ErrorCodes.vNoError == err)
                {
                    reportNum = m_IndividualBaselineDates__val_bstg_tm_cellResistanceHighBaselineDate.ReportID;
                    dataOffset = m_IndividualBaselineDates__val_bstg_tm_cellResistanceHighBaselineDate.FieldOffset;
                    numWords = m_IndividualBaselineDates__val_bstg_tm_cellResistanceHighBaselineDate.FieldWidth;
                    rspBuf = new ushort[2];
                    numWords = 2;
                    err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                    if (V_ErrorCodes.vNoError == err)
                    {
                        info.Date_CellResistanceHighBaseline = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                    }
                }

                /// Intercell Resistance High Baseline 
                ////////////////////////////////////////////////////
                if (V_ErrorCodes.vNoError == err)
                {
                    // Intercell and intertier resistance have only a high baseline date, so
                    // neither has a low-side counterpart here or in the switch of
                    // Write_IndividualBaselineDate.
                    reportNum = m_IndividualBaselineDates__val_bstg_tm_intercellResistanceHighBaselineDate.ReportID;
                    dataOffset = m_IndividualBaselineDates__val_bstg_tm_intercellResistanceHighBaselineDate.FieldOffset;
                    numWords = m_IndividualBaselineDates__val_bstg_tm_intercellResistanceHighBaselineDate.FieldWidth;
                    rspBuf = new ushort[2];
                    numWords = 2;
                    err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                    if (V_ErrorCodes.vNoError == err)
                    {
                        info.Date_IntercellResistanceHighBaseline = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                    }
                }

                /// Cell Intertier Resistance High Baseline 
                ////////////////////////////////////////////////////
                if (V_ErrorCodes.vNoError == err)
                {
                    reportNum = m_IndividualBaselineDates__val_bstg_tm_intertierResistanceHighBaselineDate.ReportID;
                    dataOffset = m_IndividualBaselineDates__val_bstg_tm_intertierResistanceHighBaselineDate.FieldOffset;
                    numWords = m_IndividualBaselineDates__val_bstg_tm_intertierResistanceHighBaselineDate.FieldWidth;
                    rspBuf = new ushort[2];
                    numWords = 2;
                    err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                    if (V_ErrorCodes.vNoError == err)
                    {
                        info.Date_IntertierResistanceHighBaseline = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                    }
                }

                /// String Ambient Temperature Low Baseline 
                ////////////////////////////////////////////////////
                if (V_ErrorCodes.vNoError == err)
                {
                    // Ambient temperature dates come last in the chain, so any earlier failure
                    // leaves both ambient dates unread.
                    reportNum = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureLowBaselineDate.ReportID;
                    dataOffset = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureLowBaselineDate.FieldOffset;
                    numWords = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureLowBaselineDate.FieldWidth;
                    rspBuf = new ushort[2];
                    numWords = 2;
                    err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                    if (V_ErrorCodes.vNoError == err)
                    {
                        info.Date_AmbientTemperatureLowBaseline = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                    }
                }

                /// String Ambient Temperature High Baseline 
                ////////////////////////////////////////////////////
                if (V_ErrorCodes.vNoError == err)
                {
                    reportNum = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureHighBaselineDate.ReportID;
                    dataOffset = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureHighBaselineDate.FieldOffset;
                    numWords = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureHighBaselineDate.FieldWidth;
                    rspBuf = new ushort[2];
                    numWords = 2;
                    err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                    if (V_ErrorCodes.vNoError == err)
                    {
                        info.Date_AmbientTemperatureHighBaseline = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                    }
                }
                // vNoError when all ten reads succeed; otherwise the error of the read that
                // stopped the chain, with no further indication of which field it was.
                return err;
            }

            /// <summary>
            /// Writes one baseline date for one string to the server, choosing the field from
            /// baselineType, and refreshes that report in the client cache when updateCache is
            /// true. Only the ten alarm types listed in the switch have a baseline date field; any
            /// other type skips both the write and the refresh.
            /// </summary>
            static public V_ErrorCodes Write_IndividualBaselineDate(vClient client, DateTime baselineDate, 
                ushort stringMMX, Enum_AlarmType baselineType, bool updateCache)
            {
                // Returned unchanged when baselineType matches no case, because neither
                // writeServer nor updateCache runs on that path.
                V_ErrorCodes err = (V_ErrorCodes)0x7FFF;
                ushort reportID = 0;
                ushort offset = 0;
                ushort numWords = 0;
                ushort[] data;
                // cont carries the outcome of each stage in turn: a known baseline type, then a
                // successful server write, and finally it gates the cache refresh.
                bool cont = true;

                // Maps the alarm type to the descriptor of its date field; for example
                // HighCellTemp selects the cell temperature high baseline descriptor, whose
                // ReportID, FieldOffset and FieldWidth then address the write.
                switch (baselineType)
                {
                    case Enum_AlarmType.LowCellVoltage:
                        reportID = m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate.ReportID;
                        offset = m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate.FieldOffset;
                        numWords = m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate.FieldWidth;
                        break;

                    case Enum_AlarmType.HighCellVoltage:
                        reportID = m_IndividualBaselineDates__val_bstg_tm_cellVoltageHighBaselineDate.ReportID;
                        offset = m_IndividualBaselineDates__val_bstg_tm_cellVoltageHighBaselineDate.FieldOffset;
                        numWords = m_IndividualBaselineDates__val_bstg_tm_cellVoltageHighBaselineDate.FieldWidth;
                        break;

                    case Enum_AlarmType.LowCellTemp:
                        reportID = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureLowBaselineDate.ReportID;
                        offset = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureLowBaselineDate.FieldOffset;
                        numWords = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureLowBaselineDate.FieldWidth;
                        break;

                    case Enum_AlarmType.HighCellTemp:
                        reportID = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureHighBaselineDate.ReportID;
                        offset = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureHighBaselineDate.FieldOffset;
                        numWords = m_IndividualBaselineDates__val_bstg_tm_cellTemperatureHighBaselineDate.FieldWidth;
                        break;                    

                    case Enum_AlarmType.LowCellResistance:
                        reportID = m_IndividualBaselineDates__val_bstg_tm_cellResistanceLowBaselineDate.ReportID;
                        offset = m_IndividualBaselineDates__val_bstg_tm_cellResistanceLowBaselineDate.FieldOffset;
                        numWords = m_IndividualBaselineDates__val_bstg_tm_cellResistanceLowBaselineDate.FieldWidth;
                        break;

                    case Enum_AlarmType.HighCellResistance:
                        reportID = m_IndividualBaselineDates__val_bstg_tm_cellResistanceHighBaselineDate.ReportID;
                        offset = m_IndividualBaselineDates__val_bstg_tm_cellResistanceHighBaselineDate.FieldOffset;
                        numWords = m_IndividualBaselineDates__val_bstg_tm_cellResistanceHighBaselineDate.FieldWidth;
                        break;                    

                    case Enum_AlarmType.HighIntercellResistance:
                        reportID = m_IndividualBaselineDates__val_bstg_tm_intercellResistanceHighBaselineDate.ReportID;
                        offset = m_IndividualBaselineDates__val_bstg_tm_intercellResistanceHighBaselineDate.FieldOffset;
                        numWords = m_IndividualBaselineDates__val_bstg_tm_intercellResistanceHighBaselineDate.FieldWidth;
                        break;

                    case Enum_AlarmType.HighIntertierResistance:
                        reportID = m_IndividualBaselineDates__val_bstg_tm_intertierResistanceHighBaselineDate.ReportID;
                        offset = m_IndividualBaselineDates__val_bstg_tm_intertierResistanceHighBaselineDate.FieldOffset;
                        numWords = m_IndividualBaselineDates__val_bstg_tm_intertierResistanceHighBaselineDate.FieldWidth;
                        break;

                    case Enum_AlarmType.LowAmbientTemperature:
                        reportID = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureLowBaselineDate.ReportID;
                        offset = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureLowBaselineDate.FieldOffset;
                        numWords = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureLowBaselineDate.FieldWidth;
                        break;

                    case Enum_AlarmType.HighAmbientTemperature:
                        reportID = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureHighBaselineDate.ReportID;
                        offset = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureHighBaselineDate.FieldOffset;
                        numWords = m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureHighBaselineDate.FieldWidth;
                        break;

                    // Any other Enum_AlarmType value leaves reportID, offset and numWords at 0 and
                    // clears cont, so nothing is sent.
                    default:
                        cont = false;
                        break;
                }
                if (cont)
                {
                    data = new ushort[2];
                    // ConvertToUnixDateTimeArray returns its own array, which replaces the
                    // two-element one allocated on the line above; the word count sent is the
                    // descriptor's FieldWidth, not that array's length.
                    data = vUnixDateTime.ConvertToUnixDateTimeArray(baselineDate);
                    // Offset and word count are narrowed to byte for writeServer, so both must
                    // stay below 256; the write is made at the vLev_Api security level.
                    err = client.writeServer(reportID, (byte)offset, data, (byte)numWords, stringMMX, EnumSecLevel.vLev_Api);
                    cont = (V_ErrorCodes.vNoError == err);
                }
                // The refresh runs only after a successful write and only when the caller asks for
                // it; with updateCache false, a later readCache of this field, as in
                // Read_IndividualBaselineDates, may still return the previous date.
                if (cont && updateCache)
                {
                    // The result of updateCache is not stored, so the returned err reflects only
                    // the server write even when the refresh fails.
                    client.updateCache(reportID, (EnumSecLevel)(byte)EnumSecLevel.vLev_Api, stringMMX, stringMMX);
                }
                return err;
            }




            #endregion String_Baseline_Dates

            #region Engineer_and_Startup_Information


            /// ////////////////////////////////////////////////////////////////////////////////////////////////////
            /// Engineer and Startup Information
            /// ////////////////////////////////////////////////////////////////////////////////////////////////////
            static public V_ErrorCodes Read_StartupEngineerInfo(vClient client, 
                ref StringStartupEngineerData info, ushort stringMMX)
            {
                // Unlike the baseline reader, this method attempts every field even after a
                // failure: err carries each read's status, and firstErr keeps only the first value
                // that is not vNoError, which is what the method returns.
                V_ErrorCodes err = (V_ErrorCodes)V_ErrorCodes.vNoError;
                // Stays vNoError until the first failure is seen; the guard on each later
                // assignment stops further failures from overwriting it. Example: if both the
                // company city read and the email read fail, the city's error is returned.
                V_ErrorCodes firstErr = V_ErrorCodes.vNoError;
                ushort reportNum, dataOffset, numWords;
                UInt16[] rspBuf;

                /// Engineer Name
                //////////////////////////////////////////////////////
                reportNum = m_StringStartupInformation__str_bstg_startupEngineerName.ReportID;
                dataOffset = m_StringStartupInformation__str_bstg_startupEngineerName.FieldOffset;
                // FieldWidth gives how many 16-bit words the string field spans and is passed to
                // ReadString as its length.
                numWords = m_StringStartupInformation__str_bstg_startupEngineerName.FieldWidth;
                rspBuf = new ushort[numWords + 1];
                // Read first 40 bytes
                info.EngineerName = client.ReadString(reportNum, (byte)dataOffset,
                    stringMMX, numWords, ref err);

                /// Company Name
                //////////////////////////////////////////////////////
                bool cont = (V_ErrorCodes.vNoError == err);
                // Each block first checks the status left by the previous read, so a failure is
                // recorded one block later; cont gates nothing here, and every read still runs.
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;
                reportNum = m_StringStartupInformation__str_bstg_startupCompanyName.ReportID;
                dataOffset = m_StringStartupInformation__str_bstg_startupCompanyName.FieldOffset;
                numWords = m_StringStartupInformation__str_bstg_startupCompanyName.FieldWidth;
                rspBuf = new ushort[numWords + 1];
                // ReadString hands back the text directly and reports its status only through the
                // ref err argument, which the next block inspects.
                info.CompanyName = client.ReadString(reportNum, (byte)dataOffset,
                    stringMMX, numWords, ref err);

                /// Company Address
                //////////////////////////////////////////////////////
                cont = (V_ErrorCodes.vNoError == err);
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;
                reportNum = m_StringStartupInformation__str_bstg_startupCompanyStreetAddress.ReportID;
                dataOffset = m_StringStartupInformation__str_bstg_startupCompanyStreetAddress.FieldOffset;
                numWords = m_StringStartupInformation__str_bstg_startupCompanyStreetAddress.FieldWidth;
                rspBuf = new ushort[numWords + 1];
                info.CompanyAddress = client.ReadString(reportNum, (byte)dataOffset,
                    stringMMX, numWords, ref err);

                /// Company City
                //////////////////////////////////////////////////////
                cont = (V_ErrorCodes.vNoError == err);
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;
                // City, state, zip and phone use the _004 descriptors, while email, PO number,
                // startup date and commissioning status use the _005 ones, so these reads address
                // different descriptors from the name, company and street address fields.
                reportNum = m_StringStartupInformation_004__str_bstg_startupCompanyCity.ReportID;
                dataOffset = m_StringStartupInformation_004__str_bstg_startupCompanyCity.FieldOffset;
                numWords = m_StringStartupInformation_004__str_bstg_startupCompanyCity.FieldWidth;
                rspBuf = new ushort[numWords + 1];
                info.CompanyCity = client.ReadString(reportNum, (byte)dataOffset,
                    stringMMX, numWords, ref err);

                /// Company State
                //////////////////////////////////////////////////////
                cont = (V_ErrorCodes.vNoError == err);
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;
                reportNum = m_StringStartupInformation_004__str_bstg_startupCompanyState.ReportID;
                dataOffset = m_StringStartupInformation_004__str_bstg_startupCompanyState.FieldOffset;
                numWords = m_StringStartupInformation_004__str_bstg_startupCompanyState.FieldWidth;
                rspBuf = new ushort[numWords + 1];
                info.CompanyState = client.ReadString(reportNum, (byte)dataOffset,
                    stringMMX, numWords, ref err);

                /// Company ZipCode
                //////////////////////////////////////////////////////
                cont = (V_ErrorCodes.vNoError == err);
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;
                reportNum = m_StringStartupInformation_004__str_bstg_startupCompanyZipCode.ReportID;
                dataOffset = m_StringStartupInformation_004__str_bstg_startupCompanyZipCode.FieldOffset;
                numWords = m_StringStartupInformation_004__str_bstg_startupCompanyZipCode.FieldWidth;
                rspBuf = new ushort[numWords + 1];
                info.CompanyZip = client.ReadString(reportNum, (byte)dataOffset,
                    stringMMX, numWords, ref err);

                /// Engineer Phone
                //////////////////////////////////////////////////////
                cont = (V_ErrorCodes.vNoError == err);
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;
                reportNum = m_StringStartupInformation_004__str_bstg_startupEngineerPhoneNumber.ReportID;
                dataOffset = m_StringStartupInformation_004__str_bstg_startupEngineerPhoneNumber.FieldOffset;
                numWords = m_StringStartupInformation_004__str_bstg_startupEngineerPhoneNumber.FieldWidth;
                rspBuf = new ushort[numWords + 1];
                info.Phone = client.ReadString(reportNum, (byte)dataOffset,
                    stringMMX, numWords, ref err);


                /// Engineer Email
                //////////////////////////////////////////////////////
                cont = (V_ErrorCodes.vNoError == err);
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;
                reportNum = m_StringStartupInformation_005__str_bstg_startEngineerEMailAddress.ReportID;
                dataOffset = m_StringStartupInformation_005__str_bstg_startEngineerEMailAddress.FieldOffset;
                numWords = m_StringStartupInformation_005__str_bstg_startEngineerEMailAddress.FieldWidth;
                rspBuf = new ushort[numWords + 1];
                info.Email = client.ReadString(reportNum, (byte)dataOffset,
                    stringMMX, numWords, ref err);

                /// PO Number
                //////////////////////////////////////////////////////
                cont = (V_ErrorCodes.vNoError == err);
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;
                reportNum = m_StringStartupInformation_005__str_bstg_startupPOnumber.ReportID;
                dataOffset = m_StringStartupInformation_005__str_bstg_startupPOnumber.FieldOffset;
                numWords = m_StringStartupInformation_005__str_bstg_startupPOnumber.FieldWidth;
                rspBuf = new ushort[numWords + 1];
                info.PONumber = client.ReadString(reportNum, (byte)dataOffset,
                    stringMMX, numWords, ref err);

                /// Startup Date/Time
                //////////////////////////////////////////////////////
                cont = (V_ErrorCodes.vNoError == err);
                // This check records a failure of the PO number read, the last string read before
                // the date.
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;
                reportNum = m_StringStartupInformation_005__val_bstg_tm_startupDate.ReportID;
                dataOffset = m_StringStartupInformation_005__val_bstg_tm_startupDate.FieldOffset;
                numWords = m_StringStartupInformation_005__val_bstg_tm_startupDate.FieldWidth;
                rspBuf = new ushort[numWords];
                // The startup date is read as two words through readCache, not ReadString, and err
                // is assigned directly from the cast result rather than through a ref argument.
                numWords = 2;
                err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, stringMMX, 2);
                if (V_ErrorCodes.vNoError == err)
                {
                    // StartupDateTime is set only on success; on failure it keeps the value the
                    // caller passed in.
                    info.StartupDateTime = vUnixDateTime.ConvertFromUnixDateTime(rspBuf[0], rspBuf[1]);
                }

                /// String Commissioning Status
                //////////////////////////////////////////////////////
                cont = (V_ErrorCodes.vNoError == err);
                // This check covers the startup date read, whose err came from readCache rather
                // than ReadString.
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;
                reportNum = m_StringStartupInformation_005__st_bstg_commissionedStatus.ReportID;
                dataOffset = m_StringStartupInformation_005__st_bstg_commissionedStatus.FieldOffset;
                numWords = m_StringStartupInformation_005__st_bstg_commissionedStatus.FieldWidth;
                // The status needs a single word, matching the count of 1 passed to readCache
                // below.
                rspBuf = new ushort[1];
                numWords = 1;
                err = (V_ErrorCodes)client.readCache(rspBuf, reportNum, (byte)dataOffset, (ushort)stringMMX, numWords);
                // rspBuf starts zero-filled and the status is assigned whether or not the read
                // succeeded, so a read that leaves the buffer untouched yields the enum value for
                // 0.
                info.CommissionedStatus = (EnumStringCommissionedStatus)(int)rspBuf[0];
                cont = (V_ErrorCodes.vNoError == err);
                // The last check records a failure of the status read itself, since no later block
                // follows to catch it.
                if (!cont && V_ErrorCodes.vNoError == firstErr) firstErr = err;


                // Reports the first failed read in this method, or vNoError if every read
                // succeeded.
                return firstErr;
            }

            /// <summary>
            /// Writes the startup fields in the same order the reader uses, stopping at the first
            /// failure. Fields already sent stay written on the server, so a failed call can leave
            /// the controller with a mix of new and old values. The returned err is the result of
            /// the last step attempted, and it is vNoError only when every write and the final
            /// cache refresh succeeded.
            /// </summary>
            static public V_ErrorCodes Write_StartupEngineerInfo(vClient client, 
                StringStartupEngineerData info, ushort stringMMX)
            {
                V_ErrorCodes err = (V_ErrorCodes)0x7FFF;
                ushort reportNum, dataOffset, numWords;
                UInt16[] rspBuf;

                // Engineer Name
                //////////////////////////////////////////////////////
                reportNum = m_StringStartupInformation__str_bstg_startupEngineerName.ReportID;
                // Each text field is located by its descriptor; numWords is the field width in
                // words, the room Send_String is given for the text.
                dataOffset = m_StringStartupInformation__str_bstg_startupEngineerName.FieldOffset;
                numWords = m_StringStartupInformation__str_bstg_startupEngineerName.FieldWidth;
                err = client.Send_String(info.EngineerName, reportNum, dataOffset, 
                    stringMMX, EnumSecLevel.vLev_Api, numWords);


                // Company Name
                //////////////////////////////////////////////////////
                bool cont = (V_ErrorCodes.vNoError == err);
                // From here each write runs only if every earlier one succeeded, so the first
                // failing field ends the sequence.
                if (cont)
                {
                    reportNum = m_StringStartupInformation__str_bstg_startupCompanyName.ReportID;
                    dataOffset = m_StringStartupInformation__str_bstg_startupCompanyName.FieldOffset;
                    numWords = m_StringStartupInformation__str_bstg_startupCompanyName.FieldWidth;
                    err = client.Send_String(info.CompanyName, reportNum, dataOffset, stringMMX, EnumSecLevel.vLev_Api, numWords);
                    cont = (V_ErrorCodes.vNoError == err);
                }

                // Company Address
                //////////////////////////////////////////////////////
                if (cont)
                {
                    reportNum = m_StringStartupInformation__str_bstg_startupCompanyStreetAddress.ReportID;
                    dataOffset = m_StringStartupInformation__str_bstg_startupCompanyStreetAddress.FieldOffset;
                    numWords = m_StringStartupInformation__str_bstg_startupCompanyStreetAddress.FieldWidth;
                    err = client.Send_String(info.CompanyAddress, reportNum, dataOffset, stringMMX, EnumSecLevel.vLev_Api, numWords);
                    cont = (V_ErrorCodes.vNoError == err);
                }

                // Company City
                //////////////////////////////////////////////////////
                if (cont)
                {
                    reportNum = m_StringStartupInformation_004__str_bstg_startupCompanyCity.ReportID;
                    dataOffset = m_StringStartupInformation_004__str_bstg_startupCompanyCity.FieldOffset;
                    numWords = m_StringStartupInformation_004__str_bstg_startupCompanyCity.FieldWidth;
                    err = client.Send_String(info.CompanyCity, reportNum, dataOffset, stringMMX, EnumSecLevel.vLev_Api, numWords);
                    cont = (V_ErrorCodes.vNoError == err);
                }

                // Company State
                //////////////////////////////////////////////////////
                if (cont)
                {
                    reportNum = m_StringStartupInformation_004__str_bstg_startupCompanyState.ReportID;
                    dataOffset = m_StringStartupInformation_004__str_bstg_startupCompanyState.FieldOffset;
                    numWords = m_StringStartupInformation_004__str_bstg_startupCompanyState.FieldWidth;
                    err = client.Send_String(info.CompanyState, reportNum, dataOffset, stringMMX, EnumSecLevel.vLev_Api, numWords);
                    cont = (V_ErrorCodes.vNoError == err);
                }


                // Company Zip Code
                //////////////////////////////////////////////////////
                if (cont)
                {
                    reportNum = m_StringStartupInformation_004__str_bstg_startupCompanyZipCode.ReportID;
                    dataOffset = m_StringStartupInformation_004__str_bstg_startupCompanyZipCode.FieldOffset;
                    numWords = m_StringStartupInformation_004__str_bstg_startupCompanyZipCode.FieldWidth;
                    err = client.Send_String(info.CompanyZip, reportNum, dataOffset, stringMMX, EnumSecLevel.vLev_Api, numWords);
                    cont = (V_ErrorCodes.vNoError == err);
                }

                /// Engineer Phone
                //////////////////////////////////////////////////////
                if (cont)
                {
                    reportNum = m_StringStartupInformation_004__str_bstg_startupEngineerPhoneNumber.ReportID;
                    dataOffset = m_StringStartupInformation_004__str_bstg_startupEngineerPhoneNumber.FieldOffset;
                    numWords = m_StringStartupInformation_004__str_bstg_startupEngineerPhoneNumber.FieldWidth;
                    err = client.Send_String(info.Phone, reportNum, dataOffset, stringMMX, EnumSecLevel.vLev_Api, numWords);
                    cont = (V_ErrorCodes.vNoError == err);
                }


                /// Engineer Email
                //////////////////////////////////////////////////////
                if (cont)
                {

                    reportNum = m_StringStartupInformation_005__str_bstg_startEngineerEMailAddress.ReportID;
                    dataOffset = m_StringStartupInformation_005__str_bstg_startEngineerEMailAddress.FieldOffset;
                    numWords = m_StringStartupInformation_005__str_bstg_startEngineerEMailAddress.FieldWidth;
                    err = client.Send_String(info.Email, reportNum, dataOffset, stringMMX, EnumSecLevel.vLev_Api, numWords);
                    cont = (V_ErrorCodes.vNoError == err);
                }


                /// PO Number
                //////////////////////////////////////////////////////
                if (cont)
                {
                    // PO number is the last text field; after it only the startup date and the
                    // cache refresh remain.
                    reportNum = m_StringStartupInformation_005__str_bstg_startupPOnumber.ReportID;
                    dataOffset = m_StringStartupInformation_005__str_bstg_startupPOnumber.FieldOffset;
                    numWords = m_StringStartupInformation_005__str_bstg_startupPOnumber.FieldWidth;
                    err = client.Send_String(info.PONumber, reportNum, dataOffset, stringMMX, EnumSecLevel.vLev_Api, numWords);
                    cont = (V_ErrorCodes.vNoError == err);
                }

                /// Startup Date and Time
                //////////////////////////////////////////////////////
                if (cont)
                {
                    reportNum = m_StringStartupInformation_005__val_bstg_tm_startupDate.ReportID;
                    dataOffset = m_StringStartupInformation_005__val_bstg_tm_startupDate.FieldOffset;
                    numWords = m_StringStartupInformation_005__val_bstg_tm_startupDate.FieldWidth;
                    // The date goes out through writeServer as the word array from
                    // ConvertToUnixDateTimeArray, with FieldWidth as the count; the array
                    // allocated here is replaced by that result on the next line.
                    rspBuf = new ushort[numWords + 1];
                    rspBuf = vUnixDateTime.ConvertToUnixDateTimeArray(info.StartupDateTime);
                    err = client.writeServer(reportNum, (byte)dataOffset, rspBuf, (byte)numWords,
                        stringMMX, EnumSecLevel.vLev_Api);
                    cont = (V_ErrorCodes.vNoError == err);
                }

                /// Update Cache
                /// //////////////////////////////////////////////////
                if (cont)
                {
                    // This single refresh uses reportNum as left by the startup date block, so the
                    // report refreshed is the startup date's ReportID; fields under other
                    // ReportIDs are not refreshed by this call.
                    err = client.updateCache(reportNum, EnumSecLevel.vLev_Api, stringMMX, stringMMX);
                    cont = (V_ErrorCodes.vNoError == err);
                }
                return err;
            }



            /// ////////////////////////////////////////////////////////////////////////////////////////////////////
            /// Commissioning Status
            /// ////////////////////////////////////////////////////////////////////////////////////////////////////
            /// <summary>
            ///     Writes the commissioning status of the string to the
            ///     controller and updates the cache.
            /// </summary>
            /// <param name="client"></param>
            /// <param name="commissioningStatus"></param>
            /// <param name="stringMMX"></param>
            /// <returns></returns>
            static public V_ErrorCodes Write_StringCommissioningStatus(vClient client, EnumStringCommissionedStatus commissioningStatus,
                ushort stringMMX)
            {
                // Starts as vNoError but is always replaced by the writeServer result before any
                // return.
                V_ErrorCodes err = (V_ErrorCodes)V_ErrorCodes.vNoError;
                ushort reportNum, dataOffset, numWords;
                ushort[] data;

                reportNum = m_StringStartupInformation_005__st_bstg_commissionedStatus.ReportID;
                dataOffset = m_StringStartupInformation_005__st_bstg_commissionedStatus.FieldOffset;
                numWords = m_StringStartupInformation_005__st_bstg_commissionedStatus.FieldWidth;
                // The status enum is stored as one 16-bit word in data[0]; the array is one word
                // longer than FieldWidth, and the count passed to writeServer is numWords.
                data = new ushort[numWords + 1];
                data[0] = (ushort)commissioningStatus;
                err = client.writeServer(reportNum, (byte)dataOffset, data, (byte)numWords,
                    stringMMX, EnumSecLevel.vLev_Api);
                // The cache refresh runs only after a successful write, so err ends as either the
                // write error or the updateCache result.
                bool cont = (V_ErrorCodes.vNoError == err);

                if (cont)
                {
                    // Refreshing this report lets a later cache read, such as the status read in
                    // Read_StartupEngineerInfo, return the new value.
                    err = client.updateCache(reportNum, EnumSecLevel.vLev_Api, stringMMX, stringMMX);
                    cont = (V_ErrorCodes.vNoError == err);
                }
                return err;
            }


            /// ////////////////////////////////////////////////////////////////////////////////////////////////////
            /// Acknowledge String Alarm and Event Bits
            /// ////////////////////////////////////////////////////////////////////////////////////////////////////
            static public V_ErrorCodes Write_AlarmEventBit(vClient client, Enum_EventIdentifier eventType, ushort bitNum,
                ushort bitValue, ushort stringMMX)
            {
                // Performs a read-modify-write of one event word: find the field for eventType,
                // read its current value from the cache, change the acknowledge setting through
                // vHelper_Event, then write the word back to the server. This starting value is
                // returned unchanged when CheckFDMField_Event yields null.
                V_ErrorCodes err = (V_ErrorCodes)0x7FFF;
                ushort reportNum, dataOffset, numWords;
                ushort[] Data;
                bool cont;

                // A null result means eventType has no field descriptor; cont stays false, so
                // neither the read nor the write happens.
                CDataPointInfo info = CheckFDMField_Event(eventType);
                cont = (null != info);
                // The helper is created before the lookup so the same instance carries the word
                // from the read stage to the write stage.
                vHelper_Event au = new vHelper_Event();
                if (cont)
                {
                    reportNum = info.ReportID;
                    dataOffset = info.FieldOffset;
                    numWords = info.FieldWidth;
                    // Data must hold at least one word for the Data[0] access below; a descriptor
                    // with FieldWidth 0 would make that index throw.
                    Data = new ushort[numWords];
                    err = (V_ErrorCodes)client.readCache(Data, reportNum, (byte)dataOffset, stringMMX, numWords);
                    // Loading the cached word into the helper means the value written back starts
                    // from the current word rather than from zero. RawData is assigned before the
                    // read status is checked, but the write stage runs only on success.
                    au.RawData = Data[0];
                    cont = (V_ErrorCodes.vNoError == err);
                }
                if (cont)
                {
                    // Only bit number 2 is handled, mapped to the helper's Acknowledged property;
                    // any other bitNum clears cont, so nothing is written and the method returns
                    // the vNoError of the successful read.
                    switch(bitNum)
                    {
                        case 2:
                            au.Acknowledged = bitValue;
                            break;

                        default:
                            cont = false;
                            break;
                    }
                }

                if (cont)
                {
                    // The location is reloaded from the same info, so the write targets exactly
                    // the word that was read.
                    reportNum = info.ReportID;
                    dataOffset = info.FieldOffset;
                    numWords = info.FieldWidth;
                    // A fresh zero-filled array carries only the modified word in Data[0]; any
                    // further words up to FieldWidth are sent as zeros.
                    Data = new ushort[numWords];
                    Data[0] = au.RawData;
                    // This method does not call updateCache after the write, so the cached word is
                    // not refreshed here.
                    err = client.writeServer(reportNum, (byte)dataOffset, Data, (byte)numWords,
                        stringMMX, EnumSecLevel.vLev_Api);
                    cont = (V_ErrorCodes.vNoError == err);
                }

                return err;
            }

            /// ////////////////////////////////////////////////////////////////////////////////////////////////////
            /// Reset Active Acknowledged Alarms on String
            /// ////////////////////////////////////////////////////////////////////////////////////////////////////
            static public V_ErrorCodes Write_ResetAckAlarmsOnString(vClient client,
                Enum_ResetAckAlarms resetAck, ushort stringMMX)
            {
                // Writes the resetAck enum value as one word into the string's reset-alarms field
                // at the vLev_Api level, without a cache refresh, and returns the writeServer
                // result.
                V_ErrorCodes err = (V_ErrorCodes)V_ErrorCodes.vNoError;
                ushort reportNum, dataOffset, numWords;
                ushort[] Data;

                reportNum = m_String__st_bstg_resetAlarmsOnString.ReportID;
                dataOffset = m_String__st_bstg_resetAlarmsOnString.FieldOffset;
                numWords = m_String__st_bstg_resetAlarmsOnString.FieldWidth;
                // Words after Data[0] up to FieldWidth stay zero, and FieldWidth must be at least
                // 1 for the index on the next line.
                Data = new ushort[numWords];
                Data[0] = (ushort)resetAck;
                err = client.writeServer(reportNum, (byte)dataOffset, Data, (byte)numWords,
                    stringMMX, EnumSecLevel.vLev_Api);
                bool cont = (V_ErrorCodes.vNoError == err);

                return err;
            }

            #endregion Engineer_and_Startup_Information


        }






    }
}

/*
 * Subscribes a device client to change-of-value notifications for string configuration datapoints,
 * and reads and writes the customer contact fields stored on the device. Each datapoint is a
 * CDataPointInfo that supplies a report ID, a field offset and a field width. The COV methods pass
 * the report ID and the byte-truncated offset to client.RegisterForCov at USER level.
 * Customer.Initialize passes each customer datapoint object to getDataPointInfo together with its
 * GUID, and Read_CustomerInfo and Write_CustomerInfo1 take their report IDs, offsets and widths
 * from those same static objects. Reads go field by field and stop at the first failure; writes
 * trim the strings first and then run in three stages, each stage only after the previous one
 * succeeded.
 */
using System;
using System.Runtime.CompilerServices;

using PelnoRen;
using NordeTra.Schema;
using SystemController.FDM_ReportsClasses;
using BLayer.VOW.Entities;
using BLayer.Misc;
using DLHelper;



namespace SystemController.FDM_ReportsClasses
{
    //----------------------------------------------------------------------
    //  STRINGS CONFIGURATION
    //----------------------------------------------------------------------
    public partial class FDM_DataDefintionClass
    {
        //******************************************************
        public partial class Strings_Configuration
        {

            /// <summary>
            /// Groups static registration helpers that keep no state of their own. Each helper
            /// takes the client and an MMX value and passes both straight to RegisterForCov for one
            /// or more datapoints, returning a V_ErrorCodes result.
            /// </summary>
            public class COV
            {

                /// <summary>
                /// Calls each string registration helper in a fixed order, always with MMX 0, and
                /// writes the elapsed time of each call to the console. Each result is stored in
                /// the same local, which the next call overwrites, so every helper is attempted
                /// whatever the previous one returned, and the method reports nothing to its
                /// caller.
                /// </summary>
                public static void COV_RegisterAll_StringConfigCovs(vClient client)
                {
                    V_ErrorCodes error;
                    int start = 0;
                    int stop = 0;

                    // Elapsed time is the difference of two Environment.TickCount millisecond
                    // readings. For example, start 5000 and a later reading of 5045 give 45ms. The
                    // same pattern repeats for every helper below.
                    start = Environment.TickCount;
                    error = COV_Register_String_OverallVoltage(client, 0);
                    stop = Environment.TickCount - start;
                    string s = String.Format("COV_Register_String_OverallVoltage: TIME [{0}ms]", stop);
                    Console.WriteLine(s);


                    start = Environment.TickCount;
                    error = COV_Register_StringCurrent(client, 0);
                    stop = Environment.TickCount - start;
                    s = String.Format("COV_Register_StringCurrent: TIME [{0}ms]", stop);
                    Console.WriteLine(s);

                    start = Environment.TickCount;
                    error = COV_Register_StringFloatCurrent(client, 0);
                    stop = Environment.TickCount - start;
                    s = String.Format("COV_Register_StringFloatCurrent: TIME [{0}ms]", stop);
                    Console.WriteLine(s);

                    start = Environment.TickCount;
                    error = COV_Register_StringRippleCurrent(client, 0);
                    stop = Environment.TickCount - start;
                    s = String.Format("COV_Register_StringRippleCurrent: TIME [{0}ms]", stop);
                    Console.WriteLine(s);

                    start = Environment.TickCount;
                    error = COV_Register_StringAmbientTemps(client, 0);
                    stop = Environment.TickCount - start;
                    s = String.Format("COV_Register_StringAmbientTemps: TIME [{0}ms]", stop);
                    Console.WriteLine(s);

                    start = Environment.TickCount;
                    error = COV_Register_StringResistanceTest(client, 0);
                    stop = Environment.TickCount - start;
                    s = String.Format("COV_Register_StringResistanceTest: TIME [{0}ms]", stop);
                    Console.WriteLine(s);

                    start = Environment.TickCount;
                    error = COV_Register_StringLogging(client, 0);
                    stop = Environment.TickCount - start;
                    s = String.Format("COV_Register_StringLogging: TIME [{0}ms]", stop);
                    Console.WriteLine(s);

                    start = Environment.TickCount;
                    error = COV_Register_StringOperatingMode(client, 0);
                    stop = Environment.TickCount - start;
                    s = String.Format("COV_Register_StringOperatingMode: TIME [{0}ms]", stop);
                    Console.WriteLine(s);

                    start = Environment.TickCount;
                    error = COV_Register_StringStateDischarge(client, 0);
                    stop = Environment.TickCount - start;
                    s = String.Format("COV_Register_StringStateDischarge: TIME [{0}ms]", stop);
                    Console.WriteLine(s);

                }



                /// <summary>
                /// Registers two datapoints, the discharge field and its normalized counterpart,
                /// each taken from its own report. Both registrations are attempted before either
                /// result is checked. The first failure in call order is returned: if the first
                /// call succeeds and the second fails, the second call's code comes back.
                /// </summary>
                public static V_ErrorCodes COV_Register_StringStateDischarge(vClient client, ushort MMX)
                {
                    V_ErrorCodes error, status;
                    ushort reportID = (ushort)Strings_Configuration.StateOfString__tm_discharge.ReportID;
                    ushort ofset = (ushort)Strings_Configuration.StateOfString__tm_discharge.FieldOffset;
                    ushort fldw = (ushort)Strings_Configuration.StateOfString__tm_discharge.FieldWidth;

                    // The offset is narrowed to a byte, so it must be at most 255 to reach the
                    // intended field; an offset of 260, for example, would arrive as 4.
                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);

                    reportID = (ushort)Strings_Configuration.StateOfString__tm_dischargeNormalize.ReportID;
                    ofset = (ushort)Strings_Configuration.StateOfString__tm_dischargeNormalize.FieldOffset;
                    fldw = (ushort)Strings_Configuration.StateOfString__tm_dischargeNormalize.FieldWidth;

                    status = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);

                    // Checking the first result before the second means that when both calls fail,
                    // the caller sees the discharge field's error and not the normalized field's.
                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;
                    if (status != V_ErrorCodes.ECODE_SUCCESS) return status;

                    return V_ErrorCodes.ECODE_SUCCESS;
                }



                /// <summary>
                /// Registers the single operating-mode datapoint and returns RegisterForCov's
                /// result unchanged.
                /// </summary>
                public static V_ErrorCodes COV_Register_StringOperatingMode(vClient client, ushort MMX)
                {
                    V_ErrorCodes error;

                    ushort reportID = (ushort)Strings_Configuration.m_StateOfString__st_bstg_operatingMode.ReportID;
                    ushort ofset = (ushort)Strings_Configuration.m_StateOfString__st_bstg_operatingMode.FieldOffset;
                    ushort fldw = (ushort)Strings_Configuration.m_StateOfString__st_bstg_operatingMode.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);

                    return error;
                }


                public static V_ErrorCodes COV_Register_StringLogging(vClient client, ushort MMX)
                {
                    V_ErrorCodes error;

                    ushort reportID = (ushort)Strings_Configuration.m_String__st_bstg_resistanceTestControl.ReportID;
                    ushort ofset = (ushort)Strings_Configuration.m_String__st_bstg_resistanceTestControl.FieldOffset;
                    ushort fldw = (ushort)Strings_Configuration.m_String__st_bstg_resistanceTestControl.FieldWidth;

                    // The datapoint values loaded just above are replaced here before any call is
                    // made, so the first registration in this method is for the historical-data
                    // time-remaining field.
                    reportID = (ushort)Strings_Configuration.m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.ReportID;
                    ofset = (ushort)Strings_Configuration.m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.FieldOffset;
                    fldw = (ushort)Strings_Configuration.m_LoggingControlOfString__historicalDataTimeRemaingUntilLog.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);

                    // The resistance-data time-remaining field is registered only when the first
                    // registration succeeded. The return value is therefore either the first
                    // failure or the result of the second call.
                    if (error == V_ErrorCodes.ECODE_SUCCESS)
                    {
                        reportID = (ushort)Strings_Configuration.m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.ReportID;
                        ofset = (ushort)Strings_Configuration.m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.FieldOffset;
                        fldw = (ushort)Strings_Configuration.m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog.FieldWidth;

                        error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);

                    }



                    return error;
                }

                /// <summary>
                /// Registers the resistance test control datapoint. Both return paths hand back the
                /// same RegisterForCov result.
                /// </summary>
                public static V_ErrorCodes COV_Register_StringResistanceTest(vClient client, ushort MMX)
                {
                    V_ErrorCodes error;

                    ushort reportID = (ushort)Strings_Configuration.m_String__st_bstg_resistanceTestControl.ReportID;
                    ushort ofset = (ushort)Strings_Configuration.m_String__st_bstg_resistanceTestControl.FieldOffset;
                    ushort fldw = (ushort)Strings_Configuration.m_String__st_bstg_resistanceTestControl.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);

                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;

                    return error;
                }


                /// <summary>
                /// Registers three fields, the overall voltage and its low and high counterparts,
                /// and stops at the first failure without attempting the rest. Success is returned
                /// only when all three calls succeed.
                /// </summary>
                public static V_ErrorCodes COV_Register_String_OverallVoltage(vClient client, ushort MMX)
                {

                    V_ErrorCodes error;

                    ushort reportID = (ushort)Strings_Configuration.OverallVoltage.ReportID;
                    ushort ofset = (ushort)Strings_Configuration.OverallVoltage.FieldOffset;
                    ushort fldw = (ushort)Strings_Configuration.OverallVoltage.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);
                   if (error != V_ErrorCodes.ECODE_SUCCESS) return error;

                    // Only the offset is taken from LowOverallVoltage. The report ID stays the one
                    // read from OverallVoltage, so this offset, and HighOverallVoltage's below,
                    // must be positions within that same report.
                    ofset = (ushort)Strings_Configuration.LowOverallVoltage.FieldOffset;
                    fldw = (ushort)Strings_Configuration.LowOverallVoltage.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);
                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;

                    ofset = (ushort)Strings_Configuration.HighOverallVoltage.FieldOffset;
                    fldw = (ushort)Strings_Configuration.HighOverallVoltage.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);
                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;

                    return error;

                }

                /// <summary>
                /// Registers the string current field and then its high counterpart. Both
                /// registrations use StringCurrent's report ID, and the method returns at the first
                /// failure.
                /// </summary>
                public static V_ErrorCodes COV_Register_StringCurrent(vClient client, ushort MMX)
                {
                    V_ErrorCodes error;

                    ushort reportID = (ushort)Strings_Configuration.StringCurrent.ReportID;
                    ushort ofset = (ushort)Strings_Configuration.StringCurrent.FieldOffset;
                    ushort fldw = (ushort)Strings_Configuration.StringCurrent.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);
                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;

                    // HighStringCurrent supplies only its offset, which is applied within
                    // StringCurrent's report.
                    ofset = (ushort)Strings_Configuration.HighStringCurrent.FieldOffset;
                    fldw = (ushort)Strings_Configuration.HighStringCurrent.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);
                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;

                    return error;
                }

                /// <summary>
                /// Registers the float current field followed by its low and high counterparts, all
                /// three under FloatCurrent's report ID. The method stops at the first failure.
                /// </summary>
                public static V_ErrorCodes COV_Register_StringFloatCurrent(vClient client, ushort MMX)
                {

                    V_ErrorCodes error;

                    ushort reportID = (ushort)Strings_Configuration.FloatCurrent.ReportID;
                    ushort ofset = (ushort)Strings_Configuration.FloatCurrent.FieldOffset;
                    ushort fldw = (ushort)Strings_Configuration.FloatCurrent.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);
                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;

                    ofset = (ushort)Strings_Configuration.LowFloatCurrent.FieldOffset;
                    fldw = (ushort)Strings_Configuration.LowFloatCurrent.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);
                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;

                    ofset = (ushort)Strings_Configuration.HighFloatCurrent.FieldOffset;
                    fldw = (ushort)Strings_Configuration.HighFloatCurrent.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);
                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;

                    return error;
                }

                /// <summary>
                /// Registers the ripple current field and its high counterpart under
                /// RippleCurrent's report ID, stopping at the first failure.
                /// </summary>
                public static V_ErrorCodes COV_Register_StringRippleCurrent(vClient client, ushort MMX)
                {

                    V_ErrorCodes error;

                    ushort reportID = (ushort)Strings_Configuration.RippleCurrent.ReportID;
                    ushort ofset = (ushort)Strings_Configuration.RippleCurrent.FieldOffset;
                    ushort fldw = (ushort)Strings_Configuration.RippleCurrent.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);
                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;

                    ofset = (ushort)Strings_Configuration.HighRippleCurrent.FieldOffset;
                    fldw = (ushort)Strings_Configuration.HighRippleCurrent.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);
                    if (error != V_ErrorCodes.ECODE_SUCCESS) return error;


                    return error;

                }

                /// <summary>
                /// Makes six registrations: two adjacent offsets in the ambient temperature report,
                /// then four event datapoints. No result is checked between calls, so every
                /// registration is attempted, each result overwrites the last, and only the final
                /// call's code is returned. A failure in any of the first five calls is therefore
                /// not reported.
                /// </summary>
                public static V_ErrorCodes COV_Register_StringAmbientTemps(vClient client, ushort MMX)
                {

                    V_ErrorCodes error;

                    ushort reportID = (ushort)Strings_Configuration.AmbientTemperature.ReportID;
                    ushort ofset = (ushort)Strings_Configuration.AmbientTemperature.FieldOffset;
                    ushort fldw = (ushort)Strings_Configuration.AmbientTemperature.FieldWidth;

                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);

                    // Registers the field one offset further on in the same report. For example,
                    // an AmbientTemperature offset of 10 leads to a second registration at offset
                    // 11.
                    ofset++;
                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);

                    // From here on, each event datapoint supplies its own report ID as well as its
                    // offset, unlike the shared-report pattern used by the current and voltage
                    // helpers.
                    reportID = (ushort)Strings_Configuration.m_String__evt_bstg_lowAmbientTemperature.ReportID;
                    ofset = (ushort)Strings_Configuration.m_String__evt_bstg_lowAmbientTemperature.FieldOffset;
                    fldw = (ushort)Strings_Configuration.m_String__evt_bstg_lowAmbientTemperature.FieldWidth;
                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);


                    reportID = (ushort)Strings_Configuration.m_String__evt_bstg_highAmbientTemperature.ReportID;
                    ofset = (ushort)Strings_Configuration.m_String__evt_bstg_highAmbientTemperature.FieldOffset;
                    fldw = (ushort)Strings_Configuration.m_String__evt_bstg_highAmbientTemperature.FieldWidth;
                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);


                    reportID = (ushort)Strings_Configuration.m_String__evt_bstg_lowAmbientTemperature2.ReportID;
                    ofset = (ushort)Strings_Configuration.m_String__evt_bstg_lowAmbientTemperature2.FieldOffset;
                    fldw = (ushort)Strings_Configuration.m_String__evt_bstg_lowAmbientTemperature2.FieldWidth;
                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);


                    reportID = (ushort)Strings_Configuration.m_String__evt_bstg_highAmbientTemperature2.ReportID;
                    ofset = (ushort)Strings_Configuration.m_String__evt_bstg_highAmbientTemperature2.FieldOffset;
                    fldw = (ushort)Strings_Configuration.m_String__evt_bstg_highAmbientTemperature2.FieldWidth;
                    error = client.RegisterForCov(reportID, (byte)ofset, MMX, EnumSecLevel.USER);

                    return error;

                }
            }
        }


        //----------------------------------------------------------------------
        //  CUSTOMER
        //----------------------------------------------------------------------
        public partial class Customer
        {

            /// <summary>
            /// Each property gets and sets the same static field that Initialize, Read_CustomerInfo
            /// and Write_CustomerInfo1 use. Assigning a property therefore replaces the datapoint
            /// description those methods read their report ID, offset and width from.
            /// </summary>
            public static CDataPointInfo Name
            {
                get { return m_Customer__str_sys_cstName; }
                set { m_Customer__str_sys_cstName = value; }
            }

            public static CDataPointInfo StreetAddress
            {
                get { return m_Customer__str_sys_cstStreetAddress; }
                set { m_Customer__str_sys_cstStreetAddress = value; }
            }

            public static CDataPointInfo City
            {
                get { return m_Customer__str_sys_cstCity; }
                set { m_Customer__str_sys_cstCity = value; }
            }

            public static CDataPointInfo State
            {
                get { return m_Customer_000__str_sys_cstState; }
                set { m_Customer_000__str_sys_cstState = value; }
            }

            public static CDataPointInfo ZipCode
            {
                get { return m_Customer_000__str_sys_cstZipCode; }
                set { m_Customer_000__str_sys_cstZipCode = value; }
            }

            public static CDataPointInfo ContactPerson
            {
                get { return m_Customer_000__str_sys_cstContactPerson; }
                set { m_Customer_000__str_sys_cstContactPerson = value; }
            }

            public static CDataPointInfo PhoneNumber
            {
                get { return m_Customer_000__str_sys_cstPhoneNumber; }
                set { m_Customer_000__str_sys_cstPhoneNumber = value; }
            }

            public static CDataPointInfo PhoneExtension
            {
                get { return m_Customer_000__str_sys_cstPhoneExtension; }
                set { m_Customer_000__str_sys_cstPhoneExtension = value; }
            }

            public static CDataPointInfo CellPhoneNumber
            {
                get { return m_Customer_001__str_sys_cstCellPhoneNumber; }
                set { m_Customer_001__str_sys_cstCellPhoneNumber = value; }
            }

            public static CDataPointInfo FaxNumber
            {
                get { return m_Customer_001__str_sys_cstFaxNumber; }
                set { m_Customer_001__str_sys_cstFaxNumber = value; }
            }

            public static CDataPointInfo EMailAddress
            {
                get { return m_Customer_001__str_sys_cstEMailAddress; }
                set { m_Customer_001__str_sys_cstEMailAddress = value; }
            }

            /// <summary>
            /// Unlike the other properties, which wrap str_ string datapoints, this one wraps the
            /// val_ delete-customer datapoint. The read and write methods below do not touch it.
            /// </summary>
            public static CDataPointInfo DeleteCustomerData
            {
                get { return m_Customer_001__val_cus_deleteCustomer; }
                set { m_Customer_001__val_cus_deleteCustomer = value; }
            }

            //
            // Initialize all Customer DataPoints
            //
            public static void Initialize(vClient client)
            {
                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer__str_sys_cstName,
                    m_Customer__str_sys_cstName);

                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer__str_sys_cstStreetAddress,
                    m_Customer__str_sys_cstStreetAddress);

                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer__str_sys_cstCity,
                    m_Customer__str_sys_cstCity);

                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer_000__str_sys_cstState,
                    m_Customer_000__str_sys_cstState);

                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer_000__str_sys_cstZipCode,
                    m_Customer_000__str_sys_cstZipCode);

                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer_000__str_sys_cstContactPerson,
                    m_Customer_000__str_sys_cstContactPerson);

                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer_000__str_sys_cstPhoneNumber,
                    m_Customer_000__str_sys_cstPhoneNumber);

                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer_000__str_sys_cstPhoneExtension, 
                    m_Customer_000__str_sys_cstPhoneExtension);

                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer_001__str_sys_cstCellPhoneNumber,
                    m_Customer_001__str_sys_cstCellPhoneNumber);

                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer_001__str_sys_cstFaxNumber,
                    m_Customer_001__str_sys_cstFaxNumber);


                // Get the DataPointInfo from the device
                client.getDataPointInfo(CFDMGUIDs.m_Customer_001__str_sys_cstEMailAddress,
                    m_Customer_001__str_sys_cstEMailAddress);

                // The delete-customer datapoint is requested along with the eleven string
                // datapoints, making twelve getDataPointInfo calls in all. None of the returned
                // values is examined, so Initialize goes through every request regardless of how
                // earlier ones turned out.
                client.getDataPointInfo(CFDMGUIDs.m_Customer_001__val_cus_deleteCustomer,
                    m_Customer_001__val_cus_deleteCustomer);



            }

            /// <summary>
            /// Replaces each of the eleven string members of the CustomerData with the result of
            /// Constants.TrimString on that member, updating the object passed in. Both write paths
            /// call it before any string is sent.
            /// </summary>
            public static void TrimCustomerStrings(ref CustomerData info)
            {
                info.Address = Constants.TrimString(info.Address);

                info.Cell = Constants.TrimString(info.Cell);

                info.City = Constants.TrimString(info.City);

                info.ContactPerson = Constants.TrimString(info.ContactPerson);

                info.EMail = Constants.TrimString(info.EMail);

                info.Fax = Constants.TrimString(info.Fax);

                info.Name = Constants.TrimString(info.Name);

                info.Phone = Constants.TrimString(info.Phone);

                info.PhoneExt = Constants.TrimString(info.PhoneExt);

                info.State = Constants.TrimString(info.State);

                info.Zip = Constants.TrimString(info.Zip);
            }

            /// <summary>
            /// Fills a CustomerData from the device in the order Name, Address, City, State, Zip,
            /// ContactPerson, Phone, PhoneExt, Cell, EMail, Fax. A null argument is replaced with a
            /// new CustomerData, and because the parameter is ref the caller receives that new
            /// object. On an early failure the fields read so far stay set on data.
            /// </summary>
            public static V_ErrorCodes Read_CustomerInfo(vClient client, ref CustomerData data)
            {
                V_ErrorCodes error;

                ushort reportID;
                ushort offset;
                ushort fldw;

                string temp = string.Empty;

                if (data == null)
                    data = new CustomerData();

                // The error is reset to success before the first read because ReadString receives
                // it by ref, and the result is tested only after each read.
                error = V_ErrorCodes.ECODE_SUCCESS;
                {
                    // Each read uses the datapoint's report ID and its offset narrowed to a byte,
                    // passes 0 as the third argument, and uses the field width as the length.
                    reportID = m_Customer__str_sys_cstName.ReportID;
                    offset = m_Customer__str_sys_cstName.FieldOffset;
                    fldw = m_Customer__str_sys_cstName.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    // A field whose text is exactly "0" is stored as an empty string; any other
                    // text is stored after Constants.TrimString. For example, a Name read back as
                    // "0" becomes "".
                    if (temp.CompareTo("0") == 0)
                        data.Name = "";
                    else
                        data.Name = Constants.TrimString(temp);

                    // The check comes after the assignment, so a failed read still leaves whatever
                    // ReadString returned in the field before the method returns its error.
                    if (V_ErrorCodes.ECODE_SUCCESS != error)
                    {
                        return error;
                    }

                    reportID = m_Customer__str_sys_cstStreetAddress.ReportID;
                    offset = m_Customer__str_sys_cstStreetAddress.FieldOffset;
                    fldw = m_Customer__str_sys_cstStreetAddress.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    if (temp.CompareTo("0") == 0)
                        data.Address = "";
                    else
                        data.Address = Constants.TrimString(temp);

                    if (V_ErrorCodes.ECODE_SUCCESS != error)
                    {
                        return error;
                    }

                    reportID = m_Customer__str_sys_cstCity.ReportID;
                    offset = m_Customer__str_sys_cstCity.FieldOffset;
                    fldw = m_Customer__str_sys_cstCity.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    if (temp.CompareTo("0") == 0)
                        data.City = "";
                    else
                        data.City = Constants.TrimString(temp);

                    if (V_ErrorCodes.ECODE_SUCCESS != error)
                    {
                        return error;
                    }

                    // State, Zip, ContactPerson, Phone and PhoneExt come from the _000 datapoints,
                    // and Cell, EMail and Fax from the _001 ones. Each still carries its own
                    // report ID, so the order of reads is the only thing tying them together.
                    reportID = m_Customer_000__str_sys_cstState.ReportID;
                    offset = m_Customer_000__str_sys_cstState.FieldOffset;
                    fldw = m_Customer_000__str_sys_cstState.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    if (temp.CompareTo("0") == 0)
                        data.State = "";
                    else
                        data.State = Constants.TrimString(temp);

                    if (V_ErrorCodes.ECODE_SUCCESS != error)
                    {
                        return error;
                    }

                    reportID = m_Customer_000__str_sys_cstZipCode.ReportID;
                    offset = m_Customer_000__str_sys_cstZipCode.FieldOffset;
                    fldw = m_Customer_000__str_sys_cstZipCode.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    if (temp.CompareTo("0") == 0)
                        data.Zip = "";
                    else
                        data.Zip = Constants.TrimString(temp);

                    if (V_ErrorCodes.ECODE_SUCCESS != error)
                    {
                        return error;
                    }

                    reportID = m_Customer_000__str_sys_cstContactPerson.ReportID;
                    offset = m_Customer_000__str_sys_cstContactPerson.FieldOffset;
                    fldw = m_Customer_000__str_sys_cstContactPerson.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    if (temp.CompareTo("0") == 0)
                        data.ContactPerson = "";
                    else
                        data.ContactPerson = Constants.TrimString(temp);

                    if (V_ErrorCodes.ECODE_SUCCESS != error)
                    {
                        return error;
                    }

                    reportID = m_Customer_000__str_sys_cstPhoneNumber.ReportID;
                    offset = m_Customer_000__str_sys_cstPhoneNumber.FieldOffset;
                    fldw = m_Customer_000__str_sys_cstPhoneNumber.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    if (temp.CompareTo("0") == 0)
                        data.Phone = "";
                    else
                        data.Phone = Constants.TrimString(temp);

                    if (V_ErrorCodes.ECODE_SUCCESS != error)
                    {
                        return error;
                    }

                    reportID = m_Customer_000__str_sys_cstPhoneExtension.ReportID;
                    offset = m_Customer_000__str_sys_cstPhoneExtension.FieldOffset;
                    fldw = m_Customer_000__str_sys_cstPhoneExtension.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    if (temp.CompareTo("0") == 0)
                        data.PhoneExt = "";
                    else
                        data.PhoneExt = Constants.TrimString(temp);

                    if (V_ErrorCodes.ECODE_SUCCESS != error)
                    {
                        return error;
                    }

                    reportID = m_Customer_001__str_sys_cstCellPhoneNumber.ReportID;
                    offset = m_Customer_001__str_sys_cstCellPhoneNumber.FieldOffset;
                    fldw = m_Customer_001__str_sys_cstCellPhoneNumber.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    if (temp.CompareTo("0") == 0)
                        data.Cell = "";
                    else
                        data.Cell = Constants.TrimString(temp);

                    if (V_ErrorCodes.ECODE_SUCCESS != error)
                    {
                        return error;
                    }

                    // EMail is read before Fax, which differs from the order used by the
                    // properties and by Initialize.
                    reportID = m_Customer_001__str_sys_cstEMailAddress.ReportID;
                    offset = m_Customer_001__str_sys_cstEMailAddress.FieldOffset;
                    fldw = m_Customer_001__str_sys_cstEMailAddress.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    if (temp.CompareTo("0") == 0)
                        data.EMail = "";
                    else
                        data.EMail = Constants.TrimString(temp);

                    if (V_ErrorCodes.ECODE_SUCCESS != error)
                    {
                        return error;
                    }

                    reportID = m_Customer_001__str_sys_cstFaxNumber.ReportID;
                    offset = m_Customer_001__str_sys_cstFaxNumber.FieldOffset;
                    fldw = m_Customer_001__str_sys_cstFaxNumber.FieldWidth;

                    temp = client.ReadString((reportID), (byte)offset, (ushort)0, (ushort)fldw, ref error);
                    if (temp.CompareTo("0") == 0)
                        data.Fax = "";
                    else
                        data.Fax = Constants.TrimString(temp);

                    // Fax is the last read, so its error code is returned as it stands, whether it
                    // succeeded or not.
                    return error;
                }
            }

            /// <summary>
            /// Trims the caller's strings, then writes in three stages: Write_CustomerInfo1,
            /// Write_CustomerInfo2 and Write_CustomerInfo3. Each later stage runs only when
            /// everything before it succeeded. The result is the first failure, or success when all
            /// three stages succeed.
            /// </summary>
            public static V_ErrorCodes Write_CustomerInfo(vClient client, CustomerData info)
            {
                TrimCustomerStrings(ref info);

                V_ErrorCodes error;

                error = Write_CustomerInfo1(client, info);
                if (V_ErrorCodes.ECODE_SUCCESS == error)
                {
                    error = Write_CustomerInfo2(client, info);
                }

                if (V_ErrorCodes.ECODE_SUCCESS == error)
                {
                    error = Write_CustomerInfo3(client, info);
                }

                return error;
            }

            /// <summary>
            /// Writes Name, Address and City one after another, each only if the previous write
            /// succeeded. All three go to the Name datapoint's report, so the Address and City
            /// offsets must be positions within that report.
            /// </summary>
            private static V_ErrorCodes Write_CustomerInfo1(vClient client, CustomerData info)
            {
                // Trims once more before sending. When reached through Write_CustomerInfo, the
                // strings have already been through TrimString once.
                TrimCustomerStrings(ref info);

                V_ErrorCodes error;

                UInt16 reportID;
                UInt16 offset;
                UInt16 fldw;

                reportID = m_Customer__str_sys_cstName.ReportID;
                offset = m_Customer__str_sys_cstName.FieldOffset;
                fldw = m_Customer__str_sys_cstName.FieldWidth;

                // The offset is cut to its low byte and then widened back to ushort, so for
                // example 300 becomes 44. The width bounds the string that Send_String writes at
                // that position.
                error = client.Send_String(info.Name, reportID, (ushort)(byte)offset, 0, EnumSecLevel.USER, (ushort)fldw);

                // Send the data to the device
                if (error == V_ErrorCodes.ECODE_SUCCESS)
                {

                    // The report ID is not reloaded here, so Address is written into the report
                    // taken from the Name datapoint.
                    offset = m_Customer__str_sys_cstStreetAddress.FieldOffset;
                    fldw = m_Customer__str_sys_cstStreetAddress.FieldWidth;

                    error = client.Send_String(info.Address, reportID, (ushort)(byte)offset, 0, EnumSecLevel.USER, (ushort)fldw);
                }

                if (error == V_ErrorCodes.ECODE_SUCCESS)
                {
                    offset = m_Customer__str_sys_cstCity.FieldOffset;
                    fldw = m_Customer__str_sys_cstCity.FieldWidth;

                    error = client.Send_String(info.City, reportID, (ushort)(byte)offset, 0, EnumSecLevel.USER, (ushort)fldw);
                }

                // updateCache runs for the Name report whether or not the sends succeeded, passing
                // 0 for both of its last two arguments. The send error is returned only after this
                // call.
                client.updateCache(
                    reportID,
                    EnumSecLevel.USER,
                    (ushort)0,
                    (ushort)0);
                return error;

            }
        }

    }
}

using System;
using PelnoRen;
using NordeTra.Schema;
using BLayer.Misc;
using BLayer.VOW.Entities;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        //----------------------------------------------------------------------
        //  LOCATION
        //----------------------------------------------------------------------
        /// <summary>
        /// The site (location) record of the monitor: the same contact fields as Customer, kept
        /// in the Location reports.
        /// </summary>
        public partial class Location
        {
            #region Private Members VDI and Reports
            private static CDataPointInfo m_Location__str_sys_locName = new CDataPointInfo();
            private static CDataPointInfo m_Location__str_sys_locStreetAddress = new CDataPointInfo();
            private static CDataPointInfo m_Location__str_sys_locCity = new CDataPointInfo();
            private static CDataPointInfo m_Location__str_sys_locState = new CDataPointInfo();
            private static CDataPointInfo m_Location__str_sys_locZipCode = new CDataPointInfo();
            private static CDataPointInfo m_Location_002__str_sys_locContactPerson = new CDataPointInfo();
            private static CDataPointInfo m_Location_002__str_sys_locPhoneNumber = new CDataPointInfo();
            private static CDataPointInfo m_Location_002__str_sys_locPhoneExtension = new CDataPointInfo();
            private static CDataPointInfo m_Location_002__str_sys_locCellPhoneNumber = new CDataPointInfo();
            private static CDataPointInfo m_Location_002__str_sys_locFaxNumber = new CDataPointInfo();
            private static CDataPointInfo m_Location_003__str_sys_locEMailAddress = new CDataPointInfo();
            private static CDataPointInfo m_Location_003__val_loc_deleteLocation = new CDataPointInfo();
            #endregion

            public static CDataPointInfo Name
            {
                get { return m_Location__str_sys_locName; }
                set { m_Location__str_sys_locName = value; }
            }

            public static CDataPointInfo StreetAddress
            {
                get { return m_Location__str_sys_locStreetAddress; }
                set { m_Location__str_sys_locStreetAddress = value; }
            }

            public static CDataPointInfo City
            {
                get { return m_Location__str_sys_locCity; }
                set { m_Location__str_sys_locCity = value; }
            }

            public static CDataPointInfo State
            {
                get { return m_Location__str_sys_locState; }
                set { m_Location__str_sys_locState = value; }
            }

            public static CDataPointInfo ZipCode
            {
                get { return m_Location__str_sys_locZipCode; }
                set { m_Location__str_sys_locZipCode = value; }
            }

            public static CDataPointInfo ContactPerson
            {
                get { return m_Location_002__str_sys_locContactPerson; }
                set { m_Location_002__str_sys_locContactPerson = value; }
            }

            public static CDataPointInfo PhoneNumber
            {
                get { return m_Location_002__str_sys_locPhoneNumber; }
                set { m_Location_002__str_sys_locPhoneNumber = value; }
            }

            public static CDataPointInfo PhoneExtension
            {
                get { return m_Location_002__str_sys_locPhoneExtension; }
                set { m_Location_002__str_sys_locPhoneExtension = value; }
            }

            public static CDataPointInfo CellPhoneNumber
            {
                get { return m_Location_002__str_sys_locCellPhoneNumber; }
                set { m_Location_002__str_sys_locCellPhoneNumber = value; }
            }

            public static CDataPointInfo FaxNumber
            {
                get { return m_Location_002__str_sys_locFaxNumber; }
                set { m_Location_002__str_sys_locFaxNumber = value; }
            }

            public static CDataPointInfo EMailAddress
            {
                get { return m_Location_003__str_sys_locEMailAddress; }
                set { m_Location_003__str_sys_locEMailAddress = value; }
            }

            //
            // Initialize all Location DataPoints
            //
            public static void Initialize(vClient client)
            {
                client.getDataPointInfo(CFDMGUIDs.m_Location__str_sys_locName, m_Location__str_sys_locName);
                client.getDataPointInfo(CFDMGUIDs.m_Location__str_sys_locStreetAddress, m_Location__str_sys_locStreetAddress);
                client.getDataPointInfo(CFDMGUIDs.m_Location__str_sys_locCity, m_Location__str_sys_locCity);
                client.getDataPointInfo(CFDMGUIDs.m_Location__str_sys_locState, m_Location__str_sys_locState);
                client.getDataPointInfo(CFDMGUIDs.m_Location__str_sys_locZipCode, m_Location__str_sys_locZipCode);
                client.getDataPointInfo(CFDMGUIDs.m_Location_002__str_sys_locContactPerson, m_Location_002__str_sys_locContactPerson);
                client.getDataPointInfo(CFDMGUIDs.m_Location_002__str_sys_locPhoneNumber, m_Location_002__str_sys_locPhoneNumber);
                client.getDataPointInfo(CFDMGUIDs.m_Location_002__str_sys_locPhoneExtension, m_Location_002__str_sys_locPhoneExtension);
                client.getDataPointInfo(CFDMGUIDs.m_Location_002__str_sys_locCellPhoneNumber, m_Location_002__str_sys_locCellPhoneNumber);
                client.getDataPointInfo(CFDMGUIDs.m_Location_002__str_sys_locFaxNumber, m_Location_002__str_sys_locFaxNumber);
                client.getDataPointInfo(CFDMGUIDs.m_Location_003__str_sys_locEMailAddress, m_Location_003__str_sys_locEMailAddress);
                client.getDataPointInfo(CFDMGUIDs.m_Location_003__val_loc_deleteLocation, m_Location_003__val_loc_deleteLocation);
            }

            /// <summary>
            /// Reads one text field; a field that reads back as exactly "0" is unset, as in
            /// Customer.Read_CustomerInfo.
            /// </summary>
            private static string ReadField(vClient client, CDataPointInfo info, ref V_ErrorCodes error)
            {
                string temp = client.ReadString(info.ReportID, (byte)info.FieldOffset, (ushort)0, info.FieldWidth, ref error);
                return (temp.CompareTo("0") == 0) ? "" : Constants.TrimString(temp);
            }

            /// <summary>
            /// Reads the location fields from the device and stops at the first read that fails.
            /// A null data is replaced by a new object handed back through the ref parameter.
            /// </summary>
            public static V_ErrorCodes Read_LocationInfo(vClient client, ref LocationData data)
            {
                if (data == null)
                    data = new LocationData();

                V_ErrorCodes error = V_ErrorCodes.ECODE_SUCCESS;
                data.Name = ReadField(client, m_Location__str_sys_locName, ref error);
                if (V_ErrorCodes.ECODE_SUCCESS == error) data.Address = ReadField(client, m_Location__str_sys_locStreetAddress, ref error);
                if (V_ErrorCodes.ECODE_SUCCESS == error) data.City = ReadField(client, m_Location__str_sys_locCity, ref error);
                if (V_ErrorCodes.ECODE_SUCCESS == error) data.State = ReadField(client, m_Location__str_sys_locState, ref error);
                if (V_ErrorCodes.ECODE_SUCCESS == error) data.Zip = ReadField(client, m_Location__str_sys_locZipCode, ref error);
                if (V_ErrorCodes.ECODE_SUCCESS == error) data.ContactPerson = ReadField(client, m_Location_002__str_sys_locContactPerson, ref error);
                if (V_ErrorCodes.ECODE_SUCCESS == error) data.Phone = ReadField(client, m_Location_002__str_sys_locPhoneNumber, ref error);
                if (V_ErrorCodes.ECODE_SUCCESS == error) data.PhoneExt = ReadField(client, m_Location_002__str_sys_locPhoneExtension, ref error);
                if (V_ErrorCodes.ECODE_SUCCESS == error) data.Cell = ReadField(client, m_Location_002__str_sys_locCellPhoneNumber, ref error);
                if (V_ErrorCodes.ECODE_SUCCESS == error) data.Fax = ReadField(client, m_Location_002__str_sys_locFaxNumber, ref error);
                if (V_ErrorCodes.ECODE_SUCCESS == error) data.EMail = ReadField(client, m_Location_003__str_sys_locEMailAddress, ref error);
                return error;
            }

            /// <summary>
            /// Sends the texts to the fields in order, stopping at the first failure, and then
            /// refreshes the cache of the report the fields share.
            /// </summary>
            private static V_ErrorCodes SendStrings(vClient client, CDataPointInfo[] fields, string[] texts)
            {
                V_ErrorCodes error = V_ErrorCodes.ECODE_SUCCESS;
                for (int i = 0; i < fields.Length && V_ErrorCodes.ECODE_SUCCESS == error; i++)
                    error = client.Send_String(Constants.TrimString(texts[i]), fields[i].ReportID, (ushort)(byte)fields[i].FieldOffset, 0, EnumSecLevel.Level3, fields[i].FieldWidth);

                client.updateCache(fields[0].ReportID, EnumSecLevel.Level3, 0, 0);
                return error;
            }

            /// <summary>
            /// Writes the location data in three stages, one per report. A stage runs only if the
            /// previous one succeeded, and the first failing code is returned.
            /// </summary>
            public static V_ErrorCodes Write_LocationInfo(vClient client, LocationData info)
            {
                V_ErrorCodes error = SendStrings(client,
                    new CDataPointInfo[] { m_Location__str_sys_locName, m_Location__str_sys_locStreetAddress, m_Location__str_sys_locCity, m_Location__str_sys_locState, m_Location__str_sys_locZipCode },
                    new string[] { info.Name, info.Address, info.City, info.State, info.Zip });

                if (V_ErrorCodes.ECODE_SUCCESS == error)
                    error = SendStrings(client,
                        new CDataPointInfo[] { m_Location_002__str_sys_locContactPerson, m_Location_002__str_sys_locPhoneNumber, m_Location_002__str_sys_locPhoneExtension, m_Location_002__str_sys_locCellPhoneNumber, m_Location_002__str_sys_locFaxNumber },
                        new string[] { info.ContactPerson, info.Phone, info.PhoneExt, info.Cell, info.Fax });

                if (V_ErrorCodes.ECODE_SUCCESS == error)
                    error = SendStrings(client, new CDataPointInfo[] { m_Location_003__str_sys_locEMailAddress }, new string[] { info.EMail });

                return error;
            }

            /// <summary>
            /// Erases the location record by writing the delete command word (0xDEDE) into the
            /// delete field, the same command Customer.DeleteCustomer sends; the device then sets
            /// all location values to zero. The whole cache is dropped afterwards.
            /// </summary>
            public static V_ErrorCodes DeleteLocation(vClient client)
            {
                ushort[] u16_data = new ushort[m_Location_003__val_loc_deleteLocation.FieldWidth];
                u16_data[0] = 0xDEDE;
                V_ErrorCodes err = client.writeServer(m_Location_003__val_loc_deleteLocation.ReportID, (byte)m_Location_003__val_loc_deleteLocation.FieldOffset,
                                                      u16_data, (byte)m_Location_003__val_loc_deleteLocation.FieldWidth, 0, EnumSecLevel.Level3);
                if (err != V_ErrorCodes.No_Errors)
                    return err;

                client.ResetEntireCache();
                return err;
            }
        }
    }
}

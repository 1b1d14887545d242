/*
 * Moves equipment-owner details between a device client and a BLayer.HW.EquipmentOwner. The
 * customer contact fields go through the customer read and write helpers, while the site
 * identifier and the equipment tag are single string fields located by report ID, field offset and
 * field width. Initialize must run first, because Read and Write take those locations from the two
 * static data-point descriptors it fills from the client. Read and Write run their steps in order,
 * stop at the first step that does not return no-error and return that code, and earlier steps are
 * not undone.
 */
using NordeTra.Schema;
using PelnoRen;

namespace SystemController.FDM_ReportsClasses
{
    public class FDM_StartupWiz_EquipmentOwnerInfo
    {


        /// <summary>
        /// Shared by every caller; holds the report ID, field offset and field width of the site
        /// identifier once Initialize has filled it.
        /// </summary>
        public static CDataPointInfo m_SiteInformation__str_sys_siteIdentifier = new CDataPointInfo();
        public static CDataPointInfo m_LinkerConfiguration__str_lnk_equipmentTagNumber = new CDataPointInfo();

        /// <summary>
        /// Each call overwrites the shared descriptors, so the last client passed here decides the
        /// locations that all later Read and Write calls use.
        /// </summary>
        public static void Initialize(vClient client)
        {
            client.getDataPointInfo(CFDMGUIDs.m_SiteInformation__str_sys_siteIdentifier, m_SiteInformation__str_sys_siteIdentifier);

            client.getDataPointInfo(CFDMGUIDs.m_LinkerConfiguration__str_lnk_equipmentTagNumber, m_LinkerConfiguration__str_lnk_equipmentTagNumber);
        }

        /// <summary>
        /// Fills data in place; if the customer read fails, no fields of data are changed and the
        /// site ID and tag are not read.
        /// </summary>
        public static V_ErrorCodes Read(vClient client, ref BLayer.HW.EquipmentOwner data)
        {
            V_ErrorCodes ret = V_ErrorCodes.V_ERROR_CODE_NOT_CONFIGURED;

            // Read Customer Info
            BLayer.VOW.Entities.CustomerData customerData = new BLayer.VOW.Entities.CustomerData();
            ret = FDM_DataDefintionClass.Customer.Read_CustomerInfo(client, ref customerData);
            if (ret == V_ErrorCodes.V_ERROR_CODE_NO_ERROR)
            {
                data.EquipmentOwnerCompanyName = customerData.Name;
                data.Address = customerData.Address;
                data.City = customerData.City;
                data.State = customerData.State;
                data.Zip = customerData.Zip;
                data.ContactPerson = customerData.ContactPerson;
                data.PhoneNumber = customerData.Phone;
                data.EmailAddress = customerData.EMail;
            }

            // Read the site id
            if (V_ErrorCodes.V_ERROR_CODE_NO_ERROR == ret)
            {
                ushort reportID = m_SiteInformation__str_sys_siteIdentifier.ReportID;
                ushort fieldOffset = m_SiteInformation__str_sys_siteIdentifier.FieldOffset;
                ushort fieldWidth = m_SiteInformation__str_sys_siteIdentifier.FieldWidth;
                // ReadString reports its status through ret, so a failure here skips the tag read
                // and becomes the return value.
                data.SiteID = client.ReadString(reportID, (byte)fieldOffset, 0, fieldWidth, ref ret);
            }

            // Read the Equipment Tag (is inside data links)
            if (V_ErrorCodes.V_ERROR_CODE_NO_ERROR == ret)
            {
                ushort reportID = m_LinkerConfiguration__str_lnk_equipmentTagNumber.ReportID;
                ushort fieldOffset = m_LinkerConfiguration__str_lnk_equipmentTagNumber.FieldOffset;
                ushort fieldWidth = m_LinkerConfiguration__str_lnk_equipmentTagNumber.FieldWidth;
                data.EquipmentTag = client.ReadString(reportID, (byte)fieldOffset, 0, fieldWidth, ref ret);
            }

            return ret;
        }

        public static V_ErrorCodes Write(vClient client, BLayer.HW.EquipmentOwner data)
        {
            V_ErrorCodes ret = V_ErrorCodes.V_ERROR_CODE_NOT_CONFIGURED;

            // Write Customer info
            BLayer.VOW.Entities.CustomerData customerData = new BLayer.VOW.Entities.CustomerData();
            // The existing customer record is read first, so that its fields not carried by
            // EquipmentOwner are written back unchanged; if this read fails, nothing is written at
            // all.
            ret = FDM_DataDefintionClass.Customer.Read_CustomerInfo(client, ref customerData);
            if (ret == V_ErrorCodes.V_ERROR_CODE_NO_ERROR)
            {
                customerData.Name = data.EquipmentOwnerCompanyName;
                customerData.Address = data.Address;
                customerData.City = data.City;
                customerData.State = data.State;
                customerData.Zip = data.Zip;
                customerData.ContactPerson = data.ContactPerson;
                customerData.Phone = data.PhoneNumber;
                customerData.EMail = data.EmailAddress;

                ret = FDM_DataDefintionClass.Customer.Write_CustomerInfo(client, customerData);
            }

            // Write the site id
            if (V_ErrorCodes.V_ERROR_CODE_NO_ERROR == ret)
            {
                ushort reportID = m_SiteInformation__str_sys_siteIdentifier.ReportID;
                ushort fieldOffset = m_SiteInformation__str_sys_siteIdentifier.FieldOffset;
                ushort fieldWidth = m_SiteInformation__str_sys_siteIdentifier.FieldWidth;
                // Sent at Manager security level, and updateCache for this report is called only
                // after a successful send.
                ret = client.Send_String(data.SiteID, reportID, (byte)fieldOffset, 0, EnumSecLevel.Manager, fieldWidth);
                if (ret == V_ErrorCodes.V_ERROR_CODE_NO_ERROR)
                {
                    client.updateCache(reportID, EnumSecLevel.Manager, 0, 0);
                }
            }

            // Write the Equipment Tag (is inside data links)
            if (V_ErrorCodes.V_ERROR_CODE_NO_ERROR == ret)
            {
                ushort reportID = m_LinkerConfiguration__str_lnk_equipmentTagNumber.ReportID;
                ushort fieldOffset = m_LinkerConfiguration__str_lnk_equipmentTagNumber.FieldOffset;
                ushort fieldWidth = m_LinkerConfiguration__str_lnk_equipmentTagNumber.FieldWidth;
                // Same pattern as the site ID; reached only when both the customer write and the
                // site ID write succeeded.
                ret = client.Send_String(data.EquipmentTag, reportID, (byte)fieldOffset, 0, EnumSecLevel.Manager, fieldWidth);
                if (ret == V_ErrorCodes.V_ERROR_CODE_NO_ERROR)
                {
                    client.updateCache(reportID, EnumSecLevel.Manager, 0, 0);
                }
            }

            return ret;
        }
    }
}

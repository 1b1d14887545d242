/*
 * Static helpers that drive a vClient's report cache: they reset the whole cache or one report, or
 * refresh a fixed group of reports in one bulk call. Each bulk method builds an array of
 * vClient_Cache_ReportSpec from FDM_DataDefintionClass report IDs cast to ushort. It passes the
 * array through UpdateCacheFDMBulk, which calls client.updateCache and catches exceptions, then
 * turns NO_ERROR into true and any other code into false. The class holds no fields, so calls
 * share no state and need no order.
 */
using System;

using PelnoRen;
using SystemController.FDM_ReportsClasses;

namespace SystemController
{
    public class FDM_CacheFunctions
    {
        /// <summary>
        /// Returns the client's own result unchanged; no try/catch wraps the call here, so an
        /// exception from the client reaches the caller, unlike the bulk path.
        /// </summary>
        public static bool ResetEntireCache(vClient client)
        {
            bool bReturn = false;
            bReturn = client.ResetEntireCache();

            return bReturn;
        }

        /// <summary>
        /// ReportID goes to the client as given; as in ResetEntireCache, exceptions are not caught
        /// here.
        /// </summary>
        public static bool ResetReportCache( vClient client, ushort ReportID )
        {
            bool bReturn = false;
            bReturn = client.ResetReportCache(  ReportID);
            return bReturn;
        }

        /// <summary>
        /// Every bulk method in this class funnels through here, so the security level and the
        /// exception handling set here apply to all of them.
        /// </summary>
        public static V_ErrorCodes UpdateCacheFDMBulk( vClient client, vClient_Cache_ReportSpec[] vUpdateReports)
        {
            // This preset is what callers get back when updateCache throws, so an exception
            // surfaces as NO_RESULTS_BUSY rather than NO_ERROR, and the bool wrappers then return
            // false.
            V_ErrorCodes vReturn = V_ErrorCodes.NO_RESULTS_BUSY;
            try
            {
                // The security level is fixed at EnumSecLevel.Max for each bulk update; callers of
                // this class cannot choose another.
                vReturn = client.updateCache(vUpdateReports, EnumSecLevel.Max);
            }
            catch (Exception vEx1)
            {
                // Only the exception message reaches the console; the stack trace and exception
                // type are dropped.
                System.Console.WriteLine("UpdateBulkFDMCachey->updateCache:: " + vEx1.Message );
            }

            return vReturn;
        }


        public static bool UpdateBulkCustomerReports(vClient client)
        {
            bool bRetVal = false;
            // The same constant is the third spec argument for each entry in this array.
            ushort Nupdate = vClient.constCachUpdateMMX_Max;
            // Six reports: three customer fields and three location fields.
            vClient_Cache_ReportSpec[] vCustomerReports = new vClient_Cache_ReportSpec[] {
                    
                      new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Customer.Name.ReportID,0,Nupdate)
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Customer.State.ReportID,0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Customer.CellPhoneNumber.ReportID,0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Location.Name.ReportID,0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Location.ContactPerson.ReportID,0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Location.EMailAddress.ReportID,0,Nupdate )
                };

            V_ErrorCodes result = UpdateCacheFDMBulk(client, vCustomerReports);
            // Any other code, including NO_RESULTS_BUSY after a caught exception, gives false, and
            // the specific code is not passed back.
            if (result == V_ErrorCodes.NO_ERROR)
            {
                bRetVal = true;
            }

            return bRetVal;
        }

        public static bool BulkUpdate_CellReports(vClient client)
        {
            bool bRetVal = false;
            ushort Nupdate = vClient.constCachUpdateMMX_Max;
            var vBulkReports = new vClient_Cache_ReportSpec[] {
                      new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.CELL.StringID.ReportID, 0, Nupdate)
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.CELL.DiagnosticsOfCell_InterCellVoltage.ReportID, 0,Nupdate )
                };

            V_ErrorCodes result;
            result = UpdateCacheFDMBulk(client, vBulkReports);
            if (result == V_ErrorCodes.NO_ERROR)
            {
                bRetVal = true;
            }

            // Logged whether or not the update succeeded, with the enum name of the result, e.g.
            // "Status = [NO_ERROR]".
            string cLogString = String.Format("\n BulkUpdate_CellReports - Status = [{0}]\n", result.ToString()); ;
            // The log goes to the default client of the SystemControllerClass singleton, not to
            // the client passed in, even when that is a different client.
            SystemController.SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(cLogString);

            return bRetVal;
        }

           /// <summary>
           /// A one-entry bulk call that still goes through UpdateCacheFDMBulk, so it gets the same
           /// exception handling and result mapping.
           /// </summary>
           public static bool BulkUpdate_CellAlarmReports(vClient client)
        {
            bool bRetVal = false;
            ushort Nupdate = vClient.constCachUpdateMMX_Max;
            var vBulkReports = new vClient_Cache_ReportSpec[] {
                      new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.CELL.InterCellVoltageDischargeThreshold.ReportID, 0,Nupdate )
                };

            V_ErrorCodes result = UpdateCacheFDMBulk(client, vBulkReports);
            if (result == V_ErrorCodes.NO_ERROR)
            {
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// Covers the six customer and location reports of UpdateBulkCustomerReports plus linker,
        /// battery and string reports, all in one request.
        /// </summary>
        public static bool UpdateAllStartupReports(vClient client)
        {
            bool bRetVal = false;
            ushort Nupdate = vClient.constCachUpdateMMX_Max;

            // Twenty-two entries; DialInPhoneNumber and NumberOfBatteriesFieldInfo pass 0 as the
            // third argument where the others pass Nupdate.
            var vStartupReports = new vClient_Cache_ReportSpec[] {
                      new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Customer.Name.ReportID, 0,Nupdate)
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Customer.State.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Customer.CellPhoneNumber.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Location.Name.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Location.ContactPerson.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Location.EMailAddress.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Linker_ConfigAndSetup.OperatingStatus.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Linker_ConfigAndSetup.m_LinkerConfiguration__str_lnk_serialNumber.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Linker_ConfigAndSetup.m_LinkerConfiguration_006__str_lnk_bootloaderFirmwareVersion.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Linker_ConfigAndSetup.DialInPhoneNumber.ReportID, 0,0 )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Linker_Provisioning.NumberOfBatteriesFieldInfo.ReportID, 0,0 )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Battery.m_batteryID.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Battery.BatteryName.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Battery.NumberOfStrings.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Strings_Configuration.AmbientTemperature.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Strings_Configuration.StringName.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Strings_AlarmsConfig.AcknowledgeAlarms.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Strings_AlarmsConfig.AmbientTemperatureHighIndividualThreshold.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation__StartupEngineerName.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation_StartupCompanyCity.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Strings_Configuration.StringStartupInformation_StartEngineerEMailAddress.ReportID, 0,Nupdate )
                    , new vClient_Cache_ReportSpec( (ushort)FDM_DataDefintionClass.Strings_Configuration.IndividualBaselineDates_CellVoltageLowBaselineDate.ReportID, 0,Nupdate )
                };

            // The whole batch yields one result code, so a false return does not show which report
            // was affected.
            V_ErrorCodes result = UpdateCacheFDMBulk(client, vStartupReports);
            if (result == V_ErrorCodes.NO_ERROR)
            {
                bRetVal = true;
            }

            return bRetVal;
        }
    }
}

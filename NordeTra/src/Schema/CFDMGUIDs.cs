/*
 * Declares the numeric IDs of a schema as public static UInt32 values, grouped by region, and then
 * repeats the same numbers in two flat arrays. Each region gives one group ID, named m_Group, and
 * the IDs of that group's fields, named m_Group__field. m_reports lists the group IDs and m_fields
 * lists the field IDs, both in the order the regions are declared here. Some groups are split
 * across extra IDs from 0x00008000 to 0x0000800A, whose fields continue the base group's list. The
 * array literals are separate copies of the named values, so changing an ID means editing both the
 * constant and its array entry.
 */
using System;

namespace NordeTra.Schema
{
    /// <summary>
    /// Holds only static members: scalar UInt32 constants and the two arrays built from the same
    /// numbers. There is no instance state and no method, so the class's only job is to supply
    /// these values to code that names them.
    /// </summary>
    public class CFDMGUIDs
    {
        #region GUID Definitions

        #region Reports

        #endregion Reports

        #region Fields

        #region Group:   Protocol
        /// <summary>
        /// Group ID 0x83, which lies outside the 0x40xx range used by most groups; it is the first
        /// entry of m_reports. Its twelve fields below are the first twelve entries of m_fields, in
        /// the same order. The field values run 0x01 to 0x09, then jump to 0x11, 0x12 and 0x61, so
        /// the IDs inside a group are not contiguous and one cannot be computed from another.
        /// </summary>
        public static UInt32 m_Protocol	                            = 0x00000083;
        
            public static UInt32 m_Protocol__standardVersion	        = 0x00000001;
            public static UInt32 m_Protocol__stdCompliance            = 0x00000002;       
            public static UInt32 m_Protocol__errorCompliance	        = 0x00000003;
            public static UInt32 m_Protocol__serverClass              = 0x00000004; 
            public static UInt32 m_Protocol__serverState              = 0x00000005;
            public static UInt32 m_Protocol__serverTimeout	        = 0x00000006; 
            public static UInt32 m_Protocol__oid1 	                = 0x00000007;
            public static UInt32 m_Protocol__oid2	                    = 0x00000008;
            /// <summary>
            /// Same name ending as m_SrvSettings__commBps, but a different value (0x09 here, 0x14
            /// there). The two are separate fields, so a field cannot be found by the name ending
            /// alone and the group must be known as well.
            /// </summary>
            public static UInt32 m_Protocol__commBps	                = 0x00000009; 
            public static UInt32 m_Protocol__endSession               = 0x00000011;
            public static UInt32 m_Protocol__changeOfValue	        = 0x00000012; 
            /// <summary>
            /// Last Protocol field, value 0x61, well apart from the others. A range test of 0x01 to
            /// 0x12 would leave it out, and a range test of 0x01 to 0x61 would take in other
            /// groups' fields, such as SrvSettings' 0x14 to 0x17 and BatteryDiscovery's 0x39 and
            /// 0x3E.
            /// </summary>
            public static UInt32 m_Protocol__changeOfValuePace	    = 0x00000061;
            #endregion

            #region Group:   ServerSettings
            /// <summary>
            /// Group ID 0x85, the second entry in m_reports. The same number is the field value
            /// m_BAMSetup__val_bam_deviceType, so 0x85 alone does not say whether it is a group or
            /// a field; that depends on the array or context it comes from. The four fields, 0x14
            /// to 0x17, are consecutive and follow the Protocol block in m_fields.
            /// </summary>
            public static UInt32 m_SrvSettings	                        = 0x00000085;
            public static UInt32 m_SrvSettings__commBps               = 0x00000014;
            public static UInt32 m_SrvSettings__commTimeOut           = 0x00000015;
            public static UInt32 m_SrvSettings__srvContact            = 0x00000016;
            public static UInt32 m_SrvSettings__srvPhNumbr	            = 0x00000017;
            #endregion

            #region Group:   BatteryDiscovery
            /// <summary>
            /// Group with two fields, listed in m_fields in declaration order, 0x3E then 0x39. This
            /// is an early example that m_fields follows declaration order and is not sorted by
            /// value.
            /// </summary>
            public static UInt32 m_BatteryDiscovery	                    = 0x0000403E;
            public static UInt32 m_BatteryDiscovery__val_dbat_batteryId = 0x0000003E;
            public static UInt32 m_BatteryDiscovery__str_dbat_batteryName	= 0x00000039;
            #endregion

            #region Group:   BatteryStringDiscovery
            /// <summary>
            /// Three fields. The battery ID here (0x2B) differs from BatteryDiscovery's (0x3E) and
            /// from every other group's battery ID constant in this file. Each group that carries a
            /// battery or string ID has its own field value, so the constant must be picked for the
            /// group being handled. Listed in m_fields as 0x2B, 0x3D, 0x3C.
            /// </summary>
            public static UInt32 m_BatteryStringDiscovery	            = 0x0000403D;
            public static UInt32 m_BatteryStringDiscovery__val_dbs_batteryId	= 0x0000002B;
            public static UInt32 m_BatteryStringDiscovery__val_dbs_stringId   = 0x0000003D;
            public static UInt32 m_BatteryStringDiscovery__str_dbs_stringName	= 0x0000003C;
            #endregion

            #region Group:   DiscoveryInformation
            /// <summary>
            /// Group with a single field, 0x1E. In m_fields it sits between the three
            /// BatteryStringDiscovery entries and the first Customer entry.
            /// </summary>
            public static UInt32 m_DiscoveryInformation	                        = 0x0000403C;
            public static UInt32 m_DiscoveryInformation__str_dis_customerName	= 0x0000001E;
            #endregion

            #region Group:   Customer
            /// <summary>
            /// Customer is spread over three group IDs: 0x00004012 with fields 0x130B to 0x130D,
            /// 0x00008000 with 0x130E to 0x1312, and 0x00008001 with 0x1313 to 0x1315 plus 0x57 and
            /// 0x62. m_reports lists 0x4012, 0x8000 and 0x8001 one after another, and m_fields
            /// lists these thirteen field values in the same order. Moving a field between the
            /// parts means changing its constant's name, its value's place in m_fields, and
            /// possibly m_reports.
            /// </summary>
            public static UInt32 m_Customer	                        = 0x00004012;
            public static UInt32 m_Customer__str_sys_cstName	    = 0x0000130B;
            public static UInt32 m_Customer__str_sys_cstStreetAddress= 0x0000130C;
            public static UInt32 m_Customer__str_sys_cstCity		= 0x0000130D;

            /// <summary>
            /// First continuation ID. Continuation IDs rise by one per split part in declaration
            /// order, from 0x00008000 here to 0x0000800A for SAMConfiguration_010. The three-digit
            /// name suffix equals that offset written in decimal, so _010 is 0x800A. A new split
            /// part must take the next free value and be placed right after its base group in
            /// m_reports.
            /// </summary>
            public static UInt32 m_Customer_000	                        = 0x00008000;
            public static UInt32 m_Customer_000__str_sys_cstState		= 0x0000130E;
            public static UInt32 m_Customer_000__str_sys_cstZipCode	= 0x0000130F;
            public static UInt32 m_Customer_000__str_sys_cstContactPerson =0x00001310;
            public static UInt32 m_Customer_000__str_sys_cstPhoneNumber	= 0x00001311;
            public static UInt32 m_Customer_000__str_sys_cstPhoneExtension= 0x00001312;
            
            /// <summary>
            /// Last Customer part. It holds the end of the 0x13xx run (0x1313 to 0x1315) and two
            /// values from a separate numbering area, 0x57 and 0x62. m_fields lists those two right
            /// after 0x1315 as the last Customer entries before Location starts.
            /// </summary>
            public static UInt32 m_Customer_001	                        = 0x00008001;
            public static UInt32 m_Customer_001__str_sys_cstCellPhoneNumber	= 0x00001313;
            public static UInt32 m_Customer_001__str_sys_cstFaxNumber	= 0x00001314;
            public static UInt32 m_Customer_001__str_sys_cstEMailAddress= 0x00001315;
            public static UInt32 m_Customer_001__evt_cus_customerDeleted= 0x00000057;
            public static UInt32 m_Customer_001__val_cus_deleteCustomer	= 0x00000062;
            #endregion

            #region Group:   Location
            /// <summary>
            /// Location uses the same three-part layout as Customer, with IDs 0x00004011,
            /// 0x00008002 and 0x00008003. Its 0x13xx fields continue straight on from Customer:
            /// 0x1316 to 0x131A here, 0x131B to 0x131F in the second part, and 0x1320 in the third.
            /// A new 0x13xx value in either group therefore cannot reuse a neighbour without
            /// clashing with the other group.
            /// </summary>
            public static UInt32 m_Location	                    = 0x00004011;
            public static UInt32 m_Location__str_sys_locName	= 0x00001316;
            public static UInt32 m_Location__str_sys_locStreetAddress= 0x00001317;
            public static UInt32 m_Location__str_sys_locCity	    = 0x00001318;
            public static UInt32 m_Location__str_sys_locState	    = 0x00001319;
            public static UInt32 m_Location__str_sys_locZipCode	= 0x0000131A;

            public static UInt32 m_Location_002	                = 0x00008002;
            public static UInt32 m_Location_002__str_sys_locContactPerson= 0x0000131B;
            public static UInt32 m_Location_002__str_sys_locPhoneNumber= 0x0000131C;
            public static UInt32 m_Location_002__str_sys_locPhoneExtension= 0x0000131D;
            public static UInt32 m_Location_002__str_sys_locCellPhoneNumber= 0x0000131E;
            public static UInt32 m_Location_002__str_sys_locFaxNumber	= 0x0000131F;

            /// <summary>
            /// Third Location part, with one 0x13xx field and two others, 0x67 and 0x99. These
            /// mirror Customer_001's 0x57 and 0x62 by name but not by value, so the matching
            /// entries of the two groups cannot be derived from each other.
            /// </summary>
            public static UInt32 m_Location_003	                        = 0x00008003;
            public static UInt32 m_Location_003__str_sys_locEMailAddress	    = 0x00001320;
            public static UInt32 m_Location_003__evt_loc_locationDeleted	= 0x00000067;
            public static UInt32 m_Location_003__val_loc_deleteLocation	= 0x00000099;
            #endregion

            #region Group:   SiteInformation
            /// <summary>
            /// Group with one field, 0x1097, which is not part of the 0x13xx run used by Customer
            /// and Location.
            /// </summary>
            public static UInt32 m_SiteInformation	                            = 0x0000401B;
            public static UInt32 m_SiteInformation__str_sys_siteIdentifier	    = 0x00001097;
            #endregion

            #region Group:   ProvisioningOfMonitorAndControl
            /// <summary>
            /// Two fields, 0x15B and 0x168. ProvisioningOfBattery's add and remove pair is 0x159
            /// and 0x15A, so add and remove values are not a fixed distance apart across groups.
            /// </summary>
            public static UInt32 m_ProvisioningOfMonitorAndControl	            = 0x00004022;
            public static UInt32 m_ProvisioningOfMonitorAndControl__val_bmc_addBattery	    = 0x0000015B;
            public static UInt32 m_ProvisioningOfMonitorAndControl__val_bmc_removeBattery	= 0x00000168;
            #endregion

            #region Group:   MemosMonitorSystem
            /// <summary>
            /// Nine fields in the base ID and one in 0x00008004. The names carry the segments mms,
            /// mmsr, mmsa and mmst. Each segment has its own memo ID value: 0x142 for mmsr, 0x143
            /// for mmsa, 0x145 for mmst, and 0x140 for the mms create field. A memo ID field must
            /// therefore be chosen by segment. m_fields lists the nine values on one line and then
            /// 0x133 for the continuation part.
            /// </summary>
            public static UInt32 m_MemosMonitorSystem	                = 0x00004042;
            public static UInt32 m_MemosMonitorSystem__val_mms_createMemoId	= 0x00000140;
            public static UInt32 m_MemosMonitorSystem__val_mmsr_memoID	= 0x00000142;
            public static UInt32 m_MemosMonitorSystem__val_mmsr_batteryId	= 0x00000131;
            public static UInt32 m_MemosMonitorSystem__val_mmsr_stringId	    = 0x00000146;
            public static UInt32 m_MemosMonitorSystem__val_mmsr_stringCellNumber	= 0x00000147;
            /// <summary>
            /// The only field of this group whose value is below 0x100 (0xA3); it falls between the
            /// 0x14x values in declaration order and in m_fields.
            /// </summary>
            public static UInt32 m_MemosMonitorSystem__st_mmsr_rmemoType	    = 0x000000A3;
            public static UInt32 m_MemosMonitorSystem__val_mmsa_memoID	    = 0x00000143;
            public static UInt32 m_MemosMonitorSystem__str_mmsa_author	    = 0x00000141;
            public static UInt32 m_MemosMonitorSystem__val_mmst_MemoID	    = 0x00000145;

            /// <summary>
            /// Continuation part holding a single field, 0x133. It follows the base
            /// MemosMonitorSystem ID in m_reports, and its field is the tenth and last
            /// MemosMonitorSystem entry in m_fields.
            /// </summary>
            public static UInt32 m_MemosMonitorSystem_004	            = 0x00008004;
            public static UInt32 m_MemosMonitorSystem_004__str_mmst_memo	= 0x00000133;
            #endregion

            #region Group:   BatteryMonitoringAndControl
            /// <summary>
            /// Four fields with values from three ranges: 0x101B, 0x68, then 0x116 and 0x166.
            /// m_fields keeps them in this order.
            /// </summary>
            public static UInt32 m_BatteryMonitoringAndControl	                    = 0x0000400F;
            public static UInt32 m_BatteryMonitoringAndControl__st_sys_status	    = 0x0000101B;
            public static UInt32 m_BatteryMonitoringAndControl__val_sys_totalActiveAlarms	    = 0x00000068;
            public static UInt32 m_BatteryMonitoringAndControl__val_bmc_numberOfBatteries	    = 0x00000116;
            public static UInt32 m_BatteryMonitoringAndControl__val_bmc_numberOfInterTiers	    = 0x00000166;
            #endregion

            #region Group:   ConfigurationOfBattery
            /// <summary>
            /// Four fields. The battery name here is 0x1321, while BatteryDiscovery's battery name
            /// is 0x39, so the two names are separate fields with separate IDs.
            /// </summary>
            public static UInt32 m_ConfigurationOfBattery	                    = 0x00004016;
            public static UInt32 m_ConfigurationOfBattery__val_bat_numberOfParalellStrings	    = 0x000000A8;
            public static UInt32 m_ConfigurationOfBattery__str_bat_batteryName                  = 0x00001321;
            public static UInt32 m_ConfigurationOfBattery__val_bat_batteryRating	            = 0x00001322;
            public static UInt32 m_ConfigurationOfBattery__val_bat_attributes	= 0x00000031;
            #endregion

            #region Group:   ProvisioningOfBattery
            /// <summary>
            /// Add and remove string fields with adjacent values, 0x159 and 0x15A. Both come right
            /// after the four ConfigurationOfBattery values in m_fields.
            /// </summary>
            public static UInt32 m_ProvisioningOfBattery	                = 0x00004024;
            public static UInt32 m_ProvisioningOfBattery__val_bat_addString	= 0x00000159;
            public static UInt32 m_ProvisioningOfBattery__val_bat_removeString	= 0x0000015A;
            #endregion

            #region Group:   Battery
            /// <summary>
            /// Four fields: a battery ID of 0x8F and three values in the 0x10xx range. The battery
            /// ID differs from the battery ID fields of String (0x10A) and Cell (0x162).
            /// </summary>
            public static UInt32 m_Battery	                    = 0x0000401C;
            public static UInt32 m_Battery__val_bat_batteryID	= 0x0000008f;
            public static UInt32 m_Battery__val_bat_tm_remaining	    = 0x00001036;
            public static UInt32 m_Battery__val_bat_tm_discharge	    = 0x00001037;
            public static UInt32 m_Battery__evt_bat_discharging	    = 0x00001048;
            #endregion

            #region Group:   StateOfString
            /// <summary>
            /// Six fields. Values in the 0x135x range (0x1351 and 0x1352) are mixed with small
            /// values (0x40, 0x3F, 0x41, 0x4A). m_fields follows the declaration, so 0x3F comes
            /// after 0x1352 and not before 0x40.
            /// </summary>
            public static UInt32 m_StateOfString	                            = 0x0000403B;
            public static UInt32 m_StateOfString__st_bstg_operatingMode	        = 0x00000040;
            public static UInt32 m_StateOfString__val_bstg_tm_stringTimeToGo	= 0x00001351;
            public static UInt32 m_StateOfString__val_bstg_ampHoursRemainingOnString	= 0x00001352;
            public static UInt32 m_StateOfString__val_bstg_tm_resistanceTestNormalize	= 0x0000003F;
            public static UInt32 m_StateOfString__val_bstg_tm_dischargeNormalize	    = 0x00000041;
            public static UInt32 m_StateOfString__st_bstg_overrideNormalization	= 0x0000004A;
            #endregion

            #region Group:   AlarmConfigurationOfString
            /// <summary>
            /// Sixteen fields: four global ones, then three sets of four named Enable, Latch,
            /// Reporting and Contact, for String, StringSetB and Cell. The values have no fixed
            /// offset between sets; for example Enable is 0xD1 for String, 0xAB for StringSetB and
            /// 0xCD for Cell. Each lookup therefore needs its exact constant. m_fields lists all
            /// sixteen in declaration order.
            /// </summary>
            public static UInt32 m_AlarmConfigurationOfString                   = 0x0000400E;
            public static UInt32 m_AlarmConfigurationOfString__st_bstg_globalAlarmReportingEnable	= 0x00000132;
            public static UInt32 m_AlarmConfigurationOfString__st_bstg_acknowledgeAlarms	        = 0x00000046;
            public static UInt32 m_AlarmConfigurationOfString__st_bstg_globalAlarmEnable	        = 0x0000012F;
            public static UInt32 m_AlarmConfigurationOfString__st_bstg_triggerForThermalRunaway	= 0x000000A2;
            public static UInt32 m_AlarmConfigurationOfString__AlarmEnableOnString	            = 0x000000D1;
            public static UInt32 m_AlarmConfigurationOfString__AlarmLatchOnString	            = 0x000000FC;
            public static UInt32 m_AlarmConfigurationOfString__AlarmReportingOnString	        = 0x000000EB;
            public static UInt32 m_AlarmConfigurationOfString__AlarmContactOnString	            = 0x000000DE;
            public static UInt32 m_AlarmConfigurationOfString__AlarmEnableOnStringSetB	        = 0x000000AB;
            public static UInt32 m_AlarmConfigurationOfString__AlarmLatchOnStringSetB	        = 0x000000B0;
            public static UInt32 m_AlarmConfigurationOfString__AlarmReportingOnStringSetB	    = 0x00000106;
            public static UInt32 m_AlarmConfigurationOfString__AlarmContactOnStringSetB	        = 0x0000011F;
            public static UInt32 m_AlarmConfigurationOfString__AlarmEnableOnCell	            = 0x000000CD;
            public static UInt32 m_AlarmConfigurationOfString__AlarmLatchOnCell	                = 0x000000FB;
            public static UInt32 m_AlarmConfigurationOfString__AlarmReportingOnCell         	= 0x000000EA;
            public static UInt32 m_AlarmConfigurationOfString__AlarmContactOnCell	            = 0x000000DD;
            #endregion

            #region Group:   AlarmThresholdsOfString
            public static UInt32 m_AlarmThresholdsOfString	                        = 0x00004025;
            /// <summary>
            /// First of twenty-seven AlarmThresholdsOfString fields, the largest block before
            /// String. m_fields holds all twenty-seven on one line in declaration order.
            /// </summary>
            public static UInt32 m_AlarmThresholdsOfString__IndividualThresholdEnable	        = 0x00000104;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_tmp_ambientTemperatureLowGlobalThreshold	    = 0x00001339;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_tmp_ambientTemperatureHighGlobalThreshold	    = 0x0000133A;
            /// <summary>
            /// The two individual ambient-temperature values, 0x1BC and 0x1BD, are declared between
            /// the global pair 0x1339 and 0x133A and the overall-voltage pair 0x133B and 0x133C.
            /// m_fields keeps that order, so the 0x133x run is split by them.
            /// </summary>
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_tmp_ambientTemperatureLowIndvThreshold	    = 0x000001BC;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_tmp_ambientTemperatureHighIndvThreshold	    = 0x000001BD;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ep_overallVoltageLowThreshold	            = 0x0000133B;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ep_overallVoltageHighThreshold	            = 0x0000133C;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ec_stringCurrentHighThreshold	            = 0x0000133D;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ec_floatCurrentLowThreshold	                = 0x0000133E;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ec_floatCurrentHighThreshold	            = 0x0000133F;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ec_rippleCurrentHighThreshold	            = 0x00001340;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ep_cellVoltageLowGlobalThreshold	        = 0x00001341;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ep_cellVoltageHighGlobalThreshold	        = 0x00001342;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_tmp_cellTemperatureLowGlobalThreshold	    = 0x00001343;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_tmp_cellTemperatureHighGlobalThreshold	    = 0x00001344;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_internalResistanceLowGlobalThreshold	    = 0x00001345;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_internalResistanceHighGlobalThreshold	    = 0x00001346;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_interCellResistanceHighGlobalThreshold	    = 0x00001347;
            /// <summary>
            /// Value 0x172 interrupts the 0x134x run, falling between 0x1347 and 0x1348 both here
            /// and in m_fields.
            /// </summary>
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ep_interCellVoltageDischargeGlobalThreshold	= 0x00000172;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_interTierResistanceHighGlobalThreshold	    = 0x00001348;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_tmp_cellToCellTemperatureThreshold	            = 0x00001349;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_tmp_cellToAmbientTemperatureThreshold	    = 0x0000134A;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ep_equalizeModeOverallVoltageHighThreshold	= 0x00000097;
            /// <summary>
            /// The last five fields are declared as 0x97, 0x9A, 0x9F, 0x9B, 0x9C. m_fields repeats
            /// exactly that order, with 0x9F before 0x9B, and does not sort it.
            /// </summary>
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_tmp_btrm_cellToCellTemperatureThreshold	    = 0x0000009A;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_tmp_btrm_cellToAmbientTemperatureThreshold	    = 0x0000009F;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ec_btrm_chargerCurrentLevelOneThreshold	    = 0x0000009B;
            public static UInt32 m_AlarmThresholdsOfString__val_bstg_ec_btrm_chargerCurrentLevelTwoThreshold	    = 0x0000009C;
            #endregion

            #region Group:   LoggingControlOfString
            /// <summary>
            /// Twelve fields in two parallel sets. The historical set uses time-remaining 0x113,
            /// log control 0x3A, day 0x1C6, interval 0x110 and time of day 0x12E. The resistance
            /// set uses 0x134, 0x3B, 0x1C7, 0x115 and 0x130, plus test frequency 0x23 and test mode
            /// 0xB3. Some matching members are adjacent (0x3A and 0x3B, 0x1C6 and 0x1C7) and others
            /// are not (0x110 and 0x115), so one set's values cannot be derived from the other's.
            /// </summary>
            public static UInt32 m_LoggingControlOfString	                        = 0x00004019;
            public static UInt32 m_LoggingControlOfString__val_bstg_tm_historicalDataTimeRemaingUntilLog	= 0x00000113;
            public static UInt32 m_LoggingControlOfString__val_bstg_tm_resistanceDataTimeRemaingUntilLog	= 0x00000134;
            public static UInt32 m_LoggingControlOfString__st_bstg_historicalLogControl	    = 0x0000003A;
            public static UInt32 m_LoggingControlOfString__val_bstg_tm_historicalLogDay	    = 0x000001C6;
            public static UInt32 m_LoggingControlOfString__val_bstg_tm_historicalLogInterval	= 0x00000110;
            public static UInt32 m_LoggingControlOfString__val_bstg_tm_historicalLogTimeOfDay	= 0x0000012E;
            public static UInt32 m_LoggingControlOfString__st_bstg_resistanceTestFrequency	= 0x00000023;
            public static UInt32 m_LoggingControlOfString__st_bstg_resistanceTestMode	        = 0x000000B3;
            public static UInt32 m_LoggingControlOfString__st_bstg_resistanceTestLogControl	= 0x0000003B;
            public static UInt32 m_LoggingControlOfString__val_bstg_tm_resistanceLogDay         = 0x000001C7;
            public static UInt32 m_LoggingControlOfString__val_bstg_tm_resistanceLogInterval	= 0x00000115;
            public static UInt32 m_LoggingControlOfString__val_bstg_tm_resistanceLogTimeOfDay	= 0x00000130;
            #endregion

            #region Group:   ConfigurationOfString
            /// <summary>
            /// Fifteen fields. 0x1F and the run 0x134B to 0x134F come first, then scattered values,
            /// ending with 0x1D7 and 0x1DD. m_fields lists all fifteen in this order.
            /// </summary>
            public static UInt32 m_ConfigurationOfString	                    = 0x00004002;
            public static UInt32 m_ConfigurationOfString__val_bstg_totalMeasurementPoints	    = 0x0000001F;
            public static UInt32 m_ConfigurationOfString__str_bstg_stringName	                = 0x0000134B;
            public static UInt32 m_ConfigurationOfString__val_bstg_tm_installationDate	        = 0x0000134C;
            public static UInt32 m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber	    = 0x0000134D;
            public static UInt32 m_ConfigurationOfString__str_bstg_cellMonoblocManufacturer	= 0x0000134E;
            public static UInt32 m_ConfigurationOfString__val_bstg_cellMonoblocRating	        = 0x0000134F;
            public static UInt32 m_ConfigurationOfString__val_bstg_cellMonoblocVoltage	        = 0x000001CB;
            public static UInt32 m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance	= 0x000001CC;
            public static UInt32 m_ConfigurationOfString__val_bstg_stringCTMulitplier	        = 0x000000C4;
            public static UInt32 m_ConfigurationOfString__val_bstg_floatCTMultiplier	        = 0x000000B9;
            public static UInt32 m_ConfigurationOfString__val_bstg_rippleCTMultiplier	        = 0x000000BA;
            /// <summary>
            /// The name carries the segment btsg, not bstg as in its neighbours, and code must use
            /// it exactly as spelled here.
            /// </summary>
            public static UInt32 m_ConfigurationOfString__st_btsg_stringCTSensorType	        = 0x0000006D;
            public static UInt32 m_ConfigurationOfString__st_bstg_attributes	                = 0x00000037;
            public static UInt32 m_ConfigurationOfString__OptionalParametersEnable	            = 0x000001D7;
            public static UInt32 m_ConfigurationOfString__val_bstg_ambientTemperatureProbe	    = 0x000001DD;
            #endregion

            #region Group:   ProvisioningOfString
            /// <summary>
            /// Four fields as two add and remove pairs: 0xC5 and 0x160 for one pair, 0xB5 and 0x164
            /// for the other. Each pair's members are far apart in value.
            /// </summary>
            public static UInt32 m_ProvisioningOfString	                        = 0x0000401E;
            public static UInt32 m_ProvisioningOfString__val_bstg_addBAMToString	= 0x000000C5;
            public static UInt32 m_ProvisioningOfString__val_bstg_removeBAMFromString	= 0x00000160;
            public static UInt32 m_ProvisioningOfString__val_bstg_addSAM	        = 0x000000B5;
            public static UInt32 m_ProvisioningOfString__val_bstg_removeSAM	        = 0x00000164;
            #endregion

            #region Group:   ProvisioningOfInterTier
            /// <summary>
            /// Two fields, assign 0x25 and de-assign 0x33. Cell's field
            /// m_Cell__val_cell_InterTierID has a different value, 0x35.
            /// </summary>
            public static UInt32 m_ProvisioningOfInterTier	= 0x00004039;
            public static UInt32 m_ProvisioningOfInterTier__val_bstg_assignInterTier	        = 0x00000025;
            public static UInt32 m_ProvisioningOfInterTier__val_bstg_deAssignInterTier	        = 0x00000033;
            #endregion

            #region Group:   DischargeConfigurationOfString
            /// <summary>
            /// Seven fields. The four DischargeAlarm fields are declared as Enable 0x194, Latch
            /// 0x190, Reporting 0x192 and Contact 0x193, which is not their numeric order. m_fields
            /// follows the declaration, so their place there cannot be found by sorting.
            /// </summary>
            public static UInt32 m_DischargeConfigurationOfString	                    = 0x00004018;
            public static UInt32 m_DischargeConfigurationOfString__st_bstg_stringDischargeCaptureEnable = 0x000000F2;
            public static UInt32 m_DischargeConfigurationOfString__st_bstg_triggerForDischarge	        = 0x000000F3;
            public static UInt32 m_DischargeConfigurationOfString__val_bstg_peukertConstant	            = 0x00000128;
            public static UInt32 m_DischargeConfigurationOfString__DischargeAlarmEnable	                = 0x00000194;
            public static UInt32 m_DischargeConfigurationOfString__DischargeAlarmLatch	                = 0x00000190;
            public static UInt32 m_DischargeConfigurationOfString__DischargeAlarmReporting	            = 0x00000192;
            public static UInt32 m_DischargeConfigurationOfString__DischargeAlarmContact	            = 0x00000193;
            #endregion

            #region Group:   DischargeThresholdsOfString
            /// <summary>
            /// Nine fields. Four thresholds in the run 0x1354 to 0x1357 come first, then log and
            /// trigger values between 0x86 and 0x126. m_fields keeps this order.
            /// </summary>
            public static UInt32 m_DischargeThresholdsOfString	                                                        = 0x00004026;
            public static UInt32 m_DischargeThresholdsOfString__val_bstg_ep_lowCellVoltageDuringDischargeThreshold	    = 0x00001354;
            public static UInt32 m_DischargeThresholdsOfString__val_bstg_ep_lowOverallVoltageDuringDischargeThreshold	= 0x00001355;
            public static UInt32 m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentHighDuringDischargeThreshold	= 0x00001356;
            public static UInt32 m_DischargeThresholdsOfString__val_bstg_tm_maxDischargeTimeAllowedThreshold	        = 0x00001357;
            public static UInt32 m_DischargeThresholdsOfString__val_bstg_ep_cellVoltageLogThreshold	                    = 0x00000086;
            public static UInt32 m_DischargeThresholdsOfString__val_bstg_ep_overallVoltageLogThreshold	                = 0x0000011A;
            public static UInt32 m_DischargeThresholdsOfString__val_bstg_ec_stringCurrentLogThreshold	                = 0x00000126;
            public static UInt32 m_DischargeThresholdsOfString__val_bstg_ec_dischargeCurrentTrigger	                    = 0x0000011B;
            public static UInt32 m_DischargeThresholdsOfString__val_bstg_ep_dischargeVoltageTrigger	                    = 0x0000011D;
            #endregion

            #region Group:   StringStartupInformation
            /// <summary>
            /// Split over three IDs: 0x00004028 with 0x1358 to 0x135A, 0x00008005 with 0x135B to
            /// 0x135E, and 0x00008006 with 0x135F, 0x1360, 0x1361 and 0x1541. These eleven values
            /// appear in m_fields in that order over three lines.
            /// </summary>
            public static UInt32 m_StringStartupInformation	                                    = 0x00004028;
            public static UInt32 m_StringStartupInformation__str_bstg_startupEngineerName	        = 0x00001358;
            public static UInt32 m_StringStartupInformation__str_bstg_startupCompanyName	        = 0x00001359;
            public static UInt32 m_StringStartupInformation__str_bstg_startupCompanyStreetAddress	= 0x0000135A;

            /// <summary>
            /// Second StringStartupInformation part, placed right after 0x00004028 in m_reports.
            /// </summary>
            public static UInt32 m_StringStartupInformation_005	                              = 0x00008005;
            public static UInt32 m_StringStartupInformation_005__str_bstg_startupCompanyCity	 = 0x0000135B;
            public static UInt32 m_StringStartupInformation_005__str_bstg_startupCompanyState = 0x0000135C;
            public static UInt32 m_StringStartupInformation_005__str_bstg_startupCompanyZipCode	= 0x0000135D;
            public static UInt32 m_StringStartupInformation_005__str_bstg_startupEngineerPhoneNumber=0x0000135E;

            /// <summary>
            /// Third StringStartupInformation part. Its last field, 0x1541, lies outside the 0x135x
            /// run of the other startup fields.
            /// </summary>
            public static UInt32 m_StringStartupInformation_006                               = 0x00008006;
            public static UInt32 m_StringStartupInformation_006__str_bstg_startEngineerEMailAddress= 0x0000135F;
            public static UInt32 m_StringStartupInformation_006__str_bstg_startupPOnumber	  = 0x00001360;
            public static UInt32 m_StringStartupInformation_006__val_bstg_tm_startupDate	  = 0x00001361;
            public static UInt32 m_StringStartupInformation_006__st_bstg_commissionedStatus	  = 0x00001541;
            #endregion

            #region Group:   IndividualBaselineDates
            /// <summary>
            /// Ten date fields from 0x1C3 to 0x1D6. Two gaps in that range are taken by other
            /// groups' fields: 0x1C8 and 0x1C9 by SAMProvisioning, and 0x1CB and 0x1CC by
            /// ConfigurationOfString. A new ID chosen from this range must be checked against other
            /// groups.
            /// </summary>
            public static UInt32 m_IndividualBaselineDates	= 0x0000402A;
            public static UInt32 m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate	        = 0x000001C3;
            public static UInt32 m_IndividualBaselineDates__val_bstg_tm_cellVoltageHighBaselineDate	        = 0x000001C4;
            public static UInt32 m_IndividualBaselineDates__val_bstg_tm_cellTemperatureLowBaselineDate	    = 0x000001CD;
            public static UInt32 m_IndividualBaselineDates__val_bstg_tm_cellTemperatureHighBaselineDate	    = 0x000001D0;
            public static UInt32 m_IndividualBaselineDates__val_bstg_tm_cellResistanceLowBaselineDate	        = 0x000001D1;
            public static UInt32 m_IndividualBaselineDates__val_bstg_tm_cellResistanceHighBaselineDate	        = 0x000001D2;
            public static UInt32 m_IndividualBaselineDates__val_bstg_tm_intercellResistanceHighBaselineDate	= 0x000001D3;
            public static UInt32 m_IndividualBaselineDates__val_bstg_tm_intertierResistanceHighBaselineDate	= 0x000001D4;
            public static UInt32 m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureLowBaselineDate	    = 0x000001D5;
            public static UInt32 m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureHighBaselineDate	    = 0x000001D6;
            #endregion

            #region Group:   AncillaryMetricsOfString
            /// <summary>
            /// One field, 0x179. Its neighbours in value, 0x178 and 0x17A, are BTMConfiguration
            /// fields. Field values are handed out across groups and not in per-group blocks.
            /// </summary>
            public static UInt32 m_AncillaryMetricsOfString	                            = 0x00004045;
            public static UInt32 m_AncillaryMetricsOfString__val_bstg_ec_floatCurrentGroundFault	= 0x00000179;
            #endregion

            #region Group:   String
            /// <summary>
            /// Thirty-seven fields, the largest group. The first seventeen are IDs, measurements,
            /// controls and the first event pairs, followed by further events and finally 0x1708.
            /// m_fields spreads them over four lines in declaration order. Several event pairs are
            /// not adjacent in value to related ones, so no event value should be derived from
            /// another.
            /// </summary>
            public static UInt32 m_String	                                    = 0x0000401D;
            public static UInt32 m_String__val_bstg_batteryID	                = 0x0000010A;
            public static UInt32 m_String__val_bstg_stringID	                = 0x00000020;
            public static UInt32 m_String__val_bstg_stringIndex 	            = 0x0000004E;
            public static UInt32 m_String__val_bstg_tmp_ambientTemperature	    = 0x00001323;
            public static UInt32 m_String__val_bstg_ep_overallVoltage	        = 0x00001324;
            public static UInt32 m_String__val_bstg_ec_stringCurrent	        = 0x00001325;
            public static UInt32 m_String__val_bstg_ec_floatCurrent	            = 0x00001326;
            public static UInt32 m_String__val_bstg_ec_rippleCurrent	        = 0x00001327;
            public static UInt32 m_String__val_bstg_tm_discharge	            = 0x00001353;
            public static UInt32 m_String__st_bstg_resistanceTestControl	    = 0x00000112;
            public static UInt32 m_String__st_bstg_historySnapshot	            = 0x00000177;
            /// <summary>
            /// Value 0x153B sits among the 0x132x and 0x135x fields in declaration order, so the
            /// String block in m_fields is not ordered by value.
            /// </summary>
            public static UInt32 m_String__st_bstg_resetAckAlarmsOnString	    = 0x0000153B;
            public static UInt32 m_String__val_bstg_totalActiveAlarmsOnString	= 0x00001328;
            public static UInt32 m_String__evt_bstg_lowAmbientTemperature	    = 0x0000132A;
            public static UInt32 m_String__evt_bstg_highAmbientTemperature	    = 0x0000132B;
            /// <summary>
            /// The second ambient pair, 0x153C and 0x153D, is not next in value to the first pair,
            /// 0x132A and 0x132B, even though they are declared next to each other.
            /// </summary>
            public static UInt32 m_String__evt_bstg_lowAmbientTemperature2	= 0x0000153C;
            public static UInt32 m_String__evt_bstg_highAmbientTemperature2	= 0x0000153D;
            public static UInt32 m_String__evt_bstg_lowOverallVoltage	        = 0x0000132C;
            public static UInt32 m_String__evt_bstg_highOverallVoltage	        = 0x0000132D;
            public static UInt32 m_String__evt_bstg_highStringCurrent	        = 0x0000132E;
            public static UInt32 m_String__evt_bstg_lowFloatCurrent	            = 0x0000132F;
            public static UInt32 m_String__evt_bstg_highFloatCurrent	        = 0x00001330;
            public static UInt32 m_String__evt_bstg_highRippleCurrent	        = 0x00001331;
            public static UInt32 m_String__evt_bstg_dischargeDetected	        = 0x00001332;
            public static UInt32 m_String__evt_bstg_dischargeMaxTimeExceeded	= 0x00001333;
            public static UInt32 m_String__evt_bstg_dischargeLowOverallVoltage	= 0x00001334;
            public static UInt32 m_String__evt_bstg_DischargeHighStringCurrent	= 0x00001336;
            /// <summary>
            /// Declared and tabled as 0x1338 then 0x1337, which is the reverse of numeric order.
            /// </summary>
            public static UInt32 m_String__evt_bstg_maxCellToAmbientTemperatureDeviationExceeded = 0x00001338;
            public static UInt32 m_String__evt_bstg_maxCellToCellTemperatureDeviationExceeded	    = 0x00001337;
            public static UInt32 m_String__evt_bstg_equalizeMode	                                = 0x0000153F;
            public static UInt32 m_String__evt_bstg_offlineMode	                                    = 0x00001540;
            public static UInt32 m_String__evt_bstg_thermalRunawayDetected	                        = 0x0000153E;
            public static UInt32 m_String__evt_bstg_btrm_cellToAmbientTemperature	                = 0x000015E9;
            public static UInt32 m_String__evt_bstg_btrm_cellToCellTemperature	                    = 0x000015EA;
            public static UInt32 m_String__evt_bstg_btrm_chargerCurrentLevelOne	                    = 0x000015EB;
            public static UInt32 m_String__evt_bstg_btrm_chargerCurrentLevelTwo                     = 0x000015EC;
            public static UInt32 m_String__evt_bstg_groundFaultDetected	= 0x00001708;
            #endregion

            #region Group:   ThresholdsOfCell
            /// <summary>
            /// Group ID 0x200, outside the 0x40xx range. The same number is also the field value
            /// m_DeviceStatusAndControl__val_dsc_batteryID, so 0x200 appears in both m_reports and
            /// m_fields. Eight fields follow.
            /// </summary>
            public static UInt32 m_ThresholdsOfCell	                                                    = 0x00000200;
            public static UInt32 m_ThresholdsOfCell__val_cell_dischargeHighInterCellVoltage	            = 0x00000154;
            public static UInt32 m_ThresholdsOfCell__val_cell_ep_cellVoltageLowThreshold	            = 0x0000136B;
            public static UInt32 m_ThresholdsOfCell__val_cell_ep_cellVoltageHighThreshold	            = 0x0000136C;
            public static UInt32 m_ThresholdsOfCell__val_cell_tmp_cellTemperatureLowThreshold	        = 0x0000136D;
            public static UInt32 m_ThresholdsOfCell__val_cell_tmp_cellTemperatureHighThreshold	        = 0x0000136E;
            public static UInt32 m_ThresholdsOfCell__val_cell_internalResistanceLowThreshold	        = 0x0000136F;
            public static UInt32 m_ThresholdsOfCell__val_cell_internalResistanceHighThreshold	        = 0x00001370;
            public static UInt32 m_ThresholdsOfCell__val_cell_interCellResistanceHighThreshold	        = 0x00001371;
            #endregion

            #region Group:   AncillaryMetricsOfCell
            /// <summary>
            /// Group ID 0x300 with three fields: 0x272, 0x29 and 0x176. In m_reports it comes after
            /// ThresholdsOfCell's 0x200 and before Cell's 0x100.
            /// </summary>
            public static UInt32 m_AncillaryMetricsOfCell	                                        = 0x00000300;
            public static UInt32 m_AncillaryMetricsOfCell__val_cell_ep_interCellVoltage	            = 0x00000272;
            public static UInt32 m_AncillaryMetricsOfCell__val_cell_ec_internalTestCurrent	            = 0x00000029;
            public static UInt32 m_AncillaryMetricsOfCell__val_cell_resistanceGroundFault	            = 0x00000176;
            #endregion

            #region Group:   Cell
            /// <summary>
            /// Group ID 0x100, listed in m_reports after 0x200 and 0x300 because the array follows
            /// declaration order. There are twenty fields: cell IDs, measurements, events in the
            /// 0x136x range plus 0x1542 and 0x1372, then three values below 0x130. m_fields lists
            /// all twenty in this order.
            /// </summary>
            public static UInt32 m_Cell	                                            = 0x00000100;
            public static UInt32 m_Cell__val_cell_batteryID	                        = 0x00000162;
            public static UInt32 m_Cell__val_cell_stringID	                        = 0x0000012C;
            public static UInt32 m_Cell__val_cell_number	                        = 0x00000163;
            public static UInt32 m_Cell__val_cell_InterTierID	                    = 0x00000035;
            public static UInt32 m_Cell__val_cell_ep_cellVoltage	                = 0x00001362;
            public static UInt32 m_Cell__val_cell_tmp_cellTemperature	            = 0x00001363;
            public static UInt32 m_Cell__val_cell_internalResistance	            = 0x00001543;
            public static UInt32 m_Cell__val_cell_interCellResistance	            = 0x00001544;
            public static UInt32 m_Cell__evt_cell_lowCellVoltage	                = 0x00001364;
            public static UInt32 m_Cell__evt_cell_highCellVoltage	                = 0x00001365;
            public static UInt32 m_Cell__evt_cell_lowCellTemperature	            = 0x00001366;
            public static UInt32 m_Cell__evt_cell_highCellTemperature	            = 0x00001367;
            public static UInt32 m_Cell__evt_cell_lowInternalCellResistance	        = 0x00001368;
            public static UInt32 m_Cell__evt_cell_highInternalCellResistance	    = 0x00001369;
            public static UInt32 m_Cell__evt_cell_highInterCellResistance	        = 0x0000136A;
            public static UInt32 m_Cell__evt_cell_dischargeLowCellVoltage	        = 0x00001542;
            public static UInt32 m_Cell__evt_cell_highInterTierResistance	        = 0x00001372;
            public static UInt32 m_Cell__val_cell_tm_cellTimeToGo	                = 0x0000001C;
            public static UInt32 m_Cell__val_cell_ampHoursRemaining	                = 0x0000012D;
            public static UInt32 m_Cell__val_cell_tm_dischargeTime	                = 0x0000010B;
            #endregion

            #region Group:   DiscoverDevices
            /// <summary>
            /// Three fields: 0x1EE, then 0x1F2, then 0x6B. The SAM node ID here (0x1EE) is separate
            /// from the SAM node IDs in DeviceStatusAndControl (0x202), BAM (0x1FD) and SAM (0x2F).
            /// </summary>
            public static UInt32 m_DiscoverDevices	                    = 0x0000402F;
            public static UInt32 m_DiscoverDevices__val_dsc_SAM_NODE_ID	= 0x000001EE;
            public static UInt32 m_DiscoverDevices__st_dsc_discover	    = 0x000001F2;
            public static UInt32 m_DiscoverDevices__st_dsc_discoverResponse	= 0x0000006B;
            #endregion

            #region Group:   MemosDevice
            /// <summary>
            /// Seven fields in the segments mdv, mdvr, mdva and mdvt, each with its own memo ID
            /// value (0x15D, 0x16C, 0x16D), similar to MemosMonitorSystem. Unlike that group it
            /// fits in one ID with no continuation part.
            /// </summary>
            public static UInt32 m_MemosDevice	                    = 0x00004044;
            public static UInt32 m_MemosDevice__val_mdv_createMemoId	= 0x00000153;
            public static UInt32 m_MemosDevice__val_mdvr_memoID	    = 0x0000015D;
            public static UInt32 m_MemosDevice__val_mdvr_nodeID	    = 0x0000016B;
            public static UInt32 m_MemosDevice__val_mdva_memoID	    = 0x0000016C;
            public static UInt32 m_MemosDevice__str_mdva_author	    = 0x0000016E;
            public static UInt32 m_MemosDevice__val_mdvt_memoID	    = 0x0000016D;
            public static UInt32 m_MemosDevice__str_mdvt_memo	    = 0x0000016F;
            #endregion

            #region Group:   DeviceStatusAndControl
            /// <summary>
            /// Eleven fields. The first four, 0x200 to 0x203, are consecutive, and 0x200 is also
            /// the ThresholdsOfCell group ID. Two similar names have different values:
            /// st_dsc_operationMode is 0x8E and st_dsc_operatingMode is 0x4B, so they must not be
            /// mixed up.
            /// </summary>
            public static UInt32 m_DeviceStatusAndControl	        = 0x00004013;
            public static UInt32 m_DeviceStatusAndControl__val_dsc_batteryID	    = 0x00000200;
            public static UInt32 m_DeviceStatusAndControl__val_dsc_stringID	        = 0x00000201;
            public static UInt32 m_DeviceStatusAndControl__val_dsc_provisionSAM_NODE_ID	= 0x00000202;
            public static UInt32 m_DeviceStatusAndControl__st_dsc_provision	        = 0x00000203;
            public static UInt32 m_DeviceStatusAndControl__val_dsc_NODE_ID	        = 0x0000015E;
            public static UInt32 m_DeviceStatusAndControl__st_dsc_operationMode	    = 0x0000008E;
            public static UInt32 m_DeviceStatusAndControl__st_dsc_manage	        = 0x0000015F;
            public static UInt32 m_DeviceStatusAndControl__val_dsc_resetLinker	    = 0x00000032;
            public static UInt32 m_DeviceStatusAndControl__val_dsc_pct_fileWriteProgress	        = 0x00000021;
            public static UInt32 m_DeviceStatusAndControl__val_dsc_pct_firmwareUpdateProgress	    = 0x00000059;
            public static UInt32 m_DeviceStatusAndControl__st_dsc_operatingMode	    = 0x0000004B;
            #endregion

            #region Group:   LinkerConfiguration
            /// <summary>
            /// Split over 0x00004001 (serial, tag, application and bootloader version) and
            /// 0x00008007 (radio version, hardware revision, model number). m_reports lists the two
            /// IDs one after another, and m_fields lists four then three values.
            /// </summary>
            public static UInt32 m_LinkerConfiguration	                                        = 0x00004001;
            public static UInt32 m_LinkerConfiguration__str_lnk_serialNumber	                = 0x00000138;
            public static UInt32 m_LinkerConfiguration__str_lnk_equipmentTagNumber	            = 0x00000173;
            public static UInt32 m_LinkerConfiguration__str_lnk_applicationFirmwareVersion	    = 0x00000139;
            public static UInt32 m_LinkerConfiguration__str_lnk_bootloaderFirmwareVersion	    = 0x0000009D;

            public static UInt32 m_LinkerConfiguration_007	                                    = 0x00008007;
            public static UInt32 m_LinkerConfiguration_007__str_lnk_radioFirmwareVersion	    = 0x0000009E;
            public static UInt32 m_LinkerConfiguration_007__str_lnk_hardwareRevision	        = 0x00000030;
            public static UInt32 m_LinkerConfiguration_007__str_sys_modelNumber	                = 0x00001090;
            #endregion

            #region Group:   LinkerCommission
            /// <summary>
            /// Group with one field, 0x51. It appears in m_reports after 0x00008007 and before
            /// LinkerSetup.
            /// </summary>
            public static UInt32 m_LinkerCommission	    = 0x0000403F;
            public static UInt32 m_LinkerCommission__st_lnk_commission	= 0x00000051;            
            #endregion

            #region Group:   LinkerSetup
            /// <summary>
            /// Four fields. The last, 0x204, directly follows DeviceStatusAndControl's consecutive
            /// 0x200 to 0x203, although it belongs to a different group.
            /// </summary>
            public static UInt32 m_LinkerSetup	                    = 0x0000402B;
            public static UInt32 m_LinkerSetup__str_lnk_dialOutPhoneNumber	= 0x0000013B;
            public static UInt32 m_LinkerSetup__str_lnk_dialInPhoneNumber	= 0x0000013C;
            public static UInt32 m_LinkerSetup__val_lnk_tm_setDateTime	    = 0x000001DF;
            public static UInt32 m_LinkerSetup__st_lnk_configurationState	= 0x00000204;
            #endregion

            #region Group:   LinkerDiagnostics
            /// <summary>
            /// Three fields with small values, 0x24, 0x28 and 0x38.
            /// </summary>
            public static UInt32 m_LinkerDiagnostics	                    = 0x0000400B;
            public static UInt32 m_LinkerDiagnostics__val_dgn_frontPanelState	= 0x00000024;
            public static UInt32 m_LinkerDiagnostics__st_dgn_testType	    = 0x00000028;
            public static UInt32 m_LinkerDiagnostics__st_dgn_testStatus	    = 0x00000038;
            #endregion

            #region Group:   ActiveSessions
            /// <summary>
            /// Three fields: 0x5F, 0x76 and 0x135.
            /// </summary>
            public static UInt32 m_ActiveSessions	                    = 0x0000400A;
            public static UInt32 m_ActiveSessions__str_mon_sessionAddress	= 0x0000005F;
            public static UInt32 m_ActiveSessions__st_sys_clientAuthenticationLevel= 0x00000076;
            public static UInt32 m_ActiveSessions__val_mon_tm_connectTime	= 0x00000135;
            #endregion

            #region Group:   BAMConfiguration
            /// <summary>
            /// Split over 0x00004000 and 0x00008008, with four fields each. The second part ends
            /// with 0x17C, a value between BTMConfiguration's 0x17B and 0x17D.
            /// </summary>
            public static UInt32 m_BAMConfiguration	                                = 0x00004000;
            public static UInt32 m_BAMConfiguration__str_bam_modelNumber	        = 0x0000001A;
            public static UInt32 m_BAMConfiguration__str_bam_serialNumber	        = 0x0000001B;
            public static UInt32 m_BAMConfiguration__str_bam_equipmentTagNumber	    = 0x00000174;
            public static UInt32 m_BAMConfiguration__str_bam_applicationFirmwareVersion	= 0x000000B8;

            public static UInt32 m_BAMConfiguration_008	                                = 0x00008008;
            public static UInt32 m_BAMConfiguration_008__str_bam_bootloaderFirmwareVersion	= 0x00000019;
            public static UInt32 m_BAMConfiguration_008__str_bam_radioFirmwareVersion		= 0x000000B7;
            public static UInt32 m_BAMConfiguration_008__str_bam_hardwareRevision			= 0x000000C2;
            public static UInt32 m_BAMConfiguration_008__val_bam_cellCountOfDevice			= 0x0000017C;
            #endregion

            #region Group:   BAMSetup
            /// <summary>
            /// Three fields. The first, 0x85, has the same value as the SrvSettings group ID. A
            /// value of 0x85 found in m_fields is this field, and one found in m_reports is that
            /// group.
            /// </summary>
            public static UInt32 m_BAMSetup	                            = 0x00004046;
            public static UInt32 m_BAMSetup__val_bam_deviceType	        = 0x00000085;
            public static UInt32 m_BAMSetup__val_bam_cellCountMonitored	= 0x00000018;
            public static UInt32 m_BAMSetup__BAM_MonitorControl	        = 0x0000008B;
            #endregion

            #region Group:   BAMProvisioning
            /// <summary>
            /// Two fields, assigned battery 0x15C and assigned string 0x14A. SAMProvisioning's
            /// matching pair is 0x1C8 and 0x1C9, so BAM and SAM provisioning values cannot be
            /// swapped by name.
            /// </summary>
            public static UInt32 m_BAMProvisioning	                    = 0x00004027;
            public static UInt32 m_BAMProvisioning__val_bam_assignedBatteryID	= 0x0000015C;
            public static UInt32 m_BAMProvisioning__val_bam_assignedStringID	= 0x0000014A;
            #endregion

            #region Group:   BAMCommission
            /// <summary>
            /// Six fields, in declaration order 0x52, 0x5C, 0x6F, 0x73, 0x64, 0x66. SAMCommission's
            /// state field is the next value, 0x53, but lives in a different group.
            /// </summary>
            public static UInt32 m_BAMCommission	                    = 0x00004041;
            public static UInt32 m_BAMCommission__BAM_CommissionState	= 0x00000052;
            public static UInt32 m_BAMCommission__BAM_CellCommissionState	                = 0x0000005C;
            public static UInt32 m_BAMCommission__val_bam_cellNumberVoltageCommission	    = 0x0000006F;
            public static UInt32 m_BAMCommission__val_bam_cellNumberTemperatureCommission	= 0x00000073;
            public static UInt32 m_BAMCommission__val_bam_ep_cellVoltageAtCommission	    = 0x00000064;
            public static UInt32 m_BAMCommission__val_bam_tmp_cellTempAtCommission	        = 0x00000066;
            #endregion

            #region Group:   BTMTemperatureMonitor
            /// <summary>
            /// Four fields: 0x12B, then 0x180, 0x182, 0x183. The skipped value 0x181 belongs to
            /// BTMConfiguration_009.
            /// </summary>
            public static UInt32 m_BTMTemperatureMonitor	                            = 0x00004047;
            public static UInt32 m_BTMTemperatureMonitor__st_bam_temperatureMonitorPresent	= 0x0000012B;
            public static UInt32 m_BTMTemperatureMonitor__val_btm_sensorCount	            = 0x00000180;
            public static UInt32 m_BTMTemperatureMonitor__st_btm_operatingStatus	        = 0x00000182;
            public static UInt32 m_BTMTemperatureMonitor__val_btm_sensorCode	            = 0x00000183;
            #endregion

            #region Group:   BTMConfiguration
            /// <summary>
            /// Split over 0x00004048 and 0x00008009. The first part takes 0x178, 0x17A, 0x17B and
            /// 0x17D, and the second takes 0x17E, 0x17F and 0x181. The remaining values in 0x178 to
            /// 0x183 belong to AncillaryMetricsOfString, BAMConfiguration_008 and
            /// BTMTemperatureMonitor.
            /// </summary>
            public static UInt32 m_BTMConfiguration	                                = 0x00004048;
            public static UInt32 m_BTMConfiguration__str_btm_modelNumber	        = 0x00000178;
            public static UInt32 m_BTMConfiguration__str_btm_serialNumber	        = 0x0000017A;
            public static UInt32 m_BTMConfiguration__str_btm_equipmentTagNumber	    = 0x0000017B;
            public static UInt32 m_BTMConfiguration__str_btm_applicationFirmwareVersion	= 0x0000017D;

            public static UInt32 m_BTMConfiguration_009	                                        = 0x00008009;
            public static UInt32 m_BTMConfiguration_009__str_btm_bootloaderFirmwareVersion	    = 0x0000017E;
            public static UInt32 m_BTMConfiguration_009__str_btm_hardwareRevision	            = 0x0000017F;
            public static UInt32 m_BTMConfiguration_009__str_btm_macAddress	                    = 0x00000181;
            #endregion

            #region Group:   BAM
            /// <summary>
            /// Six fields, including node and sequence IDs 0x161 and 0x1FE and a SAM node ID 0x1FD.
            /// The SAM group's own sequence ID is 0x1FF, next to this group's values.
            /// </summary>
            public static UInt32 m_BAM	                                = 0x00004020;
            public static UInt32 m_BAM__val_bam_BAM_NODE_ID	            = 0x00000161;
            public static UInt32 m_BAM__val_bam_BAM_SEQ_ID	            = 0x000001FE;
            public static UInt32 m_BAM__val_bam_SAM_NODE_ID	            = 0x000001FD;
            public static UInt32 m_BAM__st_bam_operatingStatus	        = 0x00000026;
            public static UInt32 m_BAM__st_bam_resistanceTestCtrl	    = 0x00000277;
            public static UInt32 m_BAM__st_bam_resistanceTestResult	    = 0x00000022;
            #endregion

            #region Group:   SAMConfiguration
            /// <summary>
            /// Split over 0x00004015 with four fields and 0x0000800A with seven, the last
            /// continuation ID. m_fields lists 0xBD, 0xBE, 0x175, 0xBF, and then the seven values
            /// of the second part.
            /// </summary>
            public static UInt32 m_SAMConfiguration	                                = 0x00004015;
            public static UInt32 m_SAMConfiguration__str_sam_modelNumber	        = 0x000000BD;
            public static UInt32 m_SAMConfiguration__str_sam_serialNumber	        = 0x000000BE;
            public static UInt32 m_SAMConfiguration__str_sam_equipmentTagNumber	    = 0x00000175;
            public static UInt32 m_SAMConfiguration__str_sam_applicationFirmwareVersion	= 0x000000BF;

            public static UInt32 m_SAMConfiguration_010	                                        = 0x0000800a;
            public static UInt32 m_SAMConfiguration_010__str_sam_bootloaderFirmwareVersion	    = 0x000000C0;
            public static UInt32 m_SAMConfiguration_010__str_sam_radioFirmwareVersion	        = 0x000000C1;
            public static UInt32 m_SAMConfiguration_010__str_sam_hardwareRevision	            = 0x000000C3;
            public static UInt32 m_SAMConfiguration_010__val_sam_ambientTemperatureCount	    = 0x000000B4;
            public static UInt32 m_SAMConfiguration_010__val_sam_numOfStrings	                = 0x00000071;
            public static UInt32 m_SAMConfiguration_010__val_sam_cellsPerString	                = 0x00000075;
            public static UInt32 m_SAMConfiguration_010__val_sam_deviceConfigurationType	    = 0x0000008C;
            #endregion

            #region Group:   SAMSetup
            /// <summary>
            /// Three fields: device type 0x88, 0x10 and 0x14B. BAMSetup's device type field has a
            /// different value, 0x85.
            /// </summary>
            public static UInt32 m_SAMSetup	                            = 0x0000403A;
            public static UInt32 m_SAMSetup__val_sam_deviceType	        = 0x00000088;
            public static UInt32 m_SAMSetup__st_sam_chargerFrequency	= 0x00000010;
            public static UInt32 m_SAMSetup__SAM_MonitorControl	        = 0x0000014B;
            #endregion

            #region Group:   SAMProvisioning
            /// <summary>
            /// Two consecutive fields, 0x1C8 and 0x1C9. These sit in a gap of
            /// IndividualBaselineDates' range.
            /// </summary>
            public static UInt32 m_SAMProvisioning	                    = 0x00004029;
            public static UInt32 m_SAMProvisioning__val_sam_assignedBatteryID= 0x000001C8;
            public static UInt32 m_SAMProvisioning__val_sam_assignedStringID= 0x000001C9;
            #endregion

            #region Group:   SAMCommission
            /// <summary>
            /// Six fields: state 0x53, then 0x7D to 0x80 and 0x82. The skipped value 0x81 is not
            /// used by any constant in this file.
            /// </summary>
            public static UInt32 m_SAMCommission	                    = 0x00004040;
            public static UInt32 m_SAMCommission__SAM_CommissionState	        = 0x00000053;
            public static UInt32 m_SAMCommission__val_sam_ec_stringCurrentAtCommission	= 0x0000007D;
            public static UInt32 m_SAMCommission__val_sam_ec_rippleCurrentAtCommission	= 0x0000007E;
            public static UInt32 m_SAMCommission__val_sam_floatCurrentAtCommission	    = 0x0000007F;
            public static UInt32 m_SAMCommission__val_sam_tmp_ambientTempOneAtCommission	= 0x00000080;
            public static UInt32 m_SAMCommission__val_sam_tmp_ambientTempTwoAtCommission	= 0x00000082;
            #endregion

            #region Group:   SAM
            /// <summary>
            /// Three fields: node ID 0x2F, sequence ID 0x1FF and 0x27. BAM's operating status field
            /// is the preceding value, 0x26.
            /// </summary>
            public static UInt32 m_SAM	                            = 0x00004021;
            public static UInt32 m_SAM__val_sam_SAM_NODE_ID         = 0x0000002F;
            public static UInt32 m_SAM__val_sam_SAM_SEQ_ID	        = 0x000001FF;
            public static UInt32 m_SAM__st_sam_operatingStatus	    = 0x00000027;
            #endregion

            #region Group:   Linker
            /// <summary>
            /// Four fields: 0x49, 0x167, 0x63 and 0x10C5. It is the last group before FileRequest
            /// in both arrays.
            /// </summary>
            public static UInt32 m_Linker	                = 0x0000401F;
            public static UInt32 m_Linker__st_lnk_operatingStatus	= 0x00000049;
            public static UInt32 m_Linker__val_lnk_heartbeat	    = 0x00000167;
            public static UInt32 m_Linker__val_lnk_pct_persistentStorageAvailable	= 0x00000063;
            public static UInt32 m_Linker__val_sys_tm_dateTime  	= 0x000010C5;
            #endregion

            #region Group:   FileRequest
            /// <summary>
            /// Five fields, mixing IDs and names: 0x123, 0x125, 0x13A, 0x119 and 0x14E. m_fields
            /// keeps the declared order, which is not numeric.
            /// </summary>
            public static UInt32 m_FileRequest	                                    = 0x00004017;
            public static UInt32 m_FileRequest__val_bds_dischargeID	                = 0x00000123;
            public static UInt32 m_FileRequest__st_bds_measuredType	                = 0x00000125;
            public static UInt32 m_FileRequest__str_bds_tempDischargeFilename	    = 0x0000013A;
            public static UInt32 m_FileRequest__val_bds_stringID	                = 0x00000119;
            public static UInt32 m_FileRequest__str_bds_tempStringFilename	        = 0x0000014E;
            #endregion

            #region Filter:  StringDataHistorySummary
            /// <summary>
            /// First of the filter groups. Each holds ten filter fields, named BatteryID, StringID,
            /// DischargeID, CellNumber, EventID, NumOfDays, Interval, StartDate, EndDate and
            /// RequestedRecord, and then a record count. The record count is always last in
            /// m_fields, whatever its value: here 0x1F3 follows 0x1F8.
            /// </summary>
            public static UInt32 m_StringDataHistoryFileTransfer	= 0x0000402D;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataFilterBatteryID	    = 0x00000191;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataFilterStringID	    = 0x000001E2;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataFilterDischargeID	= 0x0000008D;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataFilterCellNumber	= 0x00000109;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataFilterEventID	    = 0x0000011E;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataFilterNumOfDays	    = 0x0000013E;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataFilterInterval	    = 0x000001EB;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataFilterStartDate	    = 0x000001F6;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataFilterEndDate	    = 0x000001F7;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataFilterRequestedRecord	= 0x000001F8;
            public static UInt32 m_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount	        = 0x000001F3;
            #endregion

            #region Filter:   ResistanceDataHistoryFileTransfer
            /// <summary>
            /// Same eleven-field layout as StringDataHistoryFileTransfer. Its filters are mostly
            /// consecutive (0x1F9 to 0x1FC, then 0x205 to 0x20A), and the record count 0x1F4 comes
            /// last in m_fields although it is the smallest value.
            /// </summary>
            public static UInt32 m_ResistanceDataHistoryFileTransfer	                                = 0x0000402E;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterBatteryID	    = 0x000001F9;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterStringID	    = 0x000001FA;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterDischargeID	= 0x000001FB;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterCellNumber	    = 0x000001FC;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterEventID	    = 0x00000205;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterNumOfDays	= 0x00000206;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterInterval	    = 0x00000207;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterStartDate	= 0x00000208;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterEndDate	    = 0x00000209;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterRequestedRecord	= 0x0000020A;
            public static UInt32 m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount	        = 0x000001F4;
            #endregion

            #region Filter:   DischargeSummaryFileTransfer
            /// <summary>
            /// Same eleven-field layout. StartDate 0x234 and EndDate 0x235 are declared after
            /// Interval 0x22A, while RequestedRecord is 0x22D, so values and positions do not
            /// match. The record count, 0x20D, is tabled last.
            /// </summary>
            public static UInt32 m_DischargeSummaryFileTransfer	                                = 0x00004030;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterBatteryID	= 0x0000020B;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterStringID	    = 0x0000020C;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterDischargeID	= 0x00000220;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterCellNumber	= 0x00000227;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterEventID	    = 0x00000228;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterNumOfDays	    = 0x00000229;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterInterval	    = 0x0000022A;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterStartDate	    = 0x00000234;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterEndDate	    = 0x00000235;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterRequestedRecord	= 0x0000022D;
            public static UInt32 m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount	        = 0x0000020D;
            #endregion

            #region Filter:   DischargeHistoryFileTransfer
            /// <summary>
            /// Same eleven-field layout. Battery and string filters are 0x20F and 0x210, the rest
            /// run 0x22E to 0x237 with EndDate 0x236 after StartDate 0x233, and the record count
            /// 0x20E is tabled last.
            /// </summary>
            public static UInt32 m_DischargeHistoryFileTransfer	                                            = 0x00004031;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterBatteryID	= 0x0000020F;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterStringID	    = 0x00000210;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterDischargeID	= 0x0000022E;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterCellNumber	= 0x0000022F;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterEventID	    = 0x00000230;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterNumOfDays	= 0x00000231;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterInterval	    = 0x00000232;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterStartDate	= 0x00000233;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterEndDate	    = 0x00000236;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterRequestedRecord = 0x00000237;
            public static UInt32 m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount	        = 0x0000020E;
            #endregion

            #region Filter:   EventHistoryFileTransfer
            /// <summary>
            /// Same eleven-field layout, with record count 0x211 tabled last. The filters use
            /// 0x212, 0x213, 0x22B and 0x22C, then the run 0x238 to 0x23D.
            /// </summary>
            public static UInt32 m_EventHistoryFileTransfer	                                        = 0x00004032;
            public static UInt32 m_EventHistoryFileTransfer__val_bds_eventHistoryFilterBatteryID	= 0x00000212;
            public static UInt32 m_EventHistoryFileTransfer__val_bds_eventHistoryFilterStringID	    = 0x00000213;
            public static UInt32 m_EventHistoryFileTransfer__val_bds_eventHistoryFilterDischargeID	= 0x0000022B;
            public static UInt32 m_EventHistoryFileTransfer__val_bds_eventHistoryFilterCellNumber	= 0x0000022C;
            public static UInt32 m_EventHistoryFileTransfer__val_bds_eventHistoryFilterEventID	    = 0x00000238;
            public static UInt32 m_EventHistoryFileTransfer__val_bds_eventHistoryFilterNumOfDays	= 0x00000239;
            /// <summary>
            /// Interval is 0x23C and is declared before StartDate 0x23A and EndDate 0x23B. m_fields
            /// repeats that order, so positions in this block do not rise with the values.
            /// </summary>
            public static UInt32 m_EventHistoryFileTransfer__val_bds_eventHistoryFilterInterval	    = 0x0000023C;
            public static UInt32 m_EventHistoryFileTransfer__val_bds_eventHistoryFilterStartDate	= 0x0000023A;
            /// <summary>
            /// The name starts its last part with a capital E (EventHistoryFilterEndDate), unlike
            /// its siblings. C# names are case-sensitive, so references must match it exactly.
            /// </summary>
            public static UInt32 m_EventHistoryFileTransfer__val_bds_EventHistoryFilterEndDate	    = 0x0000023B;
            public static UInt32 m_EventHistoryFileTransfer__val_bds_eventHistoryFilterRequestedRecord= 0x0000023D;
            public static UInt32 m_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount	        = 0x00000211;
            #endregion

            #region Filter:   StringTrendFileTransfer
            /// <summary>
            /// Same eleven-field layout. The filters are 0x215, 0x216 and then the run 0x23E to
            /// 0x245 in name order, and the record count 0x214 is tabled last.
            /// </summary>
            public static UInt32 m_StringTrendFileTransfer	                                        = 0x00004033;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendFilterBatteryID	= 0x00000215;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendFilterStringID	    = 0x00000216;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendFilterDischargeID	= 0x0000023E;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendFilterCellNumber	    = 0x0000023F;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendFilterEventID	    = 0x00000240;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendFilterNumOfDays	    = 0x00000241;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendFilterInterval	    = 0x00000242;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendFilterStartDate	    = 0x00000243;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendFilterEndDate	        = 0x00000244;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendFilterRequestedRecord	= 0x00000245;
            public static UInt32 m_StringTrendFileTransfer__val_bds_stringTrendRecordCount	            = 0x00000214;
            #endregion

            #region Filter:   CellTrendFileTransfer
            /// <summary>
            /// Same eleven-field layout. The filters are 0x218, 0x219 and then 0x246 to 0x24D, and
            /// the record count 0x217 is tabled last.
            /// </summary>
            public static UInt32 m_CellTrendFileTransfer	                                        = 0x00004034;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendFilterBatteryID	= 0x00000218;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendFilterStringID	    = 0x00000219;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendFilterDischargeID	= 0x00000246;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendFilterCellNumber	    = 0x00000247;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendFilterEventID	        = 0x00000248;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendFilterNumOfDays	    = 0x00000249;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendFilterInterval	        = 0x0000024A;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendFilterStartDate	        = 0x0000024B;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendFilterEndDate	            = 0x0000024C;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendFilterRequestedRecord	= 0x0000024D;
            public static UInt32 m_CellTrendFileTransfer__val_bds_cellTrendRecordCount	            = 0x00000217;
            #endregion

            #region Filter:   MonitorSystemMemoFileTransfer
            /// <summary>
            /// A shorter filter layout with seven filter fields and a record count, eight values in
            /// all. There is no DischargeID, EventID or Interval, and the cell filter is named
            /// StringCellNumber. The filter named filterRecordCount (0x25D) is separate from the
            /// closing recordCount (0x21D), which m_fields lists last.
            /// </summary>
            public static UInt32 m_MonitorSystemMemoFileTransfer	                                    = 0x00004036;
            public static UInt32 m_MonitorSystemMemoFileTransfer__val_msm_filterBatteryID	    = 0x0000021E;
            public static UInt32 m_MonitorSystemMemoFileTransfer__val_msm_filterStringID	    = 0x0000021F;
            public static UInt32 m_MonitorSystemMemoFileTransfer__val_msm_filterStringCellNumber	= 0x00000257;
            public static UInt32 m_MonitorSystemMemoFileTransfer__val_msm_filterNumOfDays	    = 0x00000259;
            public static UInt32 m_MonitorSystemMemoFileTransfer__val_msm_filterStartDate	    = 0x0000025B;
            public static UInt32 m_MonitorSystemMemoFileTransfer__val_msm_filterEndDate	        = 0x0000025C;
            public static UInt32 m_MonitorSystemMemoFileTransfer__val_msm_filterRecordCount	    = 0x0000025D;
            public static UInt32 m_MonitorSystemMemoFileTransfer__val_msm_recordCount	            = 0x0000021D;
            #endregion

            #region Filter:   DeviceMemoFileTransfer
            /// <summary>
            /// Six fields: five filters (node ID, NumOfDays, StartDate, EndDate, filterRecordCount)
            /// and a record count, 0x44. Its group ID 0x4043 is declared between 0x4036 and 0x4037,
            /// and m_reports keeps that position.
            /// </summary>
            public static UInt32 m_DeviceMemoFileTransfer	                                            = 0x00004043;
            public static UInt32 m_DeviceMemoFileTransfer__val_dmf_filterNodeID	    = 0x00000098;
            public static UInt32 m_DeviceMemoFileTransfer__val_dmf_filterNumOfDays	= 0x00000157;
            public static UInt32 m_DeviceMemoFileTransfer__val_dmf_filterStartDate	= 0x00000165;
            public static UInt32 m_DeviceMemoFileTransfer__val_dmf_filterEndDate	= 0x00000169;
            public static UInt32 m_DeviceMemoFileTransfer__val_dmf_filterRecordCount	= 0x0000016A;
            public static UInt32 m_DeviceMemoFileTransfer__val_dmf_recordCount	        = 0x00000044;
            #endregion

            #region Filter:   SystemLogFileTransfer
            /// <summary>
            /// Six fields: five filters from 0x261 to 0x265 with no battery, string, discharge,
            /// cell or event filter, then the record count 0x221.
            /// </summary>
            public static UInt32 m_SystemLogFileTransfer	                                    = 0x00004037;
            public static UInt32 m_SystemLogFileTransfer__val_bds_systemLogFilterNumOfDays	= 0x00000261;
            public static UInt32 m_SystemLogFileTransfer__val_bds_systemLogFilterInterval	    = 0x00000262;
            public static UInt32 m_SystemLogFileTransfer__val_bds_systemLogFilterStartDate	    = 0x00000263;
            public static UInt32 m_SystemLogFileTransfer__val_bds_systemLogFilterEndDate	    = 0x00000264;
            public static UInt32 m_SystemLogFileTransfer__val_bds_systemLogFilterRequestedRecord	= 0x00000265;
            public static UInt32 m_SystemLogFileTransfer__val_bds_systemLogRecordCount	        = 0x00000221;
            #endregion

            #region Filter:   StartupSummaryFileTransfer
            /// <summary>
            /// Same eleven-field layout as the history filter groups. The filters are 0x225, 0x226
            /// and then 0x266 to 0x26D, and the record count 0x224 is tabled last.
            /// </summary>
            public static UInt32 m_StartupSummaryFileTransfer	                                        = 0x00004038;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterBatteryID	= 0x00000225;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterStringID	= 0x00000226;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterDischargeID= 0x00000266;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterCellNumber	= 0x00000267;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterEventID	= 0x00000268;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterNumOfDays	= 0x00000269;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterInterval	= 0x0000026A;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterStartDate	= 0x0000026B;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterEndDate	    = 0x0000026C;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterRequestedRecord	= 0x0000026D;
            public static UInt32 m_StartupSummaryFileTransfer__val_bds_startupSummaryRecordCount		    = 0x00000224;
            #endregion

            #region Filter:   FileTransfer
        /// <summary>
        /// Last group: ID 0x402C with one field, 0x1F5. It is the final entry of both m_reports and
        /// m_fields, so a new group added at the end must come after it in both arrays.
        /// </summary>
        public static UInt32 m_FileTransfer    = 0x0000402C;
        public static UInt32 m_FileTransfer__val_bds_totalFilesInProcess            = 0x000001F5;
            #endregion

        #endregion Fields

        #endregion GUID Definitions

        #region GUID Table
        /// <summary>
        /// Group IDs in declaration order, one entry per group constant and per continuation
        /// constant, with each continuation right after its base group (Customer gives 0x00004012,
        /// 0x00008000, 0x00008001). The literals repeat the m_ values instead of referring to them,
        /// so changing a constant above leaves this array unchanged. The order is not numeric:
        /// 0x00000200, 0x00000300 and 0x00000100 come in that order after String, and
        /// DeviceMemoFileTransfer's 0x00004043 sits between 0x00004036 and 0x00004037. A sorted
        /// search cannot be used on it.
        /// </summary>
        public static UInt32[] m_reports = {
        //Protocol
        0x00000083,
        //SrvSettings
        0x00000085,
        //BatteryDiscovery
        0x0000403e,
        //BatteryStringDiscovery
        0x0000403d,
        //DiscoveryInformation
        0x0000403c,
        //Customer
        0x00004012,
        0x00008000,
        0x00008001,
        //Location
        0x00004011,
        0x00008002,
        0x00008003,
        //SiteInformation
        0x0000401b,
        //ProvisioningOfMonitorAndControl
        0x00004022,
        //MemosMonitorSystem
        0x00004042,
        0x00008004,
        //BatteryMonitoringAndControl
        0x0000400f,
        //ConfigurationOfBattery
        0x00004016,
        //ProvisioningOfBattery
        0x00004024,
        //Battery
        0x0000401c,
        //StateOfString
        0x0000403b,
        //AlarmConfigurationOfString
        0x0000400e,
        //AlarmThresholdsOfString
        0x00004025,
        //LoggingControlOfString
        0x00004019,
        //ConfigurationOfString
        0x00004002,
        //ProvisioningOfString
        0x0000401e,
        //ProvisioningOfInterTier
        0x00004039,
        //DischargeConfigurationOfString
        0x00004018,
        //DischargeThresholdsOfString
        0x00004026,
        //StringStartupInformation
        0x00004028,
        0x00008005,
        0x00008006,
        //IndividualBaselineDates
        0x0000402a,
        //AncillaryMetricsOfString
        0x00004045,
        //String
        0x0000401d,
        //ThresholdsOfCell
        0x00000200,
        //AncillaryMetricsOfCell
        0x00000300,
        //Cell
        0x00000100,
        //DiscoverDevices
        0x0000402f,
        //MemosDevice
        0x00004044,
        //DeviceStatusAndControl
        0x00004013,
        //LinkerConfiguration
        0x00004001,
        0x00008007,
        //LinkerCommission
        0x0000403f,
        //LinkerSetup
        0x0000402b,
        //LinkerDiagnostics
        0x0000400b,
        //ActiveSessions
        0x0000400a,
        //BAMConfiguration
        0x00004000,
        0x00008008,
        //BAMSetup
        0x00004046,
        //BAMProvisioning
        0x00004027,
        //BAMCommission
        0x00004041,
        //BTMTemperatureMonitor
        0x00004047,
        //BTMConfiguration
        0x00004048,
        0x00008009,
        //BAM
        0x00004020,
        //SAMConfiguration
        0x00004015,
        0x0000800a,
        //SAMSetup
        0x0000403a,
        //SAMProvisioning
        0x00004029,
        //SAMCommission
        0x00004040,
        //SAM
        0x00004021,
        //Linker
        0x0000401f,
        //FileRequest
        0x00004017,
        //StringDataHistoryFileTransfer
        0x0000402d,
        //ResistanceDataHistoryFileTransfer
        0x0000402e,
        //DischargeSummaryFileTransfer
        0x00004030,
        //DischargeHistoryFileTransfer
        0x00004031,
        //EventHistoryFileTransfer
        0x00004032,
        //StringTrendFileTransfer
        0x00004033,
        //CellTrendFileTransfer
        0x00004034,
        //MonitorSystemMemoFileTransfer
        0x00004036,
        //DeviceMemoFileTransfer
        0x00004043,
        //SystemLogFileTransfer
        0x00004037,
        //StartupSummaryFileTransfer
        0x00004038,
        //FileTransfer
        0x0000402c
        };

        /// <summary>
        /// Every group's field IDs joined in the same group order as m_reports, each group in its
        /// declaration order, with a continuation's fields after its base group's. Nothing marks
        /// where one group ends, so a position's group is known only by counting. Protocol takes
        /// positions 0 to 11 and SrvSettings 12 to 15 (0x14 to 0x17). The values are not sorted
        /// (EventHistoryFileTransfer has 0x23C before 0x23A). Some values, such as 0x85 and 0x200,
        /// also appear in m_reports.
        /// </summary>
        public static UInt32[] m_fields = {
        //Protocol
        0x00000001,0x00000002,0x00000003,0x00000004,0x00000005,0x00000006,0x00000007,0x00000008,0x00000009,0x00000011,0x00000012,0x00000061,
        //SrvSettings
        0x00000014,0x00000015,0x00000016,0x00000017,
        //BatteryDiscovery
        0x0000003e,0x00000039,
        //BatteryStringDiscovery
        0x0000002b,0x0000003d,0x0000003c,
        //DiscoveryInformation
        0x0000001e,
        //Customer
        0x0000130b,0x0000130c,0x0000130d,
        0x0000130e,0x0000130f,0x00001310,0x00001311,0x00001312,
        0x00001313,0x00001314,0x00001315,0x00000057,0x00000062,
        //Location
        0x00001316,0x00001317,0x00001318,0x00001319,0x0000131a,
        0x0000131b,0x0000131c,0x0000131d,0x0000131e,0x0000131f,
        0x00001320,0x00000067,0x00000099,
        //SiteInformation
        0x00001097,
        //ProvisioningOfMonitorAndControl
        0x0000015b,0x00000168,
        //MemosMonitorSystem
        0x00000140,0x00000142,0x00000131,0x00000146,0x00000147,0x000000a3,0x00000143,0x00000141,0x00000145,
        0x00000133,
        //BatteryMonitoringAndControl
        0x0000101b,0x00000068,0x00000116,0x00000166,
        //ConfigurationOfBattery
        0x000000a8,0x00001321,0x00001322,0x00000031,
        //ProvisioningOfBattery
        0x00000159,0x0000015a,
        //Battery
        0x0000008f,0x00001036,0x00001037,0x00001048,
        //StateOfString
        0x00000040,0x00001351,0x00001352,0x0000003f,0x00000041,0x0000004a,
        //AlarmConfigurationOfString
        0x00000132,0x00000046,0x0000012f,0x000000a2,0x000000d1,0x000000fc,0x000000eb,0x000000de,0x000000ab,0x000000b0,0x00000106,0x0000011f,0x000000cd,0x000000fb,0x000000ea,0x000000dd,
        //AlarmThresholdsOfString
        0x00000104,0x00001339,0x0000133a,0x000001bc,0x000001bd,0x0000133b,0x0000133c,0x0000133d,0x0000133e,0x0000133f,0x00001340,0x00001341,0x00001342,0x00001343,0x00001344,0x00001345,0x00001346,0x00001347,0x00000172,0x00001348,0x00001349,0x0000134a,0x00000097,0x0000009a,0x0000009f,0x0000009b,0x0000009c,
        //LoggingControlOfString
        0x00000113,0x00000134,0x0000003a,0x000001c6,0x00000110,0x0000012e,0x00000023,0x000000b3,0x0000003b,0x000001c7,0x00000115,0x00000130,
        //ConfigurationOfString
        0x0000001f,0x0000134b,0x0000134c,0x0000134d,0x0000134e,0x0000134f,0x000001cb,0x000001cc,0x000000c4,0x000000b9,0x000000ba,0x0000006d,0x00000037,0x000001d7,0x000001dd,
        //ProvisioningOfString
        0x000000c5,0x00000160,0x000000b5,0x00000164,
        //ProvisioningOfInterTier
        0x00000025,0x00000033,
        //DischargeConfigurationOfString
        0x000000f2,0x000000f3,0x00000128,0x00000194,0x00000190,0x00000192,0x00000193,
        //DischargeThresholdsOfString
        0x00001354,0x00001355,0x00001356,0x00001357,0x00000086,0x0000011a,0x00000126,0x0000011b,0x0000011d,
        //StringStartupInformation
        0x00001358,0x00001359,0x0000135a,
        0x0000135b,0x0000135c,0x0000135d,0x0000135e,
        0x0000135f,0x00001360,0x00001361,0x00001541,
        //IndividualBaselineDates
        0x000001c3,0x000001c4,0x000001cd,0x000001d0,0x000001d1,0x000001d2,0x000001d3,0x000001d4,0x000001d5,0x000001d6,
        //AncillaryMetricsOfString
        0x00000179,
        //String
        0x0000010a,0x00000020,0x0000004e,0x00001323,0x00001324,0x00001325,0x00001326,0x00001327,0x00001353,0x00000112,0x00000177,0x0000153b,0x00001328,0x0000132a,0x0000132b,0x0000153c,0x0000153d,
        0x0000132c,0x0000132d,0x0000132e,0x0000132f,0x00001330,0x00001331,0x00001332,0x00001333,0x00001334,0x00001336,0x00001338,0x00001337,0x0000153f,0x00001540,0x0000153e,0x000015e9,0x000015ea,
        0x000015eb,0x000015ec,
        0x00001708,
        //ThresholdsOfCell
        0x00000154,0x0000136b,0x0000136c,0x0000136d,0x0000136e,0x0000136f,0x00001370,
        0x00001371,
        //AncillaryMetricsOfCell
        0x00000272,0x00000029,0x00000176,
        //Cell
        0x00000162,0x0000012c,0x00000163,0x00000035,0x00001362,
        0x00001363,0x00001543,0x00001544,0x00001364,0x00001365,
        0x00001366,0x00001367,0x00001368,0x00001369,0x0000136a,
        0x00001542,0x00001372,
        0x0000001c,0x0000012d,0x0000010b,
        //DiscoverDevices
        0x000001ee,0x000001f2,0x0000006b,
        //MemosDevice
        0x00000153,0x0000015d,0x0000016b,0x0000016c,0x0000016e,0x0000016d,0x0000016f,
        //DeviceStatusAndControl
        0x00000200,0x00000201,0x00000202,0x00000203,0x0000015e,0x0000008e,0x0000015f,0x00000032,0x00000021,0x00000059,0x0000004b,
        //LinkerConfiguration
        0x00000138,0x00000173,0x00000139,0x0000009d,
        0x0000009e,0x00000030,0x00001090,
        //LinkerCommission
        0x00000051,
        //LinkerSetup
        0x0000013b,0x0000013c,0x000001df,0x00000204,
        //LinkerDiagnostics
        0x00000024,0x00000028,0x00000038,
        //ActiveSessions
        0x0000005f,0x00000076,0x00000135,
        //BAMConfiguration
        0x0000001a,0x0000001b,0x00000174,0x000000b8,
        0x00000019,0x000000b7,0x000000c2,0x0000017c,
        //BAMSetup
        0x00000085,0x00000018,0x0000008b,
        //BAMProvisioning
        0x0000015c,0x0000014a,
        //BAMCommission
        0x00000052,0x0000005c,0x0000006f,0x00000073,0x00000064,0x00000066,
        //BTMTemperatureMonitor
        0x0000012b,0x00000180,0x00000182,0x00000183,
        //BTMConfiguration
        0x00000178,0x0000017a,0x0000017b,0x0000017d,
        0x0000017e,0x0000017f,0x00000181,
        //BAM
        0x00000161,0x000001fe,0x000001fd,0x00000026,0x00000277,0x00000022,
        //SAMConfiguration
        0x000000bd,0x000000be,0x00000175,0x000000bf,
        0x000000c0,0x000000c1,0x000000c3,0x000000b4,0x00000071,0x00000075,0x0000008c,
        //SAMSetup
        0x00000088,0x00000010,0x0000014b,
        //SAMProvisioning
        0x000001c8,0x000001c9,
        //SAMCommission
        0x00000053,0x0000007d,0x0000007e,0x0000007f,0x00000080,0x00000082,
        //SAM
        0x0000002f,0x000001ff,0x00000027,
        //Linker
        0x00000049,0x00000167,0x00000063,0x000010c5,
        //FileRequest
        0x00000123,0x00000125,0x0000013a,0x00000119,0x0000014e,
        //StringDataHistoryFileTransfer
        0x00000191,0x000001e2,0x0000008d,0x00000109,0x0000011e,
        0x0000013e,0x000001eb,0x000001f6,0x000001f7,0x000001f8,
        0x000001f3,
        //ResistanceDataHistoryFileTransfer
        0x000001f9,0x000001fa,0x000001fb,0x000001fc,0x00000205,
        0x00000206,0x00000207,0x00000208,0x00000209,0x0000020a,
        0x000001f4,
        //DischargeSummaryFileTransfer
        0x0000020b,0x0000020c,0x00000220,0x00000227,0x00000228,
        0x00000229,0x0000022a,0x00000234,0x00000235,0x0000022d,
        0x0000020d,
        //DischargeHistoryFileTransfer
        0x0000020f,0x00000210,0x0000022e,0x0000022f,0x00000230,
        0x00000231,0x00000232,0x00000233,0x00000236,0x00000237,
        0x0000020e,
        //EventHistoryFileTransfer
        0x00000212,0x00000213,0x0000022b,0x0000022c,0x00000238,
        0x00000239,0x0000023c,0x0000023a,0x0000023b,0x0000023d,
        0x00000211,
        //StringTrendFileTransfer
        0x00000215,0x00000216,0x0000023e,0x0000023f,0x00000240,
        0x00000241,0x00000242,0x00000243,0x00000244,0x00000245,
        0x00000214,
        //CellTrendFileTransfer
        0x00000218,0x00000219,0x00000246,0x00000247,0x00000248,
        0x00000249,0x0000024a,0x0000024b,0x0000024c,0x0000024d,
        0x00000217,
        //MonitorSystemMemoFileTransfer
        0x0000021e,0x0000021f,0x00000257,0x00000259,0x0000025b,
        0x0000025c,0x0000025d,
        0x0000021d,
        //DeviceMemoFileTransfer
        0x00000098,0x00000157,0x00000165,0x00000169,0x0000016a,
        0x00000044,
        //SystemLogFileTransfer
        0x00000261,0x00000262,0x00000263,0x00000264,0x00000265,
        0x00000221,
        //StartupSummaryFileTransfer
        0x00000225,0x00000226,0x00000266,0x00000267,0x00000268,
        0x00000269,0x0000026a,0x0000026b,0x0000026c,0x0000026d,
        0x00000224,
        //FileTransfer
        0x000001f5
        };
        #endregion GUID Table
    }
}

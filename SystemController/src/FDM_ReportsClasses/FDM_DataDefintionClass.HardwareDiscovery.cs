/*
 * Discovers the devices behind a vClient connection and mirrors them into the VOW object model
 * held by SystemControllerClass.Instance.VOW, reporting progress through status events and the
 * client's log file. DoLinkerDataDiscovery is the connection-level entry point: it connects the
 * client, initialises schema fields, reads the discovery reports and then disconnects. The other
 * methods each build one layer of the tree. The hardware node is built from the connection's
 * network settings, batteries and strings come from provisioning and per-slot reads, and SAM, BAM
 * and cell objects are attached to a HardwareBO. Order matters because later steps look up earlier
 * objects in VOW. Alarm thresholds find their string by MMX, and cells find their battery and
 * string by ID, so those objects must already exist.
 */
using System;
using System.Linq;
//###### B Layer Namespaces ########
using BLayer.VOW;
using BLayer.VOW.Entities;
//###### Velocity Namespaces ########
using PelnoRen;
using BLayer.Misc;
using SystemController;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class HardwareDiscovery
        {
            /// <summary>
            /// Builds the top hardware node for a connection. Its network address, mask and gateway
            /// come from the client's current connection, and the device and configuration read
            /// fills in the rest. The node gets the fixed name "BDSU" and a clone of the active
            /// session info, and is registered under Location before being returned.
            /// </summary>
            public static BLayer.VOW.Entities.HardwareBO DisoveryBDSUSetup(vClient client, ref LocationBO Location)
            {
                V_ErrorCodes ecInit = 0;
                { 
                    BLayer.VOW.Entities.HardwareBO HardwareBo;

                    //Network Address
                    string Address = client.ConnectionIpAddress.IpString;

                    BLayer.VOW.Entities.HardwareData d = new BLayer.VOW.Entities.HardwareData();
                    d.NetworkAddress = Address;
                    d.NetworkMask = client.ConnectionNetmask.IpString;
                    d.GatewayAddress = client.ConnectionGateway.IpString;
                    
                    //Update Device and Config Info
                    ecInit = Linker_ConfigAndSetup.Read_LinkerDeviceAndCfg(client, ref d);

                    HardwareBo = new BLayer.VOW.Entities.HardwareBO();
                    HardwareBo.Data = (BLayer.VOW.Entities.HardwareData)d.Clone();
                    HardwareBo.NodeName = "BDSU";
                    HardwareBo.NodeCaption = "BDSU";
                    HardwareBo.CurrentSessionInfo = (ActiveSessionData)SystemControllerClass.Instance.ActiveSessionInfo.Clone();

                    // The node becomes visible in VOW here, before the status event below
                    // announces it.
                    SystemControllerClass.Instance.VOW.CreateHardware(Location, HardwareBo);

                    string msgtext = string.Format("Found Calnorix Linker Name:[{0}]", HardwareBo.NodeCaption);
                    StatusUpdateClass.Instance.FireOnStatusChanged(StatusUpdateClass.Instance, true, msgtext);

                    return HardwareBo;
                }
            }

            /// <summary>
            /// Builds the battery and string layer under hw. If the provisioning read fails, it
            /// logs and returns before anything is created. Otherwise it scans every battery slot
            /// and, for each battery it accepts, scans every string slot for strings whose
            /// BatteryID matches. Each matched string is created in VOW and then has its alarm
            /// thresholds, discharge info and COV data loaded.
            /// </summary>
            public static void DiscoveryLinkerSetup(vClient client, ref HardwareBO hw)
            {
                CVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
                string text;
                V_ErrorCodes ecInit = 0;
                BatteryData aBatData = null;
                HardwareData aHwData = null;

                // aHwData starts null and is supplied through the ref argument; NumberOfBatteries
                // below is read from it.
                ecInit = Linker_Provisioning.Read_MonitorProvisioning(client, ref aHwData);
                if (ecInit != 0)
                {
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(string.Format("{0}", "Read_MonitorProvisioning - failed", ecInit));
                    return;
                }

                // LOAD PROVISIONING - BATTERY SECTION
                Int32 numberBatteriesFound = 0;
                Int32 numberStringFound = 0;
                int numberOfExpectedBatteries = aHwData.NumberOfBatteries;

                // Reads the linker entity into hw with index 0 before any battery is created.
                CovParsing.Read_LinkerEntity(client, (int)0, hw);

                // Reports the provisioned battery count, not the number actually found by the scan
                // below.
                SystemControllerClass.Instance.fifoVelocityStatus.AddToTail(new msgStatusDataClass (string.Format(" Found {0} Batteries in System.",numberOfExpectedBatteries)));
                // Slots whose entity or configuration read fails are skipped without counting. The
                // loop otherwise runs to MaxBatteriesInSystem unless the expected count stops it
                // early.
                for (ushort currentBattMmx = 0; (currentBattMmx < Constants.MaxBatteriesInSystem); ++currentBattMmx)
                {
                    //read battery entity
                    ecInit = Battery.Read_BatteryEntity(client, ref aBatData, currentBattMmx, false);
                    //read battery config
                    if (ecInit == 0)
                    {
                        ecInit = Battery.Read_BatteryConfiguration(client, ref aBatData, currentBattMmx);
                        if (ecInit != 0)
                            continue;
                        // The limit is checked only after a slot reads successfully. With 2
                        // expected batteries and readable slots 0, 3 and 5, slots 0 and 3 are
                        // created and the loop breaks at slot 5. With 0 expected, the first
                        // readable slot breaks and no battery is created.
                        if (numberBatteriesFound >= numberOfExpectedBatteries)
                            break;

                        ++numberBatteriesFound;
                        ushort NumberOfStrings = 0;
                        Battery.Read_Battery_NumberOfParallelStrings(client, currentBattMmx, ref NumberOfStrings);
                        

                        BatteryBO bat = new BatteryBO();
                        bat.Data.NumberOfStrings = NumberOfStrings;
                        // The node name is keyed by the slot index, while the caption shows the
                        // device-reported name.
                        bat.NodeName = "Battery_" + currentBattMmx.ToString();
                        bat.NodeCaption = aBatData.Name;
                        bat.Data.BatteryRating = aBatData.BatteryRating;
                        bat.Data.ID = aBatData.ID;
                        bat.Data.Name = aBatData.Name;
                        bat.Data.MMX = currentBattMmx;

                        vowMgr.CreateBattery(hw, bat);

                        text = string.Format("\tFound Battery ID: {0}, Name: {1}, # Strings: {2}", aBatData.ID, aBatData.Name, NumberOfStrings);
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(text);

                        // The status text numbers batteries from 1, so slot 0 appears as battery
                        // (1).
                        text = string.Format("Found Battery ({0}) Name:[{1}]", currentBattMmx + 1, aBatData.Name);
                        StatusUpdateClass.Instance.FireOnStatusChanged(StatusUpdateClass.Instance, true, text);

                        // Reset per battery because the string loop counts only strings belonging
                        // to the current battery.
                        numberStringFound = 0;
                        // Every string slot is read again for each battery; the BatteryID match
                        // below decides which battery a string belongs to.
                        for (ushort currentStringMmx = 0; (currentStringMmx < Constants.MaxStringsInSystem); ++currentStringMmx)
                        {
                            StringData strData = null;
                            //read string entity
                            ecInit = Strings_Configuration.Read_StringEntity(client, currentStringMmx, ref strData, false);
                            if (ecInit == 0)
                            {
                                if (strData.BatteryID == aBatData.ID)
                                {
                                    // The count is raised before the configuration reads, so every
                                    // string whose ID matches counts toward the limit checked at
                                    // the end of this block.
                                    numberStringFound++;
                                    //read string config
                                    ecInit = Strings_Configuration.Read_StringConfiguration(client, currentStringMmx, ref strData);

                                    //read startup engineer
                                    StringStartupEngineerData startupEnggInfo = new StringStartupEngineerData();
                                    ecInit = Strings_Configuration.Read_StartupEngineerInfo(client, ref startupEnggInfo, currentStringMmx);


                                    //read baslinedates
                                    ecInit = Strings_Configuration.Read_IndividualBaselineDates(client, currentStringMmx, ref strData);

                                    //read StringLoggingConfigData
                                    StringLoggingConfigData aStrLoggingCfgData = new StringLoggingConfigData();
                                    ecInit = Strings_Configuration.Read_StringLoggingConfiguration(client, currentStringMmx, ref aStrLoggingCfgData);

                                    // Create Data Structure in VOW
                                    StringBO str = new StringBO();
                                    str.Data = (StringData)strData.Clone();
                                    str.NodeName = "String_" + currentStringMmx.ToString();
                                    str.NodeCaption = strData.Name;
                                    str.Data.Name = strData.Name;
                                    str.Data.MMX = currentStringMmx;
                                    str.Data.ID = strData.ID;

                                    //part of the info from battery array
                                    str.Data.BatteryID = aBatData.ID;
                                    str.Data.BatteryMMX = currentBattMmx;

                                    string msgtext = string.Format("Found String ({0}) Name:[{1}]", currentStringMmx+1, strData.Name);
                                    StatusUpdateClass.Instance.FireOnStatusChanged(StatusUpdateClass.Instance, true, msgtext);
                                   

                                    // Add String config to VOW
                                    str.Data.CellRating = strData.CellRating;
                                    str.Data.CellManufacturer = strData.CellManufacturer;
                                    str.Data.CellModelNumber = strData.CellModelNumber;
                                    str.Data.InstallationDate = strData.InstallationDate;
                                    str.Data.StringOperatingMode.ValueBitMap = strData.StringOperatingMode.ValueBitMap;
                                    str.Data.SAMDeviceType = strData.SAMDeviceType;

                                    str.LoggingConfigData = (StringLoggingConfigData)aStrLoggingCfgData.Clone();
                                    str.StartupEngineerData = (StringStartupEngineerData)startupEnggInfo.Clone();


                                    // The string must be created before
                                    // DiscoverStringAlarmThresholds runs, because that method
                                    // finds the string through FindBatteryStringByMMX and returns
                                    // quietly if it is absent.
                                    vowMgr.CreateString(bat, str);

                                    
                                    // A string already running a resistance test is shown as
                                    // Running in the UI for its slot index.
                                    if (strData.StringOperatingMode.IsInResistanceTestRunningMode)
                                    {
                                        RTestProgress.EnumRTestStatus rtestStatus = RTestProgress.EnumRTestStatus.Running;
                                        App.Instance.RTest.SetUIStatus((int)currentStringMmx, rtestStatus);
                                    }

                                    DiscoverStringAlarmThresholds(client, ref bat, currentStringMmx);
                                    // The discharge node is created under the battery's parent
                                    // hardware, not under the battery itself.
                                    DiscoverStringDischarges(client, bat.HardwareBOParent, str);


                                    CovParsing.Read_StringEntity(client, currentStringMmx, str);
                                    CovParsing.Read_StringAlarms(client, currentStringMmx, str);


                                    // Ends the string scan once more strings have matched than the
                                    // battery reported. With NumberOfStrings = 2, the loop stops
                                    // after the third matching string is created. If fewer match,
                                    // every slot up to MaxStringsInSystem is scanned.
                                    if (numberStringFound > NumberOfStrings)
                                        break;

                                }

                                // Sleep(0) yields the rest of the time slice to other ready
                                // threads between slot reads.
                                System.Threading.Thread.Sleep(0);
                            }


                        }
                        text = "\n\n";
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(text);
                        System.Threading.Thread.Sleep(0);
                    }
                }
            }


            /// <summary>
            /// Creates a discharge node under vowHardware and labels it with the string's battery
            /// and string identity before reading the discharge configuration. The read result
            /// replaces the node's Data only on success. On failure, only a debug line is written,
            /// and this method does not remove the node created above.
            /// </summary>
            private static void DiscoverStringDischarges(vClient client, HardwareBO vowHardware, StringBO vowString)
            {
                V_ErrorCodes ecInit = 0;

                string text = string.Format("Loading String Discharge Info ({0}) Name:[{1}]", vowString.Data.MMX + 1, vowString.Data.Name);
                StatusUpdateClass.Instance.FireOnStatusChanged(StatusUpdateClass.Instance, true, text);


                CVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
                StringDischargeBO vowStrDisch;

                vowStrDisch = vowMgr.CreateStringDischarge(vowHardware);

                StringDischargeData strDischargeData = new StringDischargeData();
                // These identity fields are set before the read, so the configuration is read into
                // a record that already names its battery and string.
                strDischargeData.BatteryMMX = vowString.Data.BatteryMMX;
                strDischargeData.BatteryID = vowString.Data.BatteryID;
                strDischargeData.StringMMX = vowString.Data.MMX;
                strDischargeData.StringID = vowString.Data.ID;
                ecInit = Discharges.Read_DischargeConfiguration(client, vowString.Data.MMX, ref strDischargeData);
                if (ecInit == 0)
                {
                    vowStrDisch.Data = (StringDischargeData)strDischargeData.Clone();
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("ERROR {0}: Unable to load discharge info. ", ecInit));
                }
            }


            /// <summary>
            /// Loads alarm settings for the string at slot mmx in three stages: thresholds,
            /// individual threshold enables, then extra fields. Each stage is stored on the
            /// string's AlarmData only after it succeeds. A failure at a later stage returns and
            /// keeps the earlier stages, so a failed enables read leaves only the thresholds
            /// stored.
            /// </summary>
            public static void DiscoverStringAlarmThresholds(vClient client, ref BatteryBO bo, ushort mmx)
            {
                string text;

                SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(" DiscoverAlarmsConfigInfo ");
                
                CVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
                // Throws when the VOW manager is missing instead of returning quietly as the
                // string lookup does.
                if (null == vowMgr)
                    throw new System.Exception("VOW Mgr is null");
                V_ErrorCodes ecInit = (V_ErrorCodes)0x7FFF;

                ushort batMMX = 0;
                ushort batID = 0;
                ushort strMMX = 0;
                ushort strID = 0;
                    // The string is looked up by slot number, so it must already have been created
                    // by DiscoveryLinkerSetup.
                    StringBO strBo = vowMgr.FindBatteryStringByMMX(mmx);
                    if (null == strBo)
                        return;

                    batMMX = strBo.Data.BatteryMMX;
                    batID = strBo.Data.BatteryID;
                    strMMX = strBo.Data.MMX;
                    strID = strBo.Data.ID;


                    // mmx + 1 gives the 1-based number shown to the user.
                    text = string.Format("Loading String Alarm Thresholds({0}) Name:[{1}]", mmx + 1, strBo.Data.Name);
                    StatusUpdateClass.Instance.FireOnStatusChanged(StatusUpdateClass.Instance, true, text);


                    
                    StringAlarmData aAlarmThresholdData = null;
                    ecInit = Strings_AlarmsConfig.Read_AlarmConfigOfString_Thresholds(client, ref aAlarmThresholdData, mmx);
                    if (ecInit != 0)
                        return;
                    strBo.AlarmData = (StringAlarmData)aAlarmThresholdData.Clone();

                    // Starts the enables read from the stored thresholds, so that read adds to the
                    // first stage's result rather than starting from empty.
                    aAlarmThresholdData = (StringAlarmData)strBo.AlarmData.Clone();
                    ecInit = Strings_AlarmsConfig.Read_AlarmConfigOfString_IndividualThesholdsEnables(client, ref aAlarmThresholdData, mmx);
                    if (ecInit != 0)
                        return;
                    strBo.AlarmData = (StringAlarmData)aAlarmThresholdData.Clone();

                    // Reuses the object from the previous stage, which already holds thresholds
                    // and enables.
                    ecInit = Strings_AlarmsConfig.Read_AlarmConfigOfString_ExtraFields(client, ref aAlarmThresholdData, mmx);
                    if (ecInit != 0)
                        return;
                    strBo.AlarmData = (StringAlarmData)aAlarmThresholdData.Clone();


                    System.Threading.Thread.Sleep(0);
            }

            /// <summary>
            /// Scans slots 0 to MaxStringsInSystem - 1 for SAM devices, skipping any slot whose
            /// device and config read fails. Each readable slot gets a new SAMBO under hw holding a
            /// clone of the device data, with the commission data attached as read. Throws if VOW
            /// cannot create the SAM object.
            /// </summary>
            public static void DiscoverSamConfigInfo(vClient client, ref HardwareBO hw)
            {
                string text;

                CVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
                if (null == vowMgr)
                    throw new System.Exception("VOW Mgr is null");

                V_ErrorCodes ecInit = (V_ErrorCodes)0x7FFF;


                for (ushort currentSamMmx = 0; (currentSamMmx < Constants.MaxStringsInSystem); ++currentSamMmx)
                {
                    SAMData aSamData = null;
                    ecInit = SAM.Read_SamDeviceAndCfg(client, currentSamMmx, ref aSamData);

                    if (ecInit != 0)
                        continue;

                    //UXSMaddr
                    
                    if (aSamData.SAMDeviceType == EnumSamDeviceType.UXSM)
                    {
                        ushort samNodeId = aSamData.SAM_NODE_ID;
                        ushort lsbSamNodeId = (ushort)(samNodeId & 0x00FF);
                        ushort msbSamNodeId = (ushort)((samNodeId & 0xFF00) >> 8);
                    }

                    SAMCommissionData commissionInfo = new SAMCommissionData();
                    ecInit = SAM.Read_SamCommission(client, currentSamMmx, ref commissionInfo);

                    // The slot index is written into the data before it is cloned into the VOW
                    // object.
                    aSamData.MMX = currentSamMmx;
                    // VOW DATA STORAGE - NEW METHOD
                    SAMBO samBo = vowMgr.CreateSAM(hw);
                    if (null == samBo)
                        throw new System.Exception("SysController::HW Discovery:: VOW Mgr Could not create VOW.SAMBO");

                    samBo.Data = (SAMData)aSamData.Clone();
                    samBo.CommissionData = commissionInfo;

                    text = string.Format("Discovering UXSM ({0}) HW Rev:[{1}]", currentSamMmx + 1, aSamData.HardwareRevision);
                    StatusUpdateClass.Instance.FireOnStatusChanged(StatusUpdateClass.Instance, true, text);

                    
                    System.Threading.Thread.Sleep(0);
                }
            }

            /// <summary>
            /// Same scan pattern as the SAM discovery, over MaxBamsInSystem slots. Each readable
            /// slot becomes a BAMBO under hw holding a clone of the device data and its commission
            /// data. Throws if VOW cannot create the BAM object.
            /// </summary>
            public static void DiscoverBamConfigInfo(vClient client, ref HardwareBO hw)
            {
                string text;

                CVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
                if (null == vowMgr)
                    throw new System.Exception("VOW Mgr is null");

                V_ErrorCodes ecInit = (V_ErrorCodes)0x7FFF;
                for (ushort currentBamMmx = 0; (currentBamMmx < Constants.MaxBamsInSystem); ++currentBamMmx)
                {
                    BAMData bamData = null;
                    ecInit = BAM.Read_BamDeviceAndCfg(client, currentBamMmx, ref bamData);

                    System.Diagnostics.Debug.WriteLine("DiscoverBamConfigInfo: CurrentBam:" + currentBamMmx + " status:" + ecInit + " MMX:" + bamData.MMX + " FW VER:"+bamData.ApplicationFirmwareVersion);

                    // Slots with a failed device read are skipped after the debug line.
                    if (ecInit != 0)
                        continue;


                    BAMCommissionData commissionInfo = new BAMCommissionData();
                    ecInit = BAM.Read_BamCommission(client, currentBamMmx, ref commissionInfo);

                    // The slot index is written into the data before it is cloned into the VOW
                    // object.
                    bamData.MMX = currentBamMmx;
                    // VOW DATA STORAGE - NEW METHOD
                    BAMBO bamBo = vowMgr.CreateBAM(hw);
                    if (null == bamBo)
                        throw new System.Exception("SysController::HW Discovery:: VOW Mgr Could not create VOW.BAMBO");

                    bamBo.Data = (BAMData)bamData.Clone();
                    bamBo.CommissionData = commissionInfo;

                    text = string.Format("Discovering UXBM ({0}) HW Rev:[{1}]", currentBamMmx + 1, bamData.HardwareRevision);
                    StatusUpdateClass.Instance.FireOnStatusChanged(StatusUpdateClass.Instance, true, text);

                    
                    System.Threading.Thread.Sleep(0);
                }
            }

            public static void DiscoverIntertierConfigInfo(vClient client, ref HardwareBO hw)
            {
                string text;

                CVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
                if (null == vowMgr)
                    throw new System.Exception("VOW Mgr is null");

                V_ErrorCodes ecInit = (V_ErrorCodes)0x7FFF;
            }

            /// <summary>
            /// Refreshes every cell slot from the device. Cells already in VOW are updated in
            /// place, and new ones are created only for slots that read successfully, so repeated
            /// calls do not create duplicates. Batteries and strings must already be in VOW for the
            /// battery and string indexes to resolve.
            /// </summary>
            public static void VOW_UpdateCellConfigInfo(vClient client, ref HardwareBO hw)
            {
                // Callers that take UpdateCellConfigLock run this refresh one at a time.
                lock (UpdateCellConfigLock)
                {
                    int start_t = System.Environment.TickCount;
                    CVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
                    if (null == vowMgr)
                        throw new System.Exception("VOW Mgr is null");

                    V_ErrorCodes ecInit = (V_ErrorCodes)0x7FFF;

                    StatusUpdateClass.Instance.FireOnStatusChanged(StatusUpdateClass.Instance, true, "Discovering Cells, Please wait...");

                    for (UInt16 i = 0; i < Constants.MaxCellsInSystem; ++i)
                    {
                        CellData aCellData = null;
                        // For a cell already in VOW, its existing Data is handed to the read by
                        // ref. For a new slot, aCellData goes in as null.
                        CellBO cellBo = SystemControllerClass.Instance.VOW.FindCell(i);
                        if (cellBo != null)
                            aCellData = cellBo.Data;
                        ecInit = CELL.Read_CellEntity(client, i, ref aCellData);
                        // A failed read is logged and the slot skipped; an existing cell keeps its
                        // object in VOW.
                        if (ecInit != 0)
                        {
                            string t = String.Format("\nRead_CellEntity, Cell {0} Failed - Status = [{1}]\n", i, ((V_ErrorCodes)ecInit).ToString());
                            SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(t);
                            continue;
                        }

                        if( cellBo == null)
                            cellBo = (CellBO)vowMgr.CreateCell(hw);
                        if (null == cellBo)
                            throw new System.Exception("SysController::HW Discovery:: VOW Mgr Could not create Cell");

                        cellBo.Data = aCellData;

                        // ENTITY
                        CovParsing.Read_CellEntity(client, i, cellBo);

                        // DIAG 
                        CovParsing.Read_CellDiag(client, i, cellBo);

                        // ALARMS
                        CovParsing.Read_CellAlarms(client, i, cellBo);


                        // adjust the Battery MMX and String MMX
                        BatteryBO batBO = vowMgr.FindBatteryByID(aCellData.BatteryID);
                        cellBo.Data.BatteryMMX = 1000; // some invalid index
                        if (batBO != null)
                        {
                            cellBo.Data.BatteryMMX = batBO.Data.MMX;
                        }
                        cellBo.Data.MMX = i;
                        // Names are 1-based: slot 4 becomes "Cell 5".
                        cellBo.Data.Name = string.Format("Cell {0}", i+1);
                        cellBo.Data.StringMMX = 1000; // some invalid index
                        StringBO strBO = vowMgr.FindBatteryString(aCellData.BatteryID, aCellData.StringID);
                        if( strBO != null)
                        {
                            cellBo.Data.StringMMX = strBO.Data.MMX;
                        }


                        string text = String.Format("Loading Cell {0}", i + 1);
                        StatusUpdateClass.Instance.FireOnStatusChanged(StatusUpdateClass.Instance, true, text);

                        text = String.Format("--------------- Cell {0} ----------------", i);
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(text);
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile("\n" + cellBo.Data.ToString() );
                    }
                    // Fired once after the whole scan, even if every cell read failed.
                    SystemControllerClass.Instance.Fire_CellEntitiesLoaded();

                    // TickCount differences are in milliseconds.
                    string s = String.Format("Cell Loading Time [{0}] ms", System.Environment.TickCount - start_t);
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(s);
                    Console.WriteLine(s);
                }
            }

            /// <summary>
            /// Reloads alarm thresholds for cells already in VOW. Slots with no cell object are
            /// logged and skipped, so the cell configuration update must have run first. Each read
            /// works on a clone, and the cell's Data is replaced only after a successful read, so a
            /// failed read leaves the previous values in place.
            /// </summary>
            public static void VOW_UpdateCellAlarmThresholds(vClient client, ref HardwareBO hw)
            {
                CVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
                if (null == vowMgr)
                    throw new System.Exception("VOW Mgr is null");

                V_ErrorCodes ecInit = (V_ErrorCodes)0x7FFF;

                for (ushort i = 0; i < Constants.MaxCellsInSystem; ++i)
                {
                    string msg = string.Format("\n Read_Cell_AlarmThresholds, Cell {0}\n", i);
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);

                    CellBO vowCellBo = SystemControllerClass.Instance.VOW.FindCell(i);
                    if (null == vowCellBo)
                    {
                        msg = string.Format("\n FindCell, Cell {0} Failed\n", i);
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);
                        continue;
                    }


                    CellData aCellData = (CellData)vowCellBo.Data.Clone();
                    ecInit = CELL.Read_Cell_AlarmThresholds(client, i, ref aCellData);
                    if (ecInit != 0)
                    {
                        msg = string.Format("\n Read_Cell_AlarmThresholds, Cell {0} Failed\n", i);
                        SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);
                        continue;
                    }

                    vowCellBo.Data = (CellData)aCellData.Clone();

                    string s = String.Format("Loading Cell Alarm Thresholds {0}", i + 1);
                    StatusUpdateClass.Instance.FireOnStatusChanged(StatusUpdateClass.Instance, true, s);

                    msg = string.Format("\n Read_Cell_AlarmThresholds, Cell {0}: DONE OK\n", i);
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(msg);
                }
            }

            /// <summary>
            /// Runs one full connect, report read and disconnect cycle for a discovered node using
            /// the default client. Each stage runs only if the previous one succeeded. The
            /// disconnect runs on every path that gets past the two early returns.
            /// </summary>
            public static V_ErrorCodes DoLinkerDataDiscovery(DiscoveryInfo discoveredNode, ref HardwareDiscoveryData discoveredData)
            {
                V_ErrorCodes ecInit = (V_ErrorCodes)0;
                bool success;
                string text;
                bool cancelled = false;
                int ticks;


                int startTime = System.Environment.TickCount;

                vClient client = SystemControllerClass.Instance.vDefaultClientInstance;
                // Casting to object makes this a plain reference comparison, bypassing any ==
                // operator the client type might define.
                if (null == (object)client)
                    return (V_ErrorCodes)(long)V_ErrorCodes.V_BAD_POINTER;

                // A node missing either its MAC address or its network number is rejected unless
                // IP-only connections are allowed. For example, MAC 0 with network number 5 is
                // rejected while the flag is false.
                if (      ((0 == discoveredNode.MacAddress) || (0 == discoveredNode.NetworkNumber))
                       && (!SystemControllerClass.Instance.allowIPConnectionsNoNetworkNumNoMacAddr)
                   )
                    return (V_ErrorCodes)(long)V_ErrorCodes.V_BAD_POINTER;


                // Cancellation is checked once before connecting; after that it is seen only as a
                // V_ERR_CANCELED result from the report read.
                cancelled = vCmd_States.GotCancelDiscoveryRequest();
                success = !cancelled;
                if (success)
                {
                    // The IP string is converted to bytes so its four octets can be passed
                    // separately, in array order.
                    vDataIP4 d = new vDataIP4(0);
                    d.IpString = discoveredNode.IpString;

                    byte[] ip = ((vDataIP4)d).ByteData;
                    // A zero MAC address selects the IP-only connection, while a non-zero MAC uses
                    // the network number and MAC connection.
                    if (0 == discoveredNode.MacAddress)
                        ecInit = client.CreateClient((UInt32)ip[0], (UInt32)ip[1], (UInt32)ip[2], (UInt32)ip[3]);
                    else
                        ecInit = client.CreateClient(discoveredNode.NetworkNumber,
                                                        discoveredNode.MacAddress,
                                                        (UInt32)ip[0], (UInt32)ip[1], (UInt32)ip[2], (UInt32)ip[3]);
                    success = (V_ErrorCodes)(long)V_ErrorCodes.V_ERR_NOERROR == ecInit;

                    ticks = System.Environment.TickCount - startTime;
                    text = string.Format("Connecting: TIME [{0}ms]",ticks);
                    System.Diagnostics.Debug.WriteLine(text);
                }
                if( success)
                {
                    // Schema fields are initialised on the connected client before any report is
                    // read.
                    SystemControllerClass.Instance.InitFDMSchemaFields(SystemControllerClass.Instance.vDefaultClientInstance);
                }
                if (success)
                {
                    startTime = System.Environment.TickCount;
                    ecInit = Read_LinkerDiscoveryReports(client, ref discoveredData);
                    success = (V_ErrorCodes)(long)V_ErrorCodes.V_ERR_NOERROR == ecInit;
                    // Cancellation is tracked separately because ecInit is reused below.
                    cancelled = (V_ErrorCodes)(long)V_ErrorCodes.V_ERR_CANCELED == ecInit;

                    ticks = System.Environment.TickCount - startTime;
                    text = string.Format("Reading Discovery Reports: TIME [{0}ms]",ticks);
                    System.Diagnostics.Debug.WriteLine(text);
                }


                startTime = System.Environment.TickCount;
                // ecInit now holds the disconnect status, so unless cancellation was seen, the
                // method returns the disconnect result.
                ecInit = client.DeleteClient(false);
                ticks = System.Environment.TickCount - startTime;
                text = string.Format("Disconnecting: TIME [{0}ms]",ticks);
                System.Diagnostics.Debug.WriteLine(text);

                // A cancel seen before connecting or during the report read makes the method
                // return V_ERR_CANCELED, whatever the disconnect returned.
                if (cancelled)
                {
                    ecInit = (V_ErrorCodes)V_ErrorCodes.V_ERR_CANCELED;
                }

                return ecInit;
            }



        }
    }
}
